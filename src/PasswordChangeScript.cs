/*
 * Runs the password change screen. ChangePassword reads the three input fields, validates them
 * locally and starts a coroutine that posts the passwords with the shared request data to the
 * service. On success the fields are cleared, a popup confirms, and the scene goes back to the
 * lobby or to the current game, the same choice the close button makes. A refusal from the server
 * shows a warning popup and stays on the screen. Transport or HTTP failures open the error dialog,
 * whose category (Ethernet or Warning) tells its click handler what to do next.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.UI;
using Assets.scripts.Utility;
using Models;
using Assets.scripts.Models;
using Newtonsoft.Json;

using System;
using System.Text;
using UnityEngine.Networking;

using ErrorCategory = Assets.scripts.Utility.ErrorCategory;
using ErrorSeverity = Assets.scripts.Utility.ErrorSeverity;
using UnityEngine.SceneManagement;

public class PasswordChangeScript : MonoBehaviour
{

    [SerializeField]
    public ErrorMessageBox _ErrorDialog;

    [SerializeField]
    public popupScript _PopupMessageBox;

    [SerializeField]
    private InputField txtOldPassword;

    [SerializeField]
    private InputField txtNewPassword;

    [SerializeField]
    private InputField txtNewPasswordRe;

    /// <summary>
    /// Jump back to the game selection or the selected game scene
    /// </summary>
    public void ButtonClickClose_BackToGame()
    {
        // The runtime flag records where the user came from, so the user returns there instead of
        // always going to one scene.
        if (Static.Static_RuntimeVariable.ChangePassFromLobby)
        {
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_GameSelection);
        }
        else
        {
            // The selected game type is cast to its int id to look up that game's scene name.
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
        }
    }

    /// <summary>
    /// Create Validation and call Api
    /// </summary>
    public void ChangePassword()
    {
        // Fields are trimmed first, so "  abcde " is treated as "abcde" in every later check and
        // is also the value sent.
        var oldPassword = txtOldPassword.text.Trim();
        var newPassword = txtNewPassword.text.Trim();
        var newPasswordRe = txtNewPasswordRe.text.Trim();

        // Checks run in this order: blank fields, mismatch, length. Each shows a Danger popup and
        // stops at the first failure, so no request is sent.
        if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword) || string.IsNullOrEmpty(newPasswordRe))
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordBlank, ErrorSeverity.Danger, 2);
            return;
        }

        if (newPasswordRe != newPassword)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordNotMatch, ErrorSeverity.Danger, 2);
            return;
        }

        // Length is counted after trimming. For example, matching entries of "abcd" pass the first
        // two checks but fail here.
        if (newPassword.Length < 5)
        {
            _PopupMessageBox.ShowPopup(Static.Static_FixedVariable.Message_PasswordMinRequire, ErrorSeverity.Danger, 2);
            return;
        }

        // The shared Common_Request from runtime state is the base of the posted body.
        StartCoroutine(ChangePasswordApi(Static.Static_RuntimeVariable.Common_Request, oldPassword, newPassword));
    }

    private void ClearPasswordField()
    {
        txtOldPassword.text = "";
        txtNewPassword.text = "";
        txtNewPasswordRe.text = "";
    }

    /// <summary>
    /// ChangePass API Call
    /// </summary>
    private IEnumerator ChangePasswordApi(Common_Request Common_Request, string OldPassword, string NewPassword)
    {
        ///Input parameter: the passwords go in the posted body, never in the URL
        var body = Newtonsoft.Json.Linq.JObject.FromObject(Common_Request);
        // The two properties are added to the serialized Common_Request. If it already has fields
        // with these names, these values replace them.
        body["OldPassword"] = OldPassword;
        body["NewPassword"] = NewPassword;
        // The JSON text is encoded as UTF-8 bytes for the raw upload handler.
        var jsonBytes = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(body));

        string api = Static.Static_ServiceVariable.ServiceURL_RetailerPasswordChange;
        // The using block disposes the request both on the normal path and on the yield break
        // after a refusal.
        using (UnityWebRequest www = new UnityWebRequest(api, "POST"))
        {
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
            // A buffer handler is needed so that downloadHandler.text can be read for the response
            // JSON.
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(jsonBytes);

            // The content type comes from shared configuration, so the service parses the body as
            // intended.
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            // A null error means the request completed without a network or HTTP error. The
            // outcome then depends on the Status in the response body.
            if (www.error == null)
            {
                ///Api call success
                ResponseBase result = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                // Only a true Status clears the fields and falls through to the scene change
                // below.
                if (result.Status)
                {
                    ClearPasswordField();
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Success, 2);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Warning, 2);
                    // A refused change stays on this screen, so the message shows and the user can
                    // try again.
                    yield break;
                }

                // Reached only after a successful change, because a refusal leaves the coroutine
                // above.
                if (Static.Static_RuntimeVariable.ChangePassFromLobby)
                {
                    SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_GameSelection);
                }
                else
                {
                    SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
                }
            }
            else
            {
                // Network failures send the user to login via the Ethernet category. Other errors,
                // such as HTTP error codes, get the Warning category.
                if (www.isNetworkError)
                {
                    // The error text is passed through TruncateLongString with a limit of 100.
                    _ErrorDialog.ShowError(
                        Static.Static_FixedVariable.Error_Code_NetworkIssue,
                         Static.Static_Function.TruncateLongString(www.error, 100),
                        ErrorSeverity.Danger,
                        "Login",
                        ErrorCategory.Ethernet);
                }
                else
                {
                    _ErrorDialog.ShowError(
                        Static.Static_FixedVariable.Error_Code_InternalSystemError,
                         Static.Static_Function.TruncateLongString(www.error, 100),
                        ErrorSeverity.Warning,
                        "Reload",
                        ErrorCategory.Warning);
                }
            }
        }
    }

}

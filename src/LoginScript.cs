/*
 * Drives the login screen. On start it restores saved credentials, locks input, and launches three
 * requests at once: the version check, the shared settings and the draw list. Each request writes
 * its result into static runtime state. Input unlocks only when the version check succeeds; after
 * that, Enter or a call to LoginValidate checks the fields and posts the credentials. A successful
 * login rebuilds the shared Common_Request with the returned token and retailer ID, then reports
 * the running version and fetches customers in parallel. Success of the version report loads the
 * G20D scene, and error dialog categories route through OnSystemError_Handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;
using Static;
using Models;
using Assets.scripts.Models;
using Assets.scripts.Utility;

public class LoginScript : MonoBehaviour
{
    /// <summary>
    /// The text of this field is sent as RetailerLogin_Request.Code, and SaveCredential stores it
    /// under Key_UserName.
    /// </summary>
    [SerializeField] public InputField TextEmail;
    [SerializeField] public InputField TextPassword;
    [SerializeField] public ErrorMessageBox ErrorMsgBox;
    [SerializeField] public popupScript PopupDialog;
    [SerializeField] public Text lblVersionInfo;
    /// <summary>
    /// Input stays locked from here until ClientVersionIDCheck succeeds, so a failed version check
    /// leaves login disabled.
    /// </summary>
    private void Start()
    {
        Static_RuntimeVariable.LockUserInput = true;

        // ZPlayerPrefs is initialized before every HasKey, GetString and SetString call in this
        // class, including those in GetDeviceID and SaveCredential.
        ZPlayerPrefs.Initialize(Static_SettingsVariable.ZPlayerPrefsPass, Static_SettingsVariable.ZPlayerPrefsSalt);
        
        // Prefills the fields with values stored by SaveCredential. Each key is restored on its
        // own, so a missing password key leaves that field as set in the scene.
        if(ZPlayerPrefs.HasKey(Static_FixedVariable.Key_UserName))
        {
            TextEmail.text = ZPlayerPrefs.GetString(Static_FixedVariable.Key_UserName);
        }
        if (ZPlayerPrefs.HasKey(Static_FixedVariable.Key_Password))
        {
            TextPassword.text = ZPlayerPrefs.GetString(Static_FixedVariable.Key_Password);
        }

        // StartCoroutine runs each coroutine up to its first yield before returning, so both
        // earlier coroutines have assigned Common_Request by the time GetDrawList serializes it.
        // Reordering these calls changes which request body GetDrawList sends.
        StartCoroutine(ClientVersionIDCheck());
        StartCoroutine(CommonSettingsLoad());
        StartCoroutine(GetDrawList());
    }

    /// <summary>
    /// Asks the server for its current client version ID, sending a request body that carries only
    /// the access code.
    /// </summary>
    IEnumerator ClientVersionIDCheck()
    {
        Static_RuntimeVariable.Common_Request = new Common_Request()
        {
            AccessCode = Static_ServiceVariable.AccessCode
        };
        var jsonData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var url = string.Format(Static_ServiceVariable.ServiceURL_UpdateCheck, Static_FixedVariable.AppVersionID);

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var returnData = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                // Status is kept as the force-required flag, and its negation is passed as the
                // last ShowError argument below.
                Static_FixedVariable.AppVersionIDServer = returnData.ID;
                Static_FixedVariable.AppVersionForceRequired = returnData.Status;
                // Only this success path clears the input lock set in Start.
                Static_RuntimeVariable.LockUserInput = false;

                lblVersionInfo.text = $"Server Version: {Static_FixedVariable.AppVersionIDServer}{Environment.NewLine}Running Version: {Static_FixedVariable.AppVersionID}";

                // The dialog appears only when the server is ahead. For example, running 5 against
                // server 7 shows the new-version message with " : 7" appended. An equal or higher
                // running version only updates the label.
                if (Static_FixedVariable.AppVersionID < returnData.ID)
                {
                    ErrorMsgBox.ShowError(
                        Static_FixedVariable.Message_NewVersion,
                        $"{Static_FixedVariable.Message_NewVersion} : {returnData.ID}",
                        ErrorSeverity.Success, "Update",
                        ErrorCategory.Update,
                        !returnData.Status);
                }
                
            }
            else
            {
                // Uses the Ethernet category, which OnSystemError_Handler maps to quitting the
                // application.
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                    Static_Function.TruncateLongString(www.error, 100),
                    ErrorSeverity.Danger, "Quit",
                    ErrorCategory.Ethernet);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Skipping KeyboardFunction on frames without a new key press avoids polling individual
        // keys every frame.
        if (Input.anyKeyDown)
            KeyboardFunction();
    }

    private void KeyboardFunction()
    {
        // The close key is checked before the lock, so the user can quit even while a failed
        // version check keeps input locked.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            ExitApplication();
        }

        if (Static_RuntimeVariable.LockUserInput)
        {
            // ignore
            return;
        }
        // Tab moves to the password field only from the email field. From anywhere else, including
        // the password field, it goes back to email.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (TextEmail.isFocused)
                TextPassword.Select();
            else
                TextEmail.Select();
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            LoginValidate();
        }
    }
    /// <summary>
    /// Entry point for starting a login. It starts CallLoginApi only when input is unlocked and
    /// both fields are non-empty.
    /// </summary>
    public void LoginValidate()
    {
        if(Static_RuntimeVariable.LockUserInput)
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Message_PleaseWait,
                    ErrorSeverity.Warning,
                    popupScript.ErrorSpeed.normal);
            return;
        }
        var userName = TextEmail.text;
        var password =  TextPassword.text;
        // Only exact empty strings are rejected, so whitespace-only input is still sent to the
        // server.
        if (userName == "" || password == "")
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Error_Code_RequiredInput, 
                ErrorSeverity.Warning, 
                popupScript.ErrorSpeed.normal);
            return;
        }
        StartCoroutine(CallLoginApi(userName, password));
    }
    /// <summary>
    /// The Windows player and editor use a GUID generated on the first call and persisted in
    /// ZPlayerPrefs, so the ID survives restarts while the key remains. Other platforms use
    /// SystemInfo.deviceUniqueIdentifier directly.
    /// </summary>
    public string GetDeviceID()
    {
        var retValue = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {

            if (ZPlayerPrefs.HasKey(Static_FixedVariable.Key_SystemID))
            {
                retValue = ZPlayerPrefs.GetString(Static_FixedVariable.Key_SystemID);
            }

            // This covers both a missing key and a stored empty value; either is replaced with a
            // fresh GUID that is saved at once.
            if (String.IsNullOrEmpty(retValue))
            {
                retValue = Guid.NewGuid().ToString();
                ZPlayerPrefs.SetString(Static_FixedVariable.Key_SystemID, retValue);
            }
        }
        else
        {
            retValue = SystemInfo.deviceUniqueIdentifier;
        }
        return retValue;
    }
    IEnumerator CallLoginApi(string paraEmail, string paraPassword)
    {
        // Every branch of the switch below overwrites this, so the ID sent is 2, 3, 4 or 5. The
        // Windows editor and any platform not listed fall to 5.
        var platformId = (byte)1;
        var deviceId = GetDeviceID();
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                { platformId = 2; break; };
            case RuntimePlatform.IPhonePlayer:
                { platformId = 4; break; };
            case RuntimePlatform.Android:
                { platformId = 3; break; };
            default:
                { platformId = 5; break; }
        }
        string url = Static_ServiceVariable.ServiceURL_RetailerLogin;
        RetailerLogin_Request retailerLogin = new RetailerLogin_Request();
        // The access code comes from the Common_Request built by the startup coroutines, which
        // Start launches before any login can begin.
        retailerLogin.AccessCode = Static_RuntimeVariable.Common_Request.AccessCode;                
        retailerLogin.AuthToken = "";
        retailerLogin.City = "";
        retailerLogin.Code = paraEmail;
        retailerLogin.Country = "";
        retailerLogin.DeviceID = deviceId;
        retailerLogin.IPAddr = "";
        retailerLogin.ISP = "";
        retailerLogin.Password = paraPassword;
        retailerLogin.PlatformID = platformId;
        retailerLogin.Region = "";
        // The same device ID fills both DeviceID and SystemID.
        retailerLogin.SystemID = deviceId;
        var jsonData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(retailerLogin));

        // The second argument only seeds a form body; the uploadHandler assigned below replaces it
        // with the JSON payload.
        using (UnityWebRequest www = UnityWebRequest.Post(url, "POST"))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var returnData = JsonConvert.DeserializeObject<RetailerLogin_Response>(www.downloadHandler.text);

                if (returnData.Status)
                {
                    // A successful login replaces Common_Request with one carrying the auth token
                    // and retailer ID. UpdateVersionID, GetCustomerDataList and later requests
                    // serialize this object.
                    Static_RuntimeVariable.Retailer_Data = returnData;
                    Static_RuntimeVariable.Common_Request = new Common_Request()
                    {
                        AccessCode = Static_ServiceVariable.AccessCode,
                        AuthToken = returnData.AuthToken,
                        RetailerID = returnData.ID,
                        ShowAllDraw = returnData.ShowAllDraw
                    };
                    // These two run concurrently, and only UpdateVersionID leads to the scene
                    // load; nothing waits for the customer list.
                    StartCoroutine(UpdateVersionID());
                    StartCoroutine(GetCustomerDataList());
                }
                else
                {
                    // A refused login clears any retailer data left from an earlier attempt before
                    // showing the server's message.
                    Static_RuntimeVariable.Retailer_Data_clear();
                    PopupDialog.ShowPopup(returnData.Message, ErrorSeverity.Warning, popupScript.ErrorSpeed.normal);
                }
            }
            else
            {
                // The Warning category only closes the dialog, so the login can be tried again.
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                    Static_Function.TruncateLongString(www.error, 100),
                    ErrorSeverity.Danger, "Reload",
                    ErrorCategory.Warning);
            }
        }
    }

    /// <summary>
    /// Reports the running client version using the authenticated Common_Request. A true Status is
    /// the last gate before entering the game scene.
    /// </summary>
    IEnumerator UpdateVersionID()
    {
        var jsonData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var url = string.Format(Static_ServiceVariable.ServiceURL_RetailerVersionIDUpdate, 
            Static_FixedVariable.AppVersionID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var returnData = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if(returnData.Status)
                {
                    LoadNextScene();
                }
                else
                {
                    // A refusal here also drops the retailer data, so the user has to log in
                    // again.
                    Static_RuntimeVariable.Retailer_Data_clear();
                    PopupDialog.ShowPopup(returnData.Message, 
                        ErrorSeverity.Warning, popupScript.ErrorSpeed.normal);
                }
            }
            else
            {
                // The Warning category only closes the dialog, so the login can be tried again.
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                    Static_Function.TruncateLongString(www.error, 100),
                    ErrorSeverity.Danger, "Reload",
                    ErrorCategory.Warning);
            }
        }
    }

    /// <summary>
    /// Persists the current field contents so Start can prefill them on the next launch. Like
    /// LoginValidate, it refuses empty fields.
    /// </summary>
    public void SaveCredential()
    {
        var userName = TextEmail.text;
        var password = TextPassword.text;
        if (userName == "" || password == "")
        {
            PopupDialog.ShowPopup(Static_FixedVariable.Error_Code_RequiredInput, 
                ErrorSeverity.Warning, popupScript.ErrorSpeed.normal);
            return;
        }

        ZPlayerPrefs.SetString(Static_FixedVariable.Key_UserName, userName);
        ZPlayerPrefs.SetString(Static_FixedVariable.Key_Password, password);
        PopupDialog.ShowPopup(Static_FixedVariable.Message_Saved, 
            ErrorSeverity.Success, popupScript.ErrorSpeed.normal);
    }
    public void ExitApplication()
    {
        Application.Quit();
    }
    /// <summary>
    /// Reached from OnSystemError_Handler for the Update category, which the version check raises
    /// when the server is ahead.
    /// </summary>
    public void UpdateApplication()
    {
        SceneManager.LoadScene(Static_FixedVariable.SceneName_Updater);
    }
    /// <summary>
    /// Fixes the game to G20D in runtime state and in Common_Request.GameTypeID, so requests sent
    /// from the next scene carry that game type. The selected chip is reset to the default.
    /// </summary>
    public void LoadNextScene()
    {
        Static_RuntimeVariable.SelectedGameType = GameType.G20D;
        Static_RuntimeVariable.Common_Request.GameTypeID = (int)GameType.G20D;
        Static_RuntimeVariable.SelectedChip = Static_RuntimeVariable.DefaultChip;
        SceneManager.LoadScene(Static_FixedVariable.SceneName_GM_20D);
        // LoadScene does not unload this scene immediately, so this call still reaches the current
        // error box.
        ErrorMsgBox.CloseError();
    }
    /// <summary>
    /// Handles error dialog categories. Network, server, danger and bug categories quit the
    /// application. Update closes the dialog and opens the updater scene. Any other category only
    /// closes the dialog.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet: { ExitApplication(); ErrorMsgBox.CloseError(); break; }
            case ErrorCategory.Server: { ExitApplication(); ErrorMsgBox.CloseError(); break; }
            case ErrorCategory.Danger: { ExitApplication(); ErrorMsgBox.CloseError(); break; }
            case ErrorCategory.Bug: { ExitApplication(); ErrorMsgBox.CloseError(); break; }
            case ErrorCategory.Update: { ErrorMsgBox.CloseError(); UpdateApplication(); break; }
            default: { ErrorMsgBox.CloseError(); break; }
        }
    }
    public void CloseErrorDialog()
    {
        ErrorMsgBox.CloseError();
    }
    /// <summary>
    /// Replaces Common_Request with an access-code-only request and stores the settings list the
    /// server returns. A network failure uses the Ethernet category, like the version check does.
    /// </summary>
    IEnumerator CommonSettingsLoad()
    {
        Static_RuntimeVariable.Common_Request = new Common_Request()
        {
            AccessCode = Static_ServiceVariable.AccessCode
        };
        var jsonData = new UTF8Encoding().GetBytes(
            JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));        
        var url = Static_ServiceVariable.ServiceURL_SettKeyValList;

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var rData = JsonConvert.DeserializeObject<Sett_CommonKeyVal_Response>(www.downloadHandler.text);
                Static_RuntimeVariable.CommonSettings = rData.datalist;
            }
            else
            {
                ErrorMsgBox.ShowError(Static_FixedVariable.Error_Code_NetworkIssue,
                    Static_Function.TruncateLongString(www.error, 100),
                    ErrorSeverity.Danger, "Quit",
                    ErrorCategory.Ethernet);
            }
        }
    }
    /// <summary>
    /// Network failures and unsuccessful responses are ignored here, leaving TodaysAllDrawList as
    /// it was.
    /// </summary>
    IEnumerator GetDrawList()
    {
        var jsonData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var url = string.Format(Static_ServiceVariable.ServiceURL_GetTodaysAllDraw, "1900-01-01");

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var returnData = JsonConvert.DeserializeObject<DrawTimeList_Response>(www.downloadHandler.text);
                // An empty list never overwrites a previously stored one.
                if (returnData.Status && returnData.Datalist.Count > 0)
                {
                    Static_RuntimeVariable.TodaysAllDrawList = returnData.Datalist;
                }
            }
        }
    }
    /// <summary>
    /// Runs after login with the authenticated request. Failures and a false Status are silent and
    /// leave CustomerList unchanged.
    /// </summary>
    IEnumerator GetCustomerDataList()
    {
        var jsonData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var url = Static_ServiceVariable.ServiceURL_GetCustomer;

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(jsonData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var returnData = JsonConvert.DeserializeObject<Customer_Response>(www.downloadHandler.text);
                if (returnData.Status)
                {
                    Static_RuntimeVariable.CustomerList = returnData.datalist;
                }
            }
        }
    }
}

/*
 * Runs a window where a ticket barcode is entered by keyboard or camera scan and then claimed or
 * cancelled through a web service. ToggleWindow shows or hides the window, clears the field on
 * show, finds whichever game controller is in the scene and starts the scanner. Keyboard shortcuts
 * in Update, or the public button methods, normalize the barcode text and start a request
 * coroutine. On success the coroutine stores the returned balance, prints a slip and refreshes the
 * balance bar through the 100D controller if one was found, and otherwise through the plain
 * controller. The global LockUserInput flag blocks claim and cancel but not closing.
 */
using Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Static;
using Assets.scripts.Games;
using Assets.scripts.Utility;

public class ClaimWindow : MonoBehaviour
{
    /// <summary>
    /// Both claim and cancel read the ticket from this field. It is cleared on each show and each
    /// scan start, and filled by ShowWindowWithTicketID or by a finished camera scan.
    /// </summary>
    [SerializeField] public InputField _BarcodeField;

    /// <summary>
    /// Both controllers are looked up again on every ToggleWindow call. The request coroutines use
    /// gameController100D when it is non-null and gameController otherwise.
    /// </summary>
    GameController100D gameController100D;
    GameController gameController;

    [SerializeField] Button StartStopBtn;
    /// <summary>
    /// Optional: every scanner call in this class is skipped when this field is null.
    /// </summary>
    [SerializeField] QRCodeDecodeController e_qrController;
    [SerializeField] GameObject scanLineObj;

    [SerializeField] public popupScript _PopupMessageBox;
    [SerializeField] public Button CancelButton;
    [SerializeField] public Button ClaimButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void ToggleWindow(bool IsActive)
    {
        gameObject.SetActive(IsActive);
        // activeInHierarchy is checked after SetActive, so the field is cleared only when the
        // window actually became visible, which also needs every parent to be active.
        if (gameObject.activeInHierarchy)
        {
            _BarcodeField.text = string.Empty;
        }
        // The lookup runs on both show and hide, so the coroutines use whichever controllers
        // existed when the window was last toggled.
        gameController = FindObjectOfType<GameController>();
        gameController100D = FindObjectOfType<GameController100D>();
        // Scanning starts on show only when the device is not already playing, so a running camera
        // is not reset and started a second time.
        if (IsActive && e_qrController != null && !e_qrController.e_DeviceController.isPlaying)
        {
            e_qrController.Reset();
            e_qrController.StartWork();
        }
        // On hide, keyboard focus returns to the game keyboard's current position if that
        // controller is in the scene.
        if (!IsActive)
        {
            var Keyboard = FindObjectOfType<GameKeyboardController>();
            if(Keyboard!= null)
                Keyboard.FocusCurrentPosition();
        }
    }
    void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }
    void KeyboardFunction()
    {
        // Shortcuts act only while the window is shown.
        if (!gameObject.activeInHierarchy)
            return;

        // Close is checked before the input lock, so the window can be closed even while user
        // input is locked.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
            ToggleWindow(false);
        if (Static_RuntimeVariable.LockUserInput)
            return;
        // Claim and cancel keys are checked separately, so both can fire in one frame if both keys
        // go down together.
        if (Input.GetKeyDown(Static_Keyboard.Key_Claim))
            ClaimProcess();
        if (Input.GetKeyDown(Static_Keyboard.Key_CancelTicket))
            CancelProcess();
    }

    public void ClaimProcess()
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        // The text is upper-cased, every occurrence of Key_Barcode's string form is removed, and
        // the result is trimmed. For example, " ab12 " with no such occurrence becomes "AB12".
        string TicketID = _BarcodeField.text.ToUpper().Replace(Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim();
        // Empty or all-whitespace input shows a warning, and no request is sent.
        if (TicketID.Trim() == string.Empty)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_InputBarcode, ErrorSeverity.Warning);
            return;
        }
        StartCoroutine(ClaimTicket(TicketID));
    }
    /// <summary>
    /// Opens the window in claim mode, with the claim button shown and the cancel button hidden.
    /// The text is set after ToggleWindow because ToggleWindow clears the field on show.
    /// </summary>
    public void ShowWindowWithTicketID(string barcode)
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        ClaimButton.gameObject.SetActive(true);
        CancelButton.gameObject.SetActive(false);
        ToggleWindow(true);
        _BarcodeField.text = barcode.ToUpper().Replace(Static_Keyboard.Key_Barcode.ToString(),string.Empty).Trim();
    }
    /// <summary>
    /// Uses the same normalization and empty check as ClaimProcess, but calls the cancel service.
    /// </summary>
    public void CancelProcess()
    {
        if (Static_RuntimeVariable.LockUserInput)
            return;

        string TicketID = _BarcodeField.text.ToUpper().Replace(Static_Keyboard.Key_Barcode.ToString(), string.Empty).Trim();
        if (TicketID.Trim() == string.Empty)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_InputBarcode, ErrorSeverity.Warning);
            return;
        }
        StartCoroutine(CancelTicket(TicketID));
    }
    /// <summary>
    /// The URL gets the ticket ID and the retailer's AutoClaim value as its first and second format
    /// arguments.
    /// </summary>
    private IEnumerator ClaimTicket(string TicketID)
    {
        // The body is the shared Common_Request, serialized to JSON and encoded as UTF-8. It is
        // attached below as the raw upload data.
        byte[] Data = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var URL = string.Format(Static_ServiceVariable.ServiceURL_TicketClaim, TicketID, Static_RuntimeVariable.Retailer_Data.AutoClaim);

        // The using block disposes the request once the coroutine has finished handling the
        // response.
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            // UnityWebRequest.timeout is in seconds.
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;

            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(Data);

            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            // A null error means the transfer itself succeeded. The service's Status flag then
            // chooses between the success path and a warning popup showing the service message.
            if (www.error == null)
            {
                var result = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    // The new balance is stored globally before RefreshBalance is called below.
                    Static_RuntimeVariable.Retailer_Data.Balance = result.Balance;

                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Success);
                    // A found 100D controller takes precedence. Printing is skipped when the
                    // chosen controller has no print controller, but the balance bar is refreshed
                    // either way.
                    if (gameController100D == null)
                    {
                        if (gameController.printController != null)
                        {
                            gameController.printController.PrintClaim(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, result.ClaimAmt, Convert.ToDateTime(result.ClaimTime));
                        }
                        gameController._HealthBar.RefreshBalance(0);
                    }
                    else
                    {
                        if (gameController100D.printController != null)
                        {
                            gameController100D.printController.PrintClaim(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, result.ClaimAmt, Convert.ToDateTime(result.ClaimTime));
                        }
                        gameController100D._HealthBar.RefreshBalance(0);
                    }
                }
                else
                {
                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Warning);
                }
            }
            else if(www.result == UnityWebRequest.Result.ConnectionError)
            {
                if (gameController100D == null)
                {
                    gameController._ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                }
                else
                {
                    gameController100D._ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                }
            }
            else
            {
                // Any other failure, such as an HTTP error status, shows the claim-error message
                // as a warning with the "Reload" label.
                if (gameController100D == null)
                {
                    gameController._ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
                }
                else
                {
                    gameController100D._ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
                }
            }
        }
    }
    /// <summary>
    /// Follows the same request pattern as ClaimTicket, with only the ticket ID in the URL. On
    /// success the balance bar is refreshed before printing, and the success popup comes after
    /// both.
    /// </summary>
    private IEnumerator CancelTicket(string TicketID)
    {
        byte[] Data = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var URL = string.Format(Static_ServiceVariable.ServiceURL_TicketCancel, TicketID);

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;

            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(Data);

            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                var result = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (result.Status)
                {
                    Static_RuntimeVariable.Retailer_Data.Balance = result.Balance;
                    if (gameController100D == null)
                    {
                        gameController._HealthBar.RefreshBalance(0);
                        if (gameController.printController != null)
                        {
                            gameController.printController.PrintCancel(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, Convert.ToDateTime(result.CancelTime));
                        }
                    }
                    else
                    {
                        gameController100D._HealthBar.RefreshBalance(0);
                        if (gameController100D.printController != null)
                        {
                            gameController100D.printController.PrintCancel(result.DrawName, TicketID, result.GameID, Convert.ToDateTime(result.DrawTime), result.PlayAmt, Convert.ToDateTime(result.CancelTime));
                        }
                    }

                    _PopupMessageBox.ShowPopup(result.Message, ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(result.Message,ErrorSeverity.Warning);
                }

            }
            else
            {
                // Connection and HTTP failures alike get the same cancel-error popup here, not the
                // error dialog that ClaimTicket uses.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketCancelError, ErrorSeverity.Danger);
            }
        }
    }



    // BarCode Captured From Camera
    public void StarStopCaptureBarcode()
    {
        // Does nothing when there is no scanner.
        if (e_qrController == null)
            return;

        // The field is cleared on both start and stop, so an earlier scan never stays in it.
        _BarcodeField.text = string.Empty;
        // The device's playing state decides the direction, and the scan line and button caption
        // are switched to match.
        if (e_qrController.e_DeviceController.isPlaying)
        {
            e_qrController.StopWork();
            if (scanLineObj != null)
                scanLineObj.SetActive(false);
            StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
        }
        else
        {
            e_qrController.Reset();
            e_qrController.StartWork();
            if (scanLineObj != null)
                scanLineObj.SetActive(true);
            StartStopBtn.GetComponentInChildren<Text>().text = "stop capture";
        }
    }
    /// <summary>
    /// The scan callback stores the decoded text as it is. Upper-casing, removal of Key_Barcode and
    /// trimming happen only later, when ClaimProcess or CancelProcess reads the field.
    /// </summary>
    public void CameraCaptureFinished(string dataText)
    {
        _BarcodeField.text = (dataText);
        if (scanLineObj != null)
            scanLineObj.SetActive(false);
        if (e_qrController != null)
            e_qrController.StopWork();
        StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
    }
}

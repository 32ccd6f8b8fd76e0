/*
 * Runs a settings screen that loads the retailer's print, claim and bet flags from shared runtime
 * data into toggles, lets the user pick and store a printer, change the password and save the
 * flags to a web service. Start wires up the printer handler, fills the controls and locks four
 * print and claim toggles before any button handler runs. SaveSettings and ChangePassword each
 * start a coroutine that sends the shared runtime request as a UTF-8 JSON body. Only a reply with
 * a true Status updates runtime data or clears fields, and failures go to a popup or the error
 * dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Models;
using Assets.scripts.Models;
using Newtonsoft.Json;
using Static;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GameSett : MonoBehaviour
{
    [SerializeField] private popupScript _PopupMessageBox;
    [SerializeField] private ErrorMessageBox _ErrorDialog;

    [SerializeField] private ToggleButton CheckPrintTicket;
    [SerializeField] private ToggleButton CheckPrintCancel;
    [SerializeField] private ToggleButton CheckPrintClaim;
    [SerializeField] private ToggleButton CheckAutoClaim;
    [SerializeField] private ToggleButton CheckSoundUI;
    [SerializeField] private ToggleButton CheckSoundFX;
    [SerializeField] private ToggleButton checkAutoBet;
    [SerializeField] private ToggleButton checkAutoBetLocal;
    [SerializeField] private TMP_InputField txtOldPassword;
    [SerializeField] private TMP_InputField txtNewPassword;
    [SerializeField] private TMP_InputField txtNewPasswordRe;
    [SerializeField] private TMP_Dropdown printerDropdown;

    /// <summary>
    /// Maps each printer address (key) to its display name (value). The dropdown shows only the
    /// names, so SavePrinter gets the address back by matching the selected text.
    /// </summary>
    private Dictionary<string, string> _printerNameList;
    
    private PrintHandler printController;

    // Use this for initialization
    void Start()
    {
        #region Printer Init

        printController = FindObjectOfType<PrintHandler>();
        
        if (printController != null)
        {
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }

        #endregion
        
        // Settings load only when the toggles are wired up, with CheckPrintTicket used as the
        // marker; the password fields are likewise cleared only when present.
        if (CheckPrintTicket != null)
        {
            RetrieveSettingsData();
        }

        if (txtOldPassword != null)
        {
            ClearPasswordField();
        }

        // These four stay locked, and since this runs after loading they keep the loaded values,
        // which SaveSettings still sends unchanged.
        CheckAutoClaim.Interactable = false;
        CheckPrintTicket.Interactable = false;
        CheckPrintClaim.Interactable = false;
        CheckPrintCancel.Interactable = false; 
    }
    
    /// <summary>
    /// checkAutoBet is bound to ShowAllDraw and checkAutoBetLocal to AutoBet. The dropdown then
    /// holds at most the one printer saved in ZPlayerPrefs, and a missing name key leaves that
    /// option's text empty.
    /// </summary>
    private void RetrieveSettingsData() {
        checkAutoBet.IsOn = Static_RuntimeVariable.Retailer_Data.ShowAllDraw;
        CheckPrintTicket.IsOn = Static_RuntimeVariable.Retailer_Data.IsPrintTicket;
        CheckPrintCancel.IsOn = Static_RuntimeVariable.Retailer_Data.IsPrintCancel;
        CheckPrintClaim.IsOn = Static_RuntimeVariable.Retailer_Data.IsPrintClaim;
        CheckAutoClaim.IsOn = Static_RuntimeVariable.Retailer_Data.AutoClaim;
        checkAutoBetLocal.IsOn = Static_RuntimeVariable.Retailer_Data.AutoBet;
        var printerAddress = string.Empty;
        if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterAddress))
        {
            printerAddress = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);
        }

        var printerName = string.Empty;
        if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterName))
        {
            printerName = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterName);
        }

        // Example: with an address saved under the name "Desk", the dropdown gets one option
        // "Desk" at index 0 and the dictionary gets one entry from that address to "Desk". Without
        // an address the dropdown is emptied and _printerNameList is left as it was.
        if (!string.IsNullOrEmpty(printerAddress))
        {
            _printerNameList = new Dictionary<string, string>();
            _printerNameList.Add(printerAddress, printerName);
            var data = new List<TMP_Dropdown.OptionData>();
            data.Add(new TMP_Dropdown.OptionData() { text = printerName });
            printerDropdown.options = data;
            printerDropdown.value = 0;
        }
        else
        {
            printerDropdown.options = new List<TMP_Dropdown.OptionData>();
        }
     
    }

    /// <summary>
    /// Goes to game selection when settings were opened from the lobby. Otherwise it loads the
    /// scene that Static_FixedVariable maps from the selected game type's integer ID.
    /// </summary>
    public void ButtonClick_BackToGame()
    {
        
        #region From Lobby

        if (Static_RuntimeVariable.SettingsFromLobby)
        {
            CloseSettings();
            return;
        }
        
        #endregion

        #region NoLogin

        SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
        
        #endregion

        
    }

    #region Printer Section
    
    public void SearchPrinterList()
    {
        if (printController == null)
            return;
        
       // The stored lookup is replaced by whatever the handler returns, before the count is
       // checked.
       _printerNameList =  printController.PrinterList();
       if (_printerNameList is not { Count: >= 1 })
           return;

       // One option per entry, showing the name, in the dictionary's enumeration order. A null or
       // empty result leaves the dropdown untouched.
       var datas = new List<TMP_Dropdown.OptionData>();
       
       foreach (var printer in _printerNameList)
       {
           datas.Add(new TMP_Dropdown.OptionData { text = printer.Value});
       }
       printerDropdown.options = datas;
    }

    /// <summary>
    /// Takes the option text at the dropdown's current index and finds the first dictionary entry
    /// whose name equals it. If two printers share a name, the first in enumeration order wins. An
    /// empty dropdown does nothing.
    /// </summary>
    public void SavePrinter()
    {
       
        if (printerDropdown.options is not {Count: >=1} )
        {
            return;
        }

        List<string> availableStrings =
            printerDropdown.options.Select(option => option.text).ToList();
        var result = _printerNameList.FirstOrDefault(x =>
            x.Value == availableStrings[printerDropdown.value]);
        // Check if the string exists in the options
        if (printController != null)
        {
            printController.SavePrinterAddress(result.Key, result.Value);
        }
    }

    #endregion
     
    private void ClearPasswordField()
    {
        txtOldPassword.text = "";
        txtNewPassword.text = "";
        txtNewPasswordRe.text = "";
    }

    #region Settings Change

    public void SaveSettings()
    {
        StartCoroutine(SaveSettingsToDB(Static_RuntimeVariable.Common_Request,
            CheckPrintTicket.IsOn, CheckPrintCancel.IsOn, CheckPrintClaim.IsOn, CheckAutoClaim.IsOn, checkAutoBet.IsOn, checkAutoBetLocal.IsOn));
    }

    public void ChangePassword()
    {
        // Trimming comes first, so a field holding only spaces counts as blank.
        string oldPassword = txtOldPassword.text.Trim();
        string newPassword = txtNewPassword.text.Trim();
        string newPasswordRe = txtNewPasswordRe.text.Trim();

        // The checks stop at the first failure: a blank field, then a mismatched confirmation,
        // then the length. Example: "abcd" typed twice passes the first two checks but fails on 4
        // < 5, while "abcde" reaches the coroutine.
        if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword) ||
            string.IsNullOrEmpty(newPasswordRe))
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordBlank, ErrorSeverity.Danger, 2);
            return;
        }

        if (newPasswordRe != newPassword)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordNotMatch, ErrorSeverity.Danger, 2);
            return;
        }

        if (newPassword.Length < 5)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_PasswordMinRequire, ErrorSeverity.Danger, 2);
            return;
        }

        StartCoroutine(ChangePasswordApi(Static_RuntimeVariable.Common_Request, oldPassword, newPassword));
    }

    #endregion

    #region Close or Back to main scene

        /// <summary>
        /// Both the lobby path of the back button and the close key use this, so the close key
        /// always lands on game selection, whatever opened the screen.
        /// </summary>
        public void CloseSettings()
        {
            SceneManager.LoadScene(Static_FixedVariable.SceneName_GameSelection);
        }

    #endregion

  
    /// <summary>
    /// Four flags plus AutoBetLocal are formatted into the URL as arguments {0} to {4}. AutoBet
    /// instead travels in the JSON body as ShowAllDraw, which is set before serializing.
    /// </summary>
    IEnumerator SaveSettingsToDB(Common_Request Common_Request, bool IsPrintTicket, bool IsPrintCancel,
        bool IsPrintClaim, bool AutoClaim, bool AutoBet, bool AutoBetLocal) {

        Common_Request.ShowAllDraw = AutoBet;
        byte[] Bytebody = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));

       var url = string.Format(Static_ServiceVariable.ServiceURL_RetailerSettUpdate ,IsPrintTicket, IsPrintCancel, IsPrintClaim, AutoClaim,  AutoBetLocal);
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(Bytebody);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            // A null error means a reply arrived, and its Status decides success. Otherwise
            // isNetworkError selects the network dialog with "Login", and any other error gets the
            // internal-error dialog with "Reload". Both show at most 100 characters of the error
            // text.
            if (www.error == null) {
                ResponseBase response = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (response.Status == true) {
                    // Runtime data changes only after the server accepts. The values come from the
                    // toggles as read now, except AutoBet, which uses the argument that was sent.
                    Static_RuntimeVariable.Retailer_Data.IsPrintTicket = CheckPrintTicket.IsOn;
                    Static_RuntimeVariable.Retailer_Data.IsPrintCancel = CheckPrintCancel.IsOn;
                    Static_RuntimeVariable.Retailer_Data.IsPrintClaim = CheckPrintClaim.IsOn;
                    Static_RuntimeVariable.Retailer_Data.AutoClaim = CheckAutoClaim.IsOn;
                    Static_RuntimeVariable.Retailer_Data.ShowAllDraw = checkAutoBet.IsOn;
                    // The shared request also keeps ShowAllDraw, so later requests carry it.
                    Static_RuntimeVariable.Common_Request.ShowAllDraw = checkAutoBet.IsOn;
                    Static_RuntimeVariable.Retailer_Data.AutoBet = AutoBetLocal;
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Success, 2);

                } else {
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Warning, 2);
                }
            } else if (www.isNetworkError) {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            } else {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_InternalSystemError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
            }
        }
    }

    /// <summary>
    /// The body is the shared request plus two added properties, sent by POST. Success clears all
    /// three fields, and the error branches match SaveSettingsToDB.
    /// </summary>
    IEnumerator ChangePasswordApi(Common_Request Common_Request, string OldPassword, string NewPassword) {
        // The passwords go in the posted body, never in the URL.
        var body = Newtonsoft.Json.Linq.JObject.FromObject(Common_Request);
        body["OldPassword"] = OldPassword;
        body["NewPassword"] = NewPassword;
        byte[] Bytebody = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(body));

        var url = Static_ServiceVariable.ServiceURL_RetailerPasswordChange;
        using (UnityWebRequest www = new UnityWebRequest(url, "POST")) {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(Bytebody);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null) {
                ResponseBase response = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                if (response.Status == true) {
                    ClearPasswordField();
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Success, 2);
                } else {
                    _PopupMessageBox.ShowPopup(response.Message, ErrorSeverity.Warning, 2);
                }
            } else if (www.isNetworkError) {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            } else {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_InternalSystemError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
            }
        }
    }

    public void TestPrintCheck() {
        if (printController != null) {
            printController.TestPrint();
        }
    }
    
    #region Keyboard handling

    /// <summary>
    /// Key handling runs only on frames where some key went down.
    /// </summary>
    void Update()
    {
        if (Input.anyKeyDown) {
            KeyboardFunction();
        }
    }
    
    private void KeyboardFunction()
    {
        // While LockUserInput is set, the close shortcut is ignored.
        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            CloseSettings(); 
        }
    }
    #endregion
}

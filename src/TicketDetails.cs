/*
 * Runs the retailer ticket screen. Tab changes and button clicks start coroutines that send the
 * shared Common_Request as a JSON body to a ticket web service, with the filter values placed in
 * the URL. Replies are bound to grids, written into the cached retailer balance, printed through
 * the PrintHandler, or shown as popups and error dialogs. Most failures are split into network
 * errors, which lead to login, and other errors, which show a warning or reload.
 * OnSystemError_Handler turns an error category into a scene change and closes the dialog.
 * TicketItemDetails is a separate window that fetches and lists the items of one ticket.
 */
using Assets.scripts.Print;
using Assets.scripts;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The inspector fields must be assigned in the scene. Start overwrites printController with
/// whatever PrintHandler FindObjectOfType finds, so its inspector value does not last past Start.
/// </summary>
public class TicketDetails : MonoBehaviour
{
    #region Unity inspector views
    [SerializeField] private popupScript _PopupMessageBox;
    [SerializeField] private ErrorMessageBox _ErrorDialog;
    /// <summary>
    /// Holds the ticket rows. Reprint later reads ticket headers back from this grid's Data, so it
    /// also acts as the screen's ticket cache.
    /// </summary>
    [SerializeField] private TicketGridAdapter _TicketGrid;
    [SerializeField] private ResultHistory _ResultWindow;
    [SerializeField] private RetailerReport _ReportWindow;
    [SerializeField] private TicketItemDetails _DetailsWindow;
    [SerializeField] private PrintHandler printController;
    /// <summary>
    /// Point log grid, filled only by LoadLogData. It is separate from _TicketGrid.
    /// </summary>
    [SerializeField] private PointLogGridAdapter grid;
    [SerializeField] private TabController _tabController;
    /// <summary>
    /// Supplies the date for ButtonClick_LoadDateWiseTicket. Every other ticket or log load uses
    /// the current date.
    /// </summary>
    [SerializeField] private DateSelector _ticketDate;
    #endregion

    /// <summary>
    /// Maps the selected tab to a load. Tab 0 refreshes the current day's tickets, 1 opens the
    /// report, 2 the results, and 3 the point log. Any other index does nothing. Tab 0 is skipped
    /// when no ticket grid is assigned.
    /// </summary>
    public void TabLoad()
    {
        switch (_tabController.selectedIndex)
        {
            case 0:
                if (_TicketGrid != null)
                {
                    if (Static_RuntimeVariable.SelectedGameType == GameType.LCard || Static_RuntimeVariable.SelectedGameType == GameType.RouletteSpin)
                    {
                        StartCoroutine(CollectTicketList(false, DateTime.Now));
                    }
                    else
                        StartCoroutine(CollectTicketList(false, DateTime.Now));
                }
                break;
            case 1:
                ButtonClick_ShowReport();
                break;
            case 2:
                ButtonClick_ShowResult();
                break;
            case 3:
                ButtonClick_ShowLogData();
                break;
            default:
                break;
        }
    }

    #region Default Action Perform
    public void Start()
    {
        // The printer gets this screen's popup box before ConnectPrinter runs, so its messages
        // appear here. With no PrintHandler in the scene, printer setup is skipped and the ticket
        // list still loads.
        printController = FindObjectOfType<PrintHandler>();
        if (printController != null)
        {
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }
        if (_TicketGrid != null)
        {
            // The first load asks for the current day with false as the UnclaimOnly URL value.
            StartCoroutine(CollectTicketList(false, DateTime.Now));
        }
    }
    public void ButtonClick_BackToGame()
    {
        // Goes back to the game scene for the current game type, looked up by the enum's integer
        // value.
        SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)Static_RuntimeVariable.SelectedGameType));
    }
    public void ButtonClick_PrintTicket(int ticketID)
    {
        // The ticket's items come from the server. The header fields come from the row already
        // bound in _TicketGrid.
        StartCoroutine(DetailsTicketForReprint(ticketID));
    }

    public void ButtonClick_ShowReport()
    {
        _ReportWindow.ShowReport(0);
    }

    public void ButtonClick_ShowResult()
    {
        _ResultWindow.ShowResultWindow();

    }
    public void ButtonClick_DetailsTicket(int ticketID, string drawName)
    {
        // The window fetches the items itself. drawName is used there only to prefix G1D items.
        _DetailsWindow.ShowWindow(ticketID, drawName);
    }
    public void ButtonClick_ClaimTicket(string ticketID)
    {
        StartCoroutine(ClaimTicket(ticketID));
    }

    public void ButtonClick_AllClaimTicket()
    {
        StartCoroutine(ClaimTicketAll());
    }

    public void ButtonClick_LoadDateWiseTicket()
    {
        // The grid is cleared first, so the last date's rows are gone while the new date loads.
        _TicketGrid.BindDataToGrid(new System.Collections.Generic.List<Models.RetailerTicketList_Response.RetailerTicketList>());
        // Uses the date picked in _ticketDate; the time of day is dropped when the URL is built.
        StartCoroutine(CollectTicketList(false, _ticketDate.SelectedDate));
    }

    public void ButtonClick_LoadAllTicket()
    {
        StartCoroutine(CollectTicketList(false, DateTime.Now));
    }

    public void ButtonClick_CancelTicket(string ticketID)
    {
        StartCoroutine(CancelTicket(ticketID));
    }

    /// <summary>
    /// Point Log
    /// </summary>
    public void ButtonClick_ShowLogData()
    {
        // The point log always loads the current day.
        StartCoroutine(LoadLogData(DateTime.Now));
    }
    #endregion

    #region Webservice Call
    //Ticket List and Details 
    public IEnumerator CollectTicketList(bool UnclaimOnly, DateTime dateTicket)
    {
        // The serialized Common_Request is sent as the UTF-8 body of a GET request. This is the
        // same body every request in the file sends.
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // Only the calendar day goes into the URL, in yyyy-MM-dd form, so any two times on the
        // same day give the same URL. The bool is formatted by its ToString as True or False.
        var URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketList, dateTicket.Date.ToString("yyyy-MM-dd"), UnclaimOnly);
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            // UnityWebRequest.timeout is in seconds.
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            // These replace the handlers set up by UnityWebRequest.Get: a buffer so the reply text
            // can be read, and a raw upload so the JSON body goes out with the GET.
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            // The coroutine pauses here until the request finishes or times out. The using block
            // disposes the request after the branches below have run.
            yield return www.SendWebRequest();
            // error is null only on success. When it is set, network failures are separated from
            // other failures such as HTTP error codes.
            if (www.error == null)
            {
                var resultWithModel = JsonConvert.DeserializeObject<RetailerTicketList_Response>(www.downloadHandler.text);
                if (resultWithModel.Status)
                {
                    // An empty list empties the grid, so another date never shows the last one's
                    // tickets.
                    if (resultWithModel.datalist.Count > 0)
                    {
                        // Sorted newest first by TicketID: IDs 3, 9 and 5 show as 9, 5, 3.
                        _TicketGrid.BindDataToGrid(resultWithModel.datalist.OrderByDescending(x => x.TicketID).ToList());
                    }
                    else
                    {
                        _TicketGrid.BindDataToGrid(resultWithModel.datalist);
                    }
                }
                else
                {
                    // A false Status empties the grid too and shows the server's message.
                    _TicketGrid.BindDataToGrid(new System.Collections.Generic.List<RetailerTicketList_Response.RetailerTicketList>());
                    _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDataLoad, resultWithModel.Message, ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
                }
            }
            else if (www.isNetworkError)
            {
                // Network failures use the Ethernet category, which OnSystemError_Handler maps to
                // the login scene. The error text passes through TruncateLongString with 100 as
                // its argument.
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                // Other failures use the Warning category, which the handler leaves on this
                // screen.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDataLoad, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
            }
        }
    }

    //Claim Ticket
    IEnumerator ClaimTicket(string TicketID)
    {
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // The retailer's AutoClaim value goes into the claim URL next to the ticket ID.
        var URL = string.Format(Static_ServiceVariable.ServiceURL_TicketClaim, TicketID.ToString(), Static_RuntimeVariable.Retailer_Data.AutoClaim);
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var resultClaimResponse = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (resultClaimResponse.Status)
                {
                    // The server returns the new balance, and it replaces the cached retailer
                    // balance before the popup and the receipt.
                    Static_RuntimeVariable.Retailer_Data.Balance = resultClaimResponse.Balance;
                    _PopupMessageBox.ShowPopup(resultClaimResponse.Message, ErrorSeverity.Success, 2);
                    // The receipt uses the ticket ID as passed in. DrawTime and ClaimTime are
                    // converted with Convert.ToDateTime.
                    printController.PrintClaim(resultClaimResponse.DrawName, TicketID, resultClaimResponse.GameID, Convert.ToDateTime(resultClaimResponse.DrawTime), resultClaimResponse.PlayAmt, resultClaimResponse.ClaimAmt, Convert.ToDateTime(resultClaimResponse.ClaimTime));
                }
                else
                {
                    _PopupMessageBox.ShowPopup(resultClaimResponse.Message, ErrorSeverity.Warning, 2);
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                // Non-network claim failures show a Warning with the claim error title, so the
                // screen stays put.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
            }
        }
    }

    //Claim All
    IEnumerator ClaimTicketAll()
    {
        // No ticket ID or flag goes into this URL. The body is the same Common_Request as the
        // other requests.
        var URL = string.Format(Static_ServiceVariable.ServiceURL_TicketClaimAll);
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                // An empty reply body makes JsonConvert return null. The null checks below then
                // show no popup at all.
                var resultClaimResponse = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                // An accepted claim updates the balance and shows a success popup; a refusal shows
                // the server's message and keeps the balance. No receipt is printed for a bulk
                // claim.
                if (resultClaimResponse != null && resultClaimResponse.Status)
                {
                    Static_RuntimeVariable.Retailer_Data.Balance = resultClaimResponse.Balance;
                    _PopupMessageBox.ShowPopup(resultClaimResponse.Message, ErrorSeverity.Success, 2);
                }
                else if (resultClaimResponse != null)
                {
                    _PopupMessageBox.ShowPopup(resultClaimResponse.Message, ErrorSeverity.Warning, 2);
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
            }
        }
    }

    //Cancel Ticket
    IEnumerator CancelTicket(string Barcode)
    {
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // The barcode string is inserted into the cancel URL as it stands.
        var URL = string.Format(Static_ServiceVariable.ServiceURL_TicketCancel, Barcode.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var resultWithModel = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (resultWithModel.Status)
                {
                    // On success the balance is updated, then the cancel receipt prints, then a
                    // fixed success message is shown instead of the server's message.
                    Static_RuntimeVariable.Retailer_Data.Balance = resultWithModel.Balance;
                    printController.PrintCancel(resultWithModel.DrawName, Barcode, resultWithModel.GameID, Convert.ToDateTime(resultWithModel.DrawTime), resultWithModel.PlayAmt, Convert.ToDateTime(resultWithModel.CancelTime));
                    _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_CancelSuccedded, ErrorSeverity.Success, 2);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(resultWithModel.Message, ErrorSeverity.Warning, 2);
                }
            }
            else
            {
                // Any transport failure here, network or not, shows only a Danger popup. No error
                // dialog opens, so no scene change follows.
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketCancelError, ErrorSeverity.Danger, 2);
            }
        }
    }


    private System.Collections.IEnumerator DetailsTicketForReprint(int TicketID)
    {
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketDetails, TicketID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var ReturnData = JsonConvert.DeserializeObject<RetailerTicketDetails_Response>(www.downloadHandler.text);
                // A false Status ends the coroutine with nothing printed and no message.
                if (!ReturnData.Status) yield break;
                // The ticket must be in the list currently bound to _TicketGrid, because its game
                // name, times, sale point and barcode are read from that row.
                var TicketInfo = _TicketGrid.Data.FirstOrDefault(x => x.TicketID == TicketID);
                // Server item rows are turned into the ticket-post detail shape that PrintTicket
                // takes. Qnty and Point are converted with Convert.ToDecimal.
                var details = ReturnData.datalist.Select(x => new Models.TicketPost_Request.TicketDetails
                {
                    Item = x.Item,
                    Qnty = Convert.ToDecimal(x.Qnty),
                    Point = Convert.ToDecimal(x.Point),
                    ChanceID = x.ChanceID
                }).ToList();
                // _width is passed to PrintTicket. It stays true except for LCHorse and G1D.
                bool _width = true;

                if (Static_RuntimeVariable.SelectedGameType == GameType.LCHorse)
                {
                    // An LCHorse item such as 7 becomes "7-" followed by the name
                    // GetHorseNameByResult returns for 7.
                    details.ForEach(x => { x.Item = x.Item + "-" + Static_Function.GetHorseNameByResult(x.Item); });
                    _width = false;
                }
                if (Static_RuntimeVariable.SelectedGameType == GameType.GP3)
                {
                    // GP3 rewrites each item using its ChanceID as well as its text.
                    details.ForEach(x => { x.Item = Static_Function.Pick3PrintItemChange(x.Item, x.ChanceID); });
                }
                if (Static_RuntimeVariable.SelectedGameType == GameType.G1D)
                {
                    // G1D puts the draw name from the grid row in front of each item.
                    details.ForEach(x => { x.Item = TicketInfo.DrawName + x.Item; });
                    _width = false;
                }
                if (Static_RuntimeVariable.SelectedGameType == GameType.G20D)
                {
                    details.ForEach(x => { x.Item = Static_Function.G2DPrintItemChange(x.Item); });
                }
                if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
                {
                    details.ForEach(x => { x.Item = Static_Function.G4DPrintItemChange(x.Item); });
                }

                // Items are sorted by their rewritten text using string order, so "10" prints
                // before "9". The game type is passed as its integer value.
                printController.PrintTicket(TicketInfo.GameName, Static_FixedVariable.gstno, TicketInfo.GameID, TicketInfo.DrawTime, TicketInfo.TicketTime, TicketInfo.SalePoint, details.OrderBy(x => x.Item).ToList(), TicketInfo.Barcode.ToString(), true, _width, (int)Static_RuntimeVariable.SelectedGameType);
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                // Non-network failures here use the Server category, which the handler maps to
                // reloading the current scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
            }
        }
    }

    #endregion

    #region Point Log
    //Webservice call
    public IEnumerator LoadLogData(DateTime logDate)
    {
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        // The log URL carries only the date part in yyyy-MM-dd form.
        var URL = string.Format(Static_ServiceVariable.ServiceURL_PointLogList, logDate.ToString("yyyy-MM-dd"));
        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var resultWithModel = JsonConvert.DeserializeObject<PointLogList_Response>(www.downloadHandler.text);
                // A false Status leaves the point log grid unchanged and shows no message.
                if (resultWithModel.Status)
                {
                    // Newest entries first, ordered by DnT.
                    grid.BindDataToGrid(resultWithModel.datalist.OrderByDescending(x => x.DnT).ToList());
                }
            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                // Non-network log failures use the Server category, so closing the dialog reloads
                // the scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_PointLogLoad, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
            }
        }
    }
    #endregion

    #region System Error Handling
    /// <summary>
    /// Ethernet goes to the login scene. Server and Danger reload the current scene, which discards
    /// this screen's loaded lists. Every other category only closes the dialog.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                break;
            case ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Warning:
                break;
            case ErrorCategory.Printer:
                break;
            case ErrorCategory.Password:
                break;
            case ErrorCategory.Update:
                break;
            case ErrorCategory.Gift:
                break;
            case ErrorCategory.Settings:
                break;
            default:
                break;
        }
        // The dialog is closed in every case, including after a LoadScene call. A non-additive
        // LoadScene in Unity completes on a later frame, so this still runs on the current
        // objects.
        _ErrorDialog.CloseError();
    }
    #endregion

    #region Keyboard function
    void Update()
    {
        // Keys are checked only on frames where some key went down.
        if (Input.anyKeyDown)
        {
            this.KeyboardFunction();
        }
    }
    private void KeyboardFunction()
    {
        // While LockUserInput is set, every key is ignored.
        if (Static_RuntimeVariable.LockUserInput) return;
        // Either the close key or the game-navigation key returns to the game scene.
        if (Input.GetKeyDown(Static_Keyboard.Key_Close) || Input.GetKeyDown(Static_Keyboard.Key_NavGame))
        {
            this.ButtonClick_BackToGame();
        }
    }
    #endregion
}


//Ticket Details
public class TicketItemDetails : MonoBehaviour
{
    #region Unity inspector views
    [SerializeField] TicketItemGridAdapter grid;
    [SerializeField] public ErrorMessageBox _ErrorDialog;
    #endregion
    /// <summary>
    /// This one empty list is bound each time the window opens, so the previous ticket's items are
    /// cleared while the new ones load.
    /// </summary>
    System.Collections.Generic.List<Models.RetailerTicketDetails_Response.RetailerTicketDetails> blankDetailsList = new System.Collections.Generic.List<RetailerTicketDetails_Response.RetailerTicketDetails>();
    //Window Action
    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }
    public void ShowWindow(int TicketID, string drawName)
    {
        this.gameObject.SetActive(true);
        // The grid is cleared before the request starts, so a failed fetch leaves it empty.
        grid.BindDataToGrid(this.blankDetailsList);
        StartCoroutine(DetailsTicket(TicketID, drawName));

    }
    // Ticket Details Load
    private IEnumerator DetailsTicket(int TicketID, string drawName)
    {
        var postData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));
        var URL = string.Format(Static_ServiceVariable.ServiceURL_RetailerTicketDetails, TicketID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(URL))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(postData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();
            if (www.error == null)
            {
                var resultWithModel = JsonConvert.DeserializeObject<RetailerTicketDetails_Response>(www.downloadHandler.text);
                // Items are rewritten for display before binding. G1D items go through Prefix1D
                // with the draw name, and G20D items through G2DPrintItemChange. Other game types
                // show the items as returned.
                if (Static_RuntimeVariable.SelectedGameType == GameType.G1D)
                {
                    if (resultWithModel != null && resultWithModel.datalist.Count > 0)
                    {
                        resultWithModel.datalist.ForEach(x => { x.Item = Static_Function.Prefix1D(x.Item, drawName); });
                    }
                }
                else if (Static_RuntimeVariable.SelectedGameType == GameType.G20D)
                {
                    if (resultWithModel != null && resultWithModel.datalist.Count > 0)
                    {
                        resultWithModel.datalist.ForEach(x => { x.Item = Static_Function.G2DPrintItemChange(x.Item); });
                    }
                }
                // The grid is filled only when Status is true; otherwise it stays empty from
                // ShowWindow.
                if (resultWithModel.Status)
                {
                    grid.BindDataToGrid(resultWithModel.datalist);
                }

            }
            else if (www.isNetworkError)
            {
                _ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
            }
            else
            {
                // Non-network failures use the Server category, which this window's handler maps
                // to reloading the scene.
                _ErrorDialog.ShowError(Static_FixedVariable.Message_TicketDetailsError, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
            }
        }
    }

    #region System Error Handling
    /// <summary>
    /// Same category mapping as the ticket screen: login for Ethernet, scene reload for Server and
    /// Danger, and only a close for the rest.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                break;
            case ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Warning:
                break;
            case ErrorCategory.Printer:
                break;
            case ErrorCategory.Password:
                break;
            case ErrorCategory.Update:
                break;
            case ErrorCategory.Gift:
                break;
            case ErrorCategory.Settings:
                break;
            default:
                break;
        }
        _ErrorDialog.CloseError();
    }
    #endregion
}

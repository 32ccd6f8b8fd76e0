/*
 * Shows the retailer point log for one day. It requests that date's entries from the service,
 * lists them newest first in the grid, and fills in the sale, claim and difference totals. A
 * failure opens the error dialog, and the error's category later decides in OnSystemError_Handler
 * whether to go to login or reload the scene. The close key and CloseScene both return to the
 * scene of the selected game type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using Models;
using Assets.scripts.Utility;
using Newtonsoft.Json;
using UnityEngine.Networking;
using static Static.Static_FixedVariable;
using static Static.Static_RuntimeVariable;
using static Static.Static_ServiceVariable;
using static Static.Static_Function;
using static Static.Static_Keyboard;
using UnityEngine.SceneManagement;

public class PointLog : MonoBehaviour
{
    [SerializeField]
    public popupScript _PopupMessageBox;

    [SerializeField]
    public ErrorMessageBox _ErrorDialog;

    [SerializeField]
    PointLogGridAdapter grid;

    [SerializeField]
    public DateSelector _SelectedDate;

    [SerializeField]
    public Text TextTotalSale;

    [SerializeField]
    public Text TextTotalWin;

    [SerializeField]
    public Text EndPoint;

    public void Start()
    {
        // The first load uses today's date; later reloads take the date from the date selector.
        var reportDate = DateTime.Now;

        StartCoroutine(LoadLogData(reportDate));
    }

    public void LoadLogData()
    {
        StartCoroutine(LoadLogData(_SelectedDate.SelectedDate));
    }

    public IEnumerator LoadLogData(DateTime logDate)
    {
        // The common request object is sent as a UTF-8 JSON body on a GET request, and the date
        // goes into the URL template as yyyy-MM-dd.
        var data = (new UTF8Encoding()).GetBytes(JsonConvert.SerializeObject(Common_Request));

        var url = string.Format(ServiceURL_PointLogList, logDate.ToString("yyyy-MM-dd"));

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(data);
            www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
            yield return www.SendWebRequest();

            if (www.error == null)
            {
                var json = JsonConvert.DeserializeObject<PointLogList_Response>(www.downloadHandler.text);

                if (json.Status)
                {
                    // Sorting DnT descending puts the latest entry at the top.
                    grid.BindDataToGrid(json.datalist.OrderByDescending(x => x.DnT).ToList());
                }

                // Only rows typed exactly "Ticket Bet" or "Ticket Claim" count. For example, bets
                // of 10 and 20 with one claim of 5 show Total Sale 30.00, Total Claim 5.00 and
                // Sale - Claim 25.00.
                var SaleReport = json.datalist.Where(x => x.TicketAdjType == "Ticket Bet").Sum(x => x.MinusPoint);
                var WinReport = json.datalist.Where(x => x.TicketAdjType == "Ticket Claim").Sum(x => x.AddPoint);
                TextTotalSale.text = "Total Sale: " + SaleReport.ToString("0.00");
                TextTotalWin.text = "Total Claim: " + WinReport.ToString("0.00");
                EndPoint.text = "Sale - Claim: " + (SaleReport - WinReport).ToString("0.00");

            }
            else if (www.isNetworkError)
            {
                // Network failures use the Ethernet category, which OnSystemError_Handler answers
                // by loading the login scene.
                _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            }
            else
            {
                // Other request errors use the Server category, which reloads the current scene.
                _ErrorDialog.ShowError(Message_PointLogLoad, TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
            }
        }
    }

    public void CloseScene()
    {
        SceneManager.LoadScene(SceneNameByGameTypeID((int)SelectedGameType));
    }

    /// <summary>
    /// Ethernet goes to login, while Server and Danger reload the active scene. Every other
    /// category only closes the dialog.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                // go to login page
                SceneManager.LoadScene(SceneName_Login);
                break;
            case ErrorCategory.Server:
                // go to current page for reload
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ErrorCategory.Danger:
                // go to current page for reload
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

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    private void KeyboardFunction()
    {
        // Key input is ignored while LockUserInput is set; otherwise the close key leaves the
        // scene.
        if (LockUserInput)
            return;

        if (Input.GetKeyDown(Key_Close))
        {
            CloseScene();
        }

    }
}

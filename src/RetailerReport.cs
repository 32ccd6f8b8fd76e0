/*
 * Builds a retailer sales report for a date range, shows per-row data and column totals, and can
 * print a summary. Start finds a PrintHandler in the scene, hands it the popup box and connects
 * the printer. ShowReport turns a preset or the two date selectors into _fromDate and _toDate,
 * writes them back to the selectors, and starts the fetch coroutine. PrintReport later reuses
 * those same fields with the grid's current rows, so it reflects the last requested range. Errors
 * go to the error dialog, and OnSystemError_Handler decides whether a scene is reloaded.
 */
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Static.Static_FixedVariable;
using static Static.Static_RuntimeVariable;
using static Static.Static_ServiceVariable;

public class RetailerReport : MonoBehaviour
{
    /// <summary>
    /// The int values are what ShowReport receives, so callers pass these exact numbers. Reordering
    /// or renumbering the members changes which range a caller gets.
    /// </summary>
    public enum ReportDate : int
    {
        Today = 0,
        Yesterday = 1,
        ThisWeek = 2,
        LastWeek = 3,
        ThisMonth = 4,
        LastMonth = 5,
        DateRange = 6
    };
    [SerializeField] public ReportGridAdapter grid;
    [SerializeField] public ErrorMessageBox _ErrorDialog;
    [SerializeField] public UnityEngine.UI.Text
         TextTotalSale,
         TextTotalClaim,
         TextTotalEndPnt,
         TextTotalCommi,
         TextTotalBonus,
         TextTotalNTP,
         TextDateRange;

    /// <summary>
    /// These hold the range from the most recent ShowReport call. PrintReport prints this range,
    /// not the values in the selectors at print time.
    /// </summary>
    private DateTime _fromDate;
    private DateTime _toDate;

    [SerializeField] public DateSelector DateFrom;
    [SerializeField] public DateSelector DateTo;

    PrintHandler printController;
    [SerializeField] private popupScript _PopupMessageBox;
    void Start()
    {
        // If no PrintHandler exists in the scene, printController stays null and no printer is
        // connected.
        printController = FindObjectOfType<PrintHandler>() as PrintHandler;
        if (printController != null)
        {
            printController.popupMsg = _PopupMessageBox;
            printController.ConnectPrinter();
        }
    }

    /// <summary>
    /// A number outside 0 to 6 hits the default case, so the previous range is kept unchanged.
    /// Before any earlier call, that range is default(DateTime).
    /// </summary>
    public void ShowReport(int reportDate)
    {
        // Now carries the time of day, but only the date part reaches the URL and labels.
        DateTime today = DateTime.Now;
        switch ((ReportDate)reportDate)
        {
            case ReportDate.Today:
                _fromDate = today;
                _toDate = today;
                break;
            case ReportDate.Yesterday:
                _fromDate = today.AddDays(-1);
                _toDate = today.AddDays(-1);
                break;
            case ReportDate.ThisWeek:
                // Converts DayOfWeek, where Sunday is 0, into days since Monday. Monday gives 0,
                // Saturday gives 5, and Sunday is forced to 6. For example, Wednesday (3) gives 2,
                // so Monday lies two days back.
                int dayOfTheWeek;
                if (today.DayOfWeek == DayOfWeek.Sunday)
                {
                    dayOfTheWeek = 6;
                }
                else
                {
                    dayOfTheWeek = (int)today.DayOfWeek - 1;
                }
                DateTime mondayThisWeek = today.AddDays(-dayOfTheWeek);
                _fromDate = mondayThisWeek;
                _toDate = today;
                break;
            case ReportDate.LastWeek:
                // Uses the same Monday-based offset. Last week then runs from seven days before
                // this Monday to the day before it, which is Sunday. On a Sunday the offset is 6,
                // so this Monday is six days back.
                int currentDayOfTheWeek = (int)today.DayOfWeek - 1; //current week monday is 0
                if (today.DayOfWeek == DayOfWeek.Sunday)
                {
                    currentDayOfTheWeek = 6;
                }
                DateTime currentWeekFirstDate = today.AddDays(-currentDayOfTheWeek);
                DateTime mondayLastWeek = currentWeekFirstDate.AddDays(-7);
                DateTime sundayLastWeek = currentWeekFirstDate.AddDays(-1);

                _fromDate = mondayLastWeek;
                _toDate = sundayLastWeek;
                break;
            case ReportDate.ThisMonth:
                DateTime firstDateOfMonth = new DateTime(today.Year, today.Month, 1);
                _fromDate = firstDateOfMonth;
                _toDate = today;
                break;
            // Going back one month from the first of the month gives the first of last month.
            // Adding a month and subtracting a day then gives last month's final day, for example
            // 28 or 29 for February.
            case ReportDate.LastMonth:
                DateTime currentMonthFirstDate = new DateTime(today.Year, today.Month, 1);
                DateTime lastMonthFirstDate = currentMonthFirstDate.AddMonths(-1);

                DateTime previousMonth = new DateTime(lastMonthFirstDate.Year, lastMonthFirstDate.Month, 1);
                DateTime previousMonthLastDate = previousMonth.AddMonths(1).AddDays(-1);

                _fromDate = lastMonthFirstDate;
                _toDate = previousMonthLastDate;
                break;
            // Whatever the selectors hold is used as-is, including a start date later than the end
            // date.
            case ReportDate.DateRange:
                _fromDate = DateFrom.SelectedDate;
                _toDate = DateTo.SelectedDate;
                break;
            default:
                break;
        }

        this.gameObject.SetActive(true);

        // Writing the range back lets the selectors show the dates that a preset produced.
        DateFrom.SelectedDate = _fromDate;
        DateTo.SelectedDate = _toDate;
        StartCoroutine(CollectReportData(_fromDate, _toDate));
    }

    private IEnumerator CollectReportData(DateTime fromDate, DateTime toDate)
    {
        var encoding = new UTF8Encoding();
        byte[] bodyRaw = encoding.GetBytes(JsonConvert.SerializeObject(Common_Request));
        // The URL template takes two placeholders, the start and end dates, both formatted as
        // yyyy-MM-dd.
        var url = string.Format(ServiceURL_RetailerSaleReport, fromDate.ToString("yyyy-MM-dd"), toDate.ToString("yyyy-MM-dd"));

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bodyRaw);
            www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
            yield return www.SendWebRequest();

            if (www.error == null)
            {
                RetailerSaleReport_Response _Response = JsonConvert.DeserializeObject<RetailerSaleReport_Response>(www.downloadHandler.text);

                // The rows are bound directly and each column is summed into its total label with
                // two decimals, so a sum of 12.5 shows as 12.50.
                grid.BindDataToGrid(_Response.datalist);
                TextTotalSale.text = _Response.datalist.Sum(x => x.SalePoint).ToString("0.00");
                TextTotalClaim.text = _Response.datalist.Sum(x => x.ClaimPoint).ToString("0.00");
                TextTotalEndPnt.text = _Response.datalist.Sum(x => x.EndsPoint).ToString("0.00");
                TextTotalCommi.text = _Response.datalist.Sum(x => x.Commi).ToString("0.00");
                TextTotalBonus.text = _Response.datalist.Sum(x => x.BONUS).ToString("0.00");
                TextTotalNTP.text = _Response.datalist.Sum(x => x.NTP).ToString("0.00");
                // The range label puts the end date on its own line and uses day-first dates.
                TextDateRange.text = fromDate.ToString("dd-MM-yyyy") + " -" + Environment.NewLine + toDate.ToString("dd-MM-yyyy");
            }
            else
            {
                // A connection-level failure sends the user toward login through the Ethernet
                // category. Other errors use Server, which reloads this scene.
                if (www.isNetworkError == true)
                {
                    _ErrorDialog.ShowError(Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                }
                else
                {
                    _ErrorDialog.ShowError(Message_UnableToCollectReport, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
                }
            }
        }
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    public void PrintReport()
    {
        // Totals are recomputed from the rows currently bound to the grid. If the grid holds no
        // rows, the method returns without printing.
        var list = grid.Data.ToList();

        if (list == null || list.Count < 1) { return; }

        var sale = list.Sum(x => x.SalePoint);
        var claim = list.Sum(x => x.ClaimPoint);
        var endPoint = list.Sum(x => x.EndsPoint);
        var comis = list.Sum(x => x.Commi);
        var bonus = list.Sum(x => x.BONUS);
        var net = list.Sum(x => x.NTP);

        // Retailer code, user name, balance and the current draw time come from the shared runtime
        // data, not from the report response.
        printController.PrintReport(Retailer_Data.Code,
                                     Retailer_Data.UserName,
                                     _fromDate,
                                     _toDate,
                                     sale,
                                     claim,
                                     endPoint,
                                     comis,
                                     bonus,
                                     net,
                                     Draw_Data.CurrentTime,
                                     Retailer_Data.Balance);
    }
    
    /// <summary>
    /// Ethernet loads the login scene, while Server and Danger reload the active scene. The other
    /// categories only close the dialog, and the dialog is closed in every case.
    /// </summary>
    public void OnSystemError_Handler(ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case ErrorCategory.Ethernet:
                SceneManager.LoadScene(SceneName_Login);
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
}

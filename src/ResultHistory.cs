/*
 * Shows one day's draw results in a scrolling grid, fetched from a web service. On Start the
 * grid's row prefab is chosen from the selected game type and the grid is initialized. Opening the
 * window loads today's results, and LoadResult reloads them for the date held by the date
 * selector. The fetch coroutine binds rows with the newest draw first and routes failures to the
 * error dialog. OnSystemError_Handler then maps an error category to a scene load or to nothing.
 */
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
using static Static.Static_RuntimeVariable;
using static Static.Static_ServiceVariable;
using static Static.Static_FixedVariable;
using UnityEngine.UI;

public class ResultHistory : MonoBehaviour
{
    [SerializeField] private ResultHistGridAdapter grid;
    [SerializeField] public ErrorMessageBox _ErrorDialog;
    [SerializeField] public DateSelector _SelectedDate;
    [SerializeField] private RectTransform RowPrefab100D;
    [SerializeField] private RectTransform RowPrefab20D;
    [SerializeField] private RectTransform RowPrefabNormal;
    void Start()
    {       
        GridCellPrefabSwitch();
    }

    /// <summary>
    /// Each branch assigns the prefab before calling Init, so Init sees the row layout for the
    /// current game type. Any type other than G100D and G20D falls back to the normal row.
    /// </summary>
    public void GridCellPrefabSwitch()
    {
        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
        {
            grid.Parameters.Grid.CellPrefab = RowPrefab100D;
            grid.Init();
        }
        else if (Static_RuntimeVariable.SelectedGameType == GameType.G20D)
        {
            grid.Parameters.Grid.CellPrefab = RowPrefab20D;
            grid.Init();
        }
        else
        {
            grid.Parameters.Grid.CellPrefab = RowPrefabNormal;
            grid.Init();
        }
    }

    public void LoadResult()
    {
        // Uses whatever date the selector currently holds. The grid changes only when the
        // coroutine's response arrives, not when this returns.
        StartCoroutine(CollectResultData(_SelectedDate.SelectedDate));
    }
    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowResultWindow()
    {
        // Activation comes first because Unity cannot start a coroutine on an inactive object.
        this.gameObject.SetActive(true);
        DateTime today = DateTime.Now;
        StartCoroutine(CollectResultData(today));
    }
    public IEnumerator CollectResultData(DateTime date)
    {
        var encoding = new UTF8Encoding();
        // The shared common request is serialized to JSON and attached as a raw body, even though
        // the request is a GET.
        byte[] bodyRaw = encoding.GetBytes(JsonConvert.SerializeObject(Common_Request));
        // The date fills the URL template as zero-padded yyyy-MM-dd, so single-digit months and
        // days get a leading zero.
        var url = string.Format(ServiceURL_ResultList, date.ToString("yyyy-MM-dd"));
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(bodyRaw);
            www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
            yield return www.SendWebRequest();

            // A null error counts as success. The body is then parsed without any guard, and a
            // false Status empties the grid and shows the server's message.
            if (www.error == null)
            {
                GetRecentResult_Response _Response = JsonConvert.DeserializeObject<GetRecentResult_Response>(www.downloadHandler.text);
                if (_Response.Status == true)
                {
                    // Sorting by DrawTime descending puts the latest draw at the top of the grid.
                    grid.BindDataToGrid(_Response.datalist.OrderByDescending(x => x.DrawTime).ToList());
                }
                else
                {
                    grid.BindDataToGrid(new System.Collections.Generic.List<GetRecentResult_Response.RecentResultList>());
                    _ErrorDialog.ShowError(Message_TicketDataLoad, _Response.Message, ErrorSeverity.Warning, "Reload", ErrorCategory.Warning);
                }
            }
            else
            {
                // Connection-level failures use the Ethernet category and a "Login" button, which
                // the handler below maps to the login scene. Any other request error uses Server,
                // which reloads this scene. Error text is cut to 100 characters.
                if (www.isNetworkError == true)
                {
                    _ErrorDialog.ShowError(Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
                }
                else
                {
                    _ErrorDialog.ShowError(Message_TicketDataLoad, Static_Function.TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server);
                }
            }
        }        
    }

    /// <summary>
    /// Ethernet loads the login scene, while Server and Danger reload the active scene. Every other
    /// category only closes the dialog. The dialog is closed in every case, after any scene load
    /// has been requested.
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

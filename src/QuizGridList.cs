/*
 * Drives a grid of QuizGridItem cards: the user picks a draw and a series through two dropdowns,
 * then the draw's quiz records are fetched and bound to the cards. ShowWindow blanks the cards,
 * sets the date to now, and fills the draw list. When the date is the current draw's day and the
 * cached TodaysAllDrawList is not empty, the list comes from that cache; otherwise GetDrawList
 * fetches it over the network. ShowWindow also fills the chance list, preselects the current draw
 * and series, and refreshes when a draw ID is set. The dropdown handlers turn an option index into
 * a key by position in DrawIDValueMap or ChanceIDValueMap, so each map must be filled in the same
 * order as its dropdown's options. _selectedDrawID and _selectedSeriesID are the state that
 * ButtonClickRefresh sends.
 */
using Models;
using Assets.scripts.Models;
using Newtonsoft.Json;
using Static;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Quiz List
/// </summary>
public class QuizGridList : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Quiz List Member Data Connector 
    /// </summary>
    [SerializeField]
    private List<QuizGridItem> quizGridItems;

    /// <summary>
    /// Date Selector
    /// </summary>
    [SerializeField]
    public DateSelector dateSelector;

    /// <summary>
    /// Draw Dropdown UI
    /// </summary>
    [SerializeField]
    private Dropdown DrawDropdown;

    /// <summary>
    /// Chance Dropdown UI
    /// </summary>
    [SerializeField]
    private Dropdown ChanceDropdown;

    /// <summary>
    /// Selected Draw ID
    /// </summary>
    private int _selectedDrawID;

    /// <summary>
    /// Selected Series ID
    /// </summary>
    private int _selectedSeriesID;

    /// <summary>
    /// DrawList
    /// </summary>
    private Dictionary<int, string> DrawIDValueMap = new Dictionary<int, string>();

    /// <summary>
    /// ChanceList
    /// </summary>
    private Dictionary<int, string> ChanceIDValueMap = new Dictionary<int, string>();

    #endregion

    #region Unity Methods

    /// <summary>
    /// Bind Data
    /// </summary>
    private void Start()
    {
        // Every card is bound to an empty record before any data arrives, so the grid starts blank
        // rather than hidden.
        this.quizGridItems.ForEach(x =>
        {
            x.BindData(new QuizData_Response.QuizData());
        });
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Show Window
    /// </summary>
    public void ShowWindow()
    {
        // Cards are blanked on every show so results from an earlier opening do not stay visible
        // while new data loads.
        this.quizGridItems.ForEach(x =>
        {
            x.BindData(new QuizData_Response.QuizData());
        });

        // The date is set before FillDrawList because that method compares it with the current
        // draw's day to choose between the cache and the network.
        this.dateSelector.SelectedDate = DateTime.Now;

        // Both maps are filled before the preselection below reads them. When the draw list goes
        // to the network, DrawIDValueMap is still empty at this point, so the draw preselection is
        // skipped.
        this.FillDrawList();
        this.FillChanceList();

        try
        {
            // Selecting the current draw and series needs the lists filled first; a lookup that
            // finds nothing gives index -1, and any exception here leaves the dropdowns as they
            // are. A value that does not change raises no event, so the IDs are taken here too.
            if (Static_RuntimeVariable.Draw_Data != null && DrawIDValueMap.Count > 0)
            {
                DrawDropdown.value = DrawIDValueMap.Keys.ToList().IndexOf(Static_RuntimeVariable.Draw_Data.GameID);
                DrawDropdown_Changed(DrawDropdown.value);
            }
            // For G100D and G20D the series keys are 0–19, so ActiveSeriesCnR finds its own index.
            // For other game types the only key is 1, so any other value gives -1, ElementAt
            // throws, and the catch leaves the current selection.
            ChanceDropdown.value = ChanceIDValueMap.Keys.ToList().IndexOf(Static_RuntimeVariable.G100D.ActiveSeriesCnR);
            ChanceDropdown_Changed(ChanceDropdown.value);
        }
        catch (Exception)
        {

        }

        // _selectedDrawID starts at 0, so a first show with no preselected draw fetches nothing; a
        // later show may refresh with the draw chosen before.
        if (this._selectedDrawID > 0)
        {
            this.ButtonClickRefresh();
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Fill Draw List
    /// </summary>
    private void FillDrawList()
    {
        // Check if todays list is there
        if (Static_RuntimeVariable.TodaysAllDrawList.Count > 0)
        {
            // yes
            if (this.dateSelector.SelectedDate.Date == Static_RuntimeVariable.Draw_Data.CurrentTime.Date)
            {
                // The dropdown and the map are rebuilt together from the cache, keeping only draws
                // of the selected game type. A repeated GameID would make Dictionary.Add throw.
                this.DrawDropdown.ClearOptions();
                this.DrawIDValueMap.Clear();

                foreach (DrawTimeList_Response.DrawTimeList draw in Static_RuntimeVariable.TodaysAllDrawList.Where(x => x.GameTypeID == (int)Static_RuntimeVariable.SelectedGameType).ToList())
                {
                    // Labels use a two-digit year and a 12-hour clock with AM/PM.
                    this.DrawIDValueMap.Add(draw.GameID, draw.DrawTime.ToString("dd-MM-yy hh:mm:ss tt"));
                }
                List<string> DrawList = this.DrawIDValueMap.Select(draw => draw.Value).ToList();
                this.DrawDropdown.AddOptions(DrawList);
            }
            else
            {
                // Any date other than the current draw's day goes to the network.
                StartCoroutine(GetDrawList(this.dateSelector.SelectedDate.Date));
            }
        }
        else
        {
            // An empty cache also goes to the network, whatever the date.
            StartCoroutine(GetDrawList(this.dateSelector.SelectedDate.Date));
        }
    }

    /// <summary>
    /// Fill Chance List
    /// </summary>
    private void FillChanceList()
    {
        // Check if the game type has series
        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D || Static_RuntimeVariable.SelectedGameType == GameType.G20D)
        {
            this.ChanceIDValueMap.Clear();
            this.ChanceDropdown.ClearOptions();

            // Game types with series get twenty entries keyed 0 to 19, named by
            // Static_Function.SeriesNameByIndex.
            for (int series = 0; series < 20; series++)
            {
                ChanceIDValueMap.Add(series, Static_Function.SeriesNameByIndex(series, Static_RuntimeVariable.SelectedGameType));
            }
            List<string> ChanceList = this.ChanceIDValueMap.Select(draw => draw.Value).ToList();
            this.ChanceDropdown.AddOptions(ChanceList);
        }
        else
        {
            this.ChanceIDValueMap.Clear();
            this.ChanceDropdown.ClearOptions();
            // Other game types get a single "Contest" entry keyed 1.
            ChanceIDValueMap.Add(1, "Contest");
            List<string> ChanceList = this.ChanceIDValueMap.Select(draw => draw.Value).ToList();
            this.ChanceDropdown.AddOptions(ChanceList);
        }
    }

    #endregion

    #region Interactable methods

    /// <summary>
    /// DrawDropdown Changed
    /// </summary>
    public void DrawDropdown_Changed(int selectedIndex)
    {
        // The index is mapped to a key by position, e.g. index 2 gives the third GameID added. An
        // index outside the map, such as -1, throws ArgumentOutOfRangeException.
        this._selectedDrawID = this.DrawIDValueMap.ElementAt(selectedIndex).Key;
    }

    /// <summary>
    /// ChanceDropdown Changed
    /// </summary>
    public void ChanceDropdown_Changed(int selectedIndex)
    {
        this._selectedSeriesID = this.ChanceIDValueMap.ElementAt(selectedIndex).Key;
    }

    /// <summary>
    /// Date Changed
    /// </summary>
    public void DateChanged()
    {
        // A date change always fetches, even for the current draw's day; GetDrawList then
        // refreshes the cache for that day.
        StartCoroutine(this.GetDrawList(this.dateSelector.SelectedDate.Date));
    }

    /// <summary>
    /// Button Click Refresh
    /// </summary>
    public void ButtonClickRefresh()
    {
        // Sends whatever IDs are stored. Unlike ShowWindow, there is no check for a zero draw ID.
        StartCoroutine(this.GetQuizDataList(this._selectedDrawID, this._selectedSeriesID));
    }
    #endregion

    #region Networks

    /// <summary>
    /// Get Data by network
    /// </summary>
    /// <param name="DrawID">Draw ID</param>
    /// <param name="ChanceID">Series ID</param>
    private IEnumerator GetQuizDataList(int DrawID, int ChanceID)
    {
        //Convert request data to bytes
        Common_Request request = Static_RuntimeVariable.Common_Request;
        // The shared Common_Request is serialized to JSON and sent as a raw body on a GET. The URL
        // format takes DrawID and ChanceID as its two placeholders.
        byte[] PostData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(request));
        string url = string.Format(Static_ServiceVariable.ServiceURL_GetQuizData, DrawID, ChanceID);

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(PostData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            // The coroutine pauses here until the request completes or hits the timeout. A null
            // error afterwards means the transfer succeeded.
            yield return www.SendWebRequest();

            if ((www.error == null))
            {
                // Deserialization sits outside any try, so an unreadable body throws inside the
                // coroutine and the cards keep their previous content.
                QuizData_Response responseData = JsonConvert.DeserializeObject<QuizData_Response>(www.downloadHandler.text);
                if (responseData.Status)
                {
                    // Sorting by SerialID puts the record with the n-th lowest serial on card n.
                    List<QuizData_Response.QuizData> DataList = responseData.datalist.OrderBy(x => x.SerialID).ToList();

                    // Only a list of exactly 28 records is bound; any other count blanks every
                    // card.
                    if (DataList.Count != 28)
                    {
                        quizGridItems.ForEach(x =>
                        {
                            x.BindData(new QuizData_Response.QuizData());
                        });
                    }
                    else
                    {
                        // The loop indexes DataList by card position, so it relies on
                        // quizGridItems having no more than 28 entries.
                        for (int index = 0; index < quizGridItems.Count; index++)
                        {
                            QuizData_Response.QuizData data = DataList[index];
                            if (data == null)
                            {
                                // A null entry gets an empty record so its card is blanked but
                                // stays visible; passing null would hide it.
                                quizGridItems[index].BindData(new QuizData_Response.QuizData());
                            }
                            else
                            {
                                quizGridItems[index].BindData(data);
                            }
                        }
                    }
                }
                else
                {
                    // A false status blanks every card, just as a transport error does below.
                    quizGridItems.ForEach(x =>
                    {
                        x.BindData(new QuizData_Response.QuizData());
                    });
                }
            }
            else
            {
                quizGridItems.ForEach(x =>
                {
                    x.BindData(new QuizData_Response.QuizData());
                });
            }
        }
    }

    /// <summary>
    /// Get all Draw data
    /// </summary>
    private IEnumerator GetDrawList(DateTime drawDate)
    {
        //Convert request data to bytes
        Common_Request request = Static_RuntimeVariable.Common_Request;
        byte[] PostData = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(request));
        // The date goes into the URL as yyyy-MM-dd.
        string url = string.Format(Static_ServiceVariable.ServiceURL_GetTodaysAllDraw, drawDate.ToString("yyyy-MM-dd"));

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(PostData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);
            yield return www.SendWebRequest();

            if ((www.error == null))
            {
                DrawTimeList_Response responseData = JsonConvert.DeserializeObject<DrawTimeList_Response>(www.downloadHandler.text);
                if (responseData.Status)
                {
                    // The cache is replaced only when the fetched date is the current draw's day
                    // and the response is not empty, so an empty reply keeps the old cache.
                    // drawDate arrives as a Date value, so the comparison ignores time.
                    if (Static_RuntimeVariable.Draw_Data.CurrentTime.Date == drawDate)
                    {
                        if (responseData.Datalist.Count > 0)
                        {
                            Static_RuntimeVariable.TodaysAllDrawList = responseData.Datalist;
                        }
                    }


                    // The dropdown is rebuilt from this response whether or not the cache was
                    // updated.
                    this.DrawDropdown.ClearOptions();
                    this.DrawIDValueMap.Clear();

                    foreach (DrawTimeList_Response.DrawTimeList draw in responseData.Datalist.Where(x => x.GameTypeID == (int)Static_RuntimeVariable.SelectedGameType).ToList())
                    {
                        this.DrawIDValueMap.Add(draw.GameID, draw.DrawTime.ToString("dd-MM-yy hh:mm:ss tt"));
                    }
                    List<string> DrawList = this.DrawIDValueMap.Select(draw => draw.Value).ToList();
                    this.DrawDropdown.AddOptions(DrawList);
                    // The rebuilt list shows its first draw without raising a change.
                    if (this.DrawIDValueMap.Count > 0)
                        this.DrawDropdown_Changed(this.DrawDropdown.value);
                }
                else
                {
                    // On a false status, and on a transport error below, the draw list is left
                    // empty while _selectedDrawID keeps its previous value.
                    this.DrawDropdown.ClearOptions();
                    this.DrawIDValueMap.Clear();
                }
            }
            else
            {
                this.DrawDropdown.ClearOptions();
                this.DrawIDValueMap.Clear();
            }
        }
    }

    #endregion
}

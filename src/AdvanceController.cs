/*
 * Lets the user pick advance draws from a grid. RetrieveAdvanceDraw loads the draw-time list from
 * the service only while the shared cache in Static_RuntimeVariable.AdvanceDrawData is empty;
 * otherwise it drops cached entries older than the current draw. It then binds the entries for the
 * current game type to the grid. Selection changes reach listeners through SelectionChangedEvent,
 * and CountChanged publishes the selected count to shared state and to the count label.
 */
using System;
using Static;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Models;

using UnityEngine;
using UnityEngine.Networking;

using Newtonsoft.Json;
using System.Text;

using UnityEngine.UI;

using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.Core;

public class AdvanceController : MonoBehaviour
{

    [SerializeField]
    private AdvanceDrawDataAdapter dataGrid;

    [SerializeField]
    private int MaxSelectCount = 70;

    [SerializeField]
    private Text _CountText;

    public List<DrawTimeList_Response.DrawTimeList> SelectedAdvance
    {
        get
        {
            // Counts only selected entries for the current game type whose draw time is later than
            // Draw_Data.CurrentTime, so a selected draw that has passed drops out of the count.
            return dataGrid.Data.Where(x => x.IsSelected && x.GameTypeID == Static_RuntimeVariable.Common_Request.GameTypeID && x.DrawTime > Static_RuntimeVariable.Draw_Data.CurrentTime ).ToList();
        }
    }

    public UnityEngine.Events.UnityEvent SelectionChangedEvent;

    void Start()
    {

        if( dataGrid != null)
        {
            // The grid enforces this limit when a cell's toggle is switched on. It is copied here
            // so the inspector value overrides the adapter's own default.
            dataGrid.MaxSelectCount = MaxSelectCount;
        }
    }

    public System.Collections.IEnumerator RetrieveAdvanceDraw()
    {
        yield return new WaitForEndOfFrame();

        // If the request fails or the response Status is false, the cache stays empty and the grid
        // is bound to an empty list.
        if(Static_RuntimeVariable.AdvanceDrawData.Count < 1)
        {
            // The serialized common request is sent as the raw request body, with the content-type
            // header taken from Static_ServiceVariable.
            byte[] array_sendingData = (new UTF8Encoding()).GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

            string url = Static_ServiceVariable.ServiceURL_DrawTimeList;

            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(array_sendingData);
                www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    DrawTimeList_Response receivedResult = JsonConvert.DeserializeObject<DrawTimeList_Response>(www.downloadHandler.text);

                    if (receivedResult.Status)
                    {
                        Static_RuntimeVariable.AdvanceDrawData = receivedResult.Datalist;
                    }
                }
            }
        }
        else
        {
            Static_RuntimeVariable.AdvanceDrawData.RemoveAll(x => x.DrawTime < Static_RuntimeVariable.Draw_Data.DrawTime);
        }
        // Keeps entries at or after the current draw time, so the draw equal to Draw_Data.DrawTime
        // is still offered.
        dataGrid.BindDataToGrid(Static_RuntimeVariable.AdvanceDrawData.Where(x => x.GameTypeID == Static_RuntimeVariable.Common_Request.GameTypeID && x.DrawTime >= Static_RuntimeVariable.Draw_Data.DrawTime).ToList());
    }

    public void CountChanged()
    {
        // SelectedAdvance applies its filter again here, so the stored count can be lower than the
        // number of ticked cells.
        Static_RuntimeVariable.AdvanceSelectedCount = SelectedAdvance.Count;

        _CountText.text = Static_RuntimeVariable.AdvanceSelectedCount.ToString();
        UpdateTotalText();
    }

    public void SetSelection(int count)
    {
        dataGrid.SetSelection(count);
        UpdateTotalText();
    }

    public void ResetAdvance()
    {
        try
        {
            // Any exception from clearing is swallowed, so listeners are still notified and the
            // panel still hides.
            dataGrid.ClearSelection();
        }
        catch (Exception)
        {

        }
        UpdateTotalText();
        gameObject.SetActive(false);
    }

    public void ConfirmAdvanceSelection()
    {
        UpdateTotalText();
        gameObject.SetActive(false);
    }

    public void RefreshData()
    {
        StartCoroutine(RetrieveAdvanceDraw());
    }

    private void UpdateTotalText()
    {
        if (SelectionChangedEvent != null)
        {
            SelectionChangedEvent.Invoke();
        }
    }

    public void TypeBox_TextChanged(string value)
    {
        int count = 0;
        // Text that fails to parse leaves count at 0, which clears the selection. An input of -1
        // selects every entry, and larger counts are clamped to the item count.
        int.TryParse(value, out count);

        SetSelection(count);
    }
}

using System.Collections.Generic;
using System.Linq;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;
using UnityEngine.Events;

using Models;


public class AdvanceDrawDataAdapter : GridAdapter<GridParams, MyCellViewsHolder>
{
    [SerializeField]
    public UnityEvent SelectionChanged;
    /// <summary>
    /// Overwritten by AdvanceController.Start with its own MaxSelectCount.
    /// </summary>
    public int MaxSelectCount = 20;

    // The "model" aka the data
    public SimpleDataHelper<DrawTimeList_Response.DrawTimeList> Data { get; private set; }

    /// <summary>
    /// Replaces the displayed items with the given list and notifies the adapter,
    /// so the visible items and the count are updated.
    /// </summary>
    /// <param name="newItems"></param>
    public void BindDataToGrid(List<DrawTimeList_Response.DrawTimeList> newItems)
    {
        // Data is only created in Start, so a bind before that is dropped.
        if (Data == null) return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }

    #region GridAdapter implementations

    protected override void Start()
    {
        // Must exist before base.Start, which may already request cell updates.
        Data = new SimpleDataHelper<DrawTimeList_Response.DrawTimeList>(this);
        base.Start();
    }

    // This is called by the grid view when a cell views holder is created
    protected override void OnCellViewsHolderCreated(MyCellViewsHolder cellVH, CellGroupViewsHolder<MyCellViewsHolder> cellGroup)
    {
        base.OnCellViewsHolderCreated(cellVH, cellGroup);

        // We'll be needing this in case the user checks the Toggle inside the CellsHolder instance
        cellVH.Selected.onValueChanged.AddListener((bool v) => OnSelectionChanged(cellVH));
    }

    // This is called by the grid view when a cell is recycled
    protected override void UpdateCellViewsHolder(MyCellViewsHolder viewsHolder)
    {
        var model = Data[viewsHolder.ItemIndex];

        viewsHolder.UpdateViews(model);
    }

    /// <summary>
    /// Gets called when a cell's toggle's value has changed 
    /// (that cell's view being visible and the user clicked on its checkbox).
    /// Update values, and notify the listeners.
    /// </summary>
    /// <param name="cellVH"></param>
    void OnSelectionChanged(MyCellViewsHolder cellVH)
    {
        DrawTimeList_Response.DrawTimeList model = Data[cellVH.ItemIndex];

        // At the limit, checking a new cell is undone. A cell that is already selected keeps its
        // state.
        if (cellVH.Selected.isOn)
        {
            int selected = Data.List.Where(x => x.IsSelected).ToList().Count;
            if (selected >= MaxSelectCount)
            {
                if(!model.IsSelected)
                    cellVH.Selected.isOn = false;
            }
            else
            {
                model.IsSelected = true;
            }
        }
        else
            model.IsSelected = false;

        if(SelectionChanged != null)
            SelectionChanged.Invoke();

        cellVH.UpdateColor(model);
    }

    #endregion

    /// <summary>
    /// Replaces the selection. -1 selects every item. Any other count selects the first count
    /// items, clamped to 0..Data.Count, so 5 on 3 items selects 3 and -2 selects none.
    /// MaxSelectCount is not checked here.
    /// </summary>
    public void SetSelection(int count)
    {
        foreach (DrawTimeList_Response.DrawTimeList  item in Data.Where(x=> x.IsSelected))
        {
            item.IsSelected = false;
        }
        if (count == -1)
        {
            Data.List.ForEach(x => { x.IsSelected = true; });

        }
        else
        {
            for (int i = 0, n = Mathf.Clamp(count, 0, Data.Count); i < n; ++i)
                Data[i].IsSelected = true;
        }
            

            // Redraws the visible cells so their toggles and colors match the models.
            Data.NotifyListChangedExternally();
    }
    public void ClearSelection()
    {
        foreach (DrawTimeList_Response.DrawTimeList item in Data.Where(x => x.IsSelected))
        {
            item.IsSelected = false;
        }

        Data.NotifyListChangedExternally();
    }

}

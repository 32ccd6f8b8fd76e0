/*
 * Shows recent draw results in a recycling grid, formatting each cell according to the globally
 * selected game type. BindDataToGrid swaps in a new list and notifies the grid, which calls
 * UpdateCellViewsHolder for each visible cell. The draw time column is blank for RouletteSpin and
 * otherwise shows a 12-hour time. 100D and 20D fill twenty result fields, G220 and G1D build one
 * text from helper functions, and every other type shows the plain result.
 */
using System;
using UnityEngine;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using Models;
using Static;
using static Static.Static_Function;
using static Models.GetRecentResult_Response;
using static Static.Static_RuntimeVariable;

public class ResultHistGridAdapter : GridAdapter<GridParams, ResultHistViewsHolder>
{
    public SimpleDataHelper<RecentResultList> Data { get; private set; }
    protected override void Start()
    {
        Data = new SimpleDataHelper<RecentResultList>(this, true);
        base.Start();
    }
    protected override void UpdateCellViewsHolder(ResultHistViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];
        // SelectedGameType is read each time a cell is bound, so cells already on screen keep
        // their old format until the grid rebinds them.
        if (Static_RuntimeVariable.SelectedGameType == Static.GameType.RouletteSpin)
        {
            newOrRecycled.DrawTime.text = string.Empty;
        }
        else
        {
            // DrawTime is parsed with Convert.ToDateTime and shown as 12-hour hours and minutes
            // plus the culture's AM/PM designator, so 14:05 becomes 02:05 followed by the PM
            // designator.
            newOrRecycled.DrawTime.text = Convert.ToDateTime(model.DrawTime).ToString("hh:mm tt");
        }
        if (SelectedGameType == Static.GameType.G100D)
        {
            // Fields R_00 through R_19 are copied one to one. The 20D branch below does exactly
            // the same.
            newOrRecycled.R_00.text = model.R_00.ToString();
            newOrRecycled.R_01.text = model.R_01.ToString();
            newOrRecycled.R_02.text = model.R_02.ToString();
            newOrRecycled.R_03.text = model.R_03.ToString();
            newOrRecycled.R_04.text = model.R_04.ToString();
            newOrRecycled.R_05.text = model.R_05.ToString();
            newOrRecycled.R_06.text = model.R_06.ToString();
            newOrRecycled.R_07.text = model.R_07.ToString();
            newOrRecycled.R_08.text = model.R_08.ToString();
            newOrRecycled.R_09.text = model.R_09.ToString();
            newOrRecycled.R_10.text = model.R_10.ToString();
            newOrRecycled.R_11.text = model.R_11.ToString();
            newOrRecycled.R_12.text = model.R_12.ToString();
            newOrRecycled.R_13.text = model.R_13.ToString();
            newOrRecycled.R_14.text = model.R_14.ToString();
            newOrRecycled.R_15.text = model.R_15.ToString();
            newOrRecycled.R_16.text = model.R_16.ToString();
            newOrRecycled.R_17.text = model.R_17.ToString();
            newOrRecycled.R_18.text = model.R_18.ToString();
            newOrRecycled.R_19.text = model.R_19.ToString();
        }
        else if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G220)
        {
            // The cell shows the result, a "|" and then whatever GetFigureFromPatti returns for
            // that result.
            newOrRecycled.R_00.text = model.Result.ToString() + "|" + GetFigureFromPatti(model.Result);
        }
        else if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G20D)
        {
            newOrRecycled.R_00.text = model.R_00.ToString();
            newOrRecycled.R_01.text = model.R_01.ToString();
            newOrRecycled.R_02.text = model.R_02.ToString();
            newOrRecycled.R_03.text = model.R_03.ToString();
            newOrRecycled.R_04.text = model.R_04.ToString();
            newOrRecycled.R_05.text = model.R_05.ToString();
            newOrRecycled.R_06.text = model.R_06.ToString();
            newOrRecycled.R_07.text = model.R_07.ToString();
            newOrRecycled.R_08.text = model.R_08.ToString();
            newOrRecycled.R_09.text = model.R_09.ToString();
            newOrRecycled.R_10.text = model.R_10.ToString();
            newOrRecycled.R_11.text = model.R_11.ToString();
            newOrRecycled.R_12.text = model.R_12.ToString();
            newOrRecycled.R_13.text = model.R_13.ToString();
            newOrRecycled.R_14.text = model.R_14.ToString();
            newOrRecycled.R_15.text = model.R_15.ToString();
            newOrRecycled.R_16.text = model.R_16.ToString();
            newOrRecycled.R_17.text = model.R_17.ToString();
            newOrRecycled.R_18.text = model.R_18.ToString();
            newOrRecycled.R_19.text = model.R_19.ToString();
        }
        else if (Static_RuntimeVariable.SelectedGameType == Static.GameType.G1D)
        {
            // Prefix1D is given both the result and the draw name to build the text.
            newOrRecycled.R_00.text = Prefix1D(model.Result, model.DrawName);
        }
        else
            newOrRecycled.R_00.text = model.Result.ToString();
    }
    public void BindDataToGrid(System.Collections.Generic.List<RecentResultList> newItems)
    {
        if (Data == null)
            return;

        // The list is replaced wholesale, and the notify call makes the grid redraw its cells from
        // the new list.
        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }
}

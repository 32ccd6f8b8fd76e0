/*
 * Feeds point log entries into a recycling grid. BindDataToGrid replaces the list and notifies the
 * grid, which then calls UpdateCellViewsHolder for each visible cell to copy one entry's fields
 * into its texts and colour its background. Data exists only after Start, so a bind before then is
 * dropped.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using Models;
using System.Collections.Generic;
using UnityEngine.UI;

public class PointLogGridAdapter : GridAdapter<GridParams, PointLogViewsHolder>
{
    public SimpleDataHelper<PointLogList_Response.RetailerPointLogList> Data { get; private set; }

    protected override void Start()
    {
        Data = new SimpleDataHelper<PointLogList_Response.RetailerPointLogList>(this);

        base.Start();
    }

    protected override void UpdateCellViewsHolder(PointLogViewsHolder newOrRecycled)
    {

        var item = Data[newOrRecycled.ItemIndex];

        newOrRecycled.TicketID.text = item.TicketID.ToString();
        newOrRecycled.Barcode.text = item.Barcode.ToString();
        newOrRecycled.DrawTime.text = item.DrawTime.ToString();
        newOrRecycled.GameName.text = item.GameName;
        newOrRecycled.PrevBal.text = item.PrevBal.ToString();
        newOrRecycled.AddPoint.text = item.AddPoint.ToString();
        newOrRecycled.MinusPoint.text = item.MinusPoint.ToString();
        newOrRecycled.NewBal.text = item.NewBal.ToString();
        // Shows only the time of day, such as 02:05 PM.
        newOrRecycled.DnT.text = item.DnT.ToString("hh:mm tt");
        newOrRecycled.TicketAdjType.text = item.TicketAdjType;

        // Rows that add points are green; every other row is red, including rows whose AddPoint is
        // zero.
        var color = (item.AddPoint > 0) ? new UnityEngine.Color32(30, 157, 68, 255) : new UnityEngine.Color32(197, 35, 39, 255);

        newOrRecycled.BackgroundImage.color = color;

    }

    public void BindDataToGrid(List<PointLogList_Response.RetailerPointLogList> newItems)
    {
        if (Data == null)
            return;
        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();

    }
}

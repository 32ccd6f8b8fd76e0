/*
 * Feeds retailer sale report rows into a recycling grid view. BindDataToGrid replaces the whole
 * row list and notifies the grid. The grid then calls UpdateCellViewsHolder for each visible cell,
 * which copies one row's values into that cell's text fields.
 */
using UnityEngine;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using Models;
using static Models.RetailerSaleReport_Response;

public class ReportGridAdapter : GridAdapter<GridParams, RetailerSaleReportViewsHolder>
{
    public SimpleDataHelper<RetailerSaleReport> Data { get; private set; }
    protected override void Start()
    {
        // Data is created before base.Start so it already exists when the grid initializes.
        // BindDataToGrid ignores any call that arrives before Start has run.
        Data = new SimpleDataHelper<RetailerSaleReport>(this, true);
        base.Start();
    }
    protected override void UpdateCellViewsHolder(RetailerSaleReportViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];
        // The date is written as dd-MM-yyyy, with a zero-padded two-digit day and month.
        newOrRecycled.SaleDate.text = model.Date.ToString("dd-MM-yyyy");
        newOrRecycled.SalePoint.text = model.SalePoint.ToString();
        newOrRecycled.ClaimPoint.text = model.ClaimPoint.ToString();
        newOrRecycled.EndsPoint.text = model.EndsPoint.ToString();
        newOrRecycled.Commi.text = model.Commi.ToString();
        newOrRecycled.BONUS.text = model.BONUS.ToString();
        newOrRecycled.NTP.text = model.NTP.ToString();
    }

    public void BindDataToGrid(System.Collections.Generic.List<RetailerSaleReport_Response.RetailerSaleReport> newItems)
    {
        if (Data == null)
            return;

        // The list is replaced rather than appended to, so binding the same rows twice shows them
        // only once.
        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }
}

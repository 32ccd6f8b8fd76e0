using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.DataHelpers;
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// OSA grid that lists the lines of one sold ticket, one cell per RetailerTicketDetails entry.
/// </summary>
public class TicketItemGridAdapter : GridAdapter<GridParams, TicketChildItemViewsHolder>
{
    public SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails> Data { get; private set; }
    protected override void Start()
    {
        // Initialize the data instances
        Data = new SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails>(this, true);
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        base.Start();
    }

    // Called whenever a new item is to be shown, either because it just became visible or because it's an initial item
    protected override void UpdateCellViewsHolder(TicketChildItemViewsHolder newOrRecycled)
    {
        var item = Data[newOrRecycled.ItemIndex];
        newOrRecycled.Item.text = item.Item;
        newOrRecycled.Count.text = item.Point.ToString();
        newOrRecycled.Quantity.text = item.Qnty.ToString();
        newOrRecycled.ChanceType.text = item.PlayType;
    }

    public void BindDataToGrid(List<RetailerTicketDetails_Response.RetailerTicketDetails> newItems)
    {
        // Data is created in Start, so a call that comes before Start is dropped and the grid
        // stays as it was.
        if (Data == null)
            return;

        // The list is replaced, not appended to. Passing an empty list clears the grid. Passing
        // null throws in AddRange after the old rows have already been cleared.
        Data.List.Clear();
        Data.List.AddRange(newItems);
        // The list was changed directly, so the adapter must be told to recount and redraw its
        // visible cells.
        Data.NotifyListChangedExternally();
    }
}

public class TicketChildItemViewsHolder : CellViewsHolder
{
    public Text Item, Count, Quantity, ChanceType;
    public Image backgroundImage;
    public override void CollectViews()
    {
        base.CollectViews();

        // The paths are child object names inside the cell prefab. Renaming a child in the prefab
        // leaves the matching field null.
        views.GetComponentAtPath("Item", out Item);
        views.GetComponentAtPath("Count", out Count);
        views.GetComponentAtPath("Quantity", out Quantity);
        views.GetComponentAtPath("ChanceType", out ChanceType);
        views.GetComponentAtPath("BackgroundImage", out backgroundImage);
    }
}

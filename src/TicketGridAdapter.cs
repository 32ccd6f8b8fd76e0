/*
 * Shows retailer tickets in an OSA grid. BindDataToGrid swaps in a new list and signals the
 * change. OSA then calls UpdateCellViewsHolder per visible cell, copying one ticket into its
 * labels and wiring four buttons to the TicketDetails script. Game type and jackpot flag come from
 * shared runtime state, read at bind time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using frame8.Logic.Misc.Other.Extensions;
using Static;
using static Models.RetailerTicketList_Response;
using UnityEngine.Events;

public class TicketGridAdapter : GridAdapter<GridParams, TicketViewsHolder>
{
    [SerializeField]
    public TicketDetails GameScript;
    public SimpleDataHelper<RetailerTicketList> Data { get; private set; }
	
	protected override void Start()
	{
		// Created before base.Start so Data exists before OSA first asks for cells.
		Data = new SimpleDataHelper<RetailerTicketList>(this, true);
		
		base.Start();
	}
	
	protected override void UpdateCellViewsHolder(TicketViewsHolder newOrRecycled)
	{
		var model = Data[newOrRecycled.ItemIndex];

		newOrRecycled.TicketID.text = model.Barcode.ToString();
		newOrRecycled.GameName.text = model.GameName.ToString();
		// 12-hour format, so a time of 14:05:09 shows as 02:05:09 PM in an English culture.
		newOrRecycled.TicketTime.text = model.TicketTime.ToString("hh:mm:ss tt");
		newOrRecycled.GameID.text = model.GameID.ToString();
		newOrRecycled.DrawTime.text = model.DrawTime.ToString("hh:mm tt");
		newOrRecycled.PlayPoint.text = model.SalePoint.ToString();
		newOrRecycled.WinPoint.text = model.WinPoint.ToString();
		newOrRecycled.ClaimPoint.text = model.ClaimPoint.ToString();

        // The coin is hidden for these game types and shown for the others, so a recycled cell
        // follows the current type.
        if (Static_RuntimeVariable.SelectedGameType == GameType.G1D || Static_RuntimeVariable.SelectedGameType == GameType.G20D || Static_RuntimeVariable.SelectedGameType == GameType.GP3 || Static_RuntimeVariable.SelectedGameType == GameType.G100D)
            newOrRecycled.WinCoin.gameObject.SetActive(false);
        else
            newOrRecycled.WinCoin.gameObject.SetActive(true);

        // Holders are recycled, so old listeners are removed first; otherwise one click would also
        // fire for every ticket the cell showed before.
        newOrRecycled.ClaimBtn.onClick.RemoveAllListeners();
        newOrRecycled.CancelBtn.onClick.RemoveAllListeners();
        newOrRecycled.PrintBtn.onClick.RemoveAllListeners();
        newOrRecycled.DetailsBtn.onClick.RemoveAllListeners();
        // The lambdas capture this model, so each button acts on the ticket the cell currently
        // shows.
        newOrRecycled.ClaimBtn.onClick.AddListener(() => { GameScript.ButtonClick_ClaimTicket(model.Barcode); });
        newOrRecycled.CancelBtn.onClick.AddListener(() => { GameScript.ButtonClick_CancelTicket(model.Barcode); });
        newOrRecycled.PrintBtn.onClick.AddListener(() => { GameScript.ButtonClick_PrintTicket(model.TicketID); });
        newOrRecycled.DetailsBtn.onClick.AddListener(() => { GameScript.ButtonClick_DetailsTicket(model.TicketID, model.DrawName); });
        
		if (Static_RuntimeVariable.SelectedGameType == GameType.G1D)
		{
			newOrRecycled.Result.text = Static_Function.Prefix1D(model.Result, model.DrawName);
		}
		else
		{
			newOrRecycled.Result.text = model.Result.ToString();
		}
		
		if (!Static_RuntimeVariable.Retailer_Data.ShowJackpot)
		{
			newOrRecycled.Multiply.text = string.Empty;
		}
		else
		{
			newOrRecycled.Multiply.text = model.JackpotMultiply.ToString();
		}
	}
	
	public void BindDataToGrid(List<RetailerTicketList> newItems)
	{
		// Replaces the whole list; a null argument makes AddRange throw after the list is already
		// cleared.
		Data.List.Clear();
		Data.List.AddRange(newItems);
		Data.NotifyListChangedExternally(false);
	}
}

/*
 * Holds the labels, images and buttons of one ticket cell, so the ticket grid adapter can fill
 * them without searching the hierarchy each time an item is bound.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;

public class TicketViewsHolder : Com.TheFallenGames.OSA.CustomAdapters.GridView.CellViewsHolder
{
	public Text 	TicketID;
	public Text 	GameName;
	public Text 	TicketTime;
	public Text 	GameID;
	public Text 	DrawTime;
	public Text 	PlayPoint;
	public Text 	WinPoint;
	public Text 	ClaimPoint;
	/// <summary>
	/// WinCoin is an Image, so the adapter toggles only its GameObject rather than setting any
	/// text.
	/// </summary>
	public Image 	WinCoin;
	public Button 	ClaimBtn;
	public Button 	CancelBtn;
	public Button 	PrintBtn;
	public Button 	DetailsBtn;
	public Image 	MultiplyCoin;
	public Text 	Result;
	public Text		Multiply;
	
	#region CellViewsHolder implementation
	
	/// <summary>
	/// Runs when OSA sets up the holder. base.CollectViews comes first so views is ready, then each
	/// field is found through the child name it matches, such as ClaimBtn for ClaimBtn.
	/// </summary>
	public override void CollectViews()
	{
		base.CollectViews();
		
		views.GetComponentAtPath("TicketID", out TicketID);
		views.GetComponentAtPath("GameName", out GameName);
		views.GetComponentAtPath("TicketTime", out TicketTime);
		views.GetComponentAtPath("GameID", out GameID);
		views.GetComponentAtPath("DrawTime", out DrawTime);
		views.GetComponentAtPath("PlayPoint", out PlayPoint);
		views.GetComponentAtPath("WinPoint", out WinPoint);
		views.GetComponentAtPath("ClaimPoint", out ClaimPoint);
		views.GetComponentAtPath("WinCoin", out WinCoin);
		views.GetComponentAtPath("ClaimBtn", out ClaimBtn);
		views.GetComponentAtPath("CancelBtn", out CancelBtn);
		views.GetComponentAtPath("PrintBtn", out PrintBtn);
		views.GetComponentAtPath("DetailsBtn", out DetailsBtn);
        views.GetComponentAtPath("MultiplyCoin", out MultiplyCoin);
		views.GetComponentAtPath("Result", out Result);
		views.GetComponentAtPath("Multiply", out Multiply);
	}
	
	#endregion
}

/*
 * Holds the Text and Image references of one point log grid cell. CollectViews finds each one
 * under the cell by a child path equal to the field's name.
 */
using UnityEngine.UI;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;

public class PointLogViewsHolder : CellViewsHolder
{
    public Text TicketID;
    public Text Barcode;
    public Text DrawTime;
    public Text GameName;
    public Text PrevBal;
    public Text AddPoint;
    public Text MinusPoint;
    public Text NewBal;
    public Text DnT;
    public Text TicketAdjType;
    public Image BackgroundImage;

    public override void CollectViews()
    {
        base.CollectViews();
        // The path comes from nameof, so the TicketID field reads the child named "TicketID".
        // Renaming either the field or the child object breaks that lookup.
        views.GetComponentAtPath<Text>(nameof(TicketID), out TicketID);
        views.GetComponentAtPath<Text>(nameof(Barcode), out Barcode);
        views.GetComponentAtPath<Text>(nameof(DrawTime), out DrawTime);
        views.GetComponentAtPath<Text>(nameof(GameName), out GameName);
        views.GetComponentAtPath<Text>(nameof(PrevBal), out PrevBal);
        views.GetComponentAtPath<Text>(nameof(AddPoint), out AddPoint);
        views.GetComponentAtPath<Text>(nameof(MinusPoint), out MinusPoint);
        views.GetComponentAtPath<Text>(nameof(NewBal), out NewBal);
        views.GetComponentAtPath<Text>(nameof(DnT), out DnT);
        views.GetComponentAtPath<Text>(nameof(TicketAdjType), out TicketAdjType);
        views.GetComponentAtPath<Image>(nameof(BackgroundImage), out BackgroundImage);
    }
}

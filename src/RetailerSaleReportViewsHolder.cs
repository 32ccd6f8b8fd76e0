/*
 * Holds the seven text fields of one sale report grid cell. CollectViews finds each field by a
 * child path with the same name as the field, so renaming a child object breaks that field's
 * lookup.
 */
using UnityEngine.UI;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;
using Models;

public class RetailerSaleReportViewsHolder : CellViewsHolder
{
    public Text SaleDate;
    public Text SalePoint;
    public Text ClaimPoint;
    public Text EndsPoint;
    public Text Commi;
    public Text BONUS;
    public Text NTP;

    public override void CollectViews()
    {
        // base.CollectViews runs first, because the lookups below start from its views.
        base.CollectViews();
        views.GetComponentAtPath("SaleDate", out SaleDate);
        views.GetComponentAtPath("SalePoint", out SalePoint);
        views.GetComponentAtPath("ClaimPoint", out ClaimPoint);
        views.GetComponentAtPath("EndsPoint", out EndsPoint);
        views.GetComponentAtPath("Commi", out Commi);
        views.GetComponentAtPath("BONUS", out BONUS);
        views.GetComponentAtPath("NTP", out NTP);
    }
}

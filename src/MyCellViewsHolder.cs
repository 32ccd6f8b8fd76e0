/*
 * Holds one grid cell's views, a draw-time label, a selection toggle and a background image.
 * CollectViews looks them up by child name, and UpdateViews and UpdateColor paint the cell from
 * the model's IsSelected.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Models;

public class MyCellViewsHolder : CellViewsHolder
{
    public Text DrawTime;
    public Toggle Selected;
    public Image background;

    private Color colorRow = new Color(0f, 0.5f, 0.3f, 1f);
    private Color colorSelected = new Color(0.5f, 0.05f, 0, 1f);

    public override void CollectViews()
    {
        base.CollectViews();

        Selected = views.Find("Selected").GetComponent<Toggle>();
        DrawTime = views.Find("DrawTime").GetComponent<Text>();
        background = views.Find("background").GetComponent<Image>();
    }

    public void UpdateViews(DrawTimeList_Response.DrawTimeList model)
    {
        // The format gives 12-hour time with a designator, so 14:05 shows as "02:05 PM".
        DrawTime.text = model.DrawTime.ToString("hh:mm tt");
        // Changing isOn raises onValueChanged, so the adapter's selection handler also runs during
        // a rebind.
        Selected.isOn = model.IsSelected;

        background.color = model.IsSelected ? colorSelected : colorRow;

    }
    
    public void UpdateColor(DrawTimeList_Response.DrawTimeList model)
    {
        
        background.color = model.IsSelected ? colorSelected : colorRow;
    }

}

/*
 * Previews the latest draw, with its layout chosen by the gameType set in the inspector. For the
 * roulette types, the result is shown in the middle, with the two numbers before it and the three
 * after it in that wheel's order list, wrapping at the list ends and coloured by
 * RouletteColorByResult. LC10 and LC12 show a sprite found by the result's list position, the
 * result and the multiplier. LCHorse also shows a horse name and the draw time. Most text and
 * image slots are optional and null-checked, so one script serves prefabs with different slot
 * sets. PreviewResult and Start both make the object visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using ErrorCategory = Assets.scripts.Utility.ErrorCategory;
using ErrorSeverity = Assets.scripts.Utility.ErrorSeverity;

public class RoulettePreview : MonoBehaviour
{
    [SerializeField]
    private Static.GameType gameType;

    [SerializeField]
    private Image image1;

    [SerializeField]
    private Image image2;

    [SerializeField]
    private Image image3;

    [SerializeField]
    private Image image4;

    [SerializeField]
    private Image image5;

    [SerializeField]
    private Image image6;

    [SerializeField]
    private Text Text1;

    [SerializeField]
    private Text Text2;

    [SerializeField]
    private Text Text3;

    [SerializeField]
    private Text Text4;

    [SerializeField]
    private Text Text5;

    [SerializeField]
    private Text Text6;

    [SerializeField]
    private Text ResultText;

    /// <summary>
    /// Cached own GameObject. PreviewResult and HidePreview set it again before use.
    /// </summary>
    private GameObject ThisObject;

    [SerializeField]
    public Sprite[] resultImages;

    public Text txtDrawTime;

    /// <summary>
    /// Forces the preview visible once the component starts.
    /// </summary>
    void Start()
    {
        ThisObject = this.gameObject;

        if (!ThisObject.activeInHierarchy)
        {
            ThisObject.SetActive(true);
        }
    }

    public void PreviewResult(string result, string multiply, DateTime drawTime)
    {
        // Set here too: Start has not run on a preview that began inactive.
        ThisObject = this.gameObject;
        if (!ThisObject.activeInHierarchy)
        {
            ThisObject.SetActive(true);
        }

        // Roulette Function 
        List<string> rhlist = new List<string>(); 
        // Passed to the colour function, so Mini Roulette numbers get their own colouring.
        bool isMini = false;
        // Picks the wheel order list. Any other game type leaves the list empty, and the roulette
        // block below is skipped for those types.
        switch (gameType)
        {
            case Static.GameType.Amerikan_Roulette:
                rhlist = Static.Static_ResultList.ResultList_AR;
                break;
            case Static.GameType.European_Roulette:
            case Static.GameType.RouletteSpin:
                rhlist = Static.Static_ResultList.ResultList_ER;
                break;
            case Static.GameType.Mini_Roulette:
                isMini = true; 
                rhlist = Static.Static_ResultList.ResultList_MR;
                break;
        }
        // The same set of types as the switch, so rhlist is never empty when rhlist[0] is read.
        if (gameType == Static.GameType.Amerikan_Roulette || gameType == Static.GameType.European_Roulette || gameType == Static.GameType.RouletteSpin || gameType == Static.GameType.Mini_Roulette)
        {
            // Each neighbour is the element after the previous one, wrapping to the first element.
            // With list A,B,C,D and result D, SkipWhile leaves [D], Skip(1) leaves nothing, and
            // DefaultIfEmpty gives A. Then next2 is B and next3 is C. A value not in the list also
            // falls back to the first element.
            var next1 = rhlist.SkipWhile(x => x != result).Skip(1).DefaultIfEmpty(rhlist[0]).FirstOrDefault();
            var next2 = rhlist.SkipWhile(x => x != next1).Skip(1).DefaultIfEmpty(rhlist[0]).FirstOrDefault();
            var next3 = rhlist.SkipWhile(x => x != next2).Skip(1).DefaultIfEmpty(rhlist[0]).FirstOrDefault();

            // TakeWhile keeps the elements before the value, and the last of them is the
            // predecessor. With list A,B,C,D and result A nothing is kept, so prev1 falls back to
            // D and prev2 becomes C. A value not in the list keeps the whole list, giving its last
            // element. Duplicates match at their first occurrence.
            var prev1 = rhlist.TakeWhile(x => x != result).DefaultIfEmpty(rhlist[rhlist.Count - 1]).LastOrDefault();
            var prev2 = rhlist.TakeWhile(x => x != prev1).DefaultIfEmpty(rhlist[rhlist.Count - 1]).LastOrDefault();

            if (Text1 != null)
            {
                Text1.text = prev2;
            }

            if (Text2 != null)
            {
                Text2.text = prev1;
            }

            if (Text3 != null)
            {
                Text3.text = result;
            }
            if (ResultText != null)
            {
                ResultText.text = result;
            }
            if (Text4 != null)
            {
                Text4.text = next1;
            }

            if (Text5 != null)
            {
                Text5.text = next2;
            }

            if (Text6 != null)
            {
                Text6.text = next3;
            }

            // Each image gets the colour of the number in the matching text slot, from prev2
            // through next3.
            if (image1 != null)
            {
                image1.color = Static.Static_Function.RouletteColorByResult(prev2, isMini, false);
            }

            if (image2 != null)
            {
                image2.color = Static.Static_Function.RouletteColorByResult(prev1, isMini, false);
            }

            if (image3 != null)
            {
                image3.color = Static.Static_Function.RouletteColorByResult(result, isMini, false);
            }

            if (image4 != null)
            {
                image4.color = Static.Static_Function.RouletteColorByResult(next1, isMini, false);
            }

            if (image5 != null)
            {
                image5.color = Static.Static_Function.RouletteColorByResult(next2, isMini, false);
            }

            if (image6 != null)
            {
                image6.color = Static.Static_Function.RouletteColorByResult(next3, isMini, false);
            }
        }

        // LC10
        if (gameType == Static.GameType.LC10)
        {
            // The result must be in the LC10 list, and resultImages must be in the same order, for
            // the index to pick the right sprite.
            int index = Static.Static_ResultList.ResultList_LC10.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[index];
            }
            if (Text1 != null)
            {
                Text1.text = result;
            }

            if (Text2 != null)
            {
                Text2.text = multiply;
            }
        }

        // LC12
        if (gameType == Static.GameType.LC12)
        {
            // The same lookup as LC10, using the LC12 list, which resultImages must follow.
            int index = Static.Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[index];
            }
            if (Text1 != null)
            {
                Text1.text = result;
            }
            // The text colour depends on the result through LC12ColorByResult.
            if (Text1 != null)
            {
                Text1.color = Static.Static_Function.LC12ColorByResult(result);
            }

            if (Text2 != null)
            {
                Text2.text = multiply;
            }
        }

        // LCHorse
        if (gameType == Static.GameType.LCHorse)
        {
            // The sprite is chosen by the result's position in ResultList_LC12, so resultImages
            // for this prefab must follow that list's order.
            int index = Static.Static_ResultList.ResultList_LC12.IndexOf(result);
            if (image1 != null)
            {
                image1.sprite = resultImages[index];
            }
            if (Text1 != null)
            {
                Text1.text = result;
            }
            if (Text1 != null)
            {
                Text1.color = Static.Static_Function.LCHorseColorByResult(result);
            }

            if (Text2 != null)
            {
                // Text2 shows the horse name for the result, so the multiplier moves to Text3.
                Text2.text = Static.Static_Function.GetHorseNameByResult(result);
            }

            if (Text3 != null)
            {
                Text3.text = multiply;
            }
            
            // A 12-hour clock with an AM/PM designator, for example 02:05:09 PM for 14:05:09 under
            // an English culture. Only LCHorse writes the draw time.
            txtDrawTime.text = drawTime.ToString("hh:mm:ss tt");
        }
    }

    /// <summary>
    /// Deactivates only when the object is currently active, and refreshes the cached reference
    /// like PreviewResult does.
    /// </summary>
    public void HidePreview()
    {
        ThisObject = this.gameObject;
        if (ThisObject.activeInHierarchy)
        {
            ThisObject.SetActive(false);
        }
    }
}

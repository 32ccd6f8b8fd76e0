/*
 * Unity panel that shows the breakdown of one draw result by looking it up in the cached list
 * Static_RuntimeVariable.P3ResultSchema. PreviewResult takes the first schema entry whose Result
 * equals the given string, then fills ten labels from that entry and shows the draw time. If no
 * entry matches, the panel is still made active but every label keeps its previous text.
 * ThisObject is assigned only in Start, so HidePreview and PreviewResult depend on Start having
 * run first.
 */
using Models;
using System;
using System.Linq;
using UnityEngine;
using Static;
using UnityEngine.UI;

namespace Assets.scripts.OldResult
{
    public class ResultPreviewP3 : MonoBehaviour
    {
        GameObject ThisObject;

        [SerializeField] Text Result_ST;
        [SerializeField] Text Result_BX1;
        [SerializeField] Text Result_BX2;
        [SerializeField] Text Result_BX3;
        [SerializeField] Text Result_FP;
        [SerializeField] Text Result_BP;
        [SerializeField] Text Result_SP;
        [SerializeField] Text Result_AT1;
        [SerializeField] Text Result_AT2;
        [SerializeField] Text Result_AT3;
        [SerializeField] public Text txtDrawTime;


        // Start is called before the first frame update
        void Start()
        {
            ThisObject = this.gameObject;
            if(!ThisObject.activeInHierarchy)
                ThisObject.SetActive(true);
        }

        public void HidePreview()
        {
            if (ThisObject.activeInHierarchy)
                ThisObject.SetActive(false);
        }

        public void PreviewResult(string result, string multiply, DateTime drawTime)
        {
            if (!ThisObject.activeInHierarchy)
                ThisObject.SetActive(true);

            // Matching is exact, case-sensitive string equality, and FirstOrDefault keeps only the
            // first match.
            Pick3Result_Response.Pick3Result resultSchema = Static_RuntimeVariable.P3ResultSchema.Where(x => x.Result == result).FirstOrDefault();

            if (resultSchema == null)
                return;

            Result_ST.text = result;
            // The three BX labels share Result_2, and WinMultiply_2 picks which one shows it. For
            // example, 282 puts the list in BX2 and "NA" in BX1 and BX3, while any value other
            // than 900, 282 or 141 leaves all three at "NA". Each comma gets a trailing space for
            // display.
            Result_BX1.text = resultSchema.WinMultiply_2 == 900 ? resultSchema.Result_2.Replace(",", ", ") : "NA";
            Result_BX2.text = resultSchema.WinMultiply_2 == 282 ? resultSchema.Result_2.Replace(",", ", ") : "NA";
            Result_BX3.text = resultSchema.WinMultiply_2 == 141 ? resultSchema.Result_2.Replace(",", ", ") : "NA";
            Result_FP.text = resultSchema.Result_3;
            Result_BP.text = resultSchema.Result_4;
            Result_SP.text = resultSchema.Result_5;
            // Same scheme as the BX labels: WinMultiply_6 of 30, 11 or 4 places Result_6 in AT1,
            // AT2 or AT3 respectively, and the other two show "NA".
            Result_AT1.text = resultSchema.WinMultiply_6 == 30 ? resultSchema.Result_6.Replace(",", ", ") : "NA";
            Result_AT2.text = resultSchema.WinMultiply_6 == 11 ? resultSchema.Result_6.Replace(",", ", ") : "NA";
            Result_AT3.text = resultSchema.WinMultiply_6 == 4 ? resultSchema.Result_6.Replace(",", ", ") : "NA";
            // "hh:mm tt" is a 12-hour clock with a designator, so 14:05 prints as 02:05 PM under
            // an English culture.
            txtDrawTime.text = drawTime.ToString("hh:mm tt");
        }
    }
}

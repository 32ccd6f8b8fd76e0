/*
 * Shows one past draw as twenty fixed result slots plus its draw time. ShowResult stores the three
 * strings it receives. It hides the card when no result list is given. Otherwise it writes the
 * first twenty list entries, each minus its first character, into the slots in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class OldResultCard20D : MonoBehaviour
{
    [SerializeField]
    public Text txtDrawTime;
    string Result, DrawTime, Multiply;
    [SerializeField]
    public Text ResultText;
    [SerializeField]
    public Text ResultText2;
    [SerializeField]
    public Text ResultText3;
    [SerializeField]
    public Text ResultText4;
    [SerializeField]
    public Text ResultText5;
    [SerializeField]
    public Text ResultText6;
    [SerializeField]
    public Text ResultText7;
    [SerializeField]
    public Text ResultText8;
    [SerializeField]
    public Text ResultText9;
    [SerializeField]
    public Text ResultText10;
    [SerializeField]
    public Text ResultText11;
    [SerializeField]
    public Text ResultText12;
    [SerializeField]
    public Text ResultText13;
    [SerializeField]
    public Text ResultText14;
    [SerializeField]
    public Text ResultText15;
    [SerializeField]
    public Text ResultText16;
    [SerializeField]
    public Text ResultText17;
    [SerializeField]
    public Text ResultText18;
    [SerializeField]
    public Text ResultText19;
    [SerializeField]
    public Text ResultText20;
    public void Start()
    {

    }
    /// <summary>
    /// When the list is not empty, it must hold at least twenty entries, each at least one
    /// character long, for every slot to be filled.
    /// </summary>
    public void ShowResult(string _Result, string _DrawTime, string _Multiply, List<string> resultDatas = null)
    {
        Result = _Result;
        DrawTime = _DrawTime;
        Multiply = _Multiply;

        // 检查resultDatas是否为空
        if (resultDatas == null || resultDatas.Count == 0)
        {
            // A null or empty list hides the card instead of leaving stale numbers from an earlier
            // draw on screen.
            this.gameObject.SetActive(false);
            return;
        }

        // Activation happens only after the list check, so a visible card always holds data from
        // this call.
        this.gameObject.SetActive(true);
        txtDrawTime.text = DrawTime;
        // Substring(1) drops the leading character, so an entry "a12" shows as "12".
        ResultText.text = $"{resultDatas[0].Substring(1)}";

        ResultText2.text = $"{resultDatas[1].Substring(1)}";

        ResultText3.text = $"{resultDatas[2].Substring(1)}";

        ResultText4.text = $"{resultDatas[3].Substring(1)}";

        ResultText5.text = $"{resultDatas[4].Substring(1)}";

        ResultText6.text = $"{resultDatas[5].Substring(1)}";

        ResultText7.text = $"{resultDatas[6].Substring(1)}";

        ResultText8.text = $"{resultDatas[7].Substring(1)}";

        ResultText9.text = $"{resultDatas[8].Substring(1)}";

        ResultText10.text = $"{resultDatas[9].Substring(1)}";

        ResultText11.text = $"{resultDatas[10].Substring(1)}";

        ResultText12.text = $"{resultDatas[11].Substring(1)}";

        ResultText13.text = $"{resultDatas[12].Substring(1)}";

        ResultText14.text = $"{resultDatas[13].Substring(1)}";

        ResultText15.text = $"{resultDatas[14].Substring(1)}";

        ResultText16.text = $"{resultDatas[15].Substring(1)}";

        ResultText17.text = $"{resultDatas[16].Substring(1)}";

        ResultText18.text = $"{resultDatas[17].Substring(1)}";

        ResultText19.text = $"{resultDatas[18].Substring(1)}";

        ResultText20.text = $"{resultDatas[19].Substring(1)}";
    }
}

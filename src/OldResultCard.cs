/*
 * Fills one card of a result history display. Start sets the card's background visibility and its
 * current-result animation flag. ShowResult stores the draw's strings and writes them into text
 * fields or sprites according to the card's gameType. Card-style games pick a sprite by the
 * result's position in a Static_ResultList list. The G4D and G100D cards copy 10 or 20 entries
 * from the supplied list into numbered text fields. Game types without a case get only the draw
 * time.
 */
using Static;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OldResultCard : MonoBehaviour
{
    /// <summary>
    /// Each sprite array must be ordered exactly like the Static_ResultList list used for this
    /// card's gameType, because the lookup index is used directly as the array index.
    /// </summary>
    [SerializeField] public Sprite[] resultImages;
    [SerializeField] public Image imgResult;
    [SerializeField] public Text txtDrawTime;
    [SerializeField] public Text txtMultiply;
    /// <summary>
    /// When this is set, Start requires an Animator on the same object.
    /// </summary>
    [SerializeField] public bool CurrentResult;
    [SerializeField] public Text ResultTextHorse;
    [SerializeField] public bool ShowBackground = false;

    /// <summary>
    /// These hold the last arguments passed to ShowResult.
    /// </summary>
    private string Result, DrawTime, DrawName, Multiply;
    public GameType gameType;

    /// <summary>
    /// This second sprite set is used only by LCard cards and is indexed by position in
    /// ResultList_LCARD_Only.
    /// </summary>
    [SerializeField] public Sprite[] resultImagesAonther;
    [SerializeField] public Image imgResultAnother;

    /// <summary>
    /// ResultText2 to ResultText20 are used only by G4D cards (first 10) and G100D cards (all 20);
    /// the other game types use ResultText alone.
    /// </summary>
    [SerializeField] public Text ResultText;
    [SerializeField] public Text ResultText2;
    [SerializeField] public Text ResultText3;
    [SerializeField] public Text ResultText4;
    [SerializeField] public Text ResultText5;
    [SerializeField] public Text ResultText6;
    [SerializeField] public Text ResultText7;
    [SerializeField] public Text ResultText8;
    [SerializeField] public Text ResultText9;
    [SerializeField] public Text ResultText10;
    [SerializeField] public Text ResultText11;
    [SerializeField] public Text ResultText12;
    [SerializeField] public Text ResultText13;
    [SerializeField] public Text ResultText14;
    [SerializeField] public Text ResultText15;
    [SerializeField] public Text ResultText16;
    [SerializeField] public Text ResultText17;
    [SerializeField] public Text ResultText18;
    [SerializeField] public Text ResultText19;
    [SerializeField] public Text ResultText20;

    /// <summary>
    /// A missing background Image is tolerated here, but when CurrentResult is set a missing
    /// Animator is not.
    /// </summary>
    public void Start()
    {
        var backPanel = this.GetComponent<Image>();
        if (backPanel != null)
            backPanel.enabled = ShowBackground;
         
        if (CurrentResult)
            this.GetComponent<Animator>().SetBool("CurrentResult", true);
    }
    
    /// <summary>
    /// The list is checked for null before anything else, and only the G4D and G100D cases read its
    /// entries.
    /// </summary>
    public void ShowResult(string _Result, string _DrawTime, string _Multiply, List<string> resultDatas, string _DrawName)
    {
        Result = _Result;
        DrawTime = _DrawTime;
        Multiply = _Multiply;
        DrawName = _DrawName;
        // A null list always hides the card. An empty list hides it when the globally selected
        // game is G100D, and on a G4D card, which shows nothing but the list.
        if(resultDatas == null || (resultDatas.Count == 0 && (Static_RuntimeVariable.SelectedGameType == GameType.G100D || gameType == GameType.G4D)))
        {
            this.gameObject.SetActive(false);
            return;
        }
        // Any call that passes the check reactivates the card, so a card hidden by an earlier call
        // reappears.
        this.gameObject.SetActive(true);
                
        txtDrawTime.text = DrawTime;
        int index;
        switch (gameType)
        {
            case GameType.G1D:
            case GameType.Spin2WinTwist:
                ResultText.text = Static_Function.Prefix1D(_Result, DrawName) ;
                break;
            case GameType.Andar_Bahar:
            case GameType.DoubleTwist:
                ResultText.text = Result;
                break;

            case GameType.Triple_Chance:
            case GameType.TripleTwist:
                // This needs at least three characters. For example, "123" is shown as "123", "23"
                // and "3" on three lines.
                ResultText.text = Result + Environment.NewLine + Result.Substring(1, 2) + Environment.NewLine + Result[2];
                break;
            case GameType.Amerikan_Roulette:
            case GameType.European_Roulette:
                ResultText.text = Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result, false, true);
                break;
            case GameType.RouletteSpin:
                ResultText.text = Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result);
                // RouletteSpin cards, like LCard cards, blank the draw time that was set above.
                txtDrawTime.text = string.Empty;
                break;
            case GameType.Mini_Roulette:
                ResultText.text = Result;
                ResultText.color = Static_Function.RouletteColorByResult(_Result, true);
                break;

            case GameType.Card_Joker:
                // IndexOf returns -1 for a result not in the list, and that index throws on the
                // array access. Results must therefore match the list entries exactly.
                index = Static_ResultList.ResultList_12.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                break;
            case GameType.Card_16:
            case GameType.Card16Twist:
                index = Static_ResultList.ResultList_16.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                break;
            case GameType.Card_24:
                index = Static_ResultList.ResultList_24.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                break;
            case GameType.Card_12Twist:
                index = Static_ResultList.ResultList_12Twist.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                break;
            case GameType.Card52:
                index = Static_ResultList.ResultList_52.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                break;
            case GameType.LC10:
                index = Static_ResultList.ResultList_LC10.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                ResultText.text = _Result; 
                break;
            case GameType.LC12:
                index = Static_ResultList.ResultList_LC12.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                ResultText.text = _Result;
                break;
            case GameType.Card120:
                ResultText.text = _Result;
                break;
            case GameType.LCHorse:
                index = Static_ResultList.ResultList_LCHR.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                ResultText.text = _Result;
                ResultTextHorse.text = Static_Function.GetHorseNameByResult(_Result);
                ResultText.color = Static_Function.LCHorseColorByResult(_Result);
                break;
            case GameType.LCard:
                index = Static_ResultList.ResultList_LCARD.IndexOf(Result);
                imgResult.sprite = resultImages[index];
                // Drops the last two characters before the second lookup, so a five-character
                // result is looked up by its first three. A result shorter than two characters
                // throws here.
                index = Static_ResultList.ResultList_LCARD_Only.IndexOf(Result.Substring(0, Result.Length - 2));
                imgResultAnother.sprite = resultImagesAonther[index];
                txtDrawTime.text = string.Empty;
                break;
            case GameType.G4D:
                // Requires at least 10 entries. An empty list never reaches this point, because
                // G4D cards are hidden above when the list is empty.
                ResultText.text = resultDatas[0];
                ResultText2.text = resultDatas[1];
                ResultText3.text = resultDatas[2];
                ResultText4.text = resultDatas[3];
                ResultText5.text = resultDatas[4];
                ResultText6.text = resultDatas[5];
                ResultText7.text = resultDatas[6];
                ResultText8.text = resultDatas[7];
                ResultText9.text = resultDatas[8];
                ResultText10.text = resultDatas[9];
                break;
            case GameType.G2D:
                ResultText.text = _Result;
                break;
            case GameType.G100D:
                // Requires at least 20 entries. An empty list is hidden above only when the
                // selected game type is G100D.
                ResultText.text = resultDatas[0];
                ResultText2.text = resultDatas[1];
                ResultText3.text = resultDatas[2];
                ResultText4.text = resultDatas[3];
                ResultText5.text = resultDatas[4];
                ResultText6.text = resultDatas[5];
                ResultText7.text = resultDatas[6];
                ResultText8.text = resultDatas[7];
                ResultText9.text = resultDatas[8];
                ResultText10.text = resultDatas[9];
                ResultText11.text = resultDatas[10];
                ResultText12.text = resultDatas[11];
                ResultText13.text = resultDatas[12];
                ResultText14.text = resultDatas[13];
                ResultText15.text = resultDatas[14];
                ResultText16.text = resultDatas[15];
                ResultText17.text = resultDatas[16];
                ResultText18.text = resultDatas[17];
                ResultText19.text = resultDatas[18];
                ResultText20.text = resultDatas[19];
                break;
            case GameType.G220:
            ResultText.text = Static_Function.GetFigureFromPatti(_Result);
                break;
        }
    }
}

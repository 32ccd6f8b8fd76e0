/*
 * When enabled, fills a score card from its HorseCode: the picture, the colour, the name and code
 * text, and the starting rank that HorseRace compares before moving the card.
 */
using UnityEngine;
using UnityEngine.UI;
using static Static.Static_Function;
using static Static.Static_RuntimeVariable;

public class HorseScoreCard : MonoBehaviour
{
    [SerializeField]
    Sprite[] HorseImages;

    [SerializeField]
    Image HorseImage;

    [SerializeField]
    Text txtHorseCode;

    [SerializeField]
    Text txtHorseName;

    [SerializeField]
    Image horseColor;

    #region public Variables

    public string HorseCode;

    public int Position;

    #endregion

    private void OnEnable()
    {
        try
        {
            // HorseCode must parse as a 1-based index. A parse failure or an index out of range
            // jumps to the catch, and the fields after it stay unset.
            HorseImage.sprite = HorseImages[System.Convert.ToInt16(HorseCode) - 1];
            horseColor.color = LCHorseColorByResult(HorseCode);
            txtHorseName.text = GetHorseNameByResult(HorseCode);
            txtHorseCode.text = HorseCode;
            Position = transform.GetSiblingIndex();
        }
        catch (System.Exception) { Debug.Log("scorecard issue");  }
    }
    
}

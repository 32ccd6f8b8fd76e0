using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a card or a row/column input on the arrow-key grid: RowColName is its grid label, and
/// focus selects its input field.
/// </summary>
public class CardsKeyboardHandler : MonoBehaviour
{
    [SerializeField] public string RowColName;
    [SerializeField] public bool IsRowOrCol;
    [SerializeField] public Image imgFocus;

    public bool IsFocused { get; private set; }

    /// <summary>
    /// The quantity typed so far into a row or column input.
    /// </summary>
    public int TempQnty { get; set; }

    public void SetFocus(bool value)
    {
        IsFocused = value;
        if (imgFocus != null)
            imgFocus.enabled = value;
        var input = GetComponentInChildren<InputField>();
        if (value && input != null)
            input.Select();
    }
}

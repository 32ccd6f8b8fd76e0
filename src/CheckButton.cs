using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that stays pressed: each click flips IsChecked.
/// </summary>
public class CheckButton : MonoBehaviour
{
    [SerializeField] public Image imgChecked;

    private bool isChecked;

    public bool IsChecked
    {
        get { return isChecked; }
        set
        {
            isChecked = value;
            if (imgChecked != null)
                imgChecked.enabled = value;
        }
    }

    public void ButtonClick()
    {
        IsChecked = !IsChecked;
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A button that stays pressed: each click flips IsChecked, and every change raises
/// CheckedChanged.
/// </summary>
public class CheckButton : MonoBehaviour
{
    [SerializeField] public Image imgChecked;
    [SerializeField] public UnityEvent CheckedChanged;

    private bool isChecked;

    public bool IsChecked
    {
        get { return isChecked; }
        set
        {
            isChecked = value;
            if (imgChecked != null)
                imgChecked.enabled = value;
            CheckedChanged.Invoke();
        }
    }

    public void ButtonClick()
    {
        IsChecked = !IsChecked;
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An on/off switch: pressing it flips IsOn unless it is not interactable.
/// </summary>
public class ToggleButton : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] public Image imgOn;

    private bool isOn;

    public bool Interactable { get; set; } = true;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            isOn = value;
            if (imgOn != null)
                imgOn.enabled = value;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Interactable)
            IsOn = !IsOn;
    }
}

/*
 * Keeps a ToggleButton in step with the device's Bluetooth state through the BluetoothWrapper
 * singleton. On Start it registers on/off callbacks and shows the current state. When the pointer
 * is released, it opens or closes Bluetooth to match the toggle's value.
 */
using AndroidWrapper;

using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ToggleButton))]
public class BluetoothToggle : MonoBehaviour, IPointerUpHandler
{
    ToggleButton ToggleControl;

    void Start()
    {
        ToggleControl = GetComponent<ToggleButton>();
        // The callbacks are registered before the first state read, so later state changes from
        // the wrapper also move the toggle.
        MonoSingleton<BluetoothWrapper>.Instance.Init(SetOnToggle, SetOffToggle);

        InitToggle();
    }


    void InitToggle()
    {
        SetIsOnToggle(MonoSingleton<BluetoothWrapper>.Instance.getBlueToothState());
    }

    void SetOnToggle()
    {
        SetIsOnToggle(true);
    }

    void SetOffToggle()
    {
        SetIsOnToggle(false);
    }

    void SetIsOnToggle(bool isOn)
    {
        ToggleControl.IsOn = isOn;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (ToggleControl.IsOn)
            MonoSingleton<BluetoothWrapper>.Instance.openBlueTooth();
        else
            MonoSingleton<BluetoothWrapper>.Instance.closeBlueTooth();
    }
}

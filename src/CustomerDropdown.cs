using System.Linq;
using Static;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The customer picker: its options are the mobile numbers of the retailer's customers.
/// </summary>
public class CustomerDropdown : MonoBehaviour
{
    [SerializeField] public Dropdown dropdown;

    void Start()
    {
        dropdown.ClearOptions();
        dropdown.AddOptions(Static_RuntimeVariable.CustomerList.Select(x => x.MobileNo).ToList());
        dropdown.value = 0;
    }
}

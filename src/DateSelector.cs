using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A date picker: its field shows the selected date as dd-MM-yyyy, today until one is picked.
/// </summary>
public class DateSelector : MonoBehaviour
{
    [SerializeField] public InputField txtDate;

    public DateTime SelectedDate
    {
        get
        {
            DateTime date;
            if (DateTime.TryParseExact(txtDate.text, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return DateTime.Now.Date;
        }
        set { txtDate.text = value.ToString("dd-MM-yyyy"); }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(txtDate.text))
            SelectedDate = DateTime.Now.Date;
    }
}

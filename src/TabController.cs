using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tab pages of which one shows at a time; changing the tab raises TabChanged.
/// </summary>
public class TabController : MonoBehaviour
{
    [SerializeField] public List<GameObject> TabPages;
    [SerializeField] public UnityEvent TabChanged;

    public int selectedIndex { get; private set; }

    public int TabPageCount { get { return TabPages.Count; } }

    public void ButtonMouseClick(int index)
    {
        if (index < 0 || index >= TabPages.Count)
            return;
        selectedIndex = index;
        for (int i = 0; i < TabPages.Count; i++)
            TabPages[i].SetActive(i == index);
        TabChanged.Invoke();
    }
}

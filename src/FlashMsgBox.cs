using UnityEngine;

/// <summary>
/// The flash message panel; a scene that holds one remembers the last game opened.
/// </summary>
public class FlashMsgBox : MonoBehaviour
{
}

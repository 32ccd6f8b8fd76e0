using UnityEngine;

/// <summary>
/// The add-customer window; while it is open the board's shortcut keys are off.
/// </summary>
public class AddPlayer : MonoBehaviour
{
}

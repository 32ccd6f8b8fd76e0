/*
 * Shows a message in txtMessage, tinted by its severity, then hides the popup's GameObject after a
 * delay. The two shorter ShowPopup overloads fall through to the seconds version, which restarts
 * the hide timer on every call.
 */
using System.Collections;
using Assets.scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message that shows for a few seconds, coloured by its severity, then hides itself.
/// </summary>
public class popupScript : MonoBehaviour
{
    /// <summary>
    /// How long the message stays: the value is the number of seconds.
    /// </summary>
    public enum ErrorSpeed
    {
        fast = 1,
        normal = 2,
        slow = 4
    }

    [SerializeField] public Text txtMessage;

    private Color InfoColor = new Color(0f, 0.2458656f, 0.4433962f);
    private Color WarningColor = new Color(0.5283019f, 0.3126312f, 0f);
    private Color SuccessColor = new Color(0f, 0.4150943f, 0.002070967f);
    private Color DangerColor = new Color(0.4431373f, 0.008955574f, 0f);

    public void ShowPopup(string message, ErrorSeverity severity)
    {
        ShowPopup(message, severity, ErrorSpeed.normal);
    }

    public void ShowPopup(string message, ErrorSeverity severity, ErrorSpeed speed)
    {
        ShowPopup(message, severity, (int)speed);
    }

    public void ShowPopup(string message, ErrorSeverity severity, int seconds)
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        this.gameObject.SetActive(true);
        txtMessage.text = message;
        switch (severity)
        {
            case ErrorSeverity.Warning: txtMessage.color = WarningColor; break;
            case ErrorSeverity.Danger: txtMessage.color = DangerColor; break;
            case ErrorSeverity.Success: txtMessage.color = SuccessColor; break;
            // Info and any other severity value get the info colour.
            default: txtMessage.color = InfoColor; break;
        }
        // Cancels any pending hide so a new message gets its full time. For example, a 2-second
        // popup shown at 0s and followed by a 4-second one at 1s would otherwise vanish at 2s.
        StopAllCoroutines();
        StartCoroutine(HideAfter(seconds));
    }

    IEnumerator HideAfter(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        this.gameObject.SetActive(false);
    }
}

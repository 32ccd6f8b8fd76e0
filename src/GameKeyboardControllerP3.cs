/*
 * Forwards shortcut keys on the P3 screen to GameControllerP3, checking only on frames where some
 * key went down. ShortcutKeyControl applies the input lock, add-player window and
 * missing-controller checks, then a gate listing every recognised key, then one branch per action;
 * several actions can fire on the same frame in the listed order.
 */
using System.Linq;
using UnityEngine;
using static Static.Static_Function;

/// <summary>
/// Shortcut-only controller for the P3 screen; there is no arrow or number entry, and the board and
/// page keys pass the gate without acting. Repeat and double act on the board's cards.
/// </summary>
public class GameKeyboardControllerP3 : MonoBehaviour
{
    /// <summary>
    /// Every shortcut returns early while this is unassigned.
    /// </summary>
    [SerializeField] private Assets.scripts.Games.GameControllerP3 controller;
    private AddPlayer _PlayerWindow;

    private void Start()
    {
        // Resources.FindObjectsOfTypeAll also finds the window while it is inactive, so its active
        // state can be tested on every key press.
        _PlayerWindow = Resources.FindObjectsOfTypeAll<AddPlayer>().FirstOrDefault();
    }

    private void Update()
    {
        // Input.anyKeyDown is true only on frames where a key or button went down, so holding a
        // key does not repeat a shortcut.
        if (Input.anyKeyDown)
        {
            ShortcutKeyControl();
        }
    }

    private void ShortcutKeyControl()
    {
        if (Static.Static_RuntimeVariable.LockUserInput) return;
        if (_PlayerWindow != null && _PlayerWindow.gameObject.activeInHierarchy) return;
        if (controller == null) { return; }

        bool IsKeyChecked = false;

        // Log, Close, Minimize, LastTicket and keypad minus also pass this gate, but no branch
        // below acts on them.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Bet) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Clear) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Repeat) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Double) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Claim) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Ticket) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Log) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Close) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Minimize) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_BoardChange) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_PageDown) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_PageUp) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Bet) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_NavGame) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_NavResult) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_NavReport) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_LastTicket) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket) ||
           Input.GetKeyDown(UnityEngine.KeyCode.KeypadMinus) ||
           Input.GetKeyDown(Static.Static_Keyboard.Key_Barcode_Code))
        {
            IsKeyChecked = true;
        }

        if (IsKeyChecked == false) { return; }

        // Betting by key is ignored while the retailer data has AutoBet set.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Bet) && Static.Static_RuntimeVariable.Retailer_Data.AutoBet == false)
        {
            controller.ButtonClick_Bet();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_NavGame))
        {
            controller.NavigateToGame();
        }
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_NavResult))
        {
            controller.NavigateToResult();
        }
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_NavReport))
        {
            controller.NavigateToReport();
        }
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Ticket))
        {
            controller.NavigateToHistory();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Clear))
        {
            controller.ButtonClick_Clear();
        }
        // Repeat and Double come after Clear, so pressing Clear with either on one frame clears
        // before repeating or doubling.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Repeat))
        {
            controller.ButtonClick_Repeat();
        }
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Double))
        {
            controller.ButtonClick_Double();
        }
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket))
        {
            controller.ToolsBtnClick_Cancel();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Claim))
        {
            controller.ToolsBtnClick_Claim();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Barcode_Code))
        {
            // Puts keyboard focus in the controller's ticket number field so following keystrokes
            // type into it.
            controller._txtTicketNo.ActivateInputField();
        }
    }

}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a 20D cell or row/column input on the arrow-key grid. A focused cell, which holds no
/// card for the keyboard to stake, takes the digits into its input field: the first digit after
/// the focus replaces the stake, the next ones append, and Backspace or Delete clears it.
/// </summary>
public class CardsKeyboardHandler20D : CardsKeyboardHandler
{
    private bool typing;

    private void Update()
    {
        var input = GetComponentInChildren<InputField>();
        if (!IsFocused || IsRowOrCol || input == null) { typing = false; return; }
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
            input.text = "";
        for (int digit = 0; digit < 10; digit++)
        {
            if (Input.GetKeyDown(KeyCode.Alpha0 + digit) || Input.GetKeyDown(KeyCode.Keypad0 + digit))
            {
                input.text = (typing ? input.text : "") + digit;
                typing = true;
            }
        }
    }
}

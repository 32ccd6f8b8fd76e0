using UnityEngine;

namespace Static
{
    /// <summary>
    /// Shortcut keys of the terminal keyboard.
    /// </summary>
    public static class Static_Keyboard
    {
        public static KeyCode Key_Close = KeyCode.Escape;
    }
}

using UnityEngine;

/// <summary>
/// Puts a 20D cell or row/column input on the arrow-key grid.
/// </summary>
public class CardsKeyboardHandler20D : CardsKeyboardHandler
{
}

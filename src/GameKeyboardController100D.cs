/*
 * Turns keyboard input into focus movement, quantity entry and shortcut actions on a betting board
 * driven by GameController100D. Each frame, Update moves focus with the arrow keys, once on press
 * and then repeatedly while held, and on any key press sends digit keys to the focused card or
 * row/column before checking shortcut keys. Focus is kept as a grid position tuple plus a board
 * type, which Static_Keyboard maps to a card name that is matched against the CardsKeyboardHandler
 * list gathered in Start. Mouse clicks, board changes and resets write the same position, so arrow
 * movement continues from there. Every input handler returns early while LockUserInput is set or
 * the controller is unassigned.
 */
using Assets.scripts.Common;
using Assets.scripts.Games;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Static.Static_Function;
using static Static.Static_RuntimeVariable;

public class GameKeyboardController100D : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Assigned in the Inspector; while it is null, movement, digit entry and shortcuts all do
    /// nothing.
    /// </summary>
    [SerializeField]
    GameController100D controller;
    /// <summary>
    /// While this window is active in the hierarchy, shortcut keys are ignored; digit entry and
    /// movement still work.
    /// </summary>
    AddPlayer _PlayerWindow;
    #endregion

    /// <summary>
    /// Seconds an arrow key has been held since the last move; reset on each fresh press and after
    /// each repeated move.
    /// </summary>
    float pressTimer = 0;
    /// <summary>
    /// Repeat interval for a held arrow: holding for one second gives the immediate move plus about
    /// five repeats.
    /// </summary>
    float holdTime = 0.2f;

    void Start()
    {
        // The list is built only here, with inactive objects included, so handlers created later
        // are never found by movement or digit entry.
        _KeyboardItemList = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();

        // Also finds inactive instances; FirstOrDefault yields null when none exist, which
        // ShortcutKeyControl allows for.
        _PlayerWindow = Resources.FindObjectsOfTypeAll<AddPlayer>().FirstOrDefault();
    }
    private void Update()
    {
        // A fresh press moves at once and zeroes the timer, so the first repeat comes a full
        // holdTime later.
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            pressTimer = 0;
            KeyboardMovement();
        }

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
        {
            pressTimer += Time.deltaTime;

            // Once the held time reaches holdTime, move again and restart the count.
            if (pressTimer >= holdTime)
            {
                KeyboardMovement();
                pressTimer = 0;
            }
        }

        if (Input.anyKeyDown)
        {
            // Digits, Backspace and Delete go to the focused cell or row/column.
            ItemKeyInput();
            // Runs after digit entry in the same frame, so a key can feed both handlers.
            ShortcutKeyControl();            
        }
    }

    /// <summary>
    /// Grid coordinates read by Static_Keyboard together with _selectedBoardType and the selected
    /// game type; (0,0) is the reset value used throughout.
    /// </summary>
    private Tuple<int, int> _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
    /// <summary>
    /// Changed by ChangeBoardType and by the board-change shortcut; changing it changes how the
    /// same position maps to a card.
    /// </summary>
    Static.Static_Keyboard.BoardType _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard;
    Tuple<int, int> _LastKeyboardPosition;
    List<CardsKeyboardHandler> _KeyboardItemList;
    /// <summary>
    /// True after a digit was applied, so the next digit appends to the value; any key-down frame
    /// without a digit key clears it.
    /// </summary>
    bool _KeyInputContinue;

    private void KeyboardMovement()
    {
        if (LockUserInput)
            return;

        if (controller == null)
            return;

        bool keyInput = false;

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
            keyInput = true;

        if (!keyInput)
            return;

        if (_KeyboardItemList == null || _KeyboardItemList.Count == 0)
            return;

        // When several arrows are held, the later checks win: Down over Up, Up over Right, Right
        // over Left.
        var keyCode = KeyCode.LeftArrow;
        if (Input.GetKey(KeyCode.LeftArrow)) keyCode = KeyCode.LeftArrow;

        if (Input.GetKey(KeyCode.RightArrow)) keyCode = KeyCode.RightArrow;

        if (Input.GetKey(KeyCode.UpArrow)) keyCode = KeyCode.UpArrow;

        if (Input.GetKey(KeyCode.DownArrow)) keyCode = KeyCode.DownArrow;

        // The old cell loses focus before the next position is computed, so only the new cell
        // stays highlighted.
        _LastKeyboardPosition = _CurrentKeyboardPosition;
        SetItemFocusByPosition(_LastKeyboardPosition, false);
        // Static_Keyboard works out the next cell from the key, the current position, the board
        // type and the game type.
        _CurrentKeyboardPosition = Static.Static_Keyboard.GetNextPosition(keyCode, _LastKeyboardPosition, _selectedBoardType, Static.Static_RuntimeVariable.SelectedGameType);
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    public void SetItemFocusByPosition(Tuple<int, int> position, bool value)
    {
        // Position is turned into a name and compared with each handler's RowColName; if nothing
        // matches, the call has no effect.
        var selectItem = Static.Static_Keyboard.MovementGridItem(Static.Static_RuntimeVariable.SelectedGameType, _selectedBoardType, position);
        var targetCard = _KeyboardItemList.Where(x => x.RowColName == selectItem).FirstOrDefault();
        if (targetCard != null)
            targetCard.gameObject.GetComponent<CardsKeyboardHandler>().SetFocus(value);
    }

    /// <summary>
    /// Re-applies focus to the stored position without clearing focus elsewhere.
    /// </summary>
    public void FocusCurrentPosition()
    {
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    /// <summary>
    /// Sets the board type from the clicked board, then converts the row name to a position; focus
    /// visuals are not changed here, but the next arrow press unfocuses this position and moves
    /// from it.
    /// </summary>
    public void MouseClickPositionChanged_External(string rowName, int boardID)
    {
        ChangeBoardType(boardID);
        var targetPosition = Static.Static_Keyboard.MovementGridPosition(Static.Static_RuntimeVariable.SelectedGameType, _selectedBoardType, rowName);
        _CurrentKeyboardPosition = targetPosition;
    }

    private void ItemKeyInput()
    {
        if (LockUserInput)
            return;

        if (controller == null)
            return;

        bool keyInput = false;
        int qnty = 0;

        // If several digit keys go down in one frame, the last matching check sets qnty; Delete or
        // Backspace then forces 0.
        if (Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Alpha0))
        {
            keyInput = true;
            qnty = 0;
        }

        if (Input.GetKeyDown(KeyCode.Keypad1) || Input.GetKeyDown(KeyCode.Alpha1))
        {
            keyInput = true;
            qnty = 1;
        }

        if (Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha2))
        {
            keyInput = true;
            qnty = 2;
        }

        if (Input.GetKeyDown(KeyCode.Keypad3) || Input.GetKeyDown(KeyCode.Alpha3))
        {
            keyInput = true;
            qnty = 3;
        }

        if (Input.GetKeyDown(KeyCode.Keypad4) || Input.GetKeyDown(KeyCode.Alpha4))
        {
            keyInput = true;
            qnty = 4;
        }

        if (Input.GetKeyDown(KeyCode.Keypad5) || Input.GetKeyDown(KeyCode.Alpha5))
        {
            keyInput = true;
            qnty = 5;
        }

        if (Input.GetKeyDown(KeyCode.Keypad6) || Input.GetKeyDown(KeyCode.Alpha6))
        {
            keyInput = true;
            qnty = 6;
        }

        if (Input.GetKeyDown(KeyCode.Keypad7) || Input.GetKeyDown(KeyCode.Alpha7))
        {
            keyInput = true;
            qnty = 7;
        }

        if (Input.GetKeyDown(KeyCode.Keypad8) || Input.GetKeyDown(KeyCode.Alpha8))
        {
            keyInput = true;
            qnty = 8;
        }

        if (Input.GetKeyDown(KeyCode.Keypad9) || Input.GetKeyDown(KeyCode.Alpha9))
        {
            keyInput = true;
            qnty = 9;
        }

        if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace))
        {
            keyInput = true;
            qnty = 0;
        }

        // A key press that is not a digit, Delete or Backspace ends a multi-digit entry.
        if (!keyInput)
        {
            if (_KeyInputContinue)
            {
                _KeyInputContinue = false;
            }

            return;
        }
            
        // The target is the handler whose own IsFocused flag is set, not the one at
        // _CurrentKeyboardPosition.
        var _focusItem = _KeyboardItemList.Where(x => x.IsFocused).FirstOrDefault();
        if (_focusItem == null) return;
        // Row/column items hold their typed value in TempQnty and send it to the controller as a
        // Fixed value for All cells.
        if (_focusItem.IsRowOrCol)
        {
            string _colName = _focusItem.gameObject.name;
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace))
            {
                _focusItem.TempQnty = 0;
                controller.RowColMultiValueChange(_colName, _focusItem.TempQnty, MathAction.Fixed, OddEvenAll.All);
            }
            else
            {
                // A zero TempQnty starts a new value instead of appending, so leading zeros are
                // dropped: 0 then 5 gives 5.
                if (_KeyInputContinue && _focusItem.TempQnty > 0)
                {
                    // Appends the digit as text: TempQnty 4 then key 7 gives 47; each digit
                    // multiplies the value by about ten, and a string past int range makes
                    // Convert.ToInt32 throw.
                    int newQnty = System.Convert.ToInt32(_focusItem.TempQnty.ToString() + qnty.ToString());
                    controller.RowColMultiValueChange(_colName, newQnty, MathAction.Fixed, OddEvenAll.All);
                    _focusItem.TempQnty = newQnty;
                }
                else
                {
                    controller.RowColMultiValueChange(_colName, qnty, MathAction.Fixed, OddEvenAll.All);
                    _focusItem.TempQnty = qnty;
                }
            }
        }
        else
        {
            // Plain cells must carry PlayCards; without it the key is ignored and the continue
            // flag is left unchanged.
            var _colItem = _focusItem.gameObject.GetComponent<PlayCards>();
            if (_colItem == null)
                return;

            // Clearing uses SetQuantity(0), while typed values go through SetQuantityExclMin; the
            // total text is refreshed after either.
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace))
            {
                _colItem.SetQuantity(0);
                controller.UpdateTotalText();
            }
            else
            {
                if (_KeyInputContinue && _colItem.Quantity > 0)
                {
                    // Same append rule as rows: Quantity 12 then key 3 gives 123.
                    int newQnty = System.Convert.ToInt32(_colItem.Quantity.ToString() + qnty.ToString());
                    _colItem.SetQuantityExclMin(newQnty);
                    controller.UpdateTotalText();
                }
                else
                {
                    _colItem.SetQuantityExclMin(qnty);
                    controller.UpdateTotalText();
                }
            }            
        }

        // Reached only when a digit was applied to an item, so the next digit in a later frame
        // appends.
        _KeyInputContinue = true;
    }

    private void ShortcutKeyControl()
    {
        if (LockUserInput)
            return;

        // Shortcuts are suspended while the player window is open.
        if (_PlayerWindow != null)
            if (_PlayerWindow.gameObject.activeInHierarchy)
                return;

        if (controller == null)
            return;

        bool keyInput = false;
        // A pre-check only: the method returns unless one of these keys went down this frame, and
        // each action below tests its own key again.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Bet)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Clear)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Repeat)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Double)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Claim)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Ticket)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Log)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Close)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Minimize)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_BoardChange)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_PageDown)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_PageUp)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Bet)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_NavGame)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_NavResult)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_NavReport)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_LastTicket)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket)
            || Input.GetKeyDown(KeyCode.KeypadMinus)
            || Input.GetKeyDown(Static.Static_Keyboard.Key_Barcode_Code)
            )
            keyInput = true;

        if (!keyInput)
            return;

        #region Shortcut key action
        // Bet by key is skipped while Retailer_Data.AutoBet is on.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Bet) && !Retailer_Data.AutoBet)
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

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket))
        {
            controller.ToolsBtnClick_Cancel();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Claim))
        {
            controller.ToolsBtnClick_Claim();
        }

        //Barcode input
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Barcode_Code))
        {
            // Puts the cursor in the controller's ticket-number field so the following typed or
            // scanned characters go there.
            controller._txtTicketNo.ActivateInputField();
        }


        if (Input.GetKeyDown(Static.Static_Keyboard.Key_PageUp))
        {
            // True pages up, false pages down.
            controller.PageUpDownChange(true);
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_PageDown))
        {
            controller.PageUpDownChange(false);
        }


        if (Input.GetKeyDown(Static.Static_Keyboard.Key_BoardChange))
        {            
            // For Triple_Chance each press steps SingleBoard, DoubleBoard, TripleBoard_0 through
            // TripleBoard_9, then back to SingleBoard, with focus reset to (0,0) of the new board.
            if (Static.Static_RuntimeVariable.SelectedGameType == Static.GameType.Triple_Chance)
            {
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
                switch (_selectedBoardType)
                {
                    case Static.Static_Keyboard.BoardType.SingleBoard:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.DoubleBoard; break;
                    case Static.Static_Keyboard.BoardType.DoubleBoard:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_0; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_0:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_1; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_1:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_2; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_2:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_3; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_3:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_4; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_4:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_5; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_5:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_6; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_6:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_7; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_7:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_8; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_8:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_9; break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_9:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard; break;
                    // Other board types, such as RowColBoard, are left unchanged, though the
                    // position is still reset to (0,0).
                    default: break;
                }
                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
            }
            else
            {
                // For other games the key only sends focus back to (0,0) of the current board.
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
            }
        }       
        #endregion
    }

    /// <summary>
    /// BoardID 1 selects RowColBoard; 0 and any other value select SingleBoard.
    /// </summary>
    public void ChangeBoardType(int BoardID)
    {
        switch (BoardID)
        {
            case 1: //4 Digits
                _selectedBoardType = Static.Static_Keyboard.BoardType.RowColBoard;
                break;

            case 0: //3 Digits
            default:
                _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard;
                break;
        }
    }

    public void MultiInputCheck(int CheckID)
    {
        
    }

    /// <summary>
    /// Only the stored position is reset; the highlighted card keeps its focus until the next
    /// movement or focus call.
    /// </summary>
    public void ResetCurrentPosition()
    {
        _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
    }
}

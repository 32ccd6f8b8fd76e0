/*
 * Turns keyboard input into actions on the game screen, checked once per frame in Update. Arrow
 * keys move a focus cursor, held as a grid position that Static_Keyboard maps to the name of a
 * CardsKeyboardHandler item, and an arrow held down repeats the move. Digit keys type a quantity
 * into the focused item, adding to the digits before it until some other key is pressed. Shortcut
 * keys are passed on to GameController. Mouse clicks, focus refresh and reset reach the same
 * cursor state through the public methods.
 */
using Assets.scripts.Common;
using Assets.scripts.Games;
using Static;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Static.Static_Function;
using static Static.Static_Keyboard;

public class GameKeyboardController : MonoBehaviour
{
    [SerializeField]
    GameController controller;
    AddPlayer _PlayerWindow;
    /// <summary>
    /// Seconds an arrow must stay held before each repeated move; at 60 fps (deltaTime about
    /// 0.0167) that is about 12 frames per repeat.
    /// </summary>
    private float holdTime = 0.2f;
    private float pressTimer = 0f;
    /// <summary>
    /// Both positions are only meaningful together with _selectedBoardType and the selected game
    /// type, because Static_Keyboard uses all three to resolve an item.
    /// </summary>
    private Tuple<int, int> _LastKeyboardPosition;
    Tuple<int, int> _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);

    BoardType _selectedBoardType = BoardType.SingleBoard;

    /// <summary>
    /// Filled once in Start; every focus and digit lookup searches this list, so items created
    /// later are not seen.
    /// </summary>
    List<CardsKeyboardHandler> _KeyboardItemList;

    /// <summary>
    /// True while digits typed one after another should be joined into one number; a non-digit key
    /// sets it false again.
    /// </summary>
    bool _KeyInputContinue = false;

    private void Start()
    {
        // The true argument includes inactive objects, so items on boards that are hidden now can
        // still take focus later.
        _KeyboardItemList = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
        _PlayerWindow = Resources.FindObjectsOfTypeAll<AddPlayer>().FirstOrDefault();
    }
    private void Update()
    {
        #region Hold 

        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // The first frame of a press moves at once and restarts the timer. The GetKey block
            // below then adds this frame's deltaTime, so the first repeat comes about 0.2 s after
            // the press.
            pressTimer = 0;
            KeyboardMovement();
        }

        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
        {
            pressTimer += Time.deltaTime;
            if (pressTimer >= holdTime)
            {
                KeyboardMovement();
                // Resetting after the move, not carrying the overshoot, makes a hold produce one
                // step per holdTime, e.g. 1 s held is about 5 repeats plus the initial step.
                pressTimer = 0;
            }
        }

        #endregion Hold
        // Arrow keys also count as anyKeyDown, so moving the cursor passes through ItemKeyInput as
        // a non-digit and ends any number being typed.
        if (Input.anyKeyDown)
        {
            // Digits, Backspace and Delete go to the focused card; any other key ends the number.
            ItemKeyInput();
            ShortcutKeyControl();
        }
    }

    private void KeyboardMovement()
    {
        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        if (controller == null) return;

        bool hit = false;

        // KeyboardMovement can be called apart from Update's checks, so it tests for a held arrow
        // again.
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))
        {
            hit = true;
        }

        if (!hit) return;

        if (_KeyboardItemList == null || _KeyboardItemList.Count == 0)
        {
            return;
        }

        // Later checks overwrite earlier ones, so when several arrows are held the order of
        // priority is Down, then Up, then Right, then Left.
        KeyCode keyPress = KeyCode.LeftArrow;

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            keyPress = KeyCode.LeftArrow;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            keyPress = KeyCode.RightArrow;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            keyPress = KeyCode.UpArrow;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            keyPress = KeyCode.DownArrow;
        }

        // The old item is unfocused before the new position is computed. Skipping that step would
        // leave two items showing focus.
        _LastKeyboardPosition = _CurrentKeyboardPosition;

        SetItemFocusByPosition(_LastKeyboardPosition, false);

        _CurrentKeyboardPosition = Static_Keyboard.GetNextPosition(keyPress, _LastKeyboardPosition, _selectedBoardType, Static_RuntimeVariable.SelectedGameType);

        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    /// <summary>
    /// Resolves the position to an item name for the current game and board, then sets focus on the
    /// first item whose RowColName equals it; when no item matches, nothing changes.
    /// </summary>
    public void SetItemFocusByPosition(Tuple<int, int> position, bool value)
    {
        var selectItem = Static_Keyboard.MovementGridItem(
            gametype: Static_RuntimeVariable.SelectedGameType,
            board: _selectedBoardType,
            position: position);

        var proceedColRowKB = _KeyboardItemList.Where(x => x.RowColName == selectItem).FirstOrDefault();

        if (proceedColRowKB != null)
        {
            proceedColRowKB.gameObject.GetComponent<CardsKeyboardHandler>().SetFocus(value);
        }
    }

    public void FocusCurrentPosition()
    {
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    /// <summary>
    /// The board is changed first because MovementGridPosition depends on _selectedBoardType. Only
    /// the stored position changes here, and no item's focus is set or cleared.
    /// </summary>
    public void MouseClickPositionChanged_External(string rowName, int boardID)
    {
        ChangeBoardType(boardID);

        Tuple<int, int> procPos = Static_Keyboard.MovementGridPosition(
            gametype: Static_RuntimeVariable.SelectedGameType,
            board: _selectedBoardType,
            rowLabel: rowName);

        _CurrentKeyboardPosition = procPos;
    }

    private void ItemKeyInput()
    {
        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        if (controller == null) return;

        bool hit = false;
        // If several digits go down in the same frame, the last one checked wins, so 3 and 7
        // together give 7. Backspace and Delete set hit but are handled by the clear branches
        // below.
        int numberInput = 0;

        if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
        {
            hit = true;
            numberInput = 0;
        }
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            hit = true;
            numberInput = 1;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
            hit = true;
            numberInput = 2;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {
            hit = true;
            numberInput = 3;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) || Input.GetKeyDown(KeyCode.Keypad4))
        {
            hit = true;
            numberInput = 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) || Input.GetKeyDown(KeyCode.Keypad5))
        {
            hit = true;
            numberInput = 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) || Input.GetKeyDown(KeyCode.Keypad6))
        {
            hit = true;
            numberInput = 6;
        }
        if (Input.GetKeyDown(KeyCode.Alpha7) || Input.GetKeyDown(KeyCode.Keypad7))
        {
            hit = true;
            numberInput = 7;
        }
        if (Input.GetKeyDown(KeyCode.Alpha8) || Input.GetKeyDown(KeyCode.Keypad8))
        {
            hit = true;
            numberInput = 8;
        }
        if (Input.GetKeyDown(KeyCode.Alpha9) || Input.GetKeyDown(KeyCode.Keypad9))
        {
            hit = true;
            numberInput = 9;
        }
        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
        {
            hit = true;
            numberInput = 0;
        }

        if (!hit)
        {
            if (_KeyInputContinue)
            {
                _KeyInputContinue = false;
            }

            return;
        }

        // Input goes only to the first item that reports IsFocused; with none focused, the
        // keystroke is ignored.
        var proceedKB = _KeyboardItemList.Where(x => x.IsFocused).FirstOrDefault();

        if (proceedKB == null)
        {
            return;
        }

        // Row or column items keep their typed value in TempQnty and send it to the controller by
        // game object name with MathAction.Fixed. Other items keep it on their PlayCards
        // component.
        if (proceedKB.IsRowOrCol)
        {
            var rowcolname = proceedKB.gameObject.name;

            //clear
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace))
            {
                proceedKB.TempQnty = 0;
                // The clear branch returns before _KeyInputContinue is set, but TempQnty is now 0,
                // so the next digit starts a new number anyway.
                controller.RowColMultiValueChange(rowcolname, proceedKB.TempQnty, MathAction.Fixed);

                return;
            }

            if (_KeyInputContinue && proceedKB.TempQnty > 0)
            {
                // Joins the digits as text. For example, TempQnty 12 followed by 5 gives "125",
                // which becomes 125 and is sent as the fixed value.
                int combinedNumbers = Convert.ToInt32(proceedKB.TempQnty.ToString() + numberInput.ToString());
                controller.RowColMultiValueChange(rowcolname, combinedNumbers, MathAction.Fixed);

                proceedKB.TempQnty = combinedNumbers;
            }
            else
            {
                controller.RowColMultiValueChange(rowcolname, numberInput, MathAction.Fixed);
                proceedKB.TempQnty = numberInput;
            }
        }
        else
        {
            var checkObj = proceedKB.gameObject.GetComponent<PlayCards>();

            if (checkObj == null) return;

            //clear numbers
            if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.Backspace))
            {
                checkObj.SetQuantity(0);
                controller.UpdateTotalText();

                return;
            }

            // Same joining rule as for row and column items, but the earlier digits are read back
            // from PlayCards.Quantity, so a quantity set elsewhere is extended as well.
            if (_KeyInputContinue && checkObj.Quantity > 0)
            {
                int combinedNumbers = Convert.ToInt32(checkObj.Quantity.ToString() + numberInput.ToString());
                checkObj.SetQuantityExclMin(combinedNumbers);
                controller.UpdateTotalText();
            }
            else
            {
                checkObj.SetQuantityExclMin(numberInput);
                controller.UpdateTotalText();
            }
        }

        // Set only after a digit has been applied, so the next digit in a following frame is
        // appended.
        _KeyInputContinue = true;
    }

    private void ShortcutKeyControl()
    {
        if (Static_RuntimeVariable.LockUserInput)
        {
            return;
        }

        // Shortcuts are ignored while the AddPlayer window is active in the hierarchy. Digit and
        // arrow input are not blocked by this check.
        if (_PlayerWindow != null && _PlayerWindow.gameObject.activeInHierarchy)
        {
            return;
        }

        if (controller == null) return;

        bool hit = false;

        // Gate listing every shortcut key checked here; each handler below is a separate if, so
        // several shortcuts pressed in the same frame all run.
        if (Input.GetKeyDown(Key_Bet) || Input.GetKeyDown(Key_Clear) || Input.GetKeyDown(Key_Repeat)
               || Input.GetKeyDown(Key_Double) || Input.GetKeyDown(Key_Claim) || Input.GetKeyDown(Key_Ticket) || Input.GetKeyDown(Key_Log)
               || Input.GetKeyDown(Key_Close) || Input.GetKeyDown(Key_Minimize) || Input.GetKeyDown(Key_BoardChange) || Input.GetKeyDown(Key_PageDown) || Input.GetKeyDown(Key_PageUp)
               || Input.GetKeyDown(Key_Bet) || Input.GetKeyDown(Key_NavGame) || Input.GetKeyDown(Key_NavResult) || Input.GetKeyDown(Key_NavReport)
               || Input.GetKeyDown(Key_LastTicket) || Input.GetKeyDown(Key_CancelTicket) || Input.GetKeyDown(KeyCode.KeypadMinus)
               || Input.GetKeyDown(Key_Barcode_Code))
        {
            hit = true;
        }

        if (!hit) return;

        if (Input.GetKeyDown(Key_Bet))
        {
            // Betting by key is skipped when the retailer data has AutoBet turned on.
            if (!Static_RuntimeVariable.Retailer_Data.AutoBet)
                controller.ButtonClick_Bet();
        }

        if (Input.GetKeyDown(Key_NavGame))
        {
            controller.NavigateToGame();
        }

        if (Input.GetKeyDown(Key_NavResult))
        {
            controller.NavigateToResult();
        }

        if (Input.GetKeyDown(Key_NavReport))
        {
            controller.NavigateToReport();
        }

        if (Input.GetKeyDown(Key_Ticket))
        {
            controller.NavigateToHistory();
        }

        if (Input.GetKeyDown(Key_Clear))
        {
            controller.ButtonClick_Clear();
        }

        if (Input.GetKeyDown(Key_Repeat))
        {
            controller.ButtonClick_Repeat();
        }

        if (Input.GetKeyDown(Key_Double))
        {
            controller.ButtonClick_Double();
        }

        if (Input.GetKeyDown(Key_CancelTicket))
        {
            controller.ToolsBtnClick_Cancel();
        }

        if (Input.GetKeyDown(Key_Claim))
        {
            controller.ToolsBtnClick_Claim();
        }

        if (Input.GetKeyDown(Key_Barcode_Code))
        {
            controller._txtTicketNo.ActivateInputField();
        }

        if (Input.GetKeyDown(Key_BoardChange))
        {
            // For Triple_Chance the board cycles through SingleBoard, DoubleBoard and
            // TripleBoard_0 to TripleBoard_9, then back to SingleBoard, 12 states in all.
            // RowColBoard has no case, so it stays as it is while the cursor still goes back to
            // (0,0).
            if (Static_RuntimeVariable.SelectedGameType == GameType.Triple_Chance)
            {
                // Unfocusing must happen before the board changes, since the same position
                // resolves to a different item on another board.
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);

                switch (_selectedBoardType)
                {
                    case BoardType.SingleBoard:
                        _selectedBoardType = BoardType.DoubleBoard;
                        break;
                    case BoardType.DoubleBoard:
                        _selectedBoardType = BoardType.TripleBoard_0;
                        break;
                    case BoardType.TripleBoard_0:
                        _selectedBoardType = BoardType.TripleBoard_1;
                        break;
                    case BoardType.TripleBoard_1:
                        _selectedBoardType = BoardType.TripleBoard_2;
                        break;
                    case BoardType.TripleBoard_2:
                        _selectedBoardType = BoardType.TripleBoard_3;
                        break;
                    case BoardType.TripleBoard_3:
                        _selectedBoardType = BoardType.TripleBoard_4;
                        break;
                    case BoardType.TripleBoard_4:
                        _selectedBoardType = BoardType.TripleBoard_5;
                        break;
                    case BoardType.TripleBoard_5:
                        _selectedBoardType = BoardType.TripleBoard_6;
                        break;
                    case BoardType.TripleBoard_6:
                        _selectedBoardType = BoardType.TripleBoard_7;
                        break;
                    case BoardType.TripleBoard_7:
                        _selectedBoardType = BoardType.TripleBoard_8;
                        break;
                    case BoardType.TripleBoard_8:
                        _selectedBoardType = BoardType.TripleBoard_9;
                        break;
                    case BoardType.TripleBoard_9:
                        _selectedBoardType = BoardType.SingleBoard;
                        break;
                }

                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
            }
            else
            {
                // In other game types the board stays the same, and the key only moves focus back
                // to position (0,0).
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
            }
        }
    }

    public void ChangeBoardType(int BoardID)
    {
        // Any ID other than 0 or 1 falls back to SingleBoard.
        switch (BoardID)
        {
            case 0:
                _selectedBoardType = BoardType.SingleBoard;
                break;
            case 1:
                _selectedBoardType = BoardType.RowColBoard;
                break;
            default:
                _selectedBoardType = BoardType.SingleBoard;
                break;
        }
    }

    public void MultiInputCheck(int CheckID)
    {
    }

    public void ResetCurrentPosition()
    {
        // Only the stored position is reset; the item that had focus keeps it until the next move
        // or FocusCurrentPosition.
        _CurrentKeyboardPosition = new Tuple<int, int>(0, 0);
    }
}

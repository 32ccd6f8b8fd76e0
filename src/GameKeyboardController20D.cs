/*
 * Turns keyboard input on the 20D game screen into card focus moves, quantity entry and controller
 * actions. Update sends arrow keys to KeyboardMovement, which clears focus on the card at the
 * stored grid position and sets it on the next position that Static_Keyboard computes from the
 * key, board type and game type. On key-down frames ItemKeyInput writes typed digits into the
 * focused handler, then ShortcutKeyControl calls the controller. The current position and board
 * type are shared state, and mouse clicks update them through MouseClickPositionChanged_External.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Static.Static_Function;

public class GameKeyboardController20D : MonoBehaviour
{
    /// <summary>
    /// Every input handler returns early while this is unassigned, so no movement, entry or
    /// shortcut happens without it.
    /// </summary>
    [SerializeField] private Assets.scripts.Games.GameController20D controller;
    /// <summary>
    /// Found once in Start; while its object is active in the hierarchy, shortcut keys are ignored.
    /// </summary>
    private AddPlayer _PlayerWindow;

    /// <summary>
    /// Seconds an arrow key must stay held before each repeated move; the first move happens on the
    /// key-down frame.
    /// </summary>
    private float holdTime = 0.2f;
    private float pressTimer = 0f;
    private bool capturingBarcode = false;
    private string capturedBarcodeText = "";

    //새로 정의
    private System.Tuple<int, int> _CurrentKeyboardPosition = new System.Tuple<int, int>(0, 0);
    /// <summary>
    /// Position before the latest arrow move, whose card loses focus. Sharing the tuple instance
    /// with the current position never lets one change the other, since positions are replaced
    /// rather than altered.
    /// </summary>
    private System.Tuple<int, int> _LastKeyboardPosition;
    private Static.Static_Keyboard.BoardType _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard;//기본 단폭

    /// <summary>
    /// Every CardsKeyboardHandler20D in the scene, inactive ones included, gathered once in Start;
    /// focus lookups and digit entry search only this list, so handlers created later are not
    /// found.
    /// </summary>
    private List<CardsKeyboardHandler20D> _KeyboardItemList;
    /// <summary>
    /// True after an entry key has been applied, so the next digit is appended to the focused value
    /// instead of replacing it; any key-down frame with no digit, Backspace or Delete clears it.
    /// </summary>
    private bool _KeyInputContinue = false;

    private void Start()
    {
        //이 컨트롤러에서 관리하는(StaticKeyboard) 전체 리스트를 가져오자
        _KeyboardItemList = FindObjectsOfType<CardsKeyboardHandler20D>(true).ToList();
        // Resources.FindObjectsOfTypeAll also returns inactive objects, so the window is found
        // even while hidden and its active state can be checked later.
        _PlayerWindow = Resources.FindObjectsOfTypeAll<AddPlayer>().FirstOrDefault();
    }

    private void Update()
    {
        // A fresh press moves at once and restarts the hold timer, so the repeat delay counts from
        // this press.
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            pressTimer = 0f;
            KeyboardMovement();
        }

        // This block also runs on the press frame; afterwards the move repeats every holdTime
        // seconds while any arrow stays down, e.g. at 60 fps roughly every 12 frames.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow))
        {
            pressTimer += Time.deltaTime;

            if (pressTimer >= holdTime)
            {
                // 이후로는 계속 반복 실행 (holdTime 간격)
                KeyboardMovement();
                pressTimer = 0f; // 타이머 리셋
            }
        }

        // Number keys go to the focused card or row/column on each key press.
        if (Input.anyKeyDown)
        {
            ItemKeyInput();
            ShortcutKeyControl();
        }
    }

    //텍스트박스 방향키로 조작하는 기능
    private void KeyboardMovement()
    {
        // The position must be replaced between clearing the old focus and setting the new one,
        // because both focus calls map the position to a card name through the current board type.
        if (Static.Static_RuntimeVariable.LockUserInput) return;
        if (controller == null) return;

		//방향키 눌렸는지 체크
        bool IsPress = false;

        if (Input.GetKey(UnityEngine.KeyCode.LeftArrow) || Input.GetKey(UnityEngine.KeyCode.RightArrow) || Input.GetKey(UnityEngine.KeyCode.UpArrow) || Input.GetKey(UnityEngine.KeyCode.DownArrow))
        {
            IsPress = true;
        }

        if (IsPress == false) return;
		//방향키 눌렸는지 체크 - 끝

		//CardsKeyboardHandler 리스트 널체크
        if (_KeyboardItemList == null || _KeyboardItemList.Count == 0) return;
		//CardsKeyboardHandler 리스트 널체크 - 끝

		//눌린 방향키 체크
        UnityEngine.KeyCode InputKey;
        // Checks run left, right, up, down and each later match overwrites the key, so with
        // several arrows held the last one wins: holding Right and Down moves down.
        if (Input.GetKey(UnityEngine.KeyCode.LeftArrow)) { InputKey = UnityEngine.KeyCode.LeftArrow; } else { InputKey = UnityEngine.KeyCode.LeftArrow; }
        if (Input.GetKey(UnityEngine.KeyCode.RightArrow)) { InputKey = UnityEngine.KeyCode.RightArrow; } else { }
        if (Input.GetKey(UnityEngine.KeyCode.UpArrow)) { InputKey = UnityEngine.KeyCode.UpArrow; } else { }
        if (Input.GetKey(UnityEngine.KeyCode.DownArrow)) { InputKey = UnityEngine.KeyCode.DownArrow; } else { }
		//눌린 방향키 체크 - 끝

		//이전 포지션 값 갱신
        _LastKeyboardPosition = _CurrentKeyboardPosition;

		//이전 포지션 값으로 현재 선택된 행렬값에 해당되는 카드의 포커스를 false로 변경
        SetItemFocusByPosition(_LastKeyboardPosition, false);

		//새 포지션 값을 갱신
        _CurrentKeyboardPosition= Static.Static_Keyboard.GetNextPosition(InputKey, _LastKeyboardPosition, _selectedBoardType, Static.Static_RuntimeVariable.SelectedGameType);

		//새 포지션 값으로 현재 선택된 행렬값에 해당되는 카드의 포커스를 true로 변경
		SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    //var Position = new Tuple<int, int>(RowNumber, ColNumber); 로 표현되는 행렬값
	public void SetItemFocusByPosition(System.Tuple<int,int>   position , bool value)
    {
		//행렬값에 해당되는 카드의 의 개체 (예 2,14)
		string selectItem = Static.Static_Keyboard.MovementGridItem(Static.Static_RuntimeVariable.SelectedGameType, _selectedBoardType, position);

		//전체 리스트 중 원하는 행렬값에 해당하는 카로의 포커스를 변경
		CardsKeyboardHandler20D SelectItem =  _KeyboardItemList.Where(x => x.RowColName == selectItem).FirstOrDefault();

        // If no handler's RowColName matches, nothing changes; after an arrow move that means the
        // old card loses focus and no card gains it.
        if(SelectItem != null)
        {
            SelectItem.gameObject.GetComponent<CardsKeyboardHandler20D>().SetFocus(value);
        }
    }

	//현재 Position 갱신을 위한 함수
    public void FocusCurrentPosition()
    {
        // Sets focus at the stored position without clearing focus on any other card.
        SetItemFocusByPosition(_CurrentKeyboardPosition, true);
    }

    //마우스 클릭으로 포지션 값이 변경될때 외부에서 호출해야하는 메서드
    public void MouseClickPositionChanged_External(string rowName, int boardID)
    {
        // Board type must change first because the name-to-position lookup below depends on it;
        // board ID 1 selects the row/column board and any other ID the single board.
        ChangeBoardType(boardID);
        System.Tuple<int,int> SelectItem = Static.Static_Keyboard.MovementGridPosition(Static.Static_RuntimeVariable.SelectedGameType, _selectedBoardType, rowName);
        // Only the stored position changes; no focus flag is set or cleared here, so the next
        // arrow key clears focus at this position and moves on from it.
        _CurrentKeyboardPosition = SelectItem;
    }

    //숫자 입력 받았을때 호출되어야 하는 함수
    private void ItemKeyInput()
    {
        // Input lock and a missing controller stop entry before _KeyInputContinue can be touched,
        // so a sequence survives a locked frame.
        if (Static.Static_RuntimeVariable.LockUserInput) return;
        if (controller == null) return;

		//숫자키 눌렸는지 체크
        bool IsPress = false;
        int InputKeyValue = 0;

        // Each digit check overwrites the value, so if several digit keys go down on one frame the
        // largest wins; top-row and keypad digits are equal.
        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad0) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha0))
        {
            IsPress = true;
            InputKeyValue = 0;
        }

        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad1) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha1))
        {
            IsPress = true;
            InputKeyValue = 1;
        }

        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad2) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha2))
        {
            IsPress = true;
            InputKeyValue = 2;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad3) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha3))
        {
            IsPress = true;
            InputKeyValue = 3;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad4) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha4))
        {
            IsPress = true;
            InputKeyValue = 4;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad5) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha5))
        {
            IsPress = true;
            InputKeyValue = 5;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad6) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha6))
        {
            IsPress = true;
            InputKeyValue = 6;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad7) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha7))
        {
            IsPress = true;
            InputKeyValue = 7;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad8) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha8))
        {
            IsPress = true;
            InputKeyValue = 8;
        }


        if (Input.GetKeyDown(UnityEngine.KeyCode.Keypad9) || Input.GetKeyDown(UnityEngine.KeyCode.Alpha9))
        {
            IsPress = true;
            InputKeyValue = 9;
        }

        // Backspace and Delete count as an entry with value 0 and are checked last, so they
        // override any digit on the same frame; the branches below test them again to clear rather
        // than append.
        if (Input.GetKeyDown(UnityEngine.KeyCode.Backspace) || Input.GetKeyDown(UnityEngine.KeyCode.Delete))
        {
            IsPress = true;
            InputKeyValue = 0;
        }

        // A key-down frame with no entry key ends a multi-digit sequence, e.g. typing 1, Tab, 2
        // gives 2 rather than 12.
        if (IsPress == false)
        {
            if(_KeyInputContinue == true) { _KeyInputContinue = false; }

            return;
        }
		//숫자키 눌렸는지 체크 - 끝

		//포커스를 받은 객체 찾기
		CardsKeyboardHandler20D SelectItem = _KeyboardItemList.Where(x => x.IsFocused == true).FirstOrDefault();
		//포커스를 받은 객체 찾기 - 끝

		//포커스를 받은 객체가 없으면 리턴
		if (SelectItem == null){ return; }
		//포커스를 받은 객체가 없으면 리턴 - 끝

		//선택된 객체가 로우, 컬이면 전체 행렬에 값 넣기
		if (SelectItem.IsRowOrCol == true) {
			// Uses the first focused handler in the list. For a row or column the GameObject name,
			// not RowColName, is passed to the controller; TempQnty keeps the last value typed
			// here so digits can be appended.
			string RowNameCol = SelectItem.gameObject.name;
            if (Input.GetKeyDown(UnityEngine.KeyCode.Backspace) || Input.GetKeyDown(UnityEngine.KeyCode.Delete))
            {
                SelectItem.TempQnty = 0;
                controller.RowColMultiValueChange(RowNameCol, SelectItem.TempQnty, Static.Static_Function.MathAction.Fixed, Static.Static_Function.OddEvenAll.All);
            }
            else if (_KeyInputContinue == true && SelectItem.TempQnty > 0)
            {
                // Digits are joined as text: TempQnty 1 then key 5 gives "1"+"5" = 15, then key 0
                // gives 150. A stored 0 is never appended to, so typing 0 then 7 gives 7.
                int combinedNumbers = System.Convert.ToInt32(SelectItem.TempQnty.ToString() + InputKeyValue.ToString());
                controller.RowColMultiValueChange(RowNameCol, combinedNumbers, Static.Static_Function.MathAction.Fixed, Static.Static_Function.OddEvenAll.All);
                SelectItem.TempQnty = combinedNumbers;
            }
            else
            {
                // The first digit of a sequence sets the whole row or column to that digit.
                controller.RowColMultiValueChange(RowNameCol, InputKeyValue, Static.Static_Function.MathAction.Fixed, Static.Static_Function.OddEvenAll.All);
                SelectItem.TempQnty = InputKeyValue;
            }

        }
		else {//선택된 객체가 빙고판이면 값 넣기 
			// Card handlers need a PlayCards component on the same object; without it the key is
			// ignored and the continue flag stays as it was.
			Assets.scripts.Common.PlayCards SelectedCard = SelectItem.gameObject.GetComponent<Assets.scripts.Common.PlayCards>();

			//예외처리
			if (SelectedCard == null) {
				return;
			}
			//예외처리 - 끝

			//quantityText.text에 텍스트 입력하기
			if (Input.GetKeyDown(UnityEngine.KeyCode.Backspace) || Input.GetKeyDown(UnityEngine.KeyCode.Delete))
            {
                // Delete sets zero through SetQuantity, while typed digits use SetQuantityExclMin;
                // every branch refreshes the total after changing the card.
                SelectedCard.SetQuantity(0);
                controller.UpdateTotalText();
            }
            else if (_KeyInputContinue == true && SelectedCard.Quantity > 0)
            {
                // Appends to the card's current Quantity rather than a stored copy, e.g. Quantity
                // 2 and key 4 give 24.
                int combinedNumbers = System.Convert.ToInt32(SelectedCard.Quantity.ToString() + InputKeyValue.ToString());
                SelectedCard.SetQuantityExclMin(combinedNumbers);
                controller.UpdateTotalText();
            }
            else
            {
                SelectedCard.SetQuantityExclMin(InputKeyValue);
                controller.UpdateTotalText();
            }
			//quantityText.text에 텍스트 입력하기 - 끝
		}
        // Also reached after a clear; for a row or column TempQnty is then 0, so the next digit
        // starts fresh.
        _KeyInputContinue = true;
    }

    private void ShortcutKeyControl()
    {
        if (Static.Static_RuntimeVariable.LockUserInput) return;
        if (_PlayerWindow != null && _PlayerWindow.gameObject.activeInHierarchy) return;
        if (controller == null) { return; }

        bool IsKeyChecked = false;

        // Returns unless a listed key went down this frame; past this gate every matching branch
        // runs, so several shortcuts on one frame all act in order. Repeat, Double, Log, Close,
        // Minimize, LastTicket and keypad minus pass without an action here.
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
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_CancelTicket))
        {
            controller.ToolsBtnClick_Cancel();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Claim))
        {
            controller.ToolsBtnClick_Claim();
        }

        // Puts keyboard focus in the controller's ticket number field so following keystrokes type
        // into it.
        if (Input.GetKeyDown(Static.Static_Keyboard.Key_Barcode_Code))
        {
            controller._txtTicketNo.ActivateInputField();
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_PageUp))
        {
            controller.PageUpDownChange(true);
        }

        if (Input.GetKeyDown(Static.Static_Keyboard.Key_PageDown))
        {
            controller.PageUpDownChange(false);
        }


        if (Input.GetKeyDown(Static.Static_Keyboard.Key_BoardChange))
        {
            if (Static.Static_RuntimeVariable.SelectedGameType == Static.GameType.Triple_Chance)
            {
                // Focus is cleared before the board type changes because the position is mapped to
                // a card name through the board type.
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);//이전 포커싱을 false
                _CurrentKeyboardPosition = new System.Tuple<int, int>(0, 0);

                // Triple_Chance cycles Single, Double, Triple_0 through Triple_9 and back to
                // Single; a type not listed, such as RowColBoard after a click, stays as it is
                // while focus still moves to (0, 0).
                switch (_selectedBoardType)
                {
                    case Static.Static_Keyboard.BoardType.SingleBoard:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.DoubleBoard;
                        break;
                    case Static.Static_Keyboard.BoardType.DoubleBoard:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_0;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_0:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_1;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_1:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_2;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_2:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_3;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_3:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_4;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_4:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_5;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_5:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_6;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_6:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_7;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_7:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_8;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_8:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.TripleBoard_9;
                        break;
                    case Static.Static_Keyboard.BoardType.TripleBoard_9:
                        _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard;
                        break;
                }
                SetItemFocusByPosition(_CurrentKeyboardPosition, true);//새 포커싱을 true
            }
            else
            {
                // Other game types stay on the same board and move focus back to (0, 0).
                SetItemFocusByPosition(_CurrentKeyboardPosition, false);
                _CurrentKeyboardPosition = new System.Tuple<int, int>(0, 0);
                SetItemFocusByPosition(_CurrentKeyboardPosition, true);
            }
        }
    }

    /// <summary>
    /// Any ID other than 1 maps to SingleBoard, so a click on a card also drops a Triple_Chance
    /// cycle back to the single board.
    /// </summary>
    public void ChangeBoardType(int BoardID)
    {
        switch (BoardID)
        {
            case 1:
                _selectedBoardType = Static.Static_Keyboard.BoardType.RowColBoard;
                break;
            default:
                _selectedBoardType = Static.Static_Keyboard.BoardType.SingleBoard;
                break;
        }
    }
    public void MultiInputCheck(int CheckID)
    {

    }
	/// <summary>
	/// Focus flags and board type are untouched, so a card focused elsewhere keeps its focus and
	/// the next arrow move clears (0, 0) instead.
	/// </summary>
	public void ResetCurrentPosition()
	{
		_CurrentKeyboardPosition = new System.Tuple<int, int>(0, 0);
	}
}

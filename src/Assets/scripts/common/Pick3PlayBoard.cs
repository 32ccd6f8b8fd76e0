/*
 * Keeps a grid of numeric input fields in step with the game controller's card list, where each
 * filled field adds the selected chip amount to the Quantity of a matching card. Two panels share
 * the same six rows, ST, BX, FP, BP, SP and AT. The Main panel holds single numbers: three digits
 * for ST, BX and AT, and two digits for FP, BP and SP. The Range panel holds a from/to pair per
 * row and stakes every card between them. Keystrokes are trimmed by the onValueChanged handlers,
 * and finished edits are checked by the onEndEdit handlers; every finished edit, clear and random
 * pick ends in CalculateInput, which rebuilds all quantities from zero and asks the controller to
 * refresh its totals. _isMainActive, set by ChangePanel, decides which panel's fields are cleared,
 * counted, randomised (Main only) and navigated with the arrow keys, and a barcode-framed entry in
 * a three-digit field is handed to the controller as a claim.
 */
using System.Collections.Generic;
using Assets.scripts.enums;
using Assets.scripts.Games;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Static;
using UnityEngine.EventSystems;
using System;

namespace Assets.scripts.common
{
    /// <summary>
    /// Component whose field lists are set through the serialized fields. The code indexes each
    /// Main list as five columns (0 to 4) and each Range list as a pair where index 0 is the lower
    /// bound and index 1 the upper bound.
    /// </summary>
    public class Pick3PlayBoard : MonoBehaviour
    {
        /// <summary>
        /// Main panel fields, one list per row. The listeners attached in Start make ST, BX and AT
        /// three-digit rows and FP, BP and SP two-digit rows. List order is the column order that
        /// the arrow keys and RandomButtonClick use.
        /// </summary>
        [SerializeField] private List<InputField> txtMain_ST;
        [SerializeField] private List<InputField> txtMain_BX;
        [SerializeField] private List<InputField> txtMain_FP;
        [SerializeField] private List<InputField> txtMain_BP;
        [SerializeField] private List<InputField> txtMain_SP;
        [SerializeField] private List<InputField> txtMain_AT;
        
        /// <summary>
        /// Range panel bounds, one pair per row. CalculateInput treats both ends as inclusive and
        /// uses the pair only when the first value is strictly below the second.
        /// </summary>
        [SerializeField] private List<InputField> txtRange_ST;
        [SerializeField] private List<InputField> txtRange_BX;
        [SerializeField] private List<InputField> txtRange_FP;
        [SerializeField] private List<InputField> txtRange_BP;
        [SerializeField] private List<InputField> txtRange_SP;
        [SerializeField] private List<InputField> txtRange_AT;

        /// <summary>
        /// Only one of these is active at a time; ChangePanel switches them together with
        /// _isMainActive.
        /// </summary>
        [SerializeField] private GameObject Panel_Main;
        [SerializeField] private GameObject Panel_Range;


        /// <summary>
        /// Holds _CardList, whose Quantity values CalculateInput overwrites. Also supplies the
        /// ticket field and the claim action used for barcode input, and UpdateTotalText for
        /// refreshing totals.
        /// </summary>
        [SerializeField] private GameControllerP3 gameController;



        /// <summary>
        /// Picks the Main panel and then attaches two handlers to every field: a trim on each
        /// change and a full check plus recalculation when editing ends.
        /// </summary>
        private void Start()
        {
            // Runs before any listener is attached, so the fields cleared here fire no validation.
            // The CalculateInput at the end of ClearBoard still needs gameController and its
            // _CardList to be usable at this point.
            ChangePanel(true);

            // Each lambda captures its own field, so one shared handler knows which box to trim.
            // The ST, BX and AT rows use the three-digit ValidateInput.
            txtMain_ST.ForEach(i => {
                    i.onValueChanged.AddListener(input => ValidateInput(i, input));
                
            });
            txtMain_BX.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput(i, input));
            });
            txtMain_FP.ForEach(i =>
            {
                // FP, BP and SP are the two-digit rows and use ValidateInput2.
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtMain_BP.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtMain_SP.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtMain_AT.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput(i, input));
            });

            // Range fields follow the same digit rules as their Main rows, so a bound has the same
            // width as the numbers in that row.
            txtRange_ST.ForEach(i => {
                    i.onValueChanged.AddListener(input => ValidateInput(i, input));
            });
            txtRange_BX.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput(i, input));
            });
            txtRange_FP.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtRange_BP.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtRange_SP.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput2(i, input));
            });
            txtRange_AT.ForEach(i =>
            {
                i.onValueChanged.AddListener(input => ValidateInput(i, input));
            });




            // The end-edit handlers do the strict check and the recalculation. onValueChanged only
            // limits length while typing, so stakes change when a field is left, not on each key.
            txtMain_ST.ForEach(i => {
                    i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });
            txtMain_BX.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });
            txtMain_FP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtMain_BP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtMain_SP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtMain_AT.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });

            txtRange_ST.ForEach(i => {
                    i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });
            txtRange_BX.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });
            txtRange_FP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtRange_BP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtRange_SP.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput2(i, input));
            });
            txtRange_AT.ForEach(i =>
            {
                i.onEndEdit.AddListener(input => EndValidateInput(i, input));
            });
        }

        /// <summary>
        /// GetKeyDown is true only in the frame a key goes down, so holding an arrow moves focus
        /// one step per press rather than every frame.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.UpArrow) ||
                Input.GetKeyDown(KeyCode.DownArrow))
            {
                KeyboardMovement();
            }
        }


        /// <summary>
        /// True while the Main panel is showing. It selects which field set ClearBoard,
        /// CalculateInput, RandomButtonClick and KeyboardMovement work on.
        /// </summary>
        private bool _isMainActive = true;

        /// <summary>
        /// Switching panels always clears the panel being shown and recalculates. The hidden panel
        /// keeps its text, but it contributes no stakes, because CalculateInput zeroes the cards
        /// and then reads only the active panel. Its text is wiped when that panel is shown again.
        /// </summary>
        public void ChangePanel(bool Main)
        {
            _isMainActive = Main;
            if (Main)
            {
                Panel_Main.SetActive(true);
                Panel_Range.SetActive(false);
            }
            else
            {
                Panel_Main.SetActive(false);
                Panel_Range.SetActive(true);
            }
            ClearBoard();
        }


        /// <summary>
        /// Empties only the active panel's fields, focuses its first ST field and recalculates.
        /// Each text change fires that field's onValueChanged handler with an empty string, which
        /// leaves the field empty.
        /// </summary>
        public void ClearBoard()
        {
            if (_isMainActive) {
                txtMain_ST.ForEach(x => x.text = string.Empty);
                txtMain_BX.ForEach(x => x.text = string.Empty);
                txtMain_FP.ForEach(x => x.text = string.Empty);
                txtMain_BP.ForEach(x => x.text = string.Empty);
                txtMain_SP.ForEach(x => x.text = string.Empty);
                txtMain_AT.ForEach(x => x.text = string.Empty);

                // Focus goes to column 0 of the ST row, the first row in the arrow-key order.
                txtMain_ST[0].ActivateInputField();
            }
            else
            {
                // Range mode clears both bounds of every row.
                txtRange_ST.ForEach(x => x.text = string.Empty);
                txtRange_BX.ForEach(x => x.text = string.Empty);
                txtRange_FP.ForEach(x => x.text = string.Empty);
                txtRange_BP.ForEach(x => x.text = string.Empty);
                txtRange_SP.ForEach(x => x.text = string.Empty);
                txtRange_AT.ForEach(x => x.text = string.Empty);

                txtRange_ST[0].ActivateInputField();

            }
            // Needed because setting text fires onValueChanged but not onEndEdit, so no end-edit
            // recalculation follows the clearing. This call removes every stake the cleared fields
            // held.
            CalculateInput();



        }

        /// <summary>
        /// Called when editing ends. Text other than exactly three digits is wiped. Either way the
        /// stakes are recalculated, so an emptied field drops its stake.
        /// </summary>
        private void EndValidateInput(InputField inputField, string input)
        {
            // Passes only three characters that parse into 0..999. For example, "12" and "1a3" are
            // wiped, while "042" is kept.
            if (!IsValidThreeDigitNumber(input))
            {
                inputField.text = string.Empty;
                CalculateInput();
            }
            else
            {
                CalculateInput();
            }
        }
        /// <summary>
        /// Two-digit counterpart for the FP, BP and SP fields. "7" or "123" is wiped, "07" is kept,
        /// and the board is recalculated in both cases.
        /// </summary>
        private void EndValidateInput2(InputField inputField, string input)
        {
            if (!IsValidTwoDigitNumber(input))
            {
                inputField.text = string.Empty;
                CalculateInput();
            }
            else
            {
                CalculateInput();
            }
        }

        /// <summary>
        /// Runs on every keystroke in a three-digit field. Text that starts with the barcode key is
        /// treated as a scan in progress and left as typed. Any other text is cut back to its first
        /// three characters.
        /// </summary>
        private void ValidateInput(InputField inputField, string input)
        {
            // An empty input makes input[0] throw. The empty catch turns that into a fall-through
            // to the length check below, which leaves an empty field as it is; this happens on
            // every clear.
            try
            {
                // Both characters are upper-cased first, so either letter case of the barcode key
                // starts a scan.
                if (char.ToUpper(input[0]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                {
                    // With no controller set, the barcode branch is skipped and the text is
                    // trimmed like normal input.
                    if (gameController != null)
                    {
                        // Length above 2 means the opening key, the closing key and at least one
                        // character between them. A text made only of the key twice does not count
                        // as a scan.
                        if (input.Length > 2)
                        {
                            if (char.ToUpper(input[input.Length - 1]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                            {
                                // The whole text, including both marker keys, is passed as the
                                // ticket number before the claim starts.
                                gameController._txtTicketNo.text = input;
                                gameController.ToolsBtnClick_Claim();
                                // SetTextWithoutNotify empties the box without calling this
                                // handler again with an empty string.
                                inputField.SetTextWithoutNotify(string.Empty);
                            }
                        }
                        // Returning here, even for an unfinished scan, stops a partial barcode
                        // from being cut to three characters while it is still arriving.
                        return;
                    }
                }
            }
            catch (Exception) { }
            // Only the length is enforced here, and the trim reads inputField.text. For example,
            // "1234" becomes "123" while "ab" stays as typed; non-numeric text is removed later by
            // EndValidateInput.
            if (!IsValidThreeDigitNumber(input))
            {
                inputField.text = inputField.text.Length > 3 ? inputField.text.Substring(0,3) : inputField.text;
            }
        }

        /// <summary>
        /// Two-digit trim for FP, BP and SP with no barcode handling. For example, "456" becomes
        /// "45", and an empty string is left as it is because the length test fails first.
        /// </summary>
        private void ValidateInput2(InputField inputField, string input)
        {
            if (!IsValidTwoDigitNumber(input))
            {
                inputField.text = inputField.text.Length > 2 ? inputField.text.Substring(0, 2) : inputField.text;
            }
        }

        /// <summary>
        /// Rebuilds every stake from the active panel, then refreshes the controller's total. Main
        /// mode adds the selected chip once per filled field to the card of that row whose Item
        /// text equals the field text. Range mode adds it to every card of the row whose Item
        /// number lies within the bounds.
        /// </summary>
        private void CalculateInput()
        {
            // Resets each card with a positive quantity to zero, so repeated calls do not pile up.
            // Any quantity set outside this board is replaced on every call.
            gameController._CardList.Where(x => x.Quantity > 0).ToList().ForEach(d =>
            {
                d.Quantity = 0;
            });

            if (_isMainActive)
            {
                // The match is by exact string, so the field must hold the same text as the card's
                // Item, leading zeros included, as in "007". Two fields of one row holding the
                // same number both count: "123" twice with a chip of 10 puts 20 on that card.
                txtMain_ST.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.ST && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);

                txtMain_BX.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.BX && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);

                txtMain_FP.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.FP && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);

                txtMain_BP.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.BP && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);

                txtMain_SP.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.SP && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);

                // Each row looks up cards by its own EnumCardTypeP3 value, so a number typed in
                // one row never stakes another row's card, even when the Item text is the same.
                txtMain_AT.Where(i => !string.IsNullOrEmpty(i.text)).ToList()
                    .ForEach(x =>
                        gameController._CardList.Where(c => c.ChanceType == (int)EnumCardTypeP3.AT && c.Item == x.text)
                            .FirstOrDefault().Quantity += Static_RuntimeVariable.SelectedChip);
            }
            else
            {
                // A pair counts only when both bounds are filled and the lower one is strictly
                // below the upper one. For example, 100 to 105 stakes six cards (100 through 105
                // inclusive), while 105 to 100 or 100 to 100 stakes none.
                if (!string.IsNullOrEmpty(txtRange_ST[0].text) && !string.IsNullOrEmpty(txtRange_ST[1].text) && int.Parse(txtRange_ST[0].text) < int.Parse(txtRange_ST[1].text))
                {
                        // Cards whose Item does not parse as an integer are skipped. The
                        // comparison is numeric, so an Item of "007" falls inside a range typed as
                        // "005" to "010".
                        gameController._CardList
                            .Where(card =>
                                card.ChanceType == (int)EnumCardTypeP3.ST && int.TryParse(card.Item, out int itemNumber) &&
                                itemNumber >= int.Parse(txtRange_ST[0].text) && itemNumber <= int.Parse(txtRange_ST[1].text))
                            .ToList()
                            .ForEach(q => q.Quantity +=  Static_RuntimeVariable.SelectedChip);
                }

                // The BX, FP, BP, SP and AT pairs repeat the same rule against their own card
                // type; each pair is checked on its own, so one unfilled pair does not stop the
                // others.
                if (!string.IsNullOrEmpty(txtRange_BX[0].text) && !string.IsNullOrEmpty(txtRange_BX[1].text) && int.Parse(txtRange_BX[0].text) < int.Parse(txtRange_BX[1].text))
                {
                    gameController._CardList
                        .Where(card =>
                            card.ChanceType == (int)EnumCardTypeP3.BX && int.TryParse(card.Item, out int itemNumber) &&
                            itemNumber >= int.Parse(txtRange_BX[0].text) && itemNumber <= int.Parse(txtRange_BX[1].text))
                        .ToList()
                        .ForEach(q => q.Quantity += Static_RuntimeVariable.SelectedChip);
                }

                if (!string.IsNullOrEmpty(txtRange_FP[0].text) && !string.IsNullOrEmpty(txtRange_FP[1].text) && int.Parse(txtRange_FP[0].text) < int.Parse(txtRange_FP[1].text))
                {
                    gameController._CardList
                        .Where(card =>
                            card.ChanceType == (int)EnumCardTypeP3.FP && int.TryParse(card.Item, out int itemNumber) &&
                            itemNumber >= int.Parse(txtRange_FP[0].text) && itemNumber <= int.Parse(txtRange_FP[1].text))
                        .ToList()
                        .ForEach(q => q.Quantity += Static_RuntimeVariable.SelectedChip);
                }

                if (!string.IsNullOrEmpty(txtRange_BP[0].text) && !string.IsNullOrEmpty(txtRange_BP[1].text) && int.Parse(txtRange_BP[0].text) < int.Parse(txtRange_BP[1].text))
                {
                    gameController._CardList
                        .Where(card =>
                            card.ChanceType == (int)EnumCardTypeP3.BP && int.TryParse(card.Item, out int itemNumber) &&
                            itemNumber >= int.Parse(txtRange_BP[0].text) && itemNumber <= int.Parse(txtRange_BP[1].text))
                        .ToList()
                        .ForEach(q => q.Quantity += Static_RuntimeVariable.SelectedChip);
                }

                if (!string.IsNullOrEmpty(txtRange_SP[0].text) && !string.IsNullOrEmpty(txtRange_SP[1].text) && int.Parse(txtRange_SP[0].text) < int.Parse(txtRange_SP[1].text))
                {
                    gameController._CardList
                        .Where(card =>
                            card.ChanceType == (int)EnumCardTypeP3.SP && int.TryParse(card.Item, out int itemNumber) &&
                            itemNumber >= int.Parse(txtRange_SP[0].text) && itemNumber <= int.Parse(txtRange_SP[1].text))
                        .ToList()
                        .ForEach(q => q.Quantity += Static_RuntimeVariable.SelectedChip);
                }

                if (!string.IsNullOrEmpty(txtRange_AT[0].text) && !string.IsNullOrEmpty(txtRange_AT[1].text) && int.Parse(txtRange_AT[0].text) < int.Parse(txtRange_AT[1].text))
                {
                    gameController._CardList
                        .Where(card =>
                            card.ChanceType == (int)EnumCardTypeP3.AT && int.TryParse(card.Item, out int itemNumber) &&
                            itemNumber >= int.Parse(txtRange_AT[0].text) && itemNumber <= int.Parse(txtRange_AT[1].text))
                        .ToList()
                        .ForEach(q => q.Quantity += Static_RuntimeVariable.SelectedChip);
                }
            }


            // Called once, after every row has been added, so the controller works from the
            // complete set of quantities.
            gameController.UpdateTotalText();
        }


        /// <summary>
        /// Requires exactly three characters that int.TryParse accepts, with a value from 0 to 999.
        /// The range test rejects a signed value such as "-12", which has three characters and
        /// parses.
        /// </summary>
        private bool IsValidThreeDigitNumber(string input)
        {
            return input.Length == 3 && int.TryParse(input, out int number) && number >= 0 && number <= 999;
        }
        /// <summary>
        /// Two-character counterpart with a range of 0 to 99; "-5" parses but fails the range test.
        /// </summary>
        private bool IsValidTwoDigitNumber(string input)
        {
            return input.Length == 2 && int.TryParse(input, out int number) && number >= 0 && number <= 99;
        }


        /// <summary>
        /// Fills one field of the Main row named by chanceID, an EnumCardTypeP3 value, with a
        /// random number. It picks an empty field if there is one; otherwise it overwrites one of
        /// the first five fields. In Range mode nothing is filled and the board is only
        /// recalculated.
        /// </summary>
        public void RandomButtonClick(int chanceID)
        {
            if (_isMainActive)
            {
                bool isTwoDigit = false;
                List<InputField> _List = new List<InputField>();

                // FP, BP and SP also switch the number to two digits, matching their validators.
                switch (chanceID)
                {
                    case (int)EnumCardTypeP3.ST:
                        _List = txtMain_ST;
                        break;

                    case (int)EnumCardTypeP3.BX:
                        _List = txtMain_BX;
                        break;

                    case (int)EnumCardTypeP3.FP:
                        _List = txtMain_FP;
                        isTwoDigit = true;
                        break;

                    case (int)EnumCardTypeP3.BP:
                        _List = txtMain_BP;
                        isTwoDigit = true;
                        break;

                    case (int)EnumCardTypeP3.SP:
                        _List = txtMain_SP;
                        isTwoDigit = true;
                        break;

                    case (int)EnumCardTypeP3.AT:
                        _List = txtMain_AT;
                        break;
                }

                System.Random rng = new System.Random();


                // When every field is filled, rng.Next(5) picks an index from 0 to 4, so this
                // branch depends on the row having at least five fields.
                if (_List.Count(x => string.IsNullOrEmpty(x.text)) == 0)
                {
                    InputField mainField = _List[rng.Next(5)];
                    // Next(0, 100) gives 0 to 99 and Next(0, 1000) gives 0 to 999. D2 and D3 pad
                    // with zeros, so 7 becomes "07" or "007", and the text passes the row's
                    // validator.
                    mainField.text = isTwoDigit ? rng.Next(0, 100).ToString("D2") : rng.Next(0, 1000).ToString("D3");
                    // Focus moves to the filled field. Setting text fires onValueChanged only, so
                    // this step alone changes no stake.
                    mainField.ActivateInputField();
                    mainField.Select();
                }
                else{
                    // index counts only among the empty fields. For example, with fields 1 and 3
                    // empty it is 0 or 1, which picks field 1 or field 3.
                    int index = rng.Next(_List.Count(x => string.IsNullOrEmpty(x.text)));

                    InputField mainField = _List.Where(x => string.IsNullOrEmpty(x.text)).ToList()[index];
                    mainField.text = isTwoDigit ? rng.Next(0, 100).ToString("D2") : rng.Next(0, 1000).ToString("D3");
                    mainField.ActivateInputField();
                    mainField.Select();
                }
            }




            // Needed because the text set above fires no onEndEdit. It also runs in Range mode,
            // where it only recalculates.
            CalculateInput();

        }


        /// <summary>
        /// Moves focus around the active grid. In Main, left and right step through the five
        /// columns of a row with wrap-around. Up and down step through the rows in the order ST,
        /// BX, FP, BP, SP, AT, also with wrap-around. In Range, left and right both swap between
        /// the two bounds, and up and down cycle through the rows the same way.
        /// </summary>
        void KeyboardMovement()
        {
            // While LockUserInput is set, the arrow keys leave focus where it is.
            if (Static_RuntimeVariable.LockUserInput)
            {
                return;
            }

            bool keyPressActionCheck = false;
            // Returns early unless an arrow is held. In the frame Update saw an arrow go down,
            // this test passes.
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) ||
                Input.GetKey(KeyCode.DownArrow))
            {
                keyPressActionCheck = true;
            }

            if (!keyPressActionCheck)
            {
                return;
            }

            // When several arrows are held, later tests win, so the priority is Down, Up, Right,
            // then Left. For example, Left and Up together move up.
            KeyCode keyDown = KeyCode.LeftArrow;

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                keyDown = KeyCode.LeftArrow;      //When 'left key' is pressed
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                keyDown = KeyCode.RightArrow;    //When 'right key' is pressed
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                keyDown = KeyCode.UpArrow;        //When 'up key' is pressed
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                keyDown = KeyCode.DownArrow;      //When 'down key' is pressed
            }

            // The tests are separate ifs, not else-ifs. For a wrap such as column 0 to column 4,
            // the later test on column 4 also runs in the same call, and it moves focus again only
            // if the field just activated already reports isFocused.
            if (keyDown == KeyCode.LeftArrow)
            {

                if (_isMainActive)
                {
                    // Column 0 wraps to column 4; every other column moves one to the left.
                    if (txtMain_ST[0].isFocused) { txtMain_ST[4].ActivateInputField(); txtMain_ST[4].Select(); }
                    if (txtMain_ST[1].isFocused) { txtMain_ST[0].ActivateInputField(); txtMain_ST[0].Select(); }
                    if (txtMain_ST[2].isFocused) { txtMain_ST[1].ActivateInputField(); txtMain_ST[1].Select(); }
                    if (txtMain_ST[3].isFocused) { txtMain_ST[2].ActivateInputField(); txtMain_ST[2].Select(); }
                    if (txtMain_ST[4].isFocused) { txtMain_ST[3].ActivateInputField(); txtMain_ST[3].Select(); }

                    if (txtMain_BX[0].isFocused) { txtMain_BX[4].ActivateInputField(); txtMain_BX[4].Select(); }
                    if (txtMain_BX[1].isFocused) { txtMain_BX[0].ActivateInputField(); txtMain_BX[0].Select(); }
                    if (txtMain_BX[2].isFocused) { txtMain_BX[1].ActivateInputField(); txtMain_BX[1].Select(); }
                    if (txtMain_BX[3].isFocused) { txtMain_BX[2].ActivateInputField(); txtMain_BX[2].Select(); }
                    if (txtMain_BX[4].isFocused) { txtMain_BX[3].ActivateInputField(); txtMain_BX[3].Select(); }

                    if (txtMain_FP[0].isFocused) { txtMain_FP[4].ActivateInputField(); txtMain_FP[4].Select(); }
                    if (txtMain_FP[1].isFocused) { txtMain_FP[0].ActivateInputField(); txtMain_FP[0].Select(); }
                    if (txtMain_FP[2].isFocused) { txtMain_FP[1].ActivateInputField(); txtMain_FP[1].Select(); }
                    if (txtMain_FP[3].isFocused) { txtMain_FP[2].ActivateInputField(); txtMain_FP[2].Select(); }
                    if (txtMain_FP[4].isFocused) { txtMain_FP[3].ActivateInputField(); txtMain_FP[3].Select(); }

                    if (txtMain_BP[0].isFocused) { txtMain_BP[4].ActivateInputField(); txtMain_BP[4].Select(); }
                    if (txtMain_BP[1].isFocused) { txtMain_BP[0].ActivateInputField(); txtMain_BP[0].Select(); }
                    if (txtMain_BP[2].isFocused) { txtMain_BP[1].ActivateInputField(); txtMain_BP[1].Select(); }
                    if (txtMain_BP[3].isFocused) { txtMain_BP[2].ActivateInputField(); txtMain_BP[2].Select(); }
                    if (txtMain_BP[4].isFocused) { txtMain_BP[3].ActivateInputField(); txtMain_BP[3].Select(); }

                    if (txtMain_SP[0].isFocused) { txtMain_SP[4].ActivateInputField(); txtMain_SP[4].Select(); }
                    if (txtMain_SP[1].isFocused) { txtMain_SP[0].ActivateInputField(); txtMain_SP[0].Select(); }
                    if (txtMain_SP[2].isFocused) { txtMain_SP[1].ActivateInputField(); txtMain_SP[1].Select(); }
                    if (txtMain_SP[3].isFocused) { txtMain_SP[2].ActivateInputField(); txtMain_SP[2].Select(); }
                    if (txtMain_SP[4].isFocused) { txtMain_SP[3].ActivateInputField(); txtMain_SP[3].Select(); }

                    if (txtMain_AT[0].isFocused) { txtMain_AT[4].ActivateInputField(); txtMain_AT[4].Select(); }
                    if (txtMain_AT[1].isFocused) { txtMain_AT[0].ActivateInputField(); txtMain_AT[0].Select(); }
                    if (txtMain_AT[2].isFocused) { txtMain_AT[1].ActivateInputField(); txtMain_AT[1].Select(); }
                    if (txtMain_AT[3].isFocused) { txtMain_AT[2].ActivateInputField(); txtMain_AT[2].Select(); }
                    if (txtMain_AT[4].isFocused) { txtMain_AT[3].ActivateInputField(); txtMain_AT[3].Select(); }
                }
                else
                {
                    // Range rows have two fields, so left and right both swap between index 0 and
                    // index 1.
                    if (txtRange_ST[0].isFocused) { txtRange_ST[1].ActivateInputField(); txtRange_ST[1].Select(); }
                    if (txtRange_ST[1].isFocused) { txtRange_ST[0].ActivateInputField(); txtRange_ST[0].Select(); }

                    if (txtRange_BX[0].isFocused) { txtRange_BX[1].ActivateInputField(); txtRange_BX[1].Select(); }
                    if (txtRange_BX[1].isFocused) { txtRange_BX[0].ActivateInputField(); txtRange_BX[0].Select(); }

                    if (txtRange_FP[0].isFocused) { txtRange_FP[1].ActivateInputField(); txtRange_FP[1].Select(); }
                    if (txtRange_FP[1].isFocused) { txtRange_FP[0].ActivateInputField(); txtRange_FP[0].Select(); }

                    if (txtRange_BP[0].isFocused) { txtRange_BP[1].ActivateInputField(); txtRange_BP[1].Select(); }
                    if (txtRange_BP[1].isFocused) { txtRange_BP[0].ActivateInputField(); txtRange_BP[0].Select(); }

                    if (txtRange_SP[0].isFocused) { txtRange_SP[1].ActivateInputField(); txtRange_SP[1].Select(); }
                    if (txtRange_SP[1].isFocused) { txtRange_SP[0].ActivateInputField(); txtRange_SP[0].Select(); }

                    if (txtRange_AT[0].isFocused) { txtRange_AT[1].ActivateInputField(); txtRange_AT[1].Select(); }
                    if (txtRange_AT[1].isFocused) { txtRange_AT[0].ActivateInputField(); txtRange_AT[0].Select(); }
                }
            }

            if (keyDown == KeyCode.RightArrow)
            {
                if (_isMainActive)
                {
                    // Right moves one column on, and column 4 wraps back to column 0.
                    if (txtMain_ST[0].isFocused) { txtMain_ST[1].ActivateInputField(); txtMain_ST[1].Select(); }
                    if (txtMain_ST[1].isFocused) { txtMain_ST[2].ActivateInputField(); txtMain_ST[2].Select(); }
                    if (txtMain_ST[2].isFocused) { txtMain_ST[3].ActivateInputField(); txtMain_ST[3].Select(); }
                    if (txtMain_ST[3].isFocused) { txtMain_ST[4].ActivateInputField(); txtMain_ST[4].Select(); }
                    if (txtMain_ST[4].isFocused) { txtMain_ST[0].ActivateInputField(); txtMain_ST[0].Select(); }

                    if (txtMain_BX[0].isFocused) { txtMain_BX[1].ActivateInputField(); txtMain_BX[1].Select(); }
                    if (txtMain_BX[1].isFocused) { txtMain_BX[2].ActivateInputField(); txtMain_BX[2].Select(); }
                    if (txtMain_BX[2].isFocused) { txtMain_BX[3].ActivateInputField(); txtMain_BX[3].Select(); }
                    if (txtMain_BX[3].isFocused) { txtMain_BX[4].ActivateInputField(); txtMain_BX[4].Select(); }
                    if (txtMain_BX[4].isFocused) { txtMain_BX[0].ActivateInputField(); txtMain_BX[0].Select(); }

                    if (txtMain_FP[0].isFocused) { txtMain_FP[1].ActivateInputField(); txtMain_FP[1].Select(); }
                    if (txtMain_FP[1].isFocused) { txtMain_FP[2].ActivateInputField(); txtMain_FP[2].Select(); }
                    if (txtMain_FP[2].isFocused) { txtMain_FP[3].ActivateInputField(); txtMain_FP[3].Select(); }
                    if (txtMain_FP[3].isFocused) { txtMain_FP[4].ActivateInputField(); txtMain_FP[4].Select(); }
                    if (txtMain_FP[4].isFocused) { txtMain_FP[0].ActivateInputField(); txtMain_FP[0].Select(); }

                    if (txtMain_BP[0].isFocused) { txtMain_BP[1].ActivateInputField(); txtMain_BP[1].Select(); }
                    if (txtMain_BP[1].isFocused) { txtMain_BP[2].ActivateInputField(); txtMain_BP[2].Select(); }
                    if (txtMain_BP[2].isFocused) { txtMain_BP[3].ActivateInputField(); txtMain_BP[3].Select(); }
                    if (txtMain_BP[3].isFocused) { txtMain_BP[4].ActivateInputField(); txtMain_BP[4].Select(); }
                    if (txtMain_BP[4].isFocused) { txtMain_BP[0].ActivateInputField(); txtMain_BP[0].Select(); }

                    if (txtMain_SP[0].isFocused) { txtMain_SP[1].ActivateInputField(); txtMain_SP[1].Select(); }
                    if (txtMain_SP[1].isFocused) { txtMain_SP[2].ActivateInputField(); txtMain_SP[2].Select(); }
                    if (txtMain_SP[2].isFocused) { txtMain_SP[3].ActivateInputField(); txtMain_SP[3].Select(); }
                    if (txtMain_SP[3].isFocused) { txtMain_SP[4].ActivateInputField(); txtMain_SP[4].Select(); }
                    if (txtMain_SP[4].isFocused) { txtMain_SP[0].ActivateInputField(); txtMain_SP[0].Select(); }

                    if (txtMain_AT[0].isFocused) { txtMain_AT[1].ActivateInputField(); txtMain_AT[1].Select(); }
                    if (txtMain_AT[1].isFocused) { txtMain_AT[2].ActivateInputField(); txtMain_AT[2].Select(); }
                    if (txtMain_AT[2].isFocused) { txtMain_AT[3].ActivateInputField(); txtMain_AT[3].Select(); }
                    if (txtMain_AT[3].isFocused) { txtMain_AT[4].ActivateInputField(); txtMain_AT[4].Select(); }
                    if (txtMain_AT[4].isFocused) { txtMain_AT[0].ActivateInputField(); txtMain_AT[0].Select(); }
                }
                else
                {
                    // Same swap as for the left arrow.
                    if (txtRange_ST[0].isFocused) { txtRange_ST[1].ActivateInputField(); txtRange_ST[1].Select(); }
                    if (txtRange_ST[1].isFocused) { txtRange_ST[0].ActivateInputField(); txtRange_ST[0].Select(); }

                    if (txtRange_BX[0].isFocused) { txtRange_BX[1].ActivateInputField(); txtRange_BX[1].Select(); }
                    if (txtRange_BX[1].isFocused) { txtRange_BX[0].ActivateInputField(); txtRange_BX[0].Select(); }

                    if (txtRange_FP[0].isFocused) { txtRange_FP[1].ActivateInputField(); txtRange_FP[1].Select(); }
                    if (txtRange_FP[1].isFocused) { txtRange_FP[0].ActivateInputField(); txtRange_FP[0].Select(); }

                    if (txtRange_BP[0].isFocused) { txtRange_BP[1].ActivateInputField(); txtRange_BP[1].Select(); }
                    if (txtRange_BP[1].isFocused) { txtRange_BP[0].ActivateInputField(); txtRange_BP[0].Select(); }

                    if (txtRange_SP[0].isFocused) { txtRange_SP[1].ActivateInputField(); txtRange_SP[1].Select(); }
                    if (txtRange_SP[1].isFocused) { txtRange_SP[0].ActivateInputField(); txtRange_SP[0].Select(); }

                    if (txtRange_AT[0].isFocused) { txtRange_AT[1].ActivateInputField(); txtRange_AT[1].Select(); }
                    if (txtRange_AT[1].isFocused) { txtRange_AT[0].ActivateInputField(); txtRange_AT[0].Select(); }
                }
            }

            if (keyDown == KeyCode.UpArrow)
            {
                if (_isMainActive)
                {
                    // Up from the ST row wraps to the AT row in the same column. The other rows
                    // step to the row above, keeping the column.
                    if (txtMain_ST[0].isFocused) { txtMain_AT[0].ActivateInputField(); txtMain_AT[0].Select(); }
                    if (txtMain_ST[1].isFocused) { txtMain_AT[1].ActivateInputField(); txtMain_AT[1].Select(); }
                    if (txtMain_ST[2].isFocused) { txtMain_AT[2].ActivateInputField(); txtMain_AT[2].Select(); }
                    if (txtMain_ST[3].isFocused) { txtMain_AT[3].ActivateInputField(); txtMain_AT[3].Select(); }
                    if (txtMain_ST[4].isFocused) { txtMain_AT[4].ActivateInputField(); txtMain_AT[4].Select(); }

                    if (txtMain_BX[0].isFocused) { txtMain_ST[0].ActivateInputField(); txtMain_ST[0].Select(); }
                    if (txtMain_BX[1].isFocused) { txtMain_ST[1].ActivateInputField(); txtMain_ST[1].Select(); }
                    if (txtMain_BX[2].isFocused) { txtMain_ST[2].ActivateInputField(); txtMain_ST[2].Select(); }
                    if (txtMain_BX[3].isFocused) { txtMain_ST[3].ActivateInputField(); txtMain_ST[3].Select(); }
                    if (txtMain_BX[4].isFocused) { txtMain_ST[4].ActivateInputField(); txtMain_ST[4].Select(); }

                    if (txtMain_FP[0].isFocused) { txtMain_BX[0].ActivateInputField(); txtMain_BX[0].Select(); }
                    if (txtMain_FP[1].isFocused) { txtMain_BX[1].ActivateInputField(); txtMain_BX[1].Select(); }
                    if (txtMain_FP[2].isFocused) { txtMain_BX[2].ActivateInputField(); txtMain_BX[2].Select(); }
                    if (txtMain_FP[3].isFocused) { txtMain_BX[3].ActivateInputField(); txtMain_BX[3].Select(); }
                    if (txtMain_FP[4].isFocused) { txtMain_BX[4].ActivateInputField(); txtMain_BX[4].Select(); }

                    if (txtMain_BP[0].isFocused) { txtMain_FP[0].ActivateInputField(); txtMain_FP[0].Select(); }
                    if (txtMain_BP[1].isFocused) { txtMain_FP[1].ActivateInputField(); txtMain_FP[1].Select(); }
                    if (txtMain_BP[2].isFocused) { txtMain_FP[2].ActivateInputField(); txtMain_FP[2].Select(); }
                    if (txtMain_BP[3].isFocused) { txtMain_FP[3].ActivateInputField(); txtMain_FP[3].Select(); }
                    if (txtMain_BP[4].isFocused) { txtMain_FP[4].ActivateInputField(); txtMain_FP[4].Select(); }

                    if (txtMain_SP[0].isFocused) { txtMain_BP[0].ActivateInputField(); txtMain_BP[0].Select(); }
                    if (txtMain_SP[1].isFocused) { txtMain_BP[1].ActivateInputField(); txtMain_BP[1].Select(); }
                    if (txtMain_SP[2].isFocused) { txtMain_BP[2].ActivateInputField(); txtMain_BP[2].Select(); }
                    if (txtMain_SP[3].isFocused) { txtMain_BP[3].ActivateInputField(); txtMain_BP[3].Select(); }
                    if (txtMain_SP[4].isFocused) { txtMain_BP[4].ActivateInputField(); txtMain_BP[4].Select(); }

                    if (txtMain_AT[0].isFocused) { txtMain_SP[0].ActivateInputField(); txtMain_SP[0].Select(); }
                    if (txtMain_AT[1].isFocused) { txtMain_SP[1].ActivateInputField(); txtMain_SP[1].Select(); }
                    if (txtMain_AT[2].isFocused) { txtMain_SP[2].ActivateInputField(); txtMain_SP[2].Select(); }
                    if (txtMain_AT[3].isFocused) { txtMain_SP[3].ActivateInputField(); txtMain_SP[3].Select(); }
                    if (txtMain_AT[4].isFocused) { txtMain_SP[4].ActivateInputField(); txtMain_SP[4].Select(); }

                }
                else
                {
                    // Range rows use the same row order, and the bound stays the same: from goes
                    // to from and to goes to to.
                    if (txtRange_ST[0].isFocused) { txtRange_AT[0].ActivateInputField(); txtRange_AT[0].Select(); }
                    if (txtRange_ST[1].isFocused) { txtRange_AT[1].ActivateInputField(); txtRange_AT[1].Select(); }

                    if (txtRange_BX[0].isFocused) { txtRange_ST[0].ActivateInputField(); txtRange_ST[0].Select(); }
                    if (txtRange_BX[1].isFocused) { txtRange_ST[1].ActivateInputField(); txtRange_ST[1].Select(); }

                    if (txtRange_FP[0].isFocused) { txtRange_BX[0].ActivateInputField(); txtRange_BX[0].Select(); }
                    if (txtRange_FP[1].isFocused) { txtRange_BX[1].ActivateInputField(); txtRange_BX[1].Select(); }

                    if (txtRange_BP[0].isFocused) { txtRange_FP[0].ActivateInputField(); txtRange_FP[0].Select(); }
                    if (txtRange_BP[1].isFocused) { txtRange_FP[1].ActivateInputField(); txtRange_FP[1].Select(); }

                    if (txtRange_SP[0].isFocused) { txtRange_BP[0].ActivateInputField(); txtRange_BP[0].Select(); }
                    if (txtRange_SP[1].isFocused) { txtRange_BP[1].ActivateInputField(); txtRange_BP[1].Select(); }

                    if (txtRange_AT[0].isFocused) { txtRange_SP[0].ActivateInputField(); txtRange_SP[0].Select(); }
                    if (txtRange_AT[1].isFocused) { txtRange_SP[1].ActivateInputField(); txtRange_SP[1].Select(); }
                }
            }

            if (keyDown == KeyCode.DownArrow)
            {
                if (_isMainActive)
                {
                    // Down moves to the next row in the same column, crossing freely between
                    // three-digit and two-digit rows.
                    if (txtMain_ST[0].isFocused) { txtMain_BX[0].ActivateInputField(); txtMain_BX[0].Select(); }
                    if (txtMain_ST[1].isFocused) { txtMain_BX[1].ActivateInputField(); txtMain_BX[1].Select(); }
                    if (txtMain_ST[2].isFocused) { txtMain_BX[2].ActivateInputField(); txtMain_BX[2].Select(); }
                    if (txtMain_ST[3].isFocused) { txtMain_BX[3].ActivateInputField(); txtMain_BX[3].Select(); }
                    if (txtMain_ST[4].isFocused) { txtMain_BX[4].ActivateInputField(); txtMain_BX[4].Select(); }

                    if (txtMain_BX[0].isFocused) { txtMain_FP[0].ActivateInputField(); txtMain_FP[0].Select(); }
                    if (txtMain_BX[1].isFocused) { txtMain_FP[1].ActivateInputField(); txtMain_FP[1].Select(); }
                    if (txtMain_BX[2].isFocused) { txtMain_FP[2].ActivateInputField(); txtMain_FP[2].Select(); }
                    if (txtMain_BX[3].isFocused) { txtMain_FP[3].ActivateInputField(); txtMain_FP[3].Select(); }
                    if (txtMain_BX[4].isFocused) { txtMain_FP[4].ActivateInputField(); txtMain_FP[4].Select(); }

                    if (txtMain_FP[0].isFocused) { txtMain_BP[0].ActivateInputField(); txtMain_BP[0].Select(); }
                    if (txtMain_FP[1].isFocused) { txtMain_BP[1].ActivateInputField(); txtMain_BP[1].Select(); }
                    if (txtMain_FP[2].isFocused) { txtMain_BP[2].ActivateInputField(); txtMain_BP[2].Select(); }
                    if (txtMain_FP[3].isFocused) { txtMain_BP[3].ActivateInputField(); txtMain_BP[3].Select(); }
                    if (txtMain_FP[4].isFocused) { txtMain_BP[4].ActivateInputField(); txtMain_BP[4].Select(); }

                    if (txtMain_BP[0].isFocused) { txtMain_SP[0].ActivateInputField(); txtMain_SP[0].Select(); }
                    if (txtMain_BP[1].isFocused) { txtMain_SP[1].ActivateInputField(); txtMain_SP[1].Select(); }
                    if (txtMain_BP[2].isFocused) { txtMain_SP[2].ActivateInputField(); txtMain_SP[2].Select(); }
                    if (txtMain_BP[3].isFocused) { txtMain_SP[3].ActivateInputField(); txtMain_SP[3].Select(); }
                    if (txtMain_BP[4].isFocused) { txtMain_SP[4].ActivateInputField(); txtMain_SP[4].Select(); }

                    if (txtMain_SP[0].isFocused) { txtMain_AT[0].ActivateInputField(); txtMain_AT[0].Select(); }
                    if (txtMain_SP[1].isFocused) { txtMain_AT[1].ActivateInputField(); txtMain_AT[1].Select(); }
                    if (txtMain_SP[2].isFocused) { txtMain_AT[2].ActivateInputField(); txtMain_AT[2].Select(); }
                    if (txtMain_SP[3].isFocused) { txtMain_AT[3].ActivateInputField(); txtMain_AT[3].Select(); }
                    if (txtMain_SP[4].isFocused) { txtMain_AT[4].ActivateInputField(); txtMain_AT[4].Select(); }

                    // AT is the last row, so down wraps back to ST.
                    if (txtMain_AT[0].isFocused) { txtMain_ST[0].ActivateInputField(); txtMain_ST[0].Select(); }
                    if (txtMain_AT[1].isFocused) { txtMain_ST[1].ActivateInputField(); txtMain_ST[1].Select(); }
                    if (txtMain_AT[2].isFocused) { txtMain_ST[2].ActivateInputField(); txtMain_ST[2].Select(); }
                    if (txtMain_AT[3].isFocused) { txtMain_ST[3].ActivateInputField(); txtMain_ST[3].Select(); }
                    if (txtMain_AT[4].isFocused) { txtMain_ST[4].ActivateInputField(); txtMain_ST[4].Select(); }
                }
                else
                {
                    if (txtRange_ST[0].isFocused) { txtRange_BX[0].ActivateInputField(); txtRange_BX[0].Select(); }
                    if (txtRange_ST[1].isFocused) { txtRange_BX[1].ActivateInputField(); txtRange_BX[1].Select(); }

                    if (txtRange_BX[0].isFocused) { txtRange_FP[0].ActivateInputField(); txtRange_FP[0].Select(); }
                    if (txtRange_BX[1].isFocused) { txtRange_FP[1].ActivateInputField(); txtRange_FP[1].Select(); }

                    if (txtRange_FP[0].isFocused) { txtRange_BP[0].ActivateInputField(); txtRange_BP[0].Select(); }
                    if (txtRange_FP[1].isFocused) { txtRange_BP[1].ActivateInputField(); txtRange_BP[1].Select(); }

                    if (txtRange_BP[0].isFocused) { txtRange_SP[0].ActivateInputField(); txtRange_SP[0].Select(); }
                    if (txtRange_BP[1].isFocused) { txtRange_SP[1].ActivateInputField(); txtRange_SP[1].Select(); }

                    if (txtRange_SP[0].isFocused) { txtRange_AT[0].ActivateInputField(); txtRange_AT[0].Select(); }
                    if (txtRange_SP[1].isFocused) { txtRange_AT[1].ActivateInputField(); txtRange_AT[1].Select(); }

                    // The last Range row wraps to the first, keeping which bound has focus.
                    if (txtRange_AT[0].isFocused) { txtRange_ST[0].ActivateInputField(); txtRange_ST[0].Select(); }
                    if (txtRange_AT[1].isFocused) { txtRange_ST[1].ActivateInputField(); txtRange_ST[1].Select(); }
                }
            }
        }
    }
}

/*
 * Runs one betting-board scene: players stake on PlayCards cells, tickets are posted to the
 * server, the draw timer's events are handled, results are shown and tickets are printed. Every
 * board action changes quantities on cards in _CardList and ends in UpdateTotalText.
 * ButtonClick_Bet and ButtonClick_ManualSpin check the board, build a TicketPost_Request and pass
 * it to PostBetDetails, with _BetInProgress allowing one post at a time. The timer overrides lock
 * input at no-more-bet, fetch the result into Result_Data, start the spin, pass the result to the
 * wheel and horse race, and mark winners. Five seconds later HideResultWindow reloads the draw
 * details, which restarts the timer. State is shared through variables such as Draw_Data,
 * Retailer_Data, Result_Data, Common_Request and the LockUserInput flag.
 */
using Assets.scripts.Common;
using Static;
using Assets.scripts.Timer;
using Assets.scripts.Utility;
using Assets.scripts.Wheel;
using Assets.scripts.Print;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using static Static.Static_ComplexVariable;
using static Static.Static_Function;
using static Static.Static_FixedVariable;
using static Static.Static_RuntimeVariable;
using static Static.Static_ServiceVariable;
using static Static.Static_Keyboard;
using static Static.Static_ResultList;
using static Static.Static_SettingsVariable;
using Models;
using static UnityEngine.EventSystems.EventSystem;
using UnityEngine.EventSystems;

namespace Assets.scripts.Games
{
    public class GameController : GameEventHandler
    {
        
        /// <summary>
        /// Every betting cell on the board, across all chances and tab pages; the methods below
        /// pick cells out of it by ChanceType, Item, RowPosition/ColPosition and TabLocation.
        /// </summary>
        [SerializeField]
        public List<PlayCards> _CardList;
        [SerializeField]
        public SpinWheel _ResultWheel;
        
        [SerializeField]
        public HealthBar _HealthBar;
        [SerializeField]
        public OldResultCard[] _OldResultList;
        /// <summary>
        /// Used for short status messages; it is also handed to the print handler in Start so
        /// printer messages appear in the same popup.
        /// </summary>
        [SerializeField]
        public popupScript _PopupMessageBox;
        [SerializeField]
        public popupScript _DrawClosedMsg;
        /// <summary>
        /// Error dialog for network and server failures; its category argument (Ethernet, Server,
        /// Warning) decides what OnSystemError_Handler does once the dialog is dismissed.
        /// </summary>
        [SerializeField]
        public ErrorMessageBox _ErrorDialog;
        [SerializeField]
        public WinMsgBox _WinMsgBox;
        
        [SerializeField]
        public BallSphere _BallSphere;
        [SerializeField]
        public Text _TotalPlacedText;
        [SerializeField]
        public TabController tabControl;
        [SerializeField]
        private Button BetButton;

        [HideInInspector]
        public PrintHandler printController;

        /// <summary>
        /// Erase toggle; its IsChecked state is copied into EraseModeEnabled, and the toggle is
        /// unchecked again after a new draw, a successful bet and a finished spin.
        /// </summary>
        public CheckButton _EraseButton;
        public Text txtRetailerName;
        public Text txtDrawTime;
        public Text txtdraw;
        public Text txtWinPoint;
        public GameObject _ResultWindow;

        [SerializeField]
        private Animator lightBulb;
        [SerializeField]
        public Animator _ResultStageAnimator;
        [SerializeField]
        private RoulettePreview LastResultPreview;
        [SerializeField]
        private HorseRace HorseRaceWindow;
        [SerializeField]
        private AdvanceController advanceController;
        [SerializeField]
        public Animator _IndicatorAnimation;
        /// <summary>
        /// When set, the draw timer is not started from the draw details, and bets go to the
        /// manual-spin service, which returns the result at once in the bet response.
        /// </summary>
        [SerializeField]
        public bool ManualSpinGame;
        [SerializeField]
        public LCardDeal LCardWindow;

        /// <summary>
        /// True from the moment a post is started until PostBetDetails finishes, so a second press
        /// cannot send a duplicate ticket while a request is pending.
        /// </summary>
        private bool _BetInProgress;

        [SerializeField]
        public InputField _txtTicketNo;

        /// <summary>
        /// The ten txtQnty labels are filled in UpdateTotalText in this chance order: Even, Odd,
        /// Low, High, Color, Black, ChanceHorizontal1, ChanceHorizontal2, ChanceVerticle1,
        /// ChanceVerticle2.
        /// </summary>
        [SerializeField]
        private Text txtQnty_1;
        [SerializeField]
        private Text txtQnty_2;
        [SerializeField]
        private Text txtQnty_3;
        [SerializeField]
        private Text txtQnty_4;
        [SerializeField]
        private Text txtQnty_5;
        [SerializeField]
        private Text txtQnty_6;
        [SerializeField]
        private Text txtQnty_7;
        [SerializeField]
        private Text txtQnty_8;
        [SerializeField]
        private Text txtQnty_9;
        [SerializeField]
        private Text txtQnty_10;

        /// <summary>
        /// The ten txtTotal labels use the same chance order as the txtQnty labels.
        /// </summary>
        [SerializeField]
        private Text txtTotal_1;
        [SerializeField]
        private Text txtTotal_2;
        [SerializeField]
        private Text txtTotal_3;
        [SerializeField]
        private Text txtTotal_4;
        [SerializeField]
        private Text txtTotal_5;
        [SerializeField]
        private Text txtTotal_6;
        [SerializeField]
        private Text txtTotal_7;
        [SerializeField]
        private Text txtTotal_8;
        [SerializeField]
        private Text txtTotal_9;
        [SerializeField]
        private Text txtTotal_10;

        /// <summary>
        /// The ten txtMarket labels use the same chance order and show the rates set in
        /// MarketRateChange.
        /// </summary>
        [SerializeField]
        private Text txtMarket_1;
        [SerializeField]
        private Text txtMarket_2;
        [SerializeField]
        private Text txtMarket_3;
        [SerializeField]
        private Text txtMarket_4;
        [SerializeField]
        private Text txtMarket_5;
        [SerializeField]
        private Text txtMarket_6;
        [SerializeField]
        private Text txtMarket_7;
        [SerializeField]
        private Text txtMarket_8;
        [SerializeField]
        private Text txtMarket_9;
        [SerializeField]
        private Text txtMarket_10;

        [SerializeField]
        private Text ResultDrawTime;
        [SerializeField]
        private Text ResultDrawWin;

        [SerializeField]
        private Text LastTransaction;




        [SerializeField]
        private Button btnPoint2;

        [SerializeField]
        private Button btnMarket;

        /// <summary>
        /// Chip value in use for this board; it is reset to 10 on clear and after each successful
        /// bet, and ChipChange copies it into the shared SelectedChip.
        /// </summary>
        [HideInInspector]
        public int _SelectedChip = 10;

        /// <summary>
        /// Series toggles for the G100D board; each toggle's name must end in two digits, which
        /// MultiSeriesCheck_Changed reads as the ChanceType of that series.
        /// </summary>
        [SerializeField]
        private Toggle[] MultiSeriesCheckbox;
        [SerializeField]
        private Toggle CheckAll;

        [SerializeField]
        public Toggle checkFamily;

        /// <summary>
        /// ChanceTypes of the series whose toggles are on; rebuilt from scratch on every toggle
        /// change.
        /// </summary>
        [HideInInspector]
        public List<int> MultiSeries_SelectedList = new List<int>();
        /// <summary>
        /// True while at least one series toggle is on; when set, edits on the focused series are
        /// copied to the others.
        /// </summary>
        [HideInInspector]
        public bool MultiSeries_Selected = false;
        /// <summary>
        /// ChanceType of the series being edited, always the selected tab index plus one (see
        /// Tabpage_Changed).
        /// </summary>
        [HideInInspector]
        public int MultiSeries_FocusedChance = 0;

        [SerializeField]
        private MatrixResult1D MatrixResultWindow;

        /// <summary>
        /// Found once in Start; when present, a customer mobile number must be chosen before a bet
        /// is accepted.
        /// </summary>
        private CustomerDropdown customerDropdown;

        // Start is called before the first frame update
        void Start()
        {
            // FindObjectOfType returns null when the scene has no dropdown, which turns off the
            // mobile-number lookup in ButtonClick_Bet.
            customerDropdown = FindObjectOfType<CustomerDropdown>();
            if (BetButton != null && Retailer_Data != null) {
                // With AutoBet the Bet button is hidden, because Event_OnTimer_NoMoreBet places
                // the bet itself when betting closes.
                BetButton.gameObject.SetActive(!Retailer_Data.AutoBet);
            }

            // Starts the first draw-details request; true tells the service this is the first
            // load, and later calls from HideResultWindow pass false.
            StartCoroutine(GetDrawtimeDetails(true));


            // Resources.FindObjectsOfTypeAll also finds inactive objects, so the current game type
            // is recorded whenever any FlashMsgBox exists, shown or not.
            if (Resources.FindObjectsOfTypeAll<FlashMsgBox>().FirstOrDefault() != null)
            {
                LastOpenedGame = Common_Request.GameTypeID;
            }

            printController = FindObjectOfType<PrintHandler>();

            if (printController != null)
            {
                printController.popupMsg = _PopupMessageBox;
                // The popup is handed over before connecting, so messages raised during the
                // connect attempt use the board's popup.
                printController.ConnectPrinter();
            }

            // The horse race, result and matrix windows start hidden; Event_OnTimer_StartSpin
            // turns the matrix window back on when a spin begins.
            if (HorseRaceWindow != null)
                HorseRaceWindow.gameObject.SetActive(false);
            if (_ResultWindow != null)
                _ResultWindow.gameObject.SetActive(false);
            if (MatrixResultWindow != null)
                MatrixResultWindow.gameObject.SetActive(false);

            // While input is locked, such as during a spin, the last-ticket label and the default
            // chip are left unchanged.
            if (LockUserInput) return;

            if (SelectedGameType == GameType.G1D && LastTransaction != null)
                LastTransaction.text = G4DLastTicketAmt.ToString();



            // Assigns the shared SelectedChip directly, without the chip animation that ChipChange
            // plays.
            SelectedChip = 10;
        }

        private void Awake()
        {
            // Awake runs before Start; without retailer data the error dialog offers a reload, and
            // the screen keeps its normal sleep timeout.
            if (Retailer_Data == null)
            {
                _ErrorDialog.ShowError(Error_Code_NetworkIssue, Error_Code_NetworkIssue, ErrorSeverity.Warning, "Reload", ErrorCategory.Ethernet, false);
                return;
            }


            // Stops the device from dimming or sleeping while the board waits between draws.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// Checks the staked board, then builds a ticket request and starts PostBetDetails. The
        /// checks run in this order: input lock, timer window, non-empty board, minimum total,
        /// customer mobile number, balance, per-game minimum per cell, and maximum per cell. Each
        /// failure shows a popup and stops.
        /// </summary>
        public void ButtonClick_Bet()
        {
            if (LockUserInput)
                return;

            if (!_HealthBar.AllowBet())
            {
                _PopupMessageBox.ShowPopup(Message_BetTimeOver, ErrorSeverity.Info, 2);
                return;
            }


            // Advance play stakes the same board on several future draws, so the balance check
            // multiplies the board total by the number of chosen draws. Example: a board total of
            // 50 over 3 draws needs a balance of 150.
            bool advanceExist = AdvanceSelectedCount > 0;
            int quantityMultiply = advanceExist ? AdvanceSelectedCount : 1;

            // The total is the sum of cell quantities; it counts points staked, not the number of
            // cells.
            int totalBetAmount = _CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity);
            if (totalBetAmount < 1)
            {
                _PopupMessageBox.ShowPopup(Message_PlaceYourBetPlz, ErrorSeverity.Warning, 2);
                return;
            }

            if (totalBetAmount < MinTotalBet())
            {
                _PopupMessageBox.ShowPopup(Message_Miniumum10Pnt, ErrorSeverity.Warning, 2);
                return;
            }

            string MobileNo = string.Empty;
            if (customerDropdown != null) {
                var dropdown = customerDropdown.dropdown;
                var selectedIndex = dropdown.value;
                // A negative index or an empty option list means no customer has been chosen.
                if (selectedIndex <0 || dropdown.options.Count < 1)
                {
                    _PopupMessageBox.ShowPopup(Message_MobileRequired, ErrorSeverity.Warning, 2);
                    return;
                }
                MobileNo = dropdown.options[selectedIndex].text;
                
            }
            // Also rejects the bet when there is no dropdown, since MobileNo then stays empty and
            // its length is 0, not 10.
            if (MobileNo.Length != 10) {
                _PopupMessageBox.ShowPopup(Message_MobileRequired, ErrorSeverity.Warning, 2);
                return;
            }

            if (totalBetAmount * quantityMultiply > Retailer_Data.Balance)
            {
                _PopupMessageBox.ShowPopup(Message_LowBalance, ErrorSeverity.Warning, 2);
                return;
            }

            bool advanceAmountLess = false;
            // Per-game minimum per staked cell: G2D cells need at least 5 and G100D cells at least
            // 2. A G2D board with cells of 10 and 3 is rejected because of the 3.
            if (SelectedGameType == GameType.G2D)
                advanceAmountLess = _CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity < 5);
            if (SelectedGameType == GameType.G100D)
                advanceAmountLess = _CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity < 2);

            if (advanceAmountLess)
            {
                _PopupMessageBox.ShowPopup(Message_LimitLow, ErrorSeverity.Warning, 2);
                return;
            }
            // MaxBetQuantiy is looked up per chance, so different chances on one board can have
            // different caps.
            if (_CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity > MaxBetQuantiy(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Message_LimitExceeded, ErrorSeverity.Warning, 2);
                return;
            }

            // For advance play GameID is 0 and the draws are sent in GameIDLists, sorted by
            // GameID. PostBetDetails relies on that order to pair each returned barcode with its
            // draw.
            var objReqData = new TicketPost_Request()
            {
                AccessCode = Common_Request.AccessCode,
                AuthToken = Common_Request.AuthToken,
                AutoClaim = Retailer_Data.AutoClaim,
                MobileNo = MobileNo,
                GameID = advanceExist ? 0 : Draw_Data.GameID,
                GameTypeID = Draw_Data.GameTypeID,
                RetailerID = Retailer_Data.ID,
                Details = _CardList.Where(x => x.Quantity > 0).Select(y => new TicketPost_Request.TicketDetails()
                {
                    ChanceID = y.ChanceType,
                    Item = y.Item,
                    Point = y.Quantity,
                    Qnty= y.Quantity
                }).ToList(),
                TotalAmount = totalBetAmount,
                GameIDLists = advanceExist ? advanceController.SelectedAdvance.OrderBy(x => x.GameID).Select(item => new TicketPost_Request.GameIDList() { ID = item.GameID, DrawTime = item.DrawTime }).ToList() : null
            };


            
            // The Repeat buffer is replaced before the in-progress check, so a press rejected as a
            // duplicate still overwrites what Repeat will restore.
            Static_RuntimeVariable.RepeatCardData.Clear();
            Static_RuntimeVariable.RepeatCardData.AddRange(objReqData.Details.Select(p =>
            {
                return new TicketPost_Request.TicketDetails()
                {
                    Item = p.Item,
                    ChanceID = p.ChanceID,
                    Point = p.Point,
                    Qnty= p.Qnty
                };
            }).ToList());

            if (_BetInProgress)
            {
                _PopupMessageBox.ShowPopup(Message_BetInProgress, ErrorSeverity.Danger, 2);
                return;
            }

            _BetInProgress = true;
            StartCoroutine(PostBetDetails(objReqData, advanceExist));
        }
        /// <summary>
        /// Resets the chip to 10 and clears the advance selection even when input is locked,
        /// because only BoadClear checks the lock.
        /// </summary>
        public void ButtonClick_Clear()
        {
            _SelectedChip = 10;
            ChipChange(_SelectedChip);
            BoadClear();
            if (advanceController != null)
            {
                advanceController.ResetAdvance();
            }
            _PopupMessageBox.ShowPopup(Message_BoardCleared, ErrorSeverity.Info, 2);
        }

        /// <summary>
        /// Zeroes every staked cell, empties the typed inputs of all board keyboards (inactive ones
        /// too), and unticks the series, check-all and family toggles.
        /// </summary>
        private void BoadClear()
        {
            if (LockUserInput)
                return;


            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(0));
            var inputs = FindObjectsOfType<CardsKeyboardHandler>(true).ToList();
            if (inputs != null)
            {
                foreach (var item in inputs)
                {
                    var inpt = item.gameObject.GetComponentInChildren<InputField>();
                    if (inpt != null)
                        inpt.text = string.Empty;
                }
            }
            if (SelectedGameType == GameType.G100D)
            {
                // Setting isOn this way notifies listeners, unlike the two SetIsOnWithoutNotify
                // calls below.
                MultiSeriesCheckbox.Where(x => x.isOn == true).ToList().ForEach(d => d.isOn = false);
            }
            if (CheckAll != null)
                CheckAll.SetIsOnWithoutNotify(false);
            if (checkFamily != null)
                checkFamily.SetIsOnWithoutNotify(false);

            UpdateTotalText();
        }

        public void ButtonClick_Erase()
        {
            if (LockUserInput)
                return;

            // With no erase button, erase mode is turned off.
            EraseModeEnabled = _EraseButton != null ? _EraseButton.IsChecked : false;
        }

        /// <summary>
        /// The argument is "count_chance". Example: "5_2" clears chance 2, then gives the current
        /// chip value to 5 of its cells picked at random. The random order comes from sorting on
        /// fresh Guids.
        /// </summary>
        public void ButtonClick_Random(string RandomAndChance)
        {
            string[] arrRandom = RandomAndChance.Split('_');
            int ChanceType = Convert.ToInt32(arrRandom[1]);
            int Count = Convert.ToInt32(arrRandom[0]);

            // The argument is split and parsed before the lock check, so a badly formed string
            // fails even while input is locked.
            if (LockUserInput)
                return;



            int selectedTab = 0;
            if (tabControl != null)
                selectedTab = tabControl.selectedIndex;

            // Chance 3 spreads over tab pages, so both its clearing and its random picks stay on
            // the visible tab; other chances use all their cells.
            if (ChanceType == 3)
            {
                _CardList.Where(x => x.Quantity > 0 & x.ChanceType == ChanceType & x.TabLocation == selectedTab).ToList().ForEach(x => x.SetQuantity(0));
                _CardList.Where(x => x.ChanceType == ChanceType & x.TabLocation == selectedTab).OrderBy(a => Guid.NewGuid()).Take(Count).ToList().ForEach(b => b.SetQuantity(SelectedChip));
            }
            else
            {
                _CardList.Where(x => x.Quantity > 0 & x.ChanceType == ChanceType).ToList().ForEach(x => x.SetQuantity(0));
                _CardList.Where(x => x.ChanceType == ChanceType).OrderBy(a => Guid.NewGuid()).Take(Count).ToList().ForEach(b => b.SetQuantity(SelectedChip));
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Adds the current chip to one group of cells in a chance. The argument is "key_chance",
        /// and the key picks the group: l is the first half, h the second half, o the odd positions
        /// and e the even positions in list order, while r and b are cells whose customTag is "r"
        /// or "b". Any other key changes nothing.
        /// </summary>
        public void ButtonClick_EvenOdd_Left(string RandomAndChance)
        {
            string[] arrRandom = RandomAndChance.Split('_');
            int ChanceType = Convert.ToInt32(arrRandom[1]);

            if (arrRandom[0] == "l" || arrRandom[0] == "h" || arrRandom[0] == "e" || arrRandom[0] == "o" || arrRandom[0] == "r" || arrRandom[0] == "b")
            {
                if (arrRandom[0] == "l")
                {
                    // Integer division sets the half. With 11 cells of this chance, l covers the
                    // first 5.
                    _CardList.Where(x => x.ChanceType == ChanceType).Take(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }

                if (arrRandom[0] == "h")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Skip(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).Take(_CardList.Count - _CardList.Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }

                if (arrRandom[0] == "o")
                {

                    // The position index counts within this chance's cells and starts at 0, so o
                    // takes the 2nd, 4th, … cell and e the 1st, 3rd, ….
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 != 0).ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }

                if (arrRandom[0] == "e")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 == 0).ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }

                if (arrRandom[0] == "r")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "r").ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }

                if (arrRandom[0] == "b")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "b").ToList().ForEach(b => b.SetQuantity(b.Quantity + SelectedChip));
                }
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Same groups as ButtonClick_EvenOdd_Left, but subtracts the current chip from each cell
        /// in the group.
        /// </summary>
        public void ButtonClick_EvenOdd_Right(string RandomAndChance)
        {
            string[] arrRandom = RandomAndChance.Split('_');
            int ChanceType = Convert.ToInt32(arrRandom[1]);


            if (arrRandom[0] == "l" || arrRandom[0] == "h" || arrRandom[0] == "e" || arrRandom[0] == "o" || arrRandom[0] == "r" || arrRandom[0] == "b")
            {
                if (arrRandom[0] == "l")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Take(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

                if (arrRandom[0] == "h")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Skip(_CardList.Where(d => d.ChanceType == ChanceType).ToList().Count / 2).Take(_CardList.Count - _CardList.Count / 2).ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

                if (arrRandom[0] == "o")
                {

                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 != 0).ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

                if (arrRandom[0] == "e")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => i % 2 == 0).ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

                if (arrRandom[0] == "r")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "r").ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

                if (arrRandom[0] == "b")
                {
                    _CardList.Where(x => x.ChanceType == ChanceType).Where((c, i) => c.customTag == "b").ToList().ForEach(b => b.SetQuantity(b.Quantity - SelectedChip));
                }

            }

            UpdateTotalText();
        }

        

        /// <summary>
        /// Adds the shared chip value to a whole row or column.
        /// </summary>
        public void ButtonClickLeft_SelectRowCol(string senderName)
        {
            RowColMultiValueChange(senderName, Static_RuntimeVariable.SelectedChip, Static_Function.MathAction.Add);
        }

        public void ButtonClickRight_SelectRowCol(string senderName)
        {
            RowColMultiValueChange(senderName, Static_RuntimeVariable.SelectedChip, Static_Function.MathAction.Substract);
        }

        /// <summary>
        /// Input-field handler. The row or column comes from the parent name of the UI object that
        /// has focus, so the field must sit under an object named like "r_0_3". Text that is not a
        /// number sets the row or column to 0.
        /// </summary>
        public void SelectRowCol_TextChanged(string text)
        {
            String senderName = EventSystem.current.currentSelectedGameObject.transform.parent.name;

            if (senderName.StartsWith("r") || senderName.StartsWith("c"))
            {
                int number = 0;
                Int32.TryParse(text, out number);
                RowColMultiValueChange(senderName, number, Static_Function.MathAction.Fixed);
            }

            // After a typed change on the G100D board, the focused series is copied to the other
            // selected series.
            if (SelectedGameType == GameType.G100D && MultiSeries_Selected)
            {
                MultiInput_CopyBoard();
            }
        }

        /// <summary>
        /// Parses a name such as "r_0_3": r means row (any other prefix means column), 0 is the row
        /// or column index, and 3 is the ChanceType. Add and Substract shift each matched cell's
        /// quantity by the value, and Fixed sets it to the value.
        /// </summary>
        public void RowColMultiValueChange(string senderName, Int32 value, Static_Function.MathAction action)
        {//e.g r_0_3
            if (LockUserInput)
                return;



            string[] arr = senderName.Split('_');
            bool isRow = arr[0] == "r";
            int? Index = Convert.ToInt32(arr[1]);
            int? ChanceType = Convert.ToInt32(arr[2]);
            int selectedTab = 0;

            if (tabControl != null)
                selectedTab = tabControl.selectedIndex;


            List<PlayCards> SelectedCards = new List<PlayCards>();

            // In TripleTwist and Triple_Chance, chance 3 is spread across tab pages, so only the
            // visible tab's row or column is changed; otherwise the row or column covers every
            // tab.
            if (ChanceType == 3 && (SelectedGameType == GameType.TripleTwist || SelectedGameType == GameType.Triple_Chance))
            {
                if (isRow){
                    SelectedCards = _CardList.Where(a => a.RowPosition == Index && a.ChanceType == ChanceType && a.TabLocation == selectedTab).ToList();
                }else{
                    SelectedCards = _CardList.Where(a => a.ColPosition == Index && a.ChanceType == ChanceType && a.TabLocation == selectedTab).ToList();
                }
                
            }else{
                if (isRow){
                    SelectedCards = _CardList.Where(a => a.RowPosition == Index && a.ChanceType == ChanceType).ToList();
                }else{
                    SelectedCards = _CardList.Where(a => a.ColPosition == Index && a.ChanceType == ChanceType).ToList();
                }
                
            }

            switch (action)
            {
                case Static_Function.MathAction.Add:
                    {
                        SelectedCards.ForEach(x => x.SetQuantity(x.Quantity + value));
                        break;
                    }
                case Static_Function.MathAction.Substract:
                    {
                        SelectedCards.ForEach(x => x.SetQuantity(x.Quantity - value));
                        break;
                    }
                case Static_Function.MathAction.Fixed:
                    {
                        SelectedCards.ForEach(x => x.SetQuantity(value));
                        break;
                    }

            }
            UpdateTotalText();
        }

        public void ButtonClick_Double()
        {
            if (LockUserInput)
                return;

            // Only cells already staked are doubled. Example: cells at 10 and 25 become 20 and 50.
            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(x.Quantity * 2));
            _PopupMessageBox.ShowPopup(Message_BoardMultiplied, ErrorSeverity.Info, 2);
            UpdateTotalText();
        }

        public void ButtonClick_Repeat()
        {
            if (LockUserInput)
                return;

            // Restores the last posted ticket by setting each card matching both Item and ChanceID
            // to the saved Point. Cells not in the saved ticket keep their current quantities.
            RepeatCardData.ForEach(item =>
            {
                var findCard = _CardList.Where(x => x.Item == item.Item && x.ChanceType == item.ChanceID).FirstOrDefault();
                findCard.SetQuantity(Convert.ToInt32(item.Point));
            });

            _PopupMessageBox.ShowPopup(Message_BoardRepeated, ErrorSeverity.Info, 2);
            UpdateTotalText();
        }

        /// <summary>
        /// Writes the board total and, on G100D, the per-chance totals. AdvanceSelectedCount of 0
        /// means no advance draws, so figures are shown as they are; otherwise each figure is
        /// multiplied by the number of draws. Example: a total of 30 over 4 draws shows 120.
        /// </summary>
        public void UpdateTotalText()
        {
            int total = _CardList.Sum(x => x.Quantity);
            int quantityMultiply = AdvanceSelectedCount;
            if (SelectedGameType == GameType.G100D)
            {
                int Even = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Even).Sum(x => x.Quantity);
                int Odd = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Odd).Sum(x => x.Quantity);
                int High = _CardList.Where(x => x.ChanceType == (int)G100D_ID.High).Sum(x => x.Quantity);
                int Low = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Low).Sum(x => x.Quantity);
                int Color = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Color).Sum(x => x.Quantity);
                int Black = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Black).Sum(x => x.Quantity);
                int ChanceHorizontal1 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceHorizontal1).Sum(x => x.Quantity);
                int ChanceHorizontal2 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceHorizontal2).Sum(x => x.Quantity);
                int ChanceVerticle1 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceVerticle1).Sum(x => x.Quantity);
                int ChanceVerticle2 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceVerticle2).Sum(x => x.Quantity);

                // Each Total value is summed exactly like its counterpart above, so the quantity
                // and total labels for a chance show the same figure.
                int TotalEven = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Even).Sum(x => x.Quantity);
                int TotalOdd = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Odd).Sum(x => x.Quantity);
                int TotalLow = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Low).Sum(x => x.Quantity);
                int TotalHigh = _CardList.Where(x => x.ChanceType == (int)G100D_ID.High).Sum(x => x.Quantity);
                int TotalColor = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Color).Sum(x => x.Quantity);
                int TotalBlack = _CardList.Where(x => x.ChanceType == (int)G100D_ID.Black).Sum(x => x.Quantity);
                int TotalChanceHorizontal1 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceHorizontal1).Sum(x => x.Quantity);
                int TotalChanceHorizontal2 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceHorizontal2).Sum(x => x.Quantity);
                int TotalChanceVerticle1 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceVerticle1).Sum(x => x.Quantity);
                int TotalChanceVerticle2 = _CardList.Where(x => x.ChanceType == (int)G100D_ID.ChanceVerticle2).Sum(x => x.Quantity);

                if (quantityMultiply == 0)
                {
                    txtQnty_1.text = Even.ToString();
                    txtQnty_2.text = Odd.ToString();
                    txtQnty_3.text = Low.ToString();
                    txtQnty_4.text = High.ToString();
                    txtQnty_5.text = Color.ToString();
                    txtQnty_6.text = Black.ToString();
                    txtQnty_7.text = ChanceHorizontal1.ToString();
                    txtQnty_8.text = ChanceHorizontal2.ToString();
                    txtQnty_9.text = ChanceVerticle1.ToString();
                    txtQnty_10.text = ChanceVerticle2.ToString();

                    txtTotal_1.text = TotalEven.ToString();
                    txtTotal_2.text = TotalOdd.ToString();
                    txtTotal_3.text = TotalLow.ToString();
                    txtTotal_4.text = TotalHigh.ToString();
                    txtTotal_5.text = TotalColor.ToString();
                    txtTotal_6.text = TotalBlack.ToString();
                    txtTotal_7.text = TotalChanceHorizontal1.ToString();
                    txtTotal_8.text = TotalChanceHorizontal2.ToString();
                    txtTotal_9.text = TotalChanceVerticle1.ToString();
                    txtTotal_10.text = TotalChanceVerticle2.ToString();

                    _TotalPlacedText.text = total.ToString();
                }
                else
                {
                    txtQnty_1.text = (Even * quantityMultiply).ToString();
                    txtQnty_2.text = (Odd * quantityMultiply).ToString();
                    txtQnty_3.text = (Low * quantityMultiply).ToString();
                    txtQnty_4.text = (High * quantityMultiply).ToString();
                    txtQnty_5.text = (Color * quantityMultiply).ToString();
                    txtQnty_6.text = (Black * quantityMultiply).ToString();
                    txtQnty_7.text = (ChanceHorizontal1 * quantityMultiply).ToString();
                    txtQnty_8.text = (ChanceHorizontal2 * quantityMultiply).ToString();
                    txtQnty_9.text = (ChanceVerticle1 * quantityMultiply).ToString();
                    txtQnty_10.text = (ChanceVerticle2 * quantityMultiply).ToString();
                    
                    txtTotal_1.text = (TotalEven * quantityMultiply).ToString();
                    txtTotal_2.text = (TotalOdd * quantityMultiply).ToString();
                    txtTotal_3.text = (TotalLow * quantityMultiply).ToString();
                    txtTotal_4.text = (TotalHigh * quantityMultiply).ToString();
                    txtTotal_5.text = (TotalColor * quantityMultiply).ToString();
                    txtTotal_6.text = (TotalBlack * quantityMultiply).ToString();
                    txtTotal_7.text = (TotalChanceHorizontal1 * quantityMultiply).ToString();
                    txtTotal_8.text = (TotalChanceHorizontal2 * quantityMultiply).ToString();
                    txtTotal_9.text = (TotalChanceVerticle1 * quantityMultiply).ToString();
                    txtTotal_10.text = (TotalChanceVerticle2 * quantityMultiply).ToString();

                    _TotalPlacedText.text = (total * quantityMultiply).ToString();
                }
            }
            else
            {
                if (quantityMultiply == 0)
                {
                    _TotalPlacedText.text = total.ToString();


                    // On the LCard board the first stake after a deal clears the previous deal's
                    // cards, unless the window already reports it has been reset.
                    if (SelectedGameType == GameType.LCard && total > 0 && LCardWindow != null && !LCardWindow.IsReset)
                    {
                        LCardWindow.ResetCards();
                    }
                }
                else
                    _TotalPlacedText.text = (total * quantityMultiply).ToString();
            }
        }

        /// <summary>
        /// Fetches the current draw. The request is a GET whose body is the shared Common_Request
        /// serialized to UTF-8 JSON, and the first-run flag is formatted into the URL. On success
        /// it stores Draw_Data, copies the GameID into Common_Request, restarts the timer, clears
        /// leftover stakes and refreshes the result history. On failure it shows an error.
        /// </summary>
        private IEnumerator GetDrawtimeDetails(bool FirstTimeRun)
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = string.Format(ServiceURL_GetGameDetails, FirstTimeRun);

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<GetGameDetails_Response>(www.downloadHandler.text);

                    if (ResponseData.Status)
                    {
                        Draw_Data = ResponseData;
                        // Later requests that send Common_Request (results, reprint, logout) are
                        // then for this draw.
                        Common_Request.GameID = ResponseData.GameID;
                        if (!ManualSpinGame)
                        {
                            // The timer gets the server's current time as well as the draw time,
                            // so the countdown follows the server clock, not the device clock.
                            _HealthBar.StartTimer(Draw_Data.DrawTime, Draw_Data.CurrentTime);
                        }

                        _PopupMessageBox.ShowPopup(Message_PlaceYourBetPlz, ErrorSeverity.Info, 2);
                        _HealthBar.RefreshBalance();

                        if (_EraseButton != null)
                            _EraseButton.IsChecked = false;
                        // Stakes left on the board from the previous draw are cleared when a new
                        // draw loads.
                        if (_CardList.Exists(x => x.Quantity > 0))
                        {
                            _CardList.Where(x => x.Quantity > 0).ToList().ForEach(x => x.SetQuantity(0));
                            UpdateTotalText();
                        }


                        if (SelectedGameType == GameType.G1D)
                        {
                            // On G1D every card shows the draw name as its prefix.
                            _CardList.ForEach(x => x.PrefixSet(Draw_Data.DrawName));
                        }
                        RefreshOldResultList(FirstTimeRun);

                    }
                    else
                    {
                        _ErrorDialog.ShowError(Error_Code_UnableToGetDrawDetails, Error_Code_UnableToGetDrawDetails, ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
                else
                {
                    // Network errors route to the login scene through the Ethernet category; other
                    // HTTP errors offer a reload.
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketPostError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
            }
        }

        /// <summary>
        /// Posts a ticket to one of three services: advance, manual spin or normal. A manual spin
        /// only stores the returned result in Result_Data for the spin handlers. A normal or
        /// advance post clears the board, updates the balance, prints one ticket per barcode and,
        /// on G1D, records the ticket ID for reprint. _BetInProgress is released after every
        /// outcome.
        /// </summary>
        private IEnumerator PostBetDetails(TicketPost_Request objReqData, bool advanceExist)
        {
            
            string serviceURL = string.Empty;

            if (advanceExist)
                serviceURL = ServiceURL_TicketPostAdvance;
            else
                if (ManualSpinGame)
                serviceURL = ServiceURL_ManualSpin;
            else
                serviceURL = ServiceURL_TicketPost;




            string sendData = JsonConvert.SerializeObject(objReqData);
            // The body that UnityWebRequest.Post builds from the string is replaced below with a
            // raw UTF-8 copy of the JSON and the content-type header.
            using (UnityWebRequest www = UnityWebRequest.Post(serviceURL, sendData))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                byte[] postData = new System.Text.UTF8Encoding().GetBytes(sendData);
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    if (ManualSpinGame)
                    {
                        var ResponseData = JsonConvert.DeserializeObject<ManualSpin_Response>(www.downloadHandler.text);
                        if (ResponseData.Status)
                        {
                            // The manual-spin response is converted into the same shape as a
                            // normal result fetch, so Event_OnPreSpinCompleted and
                            // Event_OnResultSpinCompleted can handle it unchanged.
                            Result_Data = new GetResult_Response()
                            {
                                Result = ResponseData.Result,
                                GameID = ResponseData.GameID,
                                JackpotMultiply = ResponseData.JackpotMultiply,
                                Balance = Convert.ToDouble(ResponseData.Balance),
                                WinPoint = ResponseData.WinPoint
                            };
                        }
                        else
                        {
                            _PopupMessageBox.ShowPopup(Message_TicketPostError + ResponseData.Message, ErrorSeverity.Danger, 2);
                        }
                    }
                    else
                    {
                        var ResponseData = JsonConvert.DeserializeObject<TicketPost_Response>(www.downloadHandler.text);

                        if (ResponseData.Status)
                        {
                            // The success path calls ButtonClick_Clear, which also resets the chip
                            // and advance selection. The reset and chip change just after repeat
                            // part of that work.
                            ButtonClick_Clear();
                            if (advanceController != null)
                            {
                                advanceController.ResetAdvance();
                            }

                            Retailer_Data.Balance = ResponseData.Balance;
                            _HealthBar.RefreshBalance();
                            if (_EraseButton != null)
                                _EraseButton.IsChecked = false;
                            _SelectedChip = 10;
                            ChipChange(_SelectedChip);
                            // For advance tickets the message shows how many barcodes came back;
                            // for a single ticket it shows the barcode.
                            _PopupMessageBox.ShowPopup(Message_TicketPostSucceded + (advanceExist ? " Count#" + ResponseData.BarcodeList.Count.ToString() : ResponseData.Barcode.ToString()), ErrorSeverity.Info, 2);

                            bool existingItemShow = true;

                            //Horse games print the horse name beside each item
                            if (SelectedGameType == GameType.LCHorse)
                            {
                                // The request's item names are changed before printing. This does
                                // not affect RepeatCardData, which was filled with separate copies
                                // before the post.
                                objReqData.Details.ForEach(x =>
                                {
                                    x.Item = x.Item + "-" + GetHorseNameByResult(x.Item);
                                });
                                existingItemShow = false;
                            }
                            //To print for 1 Dream adding Prefix details
                            if (SelectedGameType == GameType.G1D)
                            {
                                objReqData.Details.ForEach(x =>
                                {
                                    x.Item = Prefix1D(x.Item, Draw_Data.DrawName);
                                });
                            }

                            if (advanceExist)
                            {
                                //Barcode advance ticket printout
                                for (int i = 0; i < ResponseData.BarcodeList.Count; i++)
                                {
                                    string barcode = ResponseData.BarcodeList[i];
                                    int gameID = objReqData.GameIDLists[i].ID;
                                    DateTime dtGameID = objReqData.GameIDLists[i].DrawTime;

                                    // A failed print is caught and skipped, so the remaining
                                    // barcodes still print and the bet stays posted.
                                    try
                                    {
                                        if (printController != null)
                                        {
                                            printController.PrintTicket(Draw_Data.GameName, gstno, gameID, dtGameID, ResponseData.TicketTime, objReqData.TotalAmount, objReqData.Details, barcode.ToString(), false, existingItemShow, (int)SelectedGameType);
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                //Barcode ticket printout
                               
                                try
                                {
                                    if (printController != null)
                                    {
                                        printController.PrintTicket(Draw_Data.GameName, gstno, Draw_Data.GameID, Draw_Data.DrawTime, ResponseData.TicketTime,  objReqData.TotalAmount, objReqData.Details, ResponseData.Barcode.ToString(), false, existingItemShow, (int)SelectedGameType);
                                    }
                                }
                                catch (System.Exception)
                                {
                                }
                            }

                            if (SelectedGameType == GameType.G1D)
                            {
                                // A TicketID of 0 means the response sent a list of IDs instead;
                                // the last ID in the list is kept for ReprintLastTicket.
                                G100D.LastTicketID = (ResponseData.TicketID == 0 ? ResponseData.TicketIDList[ResponseData.TicketIDList.Count - 1] : ResponseData.TicketID);
                            }
                        }
                        else
                        {
                            _PopupMessageBox.ShowPopup(Message_TicketPostError + ResponseData.Message, ErrorSeverity.Danger, 2);
                        }
                    }
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketPostError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
                // Released inside the using block after both the success and error branches, so
                // the next bet can start.
                _BetInProgress = false;
            }
        }

        /// <summary>
        /// Marks the chip with the given value as selected and clears the mark on all other chips,
        /// then stores the value as the shared SelectedChip.
        /// </summary>
        private void ChipChange(int value)
        {
            foreach (var chip in FindObjectsOfType<CasinoChip>())
            {
                if (chip.ChipValue == value)
                {
                    chip.GetComponent<Animator>().SetBool("Selected", true);
                }
                else
                {
                    chip.GetComponent<Animator>().SetBool("Selected", false);
                }
            }
            SelectedChip = value;
        }



        /// <summary>
        /// Fills the history slots from Draw_Data.OldResultList. Slot i shows result i when the
        /// server sent that many, and any extra slots are blanked. Example: 3 results and 5 slots
        /// leaves slots 4 and 5 empty. The newest entry, index 0, also feeds the wheel, ball and
        /// last-result preview.
        /// </summary>
        private void RefreshOldResultList(bool FirstTimeRun)
        {
            if (Retailer_Data == null) return;
            if (Draw_Data.OldResultList == null) return;

            int drawListCount = Draw_Data.OldResultList.Count;
            int olrListCount = _OldResultList.Length;

            for (int i = 0; i < olrListCount; i++)
            {
                if (i + 1 <= drawListCount)
                {
                    var result = Draw_Data.OldResultList[i];
                    List<string> G100DResults = new List<string>();

                    if (SelectedGameType == GameType.G100D)
                    {
                        // G100D results have one value per column, R_00 to R_99, which are passed
                        // to the slot as a list; other games pass an empty list.
                        G100DResults.AddRange(new[] { result.R_00, result.R_01, result.R_02, result.R_03, result.R_04, result.R_05, result.R_06, result.R_07, result.R_08, result.R_09
                        ,result.R_10, result.R_11, result.R_12, result.R_13, result.R_14, result.R_15, result.R_16, result.R_17, result.R_18, result.R_19
                        ,result.R_20, result.R_21, result.R_22, result.R_23, result.R_24, result.R_25, result.R_26, result.R_27, result.R_28, result.R_29
                        ,result.R_30, result.R_31, result.R_32, result.R_33, result.R_34, result.R_35, result.R_36, result.R_37, result.R_38, result.R_39
                        ,result.R_40, result.R_41, result.R_42, result.R_43, result.R_44, result.R_45, result.R_46, result.R_47, result.R_48, result.R_49
                        ,result.R_50, result.R_51, result.R_52, result.R_53, result.R_54, result.R_55, result.R_56, result.R_57, result.R_58, result.R_59
                        ,result.R_60, result.R_61, result.R_62, result.R_63, result.R_64, result.R_65, result.R_66, result.R_67, result.R_68, result.R_69
                        ,result.R_70, result.R_71, result.R_72, result.R_73, result.R_74, result.R_75, result.R_76, result.R_77, result.R_78, result.R_79
                        ,result.R_80, result.R_81, result.R_82, result.R_83, result.R_84, result.R_85, result.R_86, result.R_87, result.R_88, result.R_89
                        ,result.R_90, result.R_91, result.R_92, result.R_93, result.R_94, result.R_95, result.R_96, result.R_97, result.R_98, result.R_99
                        });
                    }

                    // Both branches make the same call, so ShowAllDraw does not change what is
                    // shown here.
                    if (!Retailer_Data.ShowAllDraw)
                    {

                        //JackpotMultiply set with Multiply
                        _OldResultList[i].ShowResult(result.Result, result.DrawTime.ToString("hh:mm tt"), result.Multiply, G100DResults, result.DrawName);
                    }
                    else
                    {
                        //JackpotMultiply set with Multiply
                        _OldResultList[i].ShowResult(result.Result, result.DrawTime.ToString("hh:mm tt"), result.Multiply, G100DResults, result.DrawName);
                    }

                }
                else
                    _OldResultList[i].ShowResult(string.Empty, string.Empty, string.Empty, null, string.Empty);
            }

            if (_ResultWheel != null)
            {
                if (Draw_Data.OldResultList.Count > 0)
                {
                    // Roulette wheels take the last result only on the first load; other wheels
                    // are set again after every draw.
                    if (SelectedGameType == GameType.Amerikan_Roulette || SelectedGameType == GameType.European_Roulette || SelectedGameType == GameType.Mini_Roulette || SelectedGameType == GameType.RouletteSpin)
                    {
                        if (FirstTimeRun)
                        {
                            _ResultWheel.SetLastResult(Draw_Data.OldResultList[0].Result, Draw_Data.OldResultList[0].Multiply);
                        }
                    }
                    else
                    {
                        _ResultWheel.SetLastResult(Draw_Data.OldResultList[0].Result, Draw_Data.OldResultList[0].Multiply);
                    }
                }
            }
            if (_BallSphere != null)
            {
                if (Draw_Data.OldResultList.Count > 0)
                {
                    _BallSphere.SetLastResult(Draw_Data.OldResultList[0].Result, Draw_Data.OldResultList[0].Multiply);
                }
            }
            if (LastResultPreview != null)
            {
                if (Draw_Data.OldResultList.Count > 0)
                {
                    LastResultPreview.PreviewResult(Draw_Data.OldResultList[0].Result, Draw_Data.OldResultList[0].Multiply, Draw_Data.OldResultList[0].DrawTime);
                }
                else
                    LastResultPreview.HidePreview();
            }
        }

        /// <summary>
        /// Runs when the result spin ends. It unlocks input, updates the balance from Result_Data,
        /// switches to the tab holding the result card, and animates the matched cards as winners
        /// or as the plain result, based on WinPoint. It then shows the win amount and, through
        /// HideResultWindow, moves on to the next draw.
        /// </summary>
        public override void Event_OnResultSpinCompleted()
        {
            LockUserInput = false;
            if (lightBulb != null)
                lightBulb?.SetBool("Play", false);
            // A spin that completes without a result keeps the balance and goes on to the next draw.
            if (Result_Data == null || string.IsNullOrEmpty(Result_Data.Result))
            {
                StartCoroutine(HideResultWindow());
                return;
            }
            if (_BallSphere != null)
            {
                _BallSphere.StopSpin(Result_Data.Result, Result_Data.JackpotMultiply);
            }

            // The balance returned with the result already includes any winnings, so it replaces
            // the local balance rather than being added to it.
            Retailer_Data.Balance = (decimal)Result_Data.Balance;
            _HealthBar.RefreshBalance();
            if (_EraseButton != null)
                _EraseButton.IsChecked = false;

            if (Result_Data.WinPoint > 0)
            {
                if (tabControl != null)
                {
                    int TabID = _CardList.Where(x => x.Item == Result_Data.Result).FirstOrDefault().TabLocation;
                    tabControl.ButtonMouseClick(TabID);
                }
                // Cards are matched by SearchWinningCards for the current game type, not by
                // comparing Item directly.
                SearchWinningCards(SelectedGameType, _CardList, Result_Data.Result).ForEach(x => x.Animate_Winner());
                if (ManualSpinGame)
                {
                    _WinMsgBox.ShowWinMsg(Result_Data.WinPoint.ToString());
                }
                if(_BallSphere != null)
                {
                    _BallSphere.Animate_Coin();
                }
            }
            else
            {
                if (tabControl != null)
                {
                    int TabID = _CardList.Where(x => x.Item == Result_Data.Result).FirstOrDefault().TabLocation;
                    tabControl.ButtonMouseClick(TabID);
                }
                SearchWinningCards(SelectedGameType, _CardList, Result_Data.Result).ForEach(x => x.Animate_Result());
                if(_BallSphere != null)
                {
                    _BallSphere.Animate_Fire();
                }
            }

            // Any JackpotMultiply other than "N" also plays the coin animation, whether or not the
            // draw was a win.
            if (Result_Data.JackpotMultiply != "N")
            {
                if(_BallSphere != null)
                {
                    _BallSphere.Animate_Coin();
                }
            }

            if (txtWinPoint != null)
            {
                txtWinPoint.text = Result_Data.WinPoint.ToString();
            }

            if (ResultDrawWin != null)
            {
                ResultDrawWin.text = Result_Data.WinPoint.ToString();
            }
            // The trigger is reset before it is set, so a trigger left over from the previous draw
            // cannot fire twice.
            if (_ResultStageAnimator != null)
                _ResultStageAnimator.ResetTrigger("start");
            if (_ResultStageAnimator != null)
                _ResultStageAnimator.SetTrigger("start");
            if (_IndicatorAnimation != null)
            {
                _IndicatorAnimation.gameObject.SetActive(true);
                _IndicatorAnimation.SetTrigger("blink");
            }
            StartCoroutine(HideResultWindow());
        }

        /// <summary>
        /// After 5 seconds it hides the result window, blanks the win labels, resets the matrix
        /// window and requests the next draw without the first-run flag.
        /// </summary>
        private IEnumerator HideResultWindow()
        {
            yield return new WaitForSeconds(5);
            if (_ResultWindow != null)
                _ResultWindow.SetActive(false);
            if (txtWinPoint != null)
            {
                txtWinPoint.text = string.Empty;
            }
            if (ResultDrawWin != null)
            {
                ResultDrawWin.text = string.Empty;
            }


            if (MatrixResultWindow != null)
            {
                MatrixResultWindow.ResetCards();
                MatrixResultWindow.gameObject.SetActive(false);
            }

            StartCoroutine(GetDrawtimeDetails(false));
        }

        /// <summary>
        /// Passes the fetched result, draw time and multiplier to the wheel and horse race before
        /// the final spin. It does nothing while Result_Data is empty. On G100D the wheel also gets
        /// the columns R_02 to R_10.
        /// </summary>
        public override void Event_OnPreSpinCompleted()
        {
            if (Result_Data == null || string.IsNullOrEmpty(Result_Data.Result))
                return;
            if (_ResultWheel != null)
            {
                _ResultWheel.Result = Result_Data.Result;
                _ResultWheel.Drawtime = Draw_Data.DrawTime;
            }
            if (HorseRaceWindow != null)
            {
                HorseRaceWindow.Result = Result_Data.Result;
            }
            if (SelectedGameType == GameType.G100D)
            {
                _ResultWheel.Result_2 = Result_Data.R_02;
                _ResultWheel.Result_3 = Result_Data.R_03;
                _ResultWheel.Result_4 = Result_Data.R_04;
                _ResultWheel.Result_5 = Result_Data.R_05;
                _ResultWheel.Result_6 = Result_Data.R_06;
                _ResultWheel.Result_7 = Result_Data.R_07;
                _ResultWheel.Result_8 = Result_Data.R_08;
                _ResultWheel.Result_9 = Result_Data.R_09;
                _ResultWheel.Result_10 = Result_Data.R_10;
            }
            if (_ResultWheel != null)
            {
                _ResultWheel.Multiply = Result_Data.JackpotMultiply;
            }
        }

        /// <summary>
        /// Stops the ball and shows the error dialog in the Server category.
        /// </summary>
        public override void Event_OnNoResultFoundError()
        {
            if (_BallSphere != null)
            {
                _BallSphere.RotateBall = false;
            }
            _ErrorDialog.ShowError(Message_TicketPostError, Message_TicketPostError, ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
        }

        public override void Event_OnTimer_LastChance()
        {
        }

        /// <summary>
        /// When betting closes, AutoBet retailers have any staked board posted, and other retailers
        /// have it cleared. Input is locked last because ButtonClick_Bet and BoadClear both return
        /// at once while the lock is on.
        /// </summary>
        public override void Event_OnTimer_NoMoreBet()
        {
            if (Retailer_Data.AutoBet)
            {
                if (_CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity) > 0)
                {
                    ButtonClick_Bet();
                }
            }
            else
            {
                if (_CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity) > 0)
                {
                    BoadClear();
                }
            }
            if (_ResultWheel != null)
            {
                _ResultWheel.HideRouletteBall();
            }
            _DrawClosedMsg.ShowPopup(Message_NoMoreBet, ErrorSeverity.Warning, 5);

            LockUserInput = true;
        }

        /// <summary>
        /// Result_Data is cleared before the fetch, so the second collect event can tell whether a
        /// result arrived. Nothing is fetched while GameID is 0.
        /// </summary>
        public override void Event_OnTimer_CollectResult()
        {
            if (Draw_Data.GameID != 0)
            {
                Result_Data = null;
                StartCoroutine(GetCurrentResult());
            }
        }

        /// <summary>
        /// Second chance to fetch: it asks again only if the first fetch left no result.
        /// </summary>
        public override void Event_OnTimer_CollectResultSecond()
        {
            if (Result_Data == null || string.IsNullOrEmpty(Result_Data.Result))
                StartCoroutine(GetCurrentResult());
        }

        /// <summary>
        /// Fetches the current draw's result for the GameID held in Common_Request. A response with
        /// Status false clears Result_Data, so the spin handlers treat the draw as having no
        /// result.
        /// </summary>
        private IEnumerator GetCurrentResult()
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = ServiceURL_GetResult;

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();
                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<GetResult_Response>(www.downloadHandler.text);
                    if (ResponseData.Status)
                    {
                        Result_Data = ResponseData;
                    }
                    else
                    {
                        Result_Data_clear();
                    }
                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketPostError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
            }
        }

        /// <summary>
        /// Starts every result display the scene has (wheel, matrix and horse race), fills the
        /// retailer code, draw time and draw number labels, and hides the last-result preview
        /// during the spin.
        /// </summary>
        public override void Event_OnTimer_StartSpin()
        {
            if (_ResultWheel != null)
            {
                _ResultWheel.StartSpin();
            }

            if (MatrixResultWindow != null)
            {
                MatrixResultWindow.gameObject.SetActive(true);
                MatrixResultWindow.StartMatrix_Random();
            }
            if (HorseRaceWindow != null)
            {
                HorseRaceWindow.StartRace();
            }

            if (txtRetailerName != null)
            {
                txtRetailerName.text = Retailer_Data.Code;
            }
            if (txtDrawTime != null)
            {
                txtDrawTime.text = Draw_Data.DrawTime.ToString("hh:mm tt");
            }
            if (ResultDrawTime != null)
            {
                ResultDrawTime.text = Draw_Data.DrawTime.ToString("hh:mm tt");
            }
            if (txtdraw != null)
            {
                txtdraw.text = Draw_Data.GameID.ToString();
            }
            if (LastResultPreview != null)
            {
                LastResultPreview.HidePreview();
            }
        }

        public override void Event_OnTimer_StartNextDraw()
        {
        }

        /// <summary>
        /// Runs when the error dialog is dismissed. Ethernet and Server errors go back to login,
        /// Danger reloads the current scene, and every other category only closes the dialog.
        /// </summary>
        public void OnSystemError_Handler(ErrorCategory errorCategory)
        {
            switch (errorCategory)
            {
                case ErrorCategory.Ethernet:
                    SceneManager.LoadScene(SceneName_Login);
                    break;
                case ErrorCategory.Server:
                    SceneManager.LoadScene(SceneName_Login);
                    break;
                case ErrorCategory.Danger:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case ErrorCategory.Warning:
                    break;
                case ErrorCategory.Printer:
                    break;
                case ErrorCategory.Password:
                    break;
                case ErrorCategory.Update:
                    break;
                case ErrorCategory.Gift:
                    break;
                case ErrorCategory.Settings:
                    break;
                default:
                    break;
            }
            // Still runs after LoadScene, because Unity finishes loading the new scene on the next
            // frame.
            _ErrorDialog.CloseError();
        }

        #region Tools
        public void ToolsBtnClick_Ticket()
        {
            if (LockUserInput)
                return;

            //Navigate to Ticket Report
            SceneManager.LoadScene(scene_Reports);
        }

        public void ToolsBtnClick_Settings()
        {
            if (LockUserInput)
                return;

            SceneManager.LoadScene(SceneName_Settings);
        }

        public void ToolsBtnClick_Log()
        {
            if (LockUserInput)
                return;

            //Navigate to Report Option
            SceneManager.LoadScene(SceneName_LogReport);
        }

        public void ToolsBtnClick_Password()
        {
            if (LockUserInput)
                return;


            //Navigate to Change Password
            SceneManager.LoadScene(scene_Password);
        }
        public void ToolsBtnClick_Reports()
        {
            if (LockUserInput)
                return;

           SceneManager.LoadScene(SceneName_TicketDetails);
        }

        /// <summary>
        /// The Key_Barcode character, probably added by the scanner, is removed from the typed
        /// text, which is then trimmed before the claim. The field is emptied whether or not a
        /// barcode was found.
        /// </summary>
        public void ToolsBtnClick_Claim()
        {
            if (LockUserInput)
                return;

            string barcode = String.Empty;

            barcode = _txtTicketNo.text.Replace(Key_Barcode.ToString(), string.Empty).Trim();
            
            if (barcode.Trim() == string.Empty)
            {
                _PopupMessageBox.ShowPopup(Message_ClaimNotFound, ErrorSeverity.Warning, 5);
                _txtTicketNo.text = "";
            }
            else
            {
                StartCoroutine(ClaimTicket(barcode));
                _txtTicketNo.text = "";
            }
        }

        /// <summary>
        /// Reads the barcode the same way as claim, then requests cancellation of that ticket.
        /// </summary>
        public void ToolsBtnClick_Cancel()
        {
            if (LockUserInput)
                return;

            string barcode = String.Empty;

            barcode = _txtTicketNo.text.Replace(Key_Barcode.ToString(), string.Empty).Trim();

            if (barcode.Trim() == string.Empty)
            {
                _PopupMessageBox.ShowPopup(Message_ClaimNotFound, ErrorSeverity.Warning, 5);
                _txtTicketNo.text = "";
            }
            else
            {
                StartCoroutine(CancelTicket(barcode));
                _txtTicketNo.text = "";
            }

        }

        /// <summary>
        /// Toggles the advance panel: if it is open, pressing again resets the chosen draws; if it
        /// is closed, it opens and loads the draws.
        /// </summary>
        public void ButtonClick_Advance()
        {
            if (LockUserInput)
                return;

            if (advanceController == null)
                return;

            if (advanceController.gameObject.activeInHierarchy)
            {
                advanceController.ResetAdvance();
            }
            else
            {
                advanceController.gameObject.SetActive(true);
                advanceController.RefreshData();
            }
        }

        #endregion

        /// <summary>
        /// Checks a manual-spin bet and starts the spin at once, without waiting for the server.
        /// The checks are similar to ButtonClick_Bet, with three differences: the balance is not
        /// multiplied for advance draws, the first card's RestrictToSingleItem allows only one
        /// staked cell, and the minimum comes from MinBetQuantiy per chance.
        /// </summary>
        public void ButtonClick_ManualSpin()
        {
            if (!ManualSpinGame)
                return;
           
            
            if (LockUserInput)
                return;

            int totalBetAmount = _CardList.Where(x => x.Quantity > 0).Sum(s => s.Quantity);
            if (totalBetAmount < 1)
            {
                _PopupMessageBox.ShowPopup(Message_PlaceYourBetPlz, ErrorSeverity.Warning, 2);
                return;
            }

            // Only the first card's setting is read, and it applies to the whole board.
            if (_CardList.FirstOrDefault().RestrictToSingleItem== true)
            {
                var selectedCards = _CardList.Where(x => x.Quantity > 0).ToList();
                if(selectedCards.Count > 1)
                {
                    _PopupMessageBox.ShowPopup(Message_SingleItemAllowed, ErrorSeverity.Warning, 2);
                    return;
                }
            }

            if (_CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity < MinBetQuantiy(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Message_LimitLow, ErrorSeverity.Warning, 2);
                return;
            }

            if (totalBetAmount > Retailer_Data.Balance)
            {
                _PopupMessageBox.ShowPopup(Message_LowBalance, ErrorSeverity.Warning, 2);
                return;
            }
            if (_CardList.Where(d => d.Quantity > 0).ToList().Exists(x => x.Quantity > MaxBetQuantiy(x.ChanceType)))
            {
                _PopupMessageBox.ShowPopup(Message_LimitExceeded, ErrorSeverity.Warning, 2);
                return;
            }

            var objReqData = new TicketPost_Request()
            {
                AccessCode = Common_Request.AccessCode,
                AuthToken = Common_Request.AuthToken,
                AutoClaim = true,
                GameTypeID = Draw_Data.GameTypeID,
                RetailerID = Retailer_Data.ID,
                Details = _CardList.Where(x => x.Quantity > 0).Select(y => new TicketPost_Request.TicketDetails()
                {
                    ChanceID = y.ChanceType,
                    Item = y.Item,
                    Point = y.Quantity
                }).ToList(),
                TotalAmount = totalBetAmount,
                GameIDLists = null
            };

            
            Static_RuntimeVariable.RepeatCardData.Clear();
            Static_RuntimeVariable.RepeatCardData.AddRange(objReqData.Details.Select(p =>
            {
                return new TicketPost_Request.TicketDetails()
                {
                    Item = p.Item,
                    ChanceID = p.ChanceID,
                    Point = p.Point,
                };
            }).ToList());

            if (_BetInProgress)
            {
                _PopupMessageBox.ShowPopup(Message_BetInProgress, ErrorSeverity.Danger, 2);
                return;
            }

            _BetInProgress = true;

            // Input stays locked until Event_OnResultSpinCompleted, which the spin raises when it
            // ends.
            LockUserInput = true;

            // LCard deals using the first staked cell's item, and other games start the normal
            // spin visuals. Either way the animation runs while the post is still in progress.
            if (SelectedGameType == GameType.LCard)
            {
                if(LCardWindow != null)
                {
                    LCardWindow.StartDeal(_CardList.Where(x => x.Quantity > 0).FirstOrDefault().Item);
                }
            }
            else
            {
                Event_OnTimer_StartSpin();
            }
            // Cleared so that a spin ending before the response arrives finds no result and moves
            // to the next draw, not an old result.
            Result_Data = null;
            StartCoroutine(PostBetDetails(objReqData, false));
        }

        /// <summary>
        /// Switches the payout rates. IsTwo sets every card's multiplier to 2 and every label to 2.
        /// Otherwise each G100D chance gets its own multiplier, and each label shows ten times it:
        /// Even and Odd 2 (20), Low and High 4 (40), Color 6 (60), Black and ChanceHorizontal1 8
        /// (80), ChanceHorizontal2 10 (100), ChanceVerticle1 20 (200), ChanceVerticle2 40 (400).
        /// </summary>
        public void MarketRateChange(bool IsTwo)
        {
            if(IsTwo)
            {
                txtMarket_1.text = 2.ToString();
                txtMarket_2.text = 2.ToString();
                txtMarket_3.text = 2.ToString();
                txtMarket_4.text = 2.ToString();
                txtMarket_5.text = 2.ToString();
                txtMarket_6.text = 2.ToString();
                txtMarket_7.text = 2.ToString();
                txtMarket_8.text = 2.ToString();
                txtMarket_9.text = 2.ToString();
                txtMarket_10.text = 2.ToString();

                // Passing true also reaches cards on inactive tab pages, so every card gets the
                // rate, visible or not.
                FindObjectsOfType<PlayCards>(true).ToList().ForEach(x => x.QntyMultiplier = 2);
            }else
            {
                txtMarket_1.text = 20.ToString();
                txtMarket_2.text = 20.ToString();
                txtMarket_3.text = 40.ToString();
                txtMarket_4.text = 40.ToString();
                txtMarket_5.text = 60.ToString();
                txtMarket_6.text = 80.ToString();
                txtMarket_7.text = 80.ToString();
                txtMarket_8.text = 100.ToString();
                txtMarket_9.text = 200.ToString();
                txtMarket_10.text = 400.ToString();

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.Even).ToList().ForEach(x => x.QntyMultiplier = 2);
                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.Odd).ToList().ForEach(x => x.QntyMultiplier = 2);

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.Low).ToList().ForEach(x => x.QntyMultiplier = 4);
                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.High).ToList().ForEach(x => x.QntyMultiplier = 4);

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.Color).ToList().ForEach(x => x.QntyMultiplier = 6);

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.Black).ToList().ForEach(x => x.QntyMultiplier = 8);
                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.ChanceHorizontal1).ToList().ForEach(x => x.QntyMultiplier = 8);

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.ChanceHorizontal2).ToList().ForEach(x => x.QntyMultiplier = 10);

                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.ChanceVerticle1).ToList().ForEach(x => x.QntyMultiplier = 20);
                FindObjectsOfType<PlayCards>(true).Where(d => d.ChanceType == (int)G100D_ID.ChanceVerticle2).ToList().ForEach(x => x.QntyMultiplier = 40);
            }
            UpdateTotalText();
        }
        public void ButtonClick_Market()
        {
            MarketRateChange(false);
        }

        /// <summary>
        /// Moves between tab pages with wrap-around: up from page 0 goes to the last page, and down
        /// from the last page goes to page 0.
        /// </summary>
        public void TabPageChange(bool isUp)
        {
            if (LockUserInput)
                return;

            if (tabControl == null)
                return;
             
            if (isUp)
            {
                if (tabControl.selectedIndex == 0)
                {
                    tabControl.ButtonMouseClick(tabControl.TabPageCount - 1);
                }
                else
                {
                    tabControl.ButtonMouseClick(tabControl.selectedIndex - 1);
                }
            }
            else
            {
                if (tabControl.selectedIndex + 1 >= tabControl.TabPageCount)
                {
                    tabControl.ButtonMouseClick(0);
                }
                else
                {
                    tabControl.ButtonMouseClick(tabControl.selectedIndex + 1);
                }
            }
        }

        /// <summary>
        /// Rebuilds MultiSeries_SelectedList from the toggles that are on, reading each ChanceType
        /// from the last two characters of the toggle name. Example: a toggle named "Series07" adds
        /// 7. It then copies the focused board to those series and syncs the check-all toggle.
        /// </summary>
        public void MultiSeriesCheck_Changed(bool value)
        {
            var togEach = MultiSeriesCheckbox.Where(x => x.isOn == true).ToList();

            MultiSeries_SelectedList.Clear();

            foreach (var item in togEach)
            {
                MultiSeries_SelectedList.Add(Convert.ToInt32(item.name.Substring(item.name.Length - 2, 2)));
            }

            // The copy runs before MultiSeries_Selected is updated; CopyBoardToBoard does not read
            // that flag, so the order does not matter here.
            CopyBoardToBoard();

            if (togEach.Count >= 1)
                MultiSeries_Selected = true;
            else
                MultiSeries_Selected = false;




            // Check-all is ticked without notification only when exactly ten toggles are on, so no
            // change event is raised.
            if (togEach.Count == 10)
            {
                if (CheckAll != null)
                    CheckAll.SetIsOnWithoutNotify(true);
            }
            else
            {
                if (CheckAll != null)
                    CheckAll.SetIsOnWithoutNotify(false);
            }
        }

        /// <summary>
        /// Keeps the keyboard layout and the focused series in step with the tab: tab 0 edits
        /// ChanceType 1, tab 1 edits ChanceType 2, and so on.
        /// </summary>
        public void Tabpage_Changed()
        {
            FindObjectOfType<GameKeyboardController>().ChangeBoardType(tabControl.selectedIndex);
            MultiSeries_FocusedChance = tabControl.selectedIndex + 1;
        }

        /// <summary>
        /// Mirrors the focused series onto the selected series. Stakes outside the focused series
        /// are zeroed first. Then each staked focused card sets its quantity on every
        /// selected-series card with the same characters at positions 2 and 3 of Item. Example:
        /// focused card "0123" at 5 sets the "..23" cards of the selected series to 5.
        /// </summary>
        private void CopyBoardToBoard()
        {
            var CopyFrom = _CardList.Where(x => x.Quantity > 0 && x.ChanceType == MultiSeries_FocusedChance).ToList();

            _CardList.Where(x => x.Quantity > 0 && x.ChanceType != MultiSeries_FocusedChance).ToList().ForEach(x => x.SetQuantity(0));
            foreach (var cpItem in CopyFrom)
            {
                _CardList.Where(x => x.Item.Substring(2, 2) == cpItem.Item.Substring(2, 2) && MultiSeries_SelectedList.Contains(x.ChanceType)).Where(f => f.ChanceType != MultiSeries_FocusedChance).ToList().ForEach(d => d.SetQuantity(cpItem.Quantity));
            }

            UpdateTotalText();
        }

        /// <summary>
        /// Sets every series toggle without notification, then runs the single-toggle handler once
        /// to rebuild the list and copy the board.
        /// </summary>
        public void MultiSeriesAll_Changed(bool value)
        {
            MultiSeriesCheckbox.ToList().ForEach(d => d.SetIsOnWithoutNotify(value));

            MultiSeriesCheck_Changed(false);
        }

        public void MultiInput_CopyBoard()
        {
            if (MultiSeries_Selected)
                CopyBoardToBoard();
        }

        /// <summary>
        /// With the family toggle on, the value is given to every card whose last two Item
        /// characters are in the family of the changed item. The offset comes from the changed
        /// item's length, so the cards are expected to have Items of the same length. On G100D only
        /// the focused series changes.
        /// </summary>
        public void CopyBoardToFamily(string Item, int chanceID, int value)
        {
            if (!checkFamily.isOn)
                return;

            string[] FamilyList = FindFamilyItem(Item.Substring(Item.Length - 2, 2));
            if (SelectedGameType == GameType.G100D)
            {
                _CardList.Where(x => FamilyList.Contains(x.Item.Substring(Item.Length - 2, 2)) && x.ChanceType == MultiSeries_FocusedChance).ToList().ForEach(x => x.SetQuantity(value));
            }
            else
            {
                _CardList.Where(x => FamilyList.Contains(x.Item.Substring(Item.Length - 2, 2))).ToList().ForEach(x => x.SetQuantity(value));
            }

            UpdateTotalText();
        }

        public void NavigateToGame()
        {
            if (LockUserInput)
                return;

            // The game type is set in both the selection and the shared request before loading, so
            // the G100D scene's first draw-details request is for G100D.
            SelectedGameType = GameType.G100D;
            Common_Request.GameTypeID = (int)GameType.G100D;
            SceneManager.LoadScene(SceneName_GM_100D);
        }
        public void NavigateToResult()
        {
            if (LockUserInput)
                return;

            SceneManager.LoadScene(scene_Results);
        }
        public void NavigateToReport()
        {
            if (LockUserInput)
                return;

            SceneManager.LoadScene(scene_Reports);
        }

        public void NavigateToHistory()
        {
            if (LockUserInput)
                return;

            SceneManager.LoadScene(scene_History);
        }

        /// <summary>
        /// Reprints the last ticket stored by PostBetDetails on G1D, in two requests: ticket info
        /// by ID, then its item details.
        /// </summary>
        public void ReprintLastTicket()
        {
            if (LockUserInput)
                return;

            var TicketID = G100D.LastTicketID;
            StartCoroutine(TicketInfoForReprint(TicketID));
        }

        /// <summary>
        /// On success, passes the ticket's info to the details request; a Status of false stops
        /// silently with no message.
        /// </summary>
        IEnumerator TicketInfoForReprint(int TicketID)
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = string.Format(ServiceURL_RetailerTicketInfoByID, TicketID.ToString());

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);

                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    var TicketData = JsonConvert.DeserializeObject<RetailerTicketList_Response>(www.downloadHandler.text);
                    if (TicketData.Status == false)
                        yield break;

                    StartCoroutine(DetailsTicketForReprint(TicketData));


                }
                else
                {
                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketDetailsError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the first entry of the ticket info, and prints the details with true in the
        /// argument slot where fresh tickets pass false. Horse and G1D item names are rebuilt the
        /// same way as in PostBetDetails.
        /// </summary>
        IEnumerator DetailsTicketForReprint(RetailerTicketList_Response TicketData)
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = string.Format(ServiceURL_RetailerTicketDetails,
                TicketData.datalist[0].TicketID.ToString());

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);

                yield return www.SendWebRequest();
             

                if (www.error == null)
                {
                    var ReturnData = JsonConvert.DeserializeObject<RetailerTicketDetails_Response>(www.downloadHandler.text);
                    if (ReturnData.Status == false)
                     yield break;

                    // Only Item and Point are copied from the stored details; ChanceID keeps its
                    // default.
                    List<TicketPost_Request.TicketDetails> sendData = ReturnData.datalist.Select(x => new TicketPost_Request.TicketDetails()
                    {
                        Item = x.Item,
                        Point = Convert.ToDecimal(x.Point)
                    }).ToList();
                    bool existingItemShow = true;

                    //Horse games print the horse name beside each item
                    if (SelectedGameType == GameType.LCHorse)
                    {
                        sendData.ForEach(x =>
                        {

                            x.Item = x.Item + "-" + GetHorseNameByResult(x.Item);

                        });
                        existingItemShow = false;
                    }
                    if (SelectedGameType == GameType.G1D)
                    {
                        sendData.ForEach(x =>
                        {

                            x.Item = Prefix1D(x.Item, Draw_Data.DrawName);

                        });
                    }
                    if (printController != null)
                        printController.PrintTicket(TicketData.datalist[0].GameName, gstno, TicketData.datalist[0].GameID, TicketData.datalist[0].DrawTime, TicketData.datalist[0].TicketTime, TicketData.datalist[0].SalePoint, sendData, TicketData.datalist[0].Barcode.ToString(), true, existingItemShow, (int)SelectedGameType);
                }
                else
                {


                    if (www.isNetworkError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketDetailsError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Server, false);
                    }
                }
            }
        }

        public void BackToLoginScene()
        {
            StartCoroutine(RetailerLogOut());
        }

        /// <summary>
        /// Logs out on the server. Any reply that is not a transport error clears the retailer data
        /// and token and loads the login scene, whatever the reply says. A transport error is only
        /// logged, and the scene stays open.
        /// </summary>
        IEnumerator RetailerLogOut()
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = ServiceURL_RetailerLogout;

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<ResponseBase>(www.downloadHandler.text);
                    Retailer_Data_clear();
                    Common_Request.AuthToken = string.Empty;
                    SceneManager.LoadScene(SceneName_Login);
                }
                else
                {
                    Debug.Log("Unable to load login. Reason" + www.error);
                }
            }
        }

        /// <summary>
        /// Claims a ticket by barcode, sending the retailer's auto-claim setting in the URL. On
        /// success the balance is taken from the response, and the server's message is shown in
        /// either case.
        /// </summary>
        IEnumerator ClaimTicket(string TicketID)
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = string.Format(ServiceURL_TicketClaim, TicketID.ToString(), Retailer_Data.AutoClaim);

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                    if (ResponseData.Status)
                    {
                        Retailer_Data.Balance = ResponseData.Balance;
                        _HealthBar.RefreshBalance();
                        _PopupMessageBox.ShowPopup(ResponseData.Message, ErrorSeverity.Success, 5);
                    }
                    else
                    {
                        _PopupMessageBox.ShowPopup(ResponseData.Message, ErrorSeverity.Warning, 5);
                    }
                }
                else
                {
                    if (www.result == UnityWebRequest.Result.ConnectionError)
                    {
                        _ErrorDialog.ShowError(Error_Code_NetworkIssue, TruncateLongString(www.error, 100), ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet, false);
                    }
                    else
                    {
                        _ErrorDialog.ShowError(Message_TicketClaimError, TruncateLongString(www.error, 100), ErrorSeverity.Warning, "Reload", ErrorCategory.Warning, false);
                    }
                }
            }
        }

        /// <summary>
        /// Cancels a ticket by barcode and refreshes the balance on success. A transport error of
        /// any kind only shows a popup, not the error dialog.
        /// </summary>
        IEnumerator CancelTicket(string TicketID)
        {
            byte[] postData = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));
            string serviceURL = string.Format(ServiceURL_TicketCancel, TicketID.ToString());

            using (UnityWebRequest www = UnityWebRequest.Get(serviceURL))
            {
                www.timeout = ServiceRequestTimeout;
                www.downloadHandler = new DownloadHandlerBuffer();
                www.uploadHandler = new UploadHandlerRaw(postData);
                www.SetRequestHeader(ServiceRequestContentHeader, ServiceRequestContentType);
                yield return www.SendWebRequest();

                if (www.error == null)
                {
                    var ResponseData = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                    if (ResponseData.Status)
                    {
                        Retailer_Data.Balance = ResponseData.Balance;
                        _HealthBar.RefreshBalance();
                        _PopupMessageBox.ShowPopup(Message_CancelSuccedded, ErrorSeverity.Success, 2);
                    }
                    else
                    {
                        _PopupMessageBox.ShowPopup(ResponseData.Message, ErrorSeverity.Warning, 2);
                    }
                }
                else
                {
                    _PopupMessageBox.ShowPopup(Message_TicketCancelError, ErrorSeverity.Danger, 2);
                }
            }
        }

        /// <summary>
        /// Toggles the quiz viewer, which may start inactive since the search includes inactive
        /// objects, and tells it which state it now has.
        /// </summary>
        public void ShowAndHideQuizView()
        {
            var quizViewer = FindObjectOfType<QuizViewer>(true);
            if (quizViewer == null)
                return;

            bool show = !quizViewer.gameObject.activeSelf;
            quizViewer.gameObject.SetActive(show);
            quizViewer.QuizViewerShowHide(show);
        }
    }
}

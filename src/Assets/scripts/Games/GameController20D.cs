using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Models;
using Static;
using static Static.Static_RuntimeVariable;

namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the 20D board: the bet posts from the cards, which follow the typed
    /// cells of MultiPlayCards20D.
    /// </summary>
    public class GameController20D : GameController
    {
        [UnityEngine.SerializeField] public MatrixResult _MatrixResult20D;
        [UnityEngine.SerializeField] public OldResultCard20D[] _OldResult20DList;

        private readonly Dictionary<string, int> stored = new Dictionary<string, int>();
        private GetGameDetails_Response shownDraw;

        void OnEnable()
        {
            G100D.SelectedSeriesCnR = MultiSeries_SelectedList;
            shownDraw = Draw_Data;
        }

        /// <summary>
        /// The last draws' twenty results show on the 20D result cards whenever new draw details
        /// come in; those left from another game or sign-in are not shown.
        /// </summary>
        void Update()
        {
            if (Draw_Data == shownDraw)
                return;
            shownDraw = Draw_Data;
            for (int i = 0; i < _OldResult20DList.Length; i++)
            {
                var old = Draw_Data.OldResultList != null && i < Draw_Data.OldResultList.Count ? Draw_Data.OldResultList[i] : null;
                if (old == null)
                    _OldResult20DList[i].ShowResult(string.Empty, string.Empty, string.Empty);
                else
                    _OldResult20DList[i].ShowResult(old.Result, old.DrawTime.ToString("hh:mm tt"), old.Multiply, new List<string>
                    {
                        old.R_00, old.R_01, old.R_02, old.R_03, old.R_04, old.R_05, old.R_06, old.R_07, old.R_08, old.R_09,
                        old.R_10, old.R_11, old.R_12, old.R_13, old.R_14, old.R_15, old.R_16, old.R_17, old.R_18, old.R_19
                    });
            }
        }

        /// <summary>
        /// The twenty-number matrix rolls while the draw is collected.
        /// </summary>
        public override void Event_OnTimer_StartSpin()
        {
            base.Event_OnTimer_StartSpin();
            if (_MatrixResult20D != null)
            {
                _MatrixResult20D.gameObject.SetActive(true);
                _MatrixResult20D.StartMatrix_Random();
            }
        }

        /// <summary>
        /// The matrix stops on the draw's twenty results, one a series.
        /// </summary>
        public override void Event_OnPreSpinCompleted()
        {
            base.Event_OnPreSpinCompleted();
            if (_MatrixResult20D == null || Result_Data == null || string.IsNullOrEmpty(Result_Data.Result))
                return;
            _MatrixResult20D.results = new List<string>
            {
                Result_Data.Result, Result_Data.R_02, Result_Data.R_03, Result_Data.R_04, Result_Data.R_05, Result_Data.R_06, Result_Data.R_07,
                Result_Data.R_08, Result_Data.R_09, Result_Data.R_10, Result_Data.R_11, Result_Data.R_12, Result_Data.R_13, Result_Data.R_14,
                Result_Data.R_15, Result_Data.R_16, Result_Data.R_17, Result_Data.R_18, Result_Data.R_19, Result_Data.R_20
            };
        }

        /// <summary>
        /// Hands each typed cell's quantity to the card of the same item; a card the family or
        /// series copy changed shows in its cell.
        /// </summary>
        public void StoreBoardData()
        {
            foreach (var cell in FindObjectsOfType<MultiPlayCards20D>(true))
                StoreCell(this, stored, cell.Item, cell.ChanceType, cell.Quantity, cell.SetQuantityExclMin);
            UpdateTotalText();
        }

        /// <summary>
        /// A typed cell (changed since the last store) sets its card; else a card changed by a copy sets its cell.
        /// </summary>
        internal static void StoreCell(GameController controller, Dictionary<string, int> stored, string item, int chance, int cellQuantity, System.Action<int> setCell)
        {
            var card = controller._CardList.FirstOrDefault(x => x.Item == item && x.ChanceType == chance);
            if (card == null)
                return;
            stored.TryGetValue(item, out var last);
            if (cellQuantity != last)
                card.SetQuantityExclMin(cellQuantity);
            else if (card.Quantity != last)
                setCell(card.Quantity);
            stored[item] = card.Quantity;
        }

        public void copyBoardToAnotherBoard(bool value)
        {
            MultiInput_CopyBoard();
            StoreBoardData();
        }

        /// <summary>
        /// The row or column change for all its cards, the only filter the keyboard sends.
        /// </summary>
        public void RowColMultiValueChange(string senderName, int value, Static_Function.MathAction action, Static_Function.OddEvenAll filter)
        {
            RowColMultiValueChange(senderName, value, action);
        }

        public void PageUpDownChange(bool isUp)
        {
            TabPageChange(isUp);
        }
    }
}

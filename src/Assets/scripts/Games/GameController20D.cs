using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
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
        private readonly Dictionary<string, int> stored = new Dictionary<string, int>();

        void OnEnable()
        {
            G100D.SelectedSeriesCnR = MultiSeries_SelectedList;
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

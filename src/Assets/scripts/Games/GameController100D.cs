using System.Collections.Generic;
using Assets.scripts.Common;
using Static;
using static Static.Static_RuntimeVariable;

namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the 100D board: the bet posts from the cards, which follow the typed
    /// cells of MultiPlayCards.
    /// </summary>
    public class GameController100D : GameController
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
            foreach (var cell in FindObjectsOfType<MultiPlayCards>(true))
                GameController20D.StoreCell(this, stored, cell.Item, cell.ChanceType, cell.Quantity, cell.SetQuantityExclMin);
            UpdateTotalText();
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

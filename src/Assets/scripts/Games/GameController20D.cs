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
        void OnEnable()
        {
            G100D.SelectedSeriesCnR = MultiSeries_SelectedList;
        }

        /// <summary>
        /// Hands each typed cell's quantity to the card of the same item and chance.
        /// </summary>
        public void StoreBoardData()
        {
            foreach (var cell in FindObjectsOfType<MultiPlayCards20D>(true))
                _CardList.Where(x => x.Item == cell.Item && x.ChanceType == cell.ChanceType).ToList().ForEach(x => x.SetQuantityExclMin(cell.Quantity));
            UpdateTotalText();
        }

        public void copyBoardToAnotherBoard(bool value)
        {
            MultiInput_CopyBoard();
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

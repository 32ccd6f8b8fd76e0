using System;
using System.Linq;
using UnityEngine;

namespace Static
{
    /// <summary>
    /// Shortcut keys of the terminal keyboard, and the arrow-key grid of each board.
    /// </summary>
    public static class Static_Keyboard
    {
        public static KeyCode Key_Close = KeyCode.Escape;
        public static KeyCode Key_NavGame = KeyCode.F1;
        public static KeyCode Key_NavResult = KeyCode.F2;
        public static KeyCode Key_NavReport = KeyCode.F3;
        public static KeyCode Key_Log = KeyCode.F4;
        public static KeyCode Key_Ticket = KeyCode.F5;
        public static KeyCode Key_LastTicket = KeyCode.F6;
        public static KeyCode Key_CancelTicket = KeyCode.F7;
        public static KeyCode Key_Claim = KeyCode.F8;
        public static KeyCode Key_Double = KeyCode.F9;
        public static KeyCode Key_Repeat = KeyCode.F10;
        public static KeyCode Key_Clear = KeyCode.F11;
        public static KeyCode Key_Bet = KeyCode.F12;
        public static KeyCode Key_BoardChange = KeyCode.Insert;
        public static KeyCode Key_PageUp = KeyCode.PageUp;
        public static KeyCode Key_PageDown = KeyCode.PageDown;
        public static KeyCode Key_Minimize = KeyCode.End;

        /// <summary>
        /// The character a barcode scanner puts before and after a ticket's barcode, and its key.
        /// </summary>
        public static char Key_Barcode = 'Z';
        public static KeyCode Key_Barcode_Code = KeyCode.Z;

        /// <summary>
        /// The board the arrow keys move on: single, double and the ten triple tabs are the
        /// chances 1, 2 and 3; RowColBoard is the row and column inputs.
        /// </summary>
        public enum BoardType
        {
            SingleBoard,
            DoubleBoard,
            TripleBoard_0,
            TripleBoard_1,
            TripleBoard_2,
            TripleBoard_3,
            TripleBoard_4,
            TripleBoard_5,
            TripleBoard_6,
            TripleBoard_7,
            TripleBoard_8,
            TripleBoard_9,
            RowColBoard
        }

        /// <summary>
        /// Rows and columns of a board: ten columns; the row and column inputs are two rows; a
        /// series of the 20D and 100D boards is ten by ten.
        /// </summary>
        public static Tuple<int, int> GridSize(GameType gametype, BoardType board)
        {
            if (board == BoardType.RowColBoard)
                return new Tuple<int, int>(2, 10);
            if (gametype == GameType.G20D || gametype == GameType.G100D)
                return new Tuple<int, int>(10, 10);
            int chance = board == BoardType.SingleBoard ? 1 : board == BoardType.DoubleBoard ? 2 : 3;
            int count = Static_ResultList.ResultListByGameType(gametype, chance).Count;
            if (chance == 3)
                count /= 10;
            int cols = Math.Max(1, Math.Min(count, 10));
            return new Tuple<int, int>(Math.Max(1, (count + cols - 1) / cols), cols);
        }

        /// <summary>
        /// The position an arrow key moves to, wrapping round at the edges of the board.
        /// </summary>
        public static Tuple<int, int> GetNextPosition(KeyCode key, Tuple<int, int> position, BoardType board, GameType gametype)
        {
            var size = GridSize(gametype, board);
            int row = position.Item1, col = position.Item2;
            switch (key)
            {
                case KeyCode.UpArrow: row = (row - 1 + size.Item1) % size.Item1; break;
                case KeyCode.DownArrow: row = (row + 1) % size.Item1; break;
                case KeyCode.LeftArrow: col = (col - 1 + size.Item2) % size.Item2; break;
                case KeyCode.RightArrow: col = (col + 1) % size.Item2; break;
            }
            return new Tuple<int, int>(row, col);
        }

        /// <summary>
        /// The label of the card at a board position, as each card's keyboard handler names it.
        /// </summary>
        public static string MovementGridItem(GameType gametype, BoardType board, Tuple<int, int> position)
        {
            return $"{board}:{position.Item1}:{position.Item2}";
        }

        /// <summary>
        /// The board position a card's label names; a label of another board gives the origin.
        /// </summary>
        public static Tuple<int, int> MovementGridPosition(GameType gametype, BoardType board, string rowLabel)
        {
            var parts = (rowLabel ?? string.Empty).Split(':');
            if (parts.Length == 3 && parts[0] == board.ToString() && int.TryParse(parts[1], out var row) && int.TryParse(parts[2], out var col))
                return new Tuple<int, int>(row, col);
            return new Tuple<int, int>(0, 0);
        }
    }
}

using Models;
using static Static.Static_RuntimeVariable;

namespace Assets.scripts.Games
{
    /// <summary>
    /// GameController of the Pick-3 board.
    /// </summary>
    public class GameControllerP3 : GameController
    {
        [UnityEngine.SerializeField] public OldResultCardF3[] _OldResultF3List;

        private GetGameDetails_Response shownDraw;

        /// <summary>
        /// The last draws' results show on the Pick-3 result cards whenever new draw details come in.
        /// </summary>
        void Update()
        {
            if (Draw_Data == shownDraw || Draw_Data.OldResultList == null)
                return;
            shownDraw = Draw_Data;
            for (int i = 0; i < _OldResultF3List.Length && i < Draw_Data.OldResultList.Count; i++)
                _OldResultF3List[i].ShowResult(Draw_Data.OldResultList[i].Result, Draw_Data.OldResultList[i].DrawTime.ToString("hh:mm tt"));
        }
    }
}

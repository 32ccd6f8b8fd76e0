using UnityEngine;

namespace Assets.scripts.Games
{
    /// <summary>
    /// What a game scene's controller answers to: the draw timer's phases and the result
    /// visuals' progress.
    /// </summary>
    public abstract class GameEventHandler : MonoBehaviour
    {
        public abstract void Event_OnTimer_LastChance();
        public abstract void Event_OnTimer_NoMoreBet();
        public abstract void Event_OnTimer_StartSpin();
        public abstract void Event_OnTimer_CollectResult();
        public abstract void Event_OnTimer_CollectResultSecond();
        public abstract void Event_OnTimer_StartNextDraw();
        public abstract void Event_OnPreSpinCompleted();
        public abstract void Event_OnResultSpinCompleted();
        public abstract void Event_OnNoResultFoundError();
    }
}

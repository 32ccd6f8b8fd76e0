using System;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Timer
{
    /// <summary>
    /// The draw countdown: it shows the time left and the balance, and raises the controller's
    /// timer events in draw order. Bets close NoMoreBetSeconds before the draw; the spin starts
    /// at the draw; the result is collected CollectResultSeconds into the spin (and again
    /// CollectResultSecondSeconds in), so it is in before the wheel's first phase ends. While it
    /// counts, the draw's CurrentTime follows the server's clock.
    /// </summary>
    public class HealthBar : MonoBehaviour
    {
        [SerializeField] public GameEventHandler EventListener;
        [SerializeField] public Text txtTimer;
        [SerializeField] public Text txtBalance;
        [SerializeField] public Image imgBar;

        public float LastChanceSeconds = 20f;
        public float NoMoreBetSeconds = 10f;
        public float CollectResultSeconds = 2f;
        public float CollectResultSecondSeconds = 5f;

        private enum Phase { Idle, Betting, LastChance, NoMoreBet, Spinning, Collected, CollectedSecond, Done }

        private Phase phase = Phase.Idle;
        private float drawAt;
        private float totalSeconds;
        private DateTime serverTimeAtStart;
        private float startedAt;

        /// <summary>
        /// Counts down from the server's current time to the draw time; a new call restarts it
        /// for the next draw.
        /// </summary>
        public void StartTimer(DateTime drawTime, DateTime currentTime)
        {
            totalSeconds = (float)Math.Max(0, (drawTime - currentTime).TotalSeconds);
            drawAt = Time.time + totalSeconds;
            serverTimeAtStart = currentTime;
            startedAt = Time.time;
            phase = Phase.Betting;
            Tick();
        }

        /// <summary>
        /// False from the moment bets close until the next draw's timer starts.
        /// </summary>
        public bool AllowBet()
        {
            return phase == Phase.Betting || phase == Phase.LastChance;
        }

        public void RefreshBalance(int value = 0)
        {
            if (txtBalance != null)
                txtBalance.text = Static_RuntimeVariable.Retailer_Data.Balance.ToString("0.00");
        }

        void Update()
        {
            if (phase != Phase.Idle && phase != Phase.Done)
                Tick();
        }

        private void Tick()
        {
            Static_RuntimeVariable.Draw_Data.CurrentTime = serverTimeAtStart.AddSeconds(Time.time - startedAt);
            float left = drawAt - Time.time;
            if (txtTimer != null)
                txtTimer.text = TimeSpan.FromSeconds(Math.Max(0, Math.Ceiling(left))).ToString(@"mm\:ss");
            if (imgBar != null)
                imgBar.fillAmount = totalSeconds > 0 ? Mathf.Clamp01(left / totalSeconds) : 0;

            if (phase == Phase.Betting && left <= LastChanceSeconds)
            {
                phase = Phase.LastChance;
                EventListener.Event_OnTimer_LastChance();
            }
            if (phase == Phase.LastChance && left <= NoMoreBetSeconds)
            {
                phase = Phase.NoMoreBet;
                EventListener.Event_OnTimer_NoMoreBet();
            }
            if (phase == Phase.NoMoreBet && left <= 0)
            {
                phase = Phase.Spinning;
                EventListener.Event_OnTimer_StartSpin();
            }
            if (phase == Phase.Spinning && left <= -CollectResultSeconds)
            {
                phase = Phase.Collected;
                EventListener.Event_OnTimer_CollectResult();
            }
            if (phase == Phase.Collected && left <= -CollectResultSecondSeconds)
            {
                phase = Phase.Done;
                EventListener.Event_OnTimer_CollectResultSecond();
                EventListener.Event_OnTimer_StartNextDraw();
            }
        }
    }
}

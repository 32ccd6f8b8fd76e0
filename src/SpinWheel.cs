/*
 * Animates a wheel, roulette or slot-strip display through a two-phase spin and lands it on a
 * result that another component supplies. StartSpin resets state and starts the PreSpinWheel
 * coroutine. That coroutine first spins for BeginSpinTime seconds along StartAnimation and raises
 * Event_OnPreSpinCompleted on EventCompleteListener. It then reads Result (and, for some styles,
 * Multiply and Result_2 to Result_10), converts them to angles or offsets through
 * Static_ResultList.GetWheelAngle, and eases onto them over EndSpinTime seconds along
 * StopAnimation, raising Event_OnNoResultFoundError instead when Result is empty. At the end it
 * raises Event_OnResultSpinCompleted, fills the preview board and centre label, and for roulette
 * plays the ball-drop clip; SetLastResult places a result at once without animation, and Update
 * keeps a finished roulette turning slowly.
 */
using System .Collections ;
using System .Collections .Generic ;
using Static ;
using System ;
using UnityEngine ;
using UnityEngine .UI ;
using Assets .scripts .Games ;
using System .Linq ;

namespace Assets .scripts .Wheel
{
    /// <summary>
    /// One component drives every style in WheelStyle; wheelStyle selects which branch of each
    /// switch runs in PreSpinWheel, SetLastResult and the helpers. RequireComponent has Unity add
    /// an AudioSource alongside, so the GetComponent call in OnEnable finds one and its clip
    /// becomes the spin sound.
    /// </summary>
    [RequireComponent ( typeof ( AudioSource ) )]
    public class SpinWheel : MonoBehaviour
    {
        /// <summary>
        /// Eases the first phase: PreSpinWheel evaluates it at timer / BeginSpinTime, which runs
        /// from 0 up to about 1, and multiplies the value by that phase's travel, so the display
        /// reaches the computed target only when the curve's value at 1 is 1.
        /// </summary>
        public AnimationCurve StartAnimation;
        /// <summary>
        /// Same role for the second phase, evaluated at timer divided by EndSpinTime, EndSpinTime_D
        /// or EndSpinTime_T; the wheels land exactly on the result angle only when this curve ends
        /// at 1.
        /// </summary>
        public AnimationCurve StopAnimation;

        /// <summary>
        /// Shapes the roulette ball's height change in scaleOverTime: a value of 0 keeps
        /// BallOriginalSize and 1 gives the reduced size.
        /// </summary>
        [SerializeField]
        private AnimationCurve RltBallAnimation;

        /// <summary>
        /// Passed to every Static_ResultList.GetWheelAngle call, together with part of the result
        /// text and a WheelPosition, to turn that text into an angle or strip offset.
        /// </summary>
        public GameType WheelType;
        /// <summary>
        /// The three wheel styles rotate this transform plus SecondWheel and ThirdWheel;
        /// RouletteWheel rotates RouletteBall and this transform; the slot styles move the
        /// SlotRotate objects along local y instead of rotating anything.
        /// </summary>
        public enum WheelStyle
        {
            SingleWheel = 0,
            DoubleWheel = 1,
            TripleWheel = 2,

            RouletteWheel = 3,
            IndividualSlot = 4,
            SplitSlot = 5,
            TwoSlot = 6,
            TwentySlot = 7,
        } ;
        /// <summary>
        /// Cleared by StartSpin and read after the first phase, so another component must fill it
        /// during that phase; empty means no result. Shorter text than a style needs makes
        /// Substring throw: TripleWheel and TwoSlot need at least three characters, SplitSlot and
        /// TwentySlot at least four.
        /// </summary>
        [HideInInspector]
        public string Result;
        /// <summary>
        /// Result_2 to Result_10 are read only for TwentySlot, which takes characters 2 and 3 of
        /// each, so each needs at least four characters; unlike Result they are neither cleared by
        /// StartSpin nor checked for empty.
        /// </summary>
        [HideInInspector]
        public string Result_2;
        [HideInInspector]
        public string Result_3;
        [HideInInspector]
        public string Result_4;
        [HideInInspector]
        public string Result_5;
        [HideInInspector]
        public string Result_6;
        [HideInInspector]
        public string Result_7;
        [HideInInspector]
        public string Result_8;
        [HideInInspector]
        public string Result_9;
        [HideInInspector]
        public string Result_10;

        /// <summary>
        /// Only handed on to RltPreviewBoard.PreviewResult after a spin and in SetLastResult.
        /// </summary>
        [HideInInspector]
        public System .DateTime Drawtime;
        /// <summary>
        /// Result for the third strip, SlotRotateX, in IndividualSlot and SplitSlot, and passed to
        /// the preview board; StartSpin does not clear it.
        /// </summary>
        [HideInInspector]
        public string Multiply;
        /// <summary>
        /// Seconds of the first phase and also the number of whole turns that phase adds, since the
        /// first wheel's target is BeginSpinTime * 360 degrees; the slot styles use it as a
        /// multiple of SlotImageLength.
        /// </summary>
        public float BeginSpinTime = 10f;
        /// <summary>
        /// Seconds of the second phase. When BeginSpinTime + EndSpinTime is a whole number, the
        /// rotating wheels stop exactly on their result angle modulo 360. OnEnable derives
        /// EndSpinTime_D and EndSpinTime_T from it, so a change made after enabling does not reach
        /// those two.
        /// </summary>
        public float EndSpinTime = 5f;
        /// <summary>
        /// Receives the three events raised by PreSpinWheel; it is called without a null check, so
        /// it must be assigned.
        /// </summary>
        public GameEventHandler EventCompleteListener;
        /// <summary>
        /// Extra wheels for DoubleWheel and TripleWheel. The second turns against this transform,
        /// and the third turns with it.
        /// </summary>
        public Image SecondWheel;
        public Image ThirdWheel;
        public WheelStyle wheelStyle;
        /// <summary>
        /// Set by StartSpin, cleared by OnEnable and when no result is found; both animation loops
        /// in PreSpinWheel run only while it is true.
        /// </summary>
        bool _IsSpin = false;
        /// <summary>
        /// Target for this transform, the roulette ball or SlotRotate1, from the latest result;
        /// _resultAngleSecond and _resultAngleThird serve the second and third wheel or strip.
        /// </summary>
        int _resultAngle = 0;
        /// <summary>
        /// _resultAngle_1 to _resultAngle_20 serve only TwentySlot: one per strip, SlotRotate1 to
        /// SlotRotate20, two per Result field.
        /// </summary>
        int _resultAngle_1 = 0;
        int _resultAngle_2 = 0;
        int _resultAngle_3 = 0;
        int _resultAngle_4 = 0;
        int _resultAngle_5 = 0;
        int _resultAngle_6 = 0;
        int _resultAngle_7 = 0;
        int _resultAngle_8 = 0;
        int _resultAngle_9 = 0;
        int _resultAngle_10 = 0;
        int _resultAngle_11 = 0;
        int _resultAngle_12 = 0;
        int _resultAngle_13 = 0;
        int _resultAngle_14 = 0;
        int _resultAngle_15 = 0;
        int _resultAngle_16 = 0;
        int _resultAngle_17 = 0;
        int _resultAngle_18 = 0;
        int _resultAngle_19 = 0;
        int _resultAngle_20 = 0;

        int _resultAngleSecond = 0;
        int _resultAngleThird = 0;
        /// <summary>
        /// Seconds elapsed in the current phase; StartSpin resets it for the first phase and
        /// PreSpinWheel resets it again before the second.
        /// </summary>
        float timer = 0;
        AudioSource audioSource;

        /// <summary>
        /// Optional board that shows the result; every use is null-checked. It is hidden when a
        /// roulette or slot spin starts and filled when it ends.
        /// </summary>
        [SerializeField]
        RoulettePreview RltPreviewBoard;
        /// <summary>
        /// Required for RouletteWheel: OnEnable reads its RectTransform size, and the spin rotates
        /// and resizes it without null checks.
        /// </summary>
        [SerializeField]
        GameObject RouletteBall;
        /// <summary>
        /// While true, Update turns ball and wheel slowly; it is set half a second after a roulette
        /// spin ends and by SetLastResult, and cleared by StartSpin and HideRouletteBall.
        /// </summary>
        bool RouletteRotateAlways = false;
        /// <summary>
        /// Amount taken off the ball's height over a spin; the ball ends at BallOriginalSize minus
        /// this in y.
        /// </summary>
        [SerializeField]
        float HeightReduceRltBall;

        /// <summary>
        /// SlotRotate1 and SlotRotate2 carry the first two results in the slot styles, moved along
        /// local y. The phase loops and the second-phase setup use SlotRotate1 without a check for
        /// IndividualSlot, SplitSlot and TwoSlot, so it must be set for those.
        /// </summary>
        [SerializeField]
        GameObject SlotRotate1;
        [SerializeField]
        GameObject SlotRotate2;
        /// <summary>
        /// Third strip for IndividualSlot and SplitSlot; it lands on Multiply's offset rather than
        /// on part of Result.
        /// </summary>
        [SerializeField]
        GameObject SlotRotateX;
        /// <summary>
        /// Local distance per unit of strip travel; every slot start, travel and resting offset is
        /// a multiple of it. With 100, BeginSpinTime 10 and EndSpinTime 5, the strips start a spin
        /// at y -750.
        /// </summary>
        [SerializeField]
        int SlotImageLength;

        /// <summary>
        /// SlotRotate3 to SlotRotate20 complete the twenty TwentySlot strips. The first phase skips
        /// any strip that is unset, but the second-phase setup reads the y of all twenty, so every
        /// one must be assigned for that style.
        /// </summary>
        [SerializeField]
        GameObject SlotRotate3;
        [SerializeField]
        GameObject SlotRotate4;
        [SerializeField]
        GameObject SlotRotate5;
        [SerializeField]
        GameObject SlotRotate6;
        [SerializeField]
        GameObject SlotRotate7;
        [SerializeField]
        GameObject SlotRotate8;
        [SerializeField]
        GameObject SlotRotate9;
        [SerializeField]
        GameObject SlotRotate10;
        [SerializeField]
        GameObject SlotRotate11;
        [SerializeField]
        GameObject SlotRotate12;
        [SerializeField]
        GameObject SlotRotate13;
        [SerializeField]
        GameObject SlotRotate14;
        [SerializeField]
        GameObject SlotRotate15;
        [SerializeField]
        GameObject SlotRotate16;
        [SerializeField]
        GameObject SlotRotate17;
        [SerializeField]
        GameObject SlotRotate18;
        [SerializeField]
        GameObject SlotRotate19;
        [SerializeField]
        GameObject SlotRotate20;
        /// <summary>
        /// Copied from the AudioSource's clip in OnEnable and played with PlayOneShot at the start
        /// of each spin.
        /// </summary>
        AudioClip MainAudioClip;
        /// <summary>
        /// Played once after a roulette spin stops, once the source has been stopped.
        /// </summary>
        [SerializeField]
        AudioClip BallDropSound;

        /// <summary>
        /// Optional label set to the result text, or to a figure derived from it when the selected
        /// game type is G220.
        /// </summary>
        [SerializeField]
        Text CenterResult;

        /// <summary>
        /// Shorter second-phase durations, EndSpinTime - 1 and EndSpinTime - 2 seconds, used so the
        /// wheels come to rest one after another. With EndSpinTime 5 that gives 4 and 3. They must
        /// stay above zero, so TripleWheel needs EndSpinTime above 2.
        /// </summary>
        float EndSpinTime_D;
        float EndSpinTime_T;

        /// <summary>
        /// Runs on each enable. It clears the spin flag, caches the AudioSource and its clip,
        /// records the roulette ball's size as the full size, and derives the staggered stop times.
        /// </summary>
        private void OnEnable ( )
        {
            _IsSpin = false;
            audioSource = GetComponent<AudioSource> ( );
            MainAudioClip = audioSource .clip;
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                BallOriginalSize = RouletteBall .GetComponent<RectTransform> ( ).sizeDelta;
            }

            EndSpinTime_D = EndSpinTime - 1;
            EndSpinTime_T = EndSpinTime - 2;
        }

        /// <summary>
        /// Idle motion after a roulette result: while RouletteRotateAlways is set, ball and wheel
        /// each turn 50 degrees per second about world z in the negative direction, scaled by frame
        /// time.
        /// </summary>
        void Update ( )
        {
            if ( RouletteRotateAlways )
            {
                RouletteBall .transform .Rotate ( 0, 0, -50 * Time .deltaTime, Space .World ); //if you want to rotate in local axis, set it from World to Self
                transform .transform .Rotate ( 0, 0, -50 * Time .deltaTime, Space .World ); //if you want to rotate in local axis, set it from World to Self
            }
        }
        /// <summary>
        /// Begins a spin and returns at once; the motion itself runs in PreSpinWheel over the
        /// following frames. Result is cleared so that an empty value after the first phase means
        /// no result was supplied. A second call during a spin starts another PreSpinWheel that
        /// shares the same timer and fields.
        /// </summary>
        public void StartSpin ( )
        {
            timer = 0;
            _IsSpin = true;
            Result = string .Empty;
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .HidePreview ( );
                }
                // Stops Update adding its slow rotation on top of the angles the spin writes each
                // frame.
                RouletteRotateAlways = false;
                RouletteBall .gameObject .SetActive ( true );
                // Restores full size first, because scaleOverTime always lerps from
                // BallOriginalSize; the shrink lasts the whole spin, BeginSpinTime + EndSpinTime
                // seconds.
                RouletteBall .GetComponent<RectTransform> ( ).sizeDelta = BallOriginalSize;
                StartCoroutine ( scaleOverTime ( RouletteBall, BallOriginalSize - new Vector2 ( 0, HeightReduceRltBall ), BeginSpinTime + EndSpinTime ) );
            }
            // Slot styles only hide the preview here; their strips are positioned at the start of
            // PreSpinWheel.
            if ( wheelStyle == WheelStyle .SplitSlot || wheelStyle == WheelStyle .IndividualSlot || wheelStyle == WheelStyle .TwoSlot
                || wheelStyle == WheelStyle .TwentySlot )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .HidePreview ( );
                }
            }
            StartCoroutine ( PreSpinWheel ( ) );
        }
        /// <summary>
        /// Removes the roulette ball and its preview and stops the idle rotation; for other styles
        /// the call does nothing.
        /// </summary>
        public void HideRouletteBall ( )
        {
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .HidePreview ( );
                }
                RouletteRotateAlways = false;
                RouletteBall .gameObject .SetActive ( false );
            }
        }
        /// <summary>
        /// Ball size captured in OnEnable; it is the start of every shrink and the base from which
        /// HeightReduceRltBall is subtracted.
        /// </summary>
        Vector2 BallOriginalSize;
        /// <summary>
        /// True while a scaleOverTime run is active; a run started in the meantime exits at once
        /// instead of competing.
        /// </summary>
        bool isScaling;
        /// <summary>
        /// Resizes the object's RectTransform from BallOriginalSize toward toScale over duration
        /// seconds, eased by RltBallAnimation. It always starts from BallOriginalSize, not from the
        /// object's current size. With a duration of 15 s and 7.5 s elapsed, the curve is evaluated
        /// at 0.5.
        /// </summary>
        IEnumerator scaleOverTime ( GameObject objectToScale, Vector2 toScale, float duration )
        {
            //Make sure there is only one instance of this function running
            if ( isScaling )
            {
                yield break; ///exit if this is still running
            }
            isScaling = true;

            float counter = 0;

            while ( counter < duration )
            {
                counter += Time .deltaTime;
                // Vector2.Lerp clamps its t to 0..1, so a curve that overshoots 1, or is sampled
                // slightly past the end on the last frame, never shrinks the ball beyond toScale.
                objectToScale .GetComponent<RectTransform> ( ).sizeDelta = Vector2 .Lerp ( BallOriginalSize, toScale, RltBallAnimation .Evaluate ( counter / duration ) );
                yield return null;
            }
            isScaling = false;
        }
        /// <summary>
        /// Runs the whole spin as one coroutine: set first-phase targets, animate for
        /// BeginSpinTime, fire the pre-spin event, read the result, set targets that land on it,
        /// animate for EndSpinTime, then report and display. In both phases each element sits at
        /// start + travel * curve(t), with start and travel fixed before the loop. Despite the
        /// angle names, the values for slot styles are local y offsets.
        /// </summary>
        IEnumerator PreSpinWheel ( )
        {
            // The spin sound plays once at the start; it is stopped after the second phase if the
            // source still reports playing.
            audioSource .PlayOneShot ( MainAudioClip );

            // Start and travel values for each element in the current phase; the star_A/Stop_A
            // pairs serve the twenty TwentySlot strips.
            float startAngle = 0f, stopAngle = 0f, StartAngleSecondWheel = 0f, StopAngleSecondWheel = 0f, StartAngleThirdWheel = 0f, StopAngleThirdWheel = 0f,
                star_A1 = 0f, Stop_A1 = 0f, star_A2 = 0f, Stop_A2 = 0f, star_A3 = 0f, Stop_A3 = 0f, star_A4 = 0f, Stop_A4 = 0f, star_A5 = 0f, Stop_A5 = 0f,
                star_A6 = 0f, Stop_A6 = 0f, star_A7 = 0f, Stop_A7 = 0f, star_A8 = 0f, Stop_A8 = 0f, star_A9 = 0f, Stop_A9 = 0f, star_A10 = 0f, Stop_A10 = 0f,
                star_A11 = 0f, Stop_A11 = 0f, star_A12 = 0f, Stop_A12 = 0f, star_A13 = 0f, Stop_A13 = 0f, star_A14 = 0f, Stop_A14 = 0f, star_A15 = 0f, Stop_A15 = 0f,
                star_A16 = 0f, Stop_A16 = 0f, star_A17 = 0f, Stop_A17 = 0f, star_A18 = 0f, Stop_A18 = 0f, star_A19 = 0f, Stop_A19 = 0f, star_A20 = 0f, Stop_A20 = 0f;

            // First-phase targets. For rotating styles the travel is BeginSpinTime * 360 minus the
            // current angle, so the first wheel ends on a whole turn: a start of 30 and
            // BeginSpinTime 10 give travel 3570 and an end at 3600, which is 0 modulo 360.
            switch ( wheelStyle )
            {
                case WheelStyle .SingleWheel:
                    startAngle = transform .eulerAngles .z;
                    stopAngle = ( BeginSpinTime * 360 ) - startAngle;
                    break;
                case WheelStyle .DoubleWheel:
                    startAngle = transform .eulerAngles .z;
                    stopAngle = ( BeginSpinTime * 360 ) - startAngle;
                    // The travel is negated so the second wheel turns the other way.
                    StartAngleSecondWheel = SecondWheel .transform .eulerAngles .z;
                    StopAngleSecondWheel = -( ( BeginSpinTime * 360 ) - StartAngleSecondWheel );
                    break;
                case WheelStyle .TripleWheel:
                    startAngle = transform .eulerAngles .z;
                    stopAngle = ( BeginSpinTime * 360 ) - startAngle;
                    StartAngleSecondWheel = SecondWheel .transform .eulerAngles .z;
                    StopAngleSecondWheel = -( ( BeginSpinTime * 360 ) - StartAngleSecondWheel );
                    StartAngleThirdWheel = ThirdWheel .transform .eulerAngles .z;
                    StopAngleThirdWheel = ( BeginSpinTime * 360 ) - StartAngleThirdWheel;
                    break;
                // The ball turns BeginSpinTime turns forward, and the wheel (this transform) gets
                // half as many degrees in the negative direction.
                case WheelStyle .RouletteWheel:
                    startAngle = RouletteBall .transform .eulerAngles .z;
                    stopAngle = ( BeginSpinTime * 360 ) - startAngle;
                    StartAngleSecondWheel = transform .eulerAngles .z;
                    StopAngleSecondWheel = -( ( BeginSpinTime * 180 ) - StartAngleSecondWheel );

                    break;
                // Strips start at -SlotImageLength * (BeginSpinTime + EndSpinTime) / 2 and travel
                // SlotImageLength * BeginSpinTime, so with 100, 10 and 5 they move from -750 to
                // 250. All strips share these values and are snapped to the start y before the
                // loop, keeping their x.
                case WheelStyle .IndividualSlot:
                    startAngle = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) * -1;
                    stopAngle = SlotImageLength * BeginSpinTime;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = stopAngle;
                    StartAngleThirdWheel = startAngle;
                    StopAngleThirdWheel = stopAngle;

                    SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel );
                    if ( SlotRotateX != null )
                        SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel );
                    break;
                // Same setup as IndividualSlot; the two styles differ only in how the result text
                // is split.
                case WheelStyle .SplitSlot:
                    startAngle = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) * -1;
                    stopAngle = SlotImageLength * BeginSpinTime;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = stopAngle;
                    StartAngleThirdWheel = startAngle;
                    StopAngleThirdWheel = stopAngle;

                    SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel );
                    if ( SlotRotateX != null )
                        SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel );
                    break;
                // Only two strips; both are null-checked here, but the loops move SlotRotate1
                // without a check.
                case WheelStyle .TwoSlot:
                    startAngle = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) * -1;
                    stopAngle = SlotImageLength * BeginSpinTime;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = stopAngle;
                    if ( SlotRotate1 != null )
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel );
                    break;
                // All twenty strips share one start and travel in this phase; only the second
                // phase gives each its own target.
                case WheelStyle .TwentySlot:
                    star_A1 = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) * -1;
                    Stop_A1 = SlotImageLength * BeginSpinTime;

                    star_A2 = star_A1;
                    Stop_A2 = Stop_A1;
                    star_A3 = star_A1;
                    Stop_A3 = Stop_A1;
                    star_A4 = star_A1;
                    Stop_A4 = Stop_A1;
                    star_A5 = star_A1;
                    Stop_A5 = Stop_A1;
                    star_A6 = star_A1;
                    Stop_A6 = Stop_A1;
                    star_A7 = star_A1;
                    Stop_A7 = Stop_A1;
                    star_A8 = star_A1;
                    Stop_A8 = Stop_A1;
                    star_A9 = star_A1;
                    Stop_A9 = Stop_A1;
                    star_A10 = star_A1;
                    Stop_A10 = Stop_A1;
                    star_A11 = star_A1;
                    Stop_A11 = Stop_A1;
                    star_A12 = star_A1;
                    Stop_A12 = Stop_A1;
                    star_A13 = star_A1;
                    Stop_A13 = Stop_A1;
                    star_A14 = star_A1;
                    Stop_A14 = Stop_A1;
                    star_A15 = star_A1;
                    Stop_A15 = Stop_A1;
                    star_A16 = star_A1;
                    Stop_A16 = Stop_A1;
                    star_A17 = star_A1;
                    Stop_A17 = Stop_A1;
                    star_A18 = star_A1;
                    Stop_A18 = Stop_A1;
                    star_A19 = star_A1;
                    Stop_A19 = Stop_A1;
                    star_A20 = star_A1;
                    Stop_A20 = Stop_A1;

                    if ( SlotRotate1 != null )
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, star_A1 );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, star_A2 );
                    if ( SlotRotate3 != null )
                        SlotRotate3 .transform .localPosition = new Vector2 ( SlotRotate3 .transform .localPosition .x, star_A3 );
                    if ( SlotRotate4 != null )
                        SlotRotate4 .transform .localPosition = new Vector2 ( SlotRotate4 .transform .localPosition .x, star_A4 );
                    if ( SlotRotate5 != null )
                        SlotRotate5 .transform .localPosition = new Vector2 ( SlotRotate5 .transform .localPosition .x, star_A5 );
                    if ( SlotRotate6 != null )
                        SlotRotate6 .transform .localPosition = new Vector2 ( SlotRotate6 .transform .localPosition .x, star_A6 );
                    if ( SlotRotate7 != null )
                        SlotRotate7 .transform .localPosition = new Vector2 ( SlotRotate7 .transform .localPosition .x, star_A7 );
                    if ( SlotRotate8 != null )
                        SlotRotate8 .transform .localPosition = new Vector2 ( SlotRotate8 .transform .localPosition .x, star_A8 );
                    if ( SlotRotate9 != null )
                        SlotRotate9 .transform .localPosition = new Vector2 ( SlotRotate9 .transform .localPosition .x, star_A9 );
                    if ( SlotRotate10 != null )
                        SlotRotate10 .transform .localPosition = new Vector2 ( SlotRotate10 .transform .localPosition .x, star_A10 );
                    if ( SlotRotate11 != null )
                        SlotRotate11 .transform .localPosition = new Vector2 ( SlotRotate11 .transform .localPosition .x, star_A11 );
                    if ( SlotRotate12 != null )
                        SlotRotate12 .transform .localPosition = new Vector2 ( SlotRotate12 .transform .localPosition .x, star_A12 );
                    if ( SlotRotate13 != null )
                        SlotRotate13 .transform .localPosition = new Vector2 ( SlotRotate13 .transform .localPosition .x, star_A13 );
                    if ( SlotRotate14 != null )
                        SlotRotate14 .transform .localPosition = new Vector2 ( SlotRotate14 .transform .localPosition .x, star_A14 );
                    if ( SlotRotate15 != null )
                        SlotRotate15 .transform .localPosition = new Vector2 ( SlotRotate15 .transform .localPosition .x, star_A15 );
                    if ( SlotRotate16 != null )
                        SlotRotate16 .transform .localPosition = new Vector2 ( SlotRotate16 .transform .localPosition .x, star_A16 );
                    if ( SlotRotate17 != null )
                        SlotRotate17 .transform .localPosition = new Vector2 ( SlotRotate17 .transform .localPosition .x, star_A17 );
                    if ( SlotRotate18 != null )
                        SlotRotate18 .transform .localPosition = new Vector2 ( SlotRotate18 .transform .localPosition .x, star_A18 );
                    if ( SlotRotate19 != null )
                        SlotRotate19 .transform .localPosition = new Vector2 ( SlotRotate19 .transform .localPosition .x, star_A19 );
                    if ( SlotRotate20 != null )
                        SlotRotate20 .transform .localPosition = new Vector2 ( SlotRotate20 .transform .localPosition .x, star_A20 );
                    break;
            }

            // First phase: each frame adds the frame time to timer and writes every element's
            // position outright from its fixed start and travel rather than adding to it. Frame
            // timing therefore only changes how finely the curve is sampled, and the last frame
            // may sample slightly past 1. With BeginSpinTime 0 the loop does not run.
            while ( _IsSpin && timer < BeginSpinTime )
            {
                timer += Time .deltaTime;

                switch ( wheelStyle )
                {
                    case WheelStyle .SingleWheel:
                        float an = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + an );
                        break;
                    case WheelStyle .DoubleWheel:
                        float am = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + am );
                        float al = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        SecondWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleSecondWheel + al );
                        break;
                    case WheelStyle .TripleWheel:
                        float an2 = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + an2 );
                        float am2 = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        SecondWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleSecondWheel + am2 );
                        float al2 = StopAngleThirdWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        ThirdWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleThirdWheel + al2 );
                        break;
                    // Roulette keeps the ball's and wheel's existing x and y rotation and drives
                    // only z; the other wheel styles write x and y as 0.
                    case WheelStyle .RouletteWheel:
                        float fw = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        RouletteBall .transform .eulerAngles = new Vector3 ( RouletteBall .transform .eulerAngles .x, RouletteBall .transform .eulerAngles .y, startAngle + fw );
                        float kv = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        transform .eulerAngles = new Vector3 ( transform .eulerAngles .x, transform .eulerAngles .y, StartAngleSecondWheel + kv );
                        break;
                    case WheelStyle .IndividualSlot:
                        float an3 = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an3 );
                        float am3 = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am3 );

                        float al3 = StopAngleThirdWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        if ( SlotRotateX != null )
                            SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel + al3 );
                        break;
                    case WheelStyle .SplitSlot:
                        float an4 = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an4 );
                        float am4 = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am4 );

                        float al4 = StopAngleThirdWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        if ( SlotRotateX != null )
                            SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel + al4 );
                        break;
                    case WheelStyle .TwoSlot:
                        float an5 = stopAngle * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an5 );
                        float am5 = StopAngleSecondWheel * StartAnimation .Evaluate ( timer / BeginSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am5 );
                        break;
                    // Each assigned strip uses its own star_A/Stop_A pair, all equal in this
                    // phase.
                    case WheelStyle .TwentySlot:
                        if ( SlotRotate1 != null )
                            SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, star_A1 + ( Stop_A1 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, star_A2 + ( Stop_A2 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate3 != null )
                            SlotRotate3 .transform .localPosition = new Vector2 ( SlotRotate3 .transform .localPosition .x, star_A3 + ( Stop_A3 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate4 != null )
                            SlotRotate4 .transform .localPosition = new Vector2 ( SlotRotate4 .transform .localPosition .x, star_A4 + ( Stop_A4 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate5 != null )
                            SlotRotate5 .transform .localPosition = new Vector2 ( SlotRotate5 .transform .localPosition .x, star_A5 + ( Stop_A5 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate6 != null )
                            SlotRotate6 .transform .localPosition = new Vector2 ( SlotRotate6 .transform .localPosition .x, star_A6 + ( Stop_A6 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate7 != null )
                            SlotRotate7 .transform .localPosition = new Vector2 ( SlotRotate7 .transform .localPosition .x, star_A7 + ( Stop_A7 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate8 != null )
                            SlotRotate8 .transform .localPosition = new Vector2 ( SlotRotate8 .transform .localPosition .x, star_A8 + ( Stop_A8 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate9 != null )
                            SlotRotate9 .transform .localPosition = new Vector2 ( SlotRotate9 .transform .localPosition .x, star_A9 + ( Stop_A9 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate10 != null )
                            SlotRotate10 .transform .localPosition = new Vector2 ( SlotRotate10 .transform .localPosition .x, star_A10 + ( Stop_A10 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate11 != null )
                            SlotRotate11 .transform .localPosition = new Vector2 ( SlotRotate11 .transform .localPosition .x, star_A11 + ( Stop_A11 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate12 != null )
                            SlotRotate12 .transform .localPosition = new Vector2 ( SlotRotate12 .transform .localPosition .x, star_A12 + ( Stop_A12 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate13 != null )
                            SlotRotate13 .transform .localPosition = new Vector2 ( SlotRotate13 .transform .localPosition .x, star_A13 + ( Stop_A13 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate14 != null )
                            SlotRotate14 .transform .localPosition = new Vector2 ( SlotRotate14 .transform .localPosition .x, star_A14 + ( Stop_A14 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate15 != null )
                            SlotRotate15 .transform .localPosition = new Vector2 ( SlotRotate15 .transform .localPosition .x, star_A15 + ( Stop_A15 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate16 != null )
                            SlotRotate16 .transform .localPosition = new Vector2 ( SlotRotate16 .transform .localPosition .x, star_A16 + ( Stop_A16 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate17 != null )
                            SlotRotate17 .transform .localPosition = new Vector2 ( SlotRotate17 .transform .localPosition .x, star_A17 + ( Stop_A17 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate18 != null )
                            SlotRotate18 .transform .localPosition = new Vector2 ( SlotRotate18 .transform .localPosition .x, star_A18 + ( Stop_A18 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate19 != null )
                            SlotRotate19 .transform .localPosition = new Vector2 ( SlotRotate19 .transform .localPosition .x, star_A19 + ( Stop_A19 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        if ( SlotRotate20 != null )
                            SlotRotate20 .transform .localPosition = new Vector2 ( SlotRotate20 .transform .localPosition .x, star_A20 + ( Stop_A20 * StartAnimation .Evaluate ( timer / BeginSpinTime ) ) );
                        break;
                }

                // Waits one frame between steps.
                yield return 0;
            }


            // Raised before Result is checked, so a listener that fills Result during this call is
            // still seen by the check below.
            EventCompleteListener .Event_OnPreSpinCompleted ( );

            // With no result the spin flag drops, so the second-phase loop below is skipped; the
            // target computation before it and the completion steps after it still run.
            if ( String .IsNullOrEmpty ( Result ) )
            {
                _IsSpin = false;
                EventCompleteListener .Event_OnNoResultFoundError ( );
            }
            else
            {
                // Turns the result text into target angles or offsets through
                // Static_ResultList.GetWheelAngle; WheelPosition tells it which wheel or ring each
                // part belongs to.
                switch ( wheelStyle )
                {

                    case WheelStyle .SingleWheel:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result, WheelPosition .Single );
                        break;
                    // All but the last character go to the first wheel as the Double position, and
                    // the last character goes to the second wheel: "123" gives "12" and "3".
                    case WheelStyle .DoubleWheel:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 0, Result .Length - 1 ), WheelPosition .Double );
                        _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( Result .Length - 1, 1 ), WheelPosition .Single );
                        break;
                    // One character per wheel: the first for the Triple position, the second for
                    // Double and the third for Single.
                    case WheelStyle .TripleWheel:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 0, 1 ), WheelPosition .Triple );
                        _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 1, 1 ), WheelPosition .Double );
                        _resultAngleThird = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 2, 1 ), WheelPosition .Single );
                        break;
                    // The fixed 360 feeds the wheel's landing formula below, which brings the
                    // wheel back onto a whole turn.
                    case WheelStyle .RouletteWheel:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result, WheelPosition .Single );
                        _resultAngleSecond = 360;
                        break;
                    // Both first strips show the whole Result, and the third strip shows Multiply.
                    case WheelStyle .IndividualSlot:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result, WheelPosition .Single );
                        _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, Result, WheelPosition .Single );
                        _resultAngleThird = Static_ResultList .GetWheelAngle ( WheelType, Multiply, WheelPosition .Single );
                        break;
                    // Result is split into two two-character halves: "0712" gives "07" and "12".
                    case WheelStyle .SplitSlot:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 0, 2 ), WheelPosition .Single );
                        _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 2, 2 ), WheelPosition .Single );
                        _resultAngleThird = Static_ResultList .GetWheelAngle ( WheelType, Multiply, WheelPosition .Single );
                        break;
                    // Characters 1 and 2 go to the two strips; character 0 is not shown.
                    case WheelStyle .TwoSlot:
                        _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 1, 1 ), WheelPosition .Single );
                        _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 2, 1 ), WheelPosition .Single );
                        break;
                    // Ten results, two strips each: characters 2 and 3 of Result go to strips 1
                    // and 2, those of Result_2 to strips 3 and 4, and so on up to Result_10 for
                    // strips 19 and 20.
                    case WheelStyle .TwentySlot:
                        _resultAngle_1 = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_2 = Static_ResultList .GetWheelAngle ( WheelType, Result .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_3 = Static_ResultList .GetWheelAngle ( WheelType, Result_2 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_4 = Static_ResultList .GetWheelAngle ( WheelType, Result_2 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_5 = Static_ResultList .GetWheelAngle ( WheelType, Result_3 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_6 = Static_ResultList .GetWheelAngle ( WheelType, Result_3 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_7 = Static_ResultList .GetWheelAngle ( WheelType, Result_4 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_8 = Static_ResultList .GetWheelAngle ( WheelType, Result_4 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_9 = Static_ResultList .GetWheelAngle ( WheelType, Result_5 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_10 = Static_ResultList .GetWheelAngle ( WheelType, Result_5 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_11 = Static_ResultList .GetWheelAngle ( WheelType, Result_6 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_12 = Static_ResultList .GetWheelAngle ( WheelType, Result_6 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_13 = Static_ResultList .GetWheelAngle ( WheelType, Result_7 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_14 = Static_ResultList .GetWheelAngle ( WheelType, Result_7 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_15 = Static_ResultList .GetWheelAngle ( WheelType, Result_8 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_16 = Static_ResultList .GetWheelAngle ( WheelType, Result_8 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_17 = Static_ResultList .GetWheelAngle ( WheelType, Result_9 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_18 = Static_ResultList .GetWheelAngle ( WheelType, Result_9 .Substring ( 3, 1 ), WheelPosition .Single );

                        _resultAngle_19 = Static_ResultList .GetWheelAngle ( WheelType, Result_10 .Substring ( 2, 1 ), WheelPosition .Single );
                        _resultAngle_20 = Static_ResultList .GetWheelAngle ( WheelType, Result_10 .Substring ( 3, 1 ), WheelPosition .Single );

                        break;
                }
            }
            // Second-phase targets. For rotating elements, start takes the first phase's travel
            // value, and the travel is chosen so that start + travel is a whole number of turns
            // plus the result angle, whatever start is. SingleWheel with times 10 and 5 and a
            // result of 45 ends at 15 * 360 + 45 = 5445, which shows as 45.
            switch ( wheelStyle )
            {
                case WheelStyle .SingleWheel:
                    startAngle = stopAngle;
                    stopAngle = ( ( BeginSpinTime + EndSpinTime ) * 360 ) - startAngle + _resultAngle;
                    break;
                case WheelStyle .DoubleWheel:
                    startAngle = stopAngle;
                    stopAngle = ( ( BeginSpinTime + EndSpinTime ) * 360 ) - startAngle + _resultAngle;
                    // The second wheel ends at its result minus (BeginSpinTime + EndSpinTime) *
                    // 360: the same angle modulo 360, reached while turning the other way.
                    StartAngleSecondWheel = StopAngleSecondWheel;
                    StopAngleSecondWheel = -( ( ( BeginSpinTime + EndSpinTime ) * 360 ) + StartAngleSecondWheel - _resultAngleSecond );
                    break;
                case WheelStyle .TripleWheel:
                    startAngle = stopAngle;
                    stopAngle = ( ( BeginSpinTime + EndSpinTime ) * 360 ) - startAngle + _resultAngle;
                    StartAngleSecondWheel = StopAngleSecondWheel;
                    StopAngleSecondWheel = -( ( ( BeginSpinTime + EndSpinTime ) * 360 ) + StartAngleSecondWheel - _resultAngleSecond );
                    // The third wheel turns forward like the first and ends at (BeginSpinTime +
                    // EndSpinTime) * 360 plus its result.
                    StartAngleThirdWheel = StopAngleThirdWheel;
                    StopAngleThirdWheel = ( ( BeginSpinTime + EndSpinTime ) * 360 ) - StartAngleThirdWheel + _resultAngleThird;
                    break;
                case WheelStyle .RouletteWheel:
                    startAngle = stopAngle;
                    // The ball ends at (BeginSpinTime + EndSpinTime - 2) * 360 + its result angle:
                    // with 10, 5 and a result of 90 that is 13 * 360 + 90 = 4770, which shows as
                    // 90.
                    stopAngle = ( ( BeginSpinTime + ( EndSpinTime - 2 ) ) * 360 ) - startAngle + _resultAngle;
                    StartAngleSecondWheel = StopAngleSecondWheel;
                    // The wheel turns at half the ball's rate and in the opposite direction. With
                    // _resultAngleSecond fixed at 360 it would end at 360 - (BeginSpinTime +
                    // EndSpinTime) * 180, half a turn off when the times sum to an odd number, so
                    // that remainder is added back: it ends on a whole turn (0 modulo 360), where
                    // the result angles are measured. With 10 and 5 that is -2160.
                    StopAngleSecondWheel = -( ( ( BeginSpinTime + EndSpinTime ) * 180 ) + StartAngleSecondWheel - _resultAngleSecond - ( ( BeginSpinTime + EndSpinTime ) * 180 ) % 360 );
                    break;
                // Strips restart from SlotRotate1's actual y and travel SlotImageLength *
                // (EndSpinTime - 1) plus the result offset. With 100, 10 and 5 and a first phase
                // ending at 250, the end is 250 + 400 + offset, the same 650 + offset that
                // SetLastResult uses. All strips take SlotRotate1's y as their start because they
                // moved together in the first phase.
                case WheelStyle .IndividualSlot:
                    startAngle = SlotRotate1 .transform .localPosition .y;
                    stopAngle = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngleSecond;
                    StartAngleThirdWheel = startAngle;
                    StopAngleThirdWheel = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngleThird;
                    break;
                case WheelStyle .SplitSlot:
                    startAngle = SlotRotate1 .transform .localPosition .y;
                    stopAngle = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngleSecond;
                    StartAngleThirdWheel = startAngle;
                    StopAngleThirdWheel = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngleThird;
                    break;
                case WheelStyle .TwoSlot:
                    startAngle = SlotRotate1 .transform .localPosition .y;
                    stopAngle = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle;

                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngleSecond;
                    break;
                // Each strip's current y becomes its start, read without null checks, and its own
                // result offset sets its end.
                case WheelStyle .TwentySlot:
                    star_A1 = SlotRotate1 .transform .localPosition .y;
                    star_A2 = SlotRotate2 .transform .localPosition .y;
                    star_A3 = SlotRotate3 .transform .localPosition .y;
                    star_A4 = SlotRotate4 .transform .localPosition .y;
                    star_A5 = SlotRotate5 .transform .localPosition .y;
                    star_A6 = SlotRotate6 .transform .localPosition .y;
                    star_A7 = SlotRotate7 .transform .localPosition .y;
                    star_A8 = SlotRotate8 .transform .localPosition .y;
                    star_A9 = SlotRotate9 .transform .localPosition .y;
                    star_A10 = SlotRotate10 .transform .localPosition .y;
                    star_A11 = SlotRotate11 .transform .localPosition .y;
                    star_A12 = SlotRotate12 .transform .localPosition .y;
                    star_A13 = SlotRotate13 .transform .localPosition .y;
                    star_A14 = SlotRotate14 .transform .localPosition .y;
                    star_A15 = SlotRotate15 .transform .localPosition .y;
                    star_A16 = SlotRotate16 .transform .localPosition .y;
                    star_A17 = SlotRotate17 .transform .localPosition .y;
                    star_A18 = SlotRotate18 .transform .localPosition .y;
                    star_A19 = SlotRotate19 .transform .localPosition .y;
                    star_A20 = SlotRotate20 .transform .localPosition .y;

                    Stop_A1 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_1;
                    Stop_A2 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_2;
                    Stop_A3 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_3;
                    Stop_A4 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_4;
                    Stop_A5 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_5;
                    Stop_A6 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_6;
                    Stop_A7 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_7;
                    Stop_A8 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_8;
                    Stop_A9 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_9;
                    Stop_A10 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_10;
                    Stop_A11 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_11;
                    Stop_A12 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_12;
                    Stop_A13 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_13;
                    Stop_A14 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_14;
                    Stop_A15 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_15;
                    Stop_A16 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_16;
                    Stop_A17 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_17;
                    Stop_A18 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_18;
                    Stop_A19 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_19;
                    Stop_A20 = ( SlotImageLength * ( EndSpinTime - 1 ) ) + _resultAngle_20;
                    break;
            }


            // The second phase counts timer from zero again; the loop runs the full EndSpinTime
            // even for wheels whose curve input passes 1 earlier.
            timer = 0;
            while ( _IsSpin && timer < EndSpinTime )
            {
                timer += Time .deltaTime;
                switch ( wheelStyle )
                {
                    case WheelStyle .SingleWheel:
                        // Only SingleWheel among the wheel styles stops over the full EndSpinTime
                        // by itself.
                        float an = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + an );
                        break;
                    // The first wheel's curve input reaches 1 a second before the second wheel's:
                    // with EndSpinTime 5 it settles at 4 s, while the second runs to 5 s. Past 1
                    // the curve is read outside its 0..1 input, so its post-wrap setting decides
                    // where the first wheel sits for the last second.
                    case WheelStyle .DoubleWheel:
                        float am = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime_D );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + am );
                        float al = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        SecondWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleSecondWheel + al );
                        break;
                    // Staggered stops: with EndSpinTime 5, the first wheel's curve input reaches 1
                    // at 3 s, the second's at 4 s and the third's at 5 s.
                    case WheelStyle .TripleWheel:
                        float an2 = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime_T );
                        transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, startAngle + an2 );
                        float am2 = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime_D );
                        SecondWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleSecondWheel + am2 );
                        float al2 = StopAngleThirdWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        ThirdWheel .transform .eulerAngles = new Vector3 ( 0.0f, 0.0f, StartAngleThirdWheel + al2 );
                        break;

                    // Ball and wheel finish together over EndSpinTime, although the ball's travel
                    // was sized for two fewer turns than the wheel's.
                    case WheelStyle .RouletteWheel:
                        float dv = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime );
                        RouletteBall .transform .eulerAngles = new Vector3 ( RouletteBall .transform .eulerAngles .x, RouletteBall .transform .eulerAngles .y, startAngle + dv );
                        float am1 = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        transform .eulerAngles = new Vector3 ( transform .eulerAngles .x, transform .eulerAngles .y, StartAngleSecondWheel + am1 );
                        break;
                    case WheelStyle .IndividualSlot:
                        float an3 = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an3 );

                        float am3 = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am3 );


                        float al3 = StopAngleThirdWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        if ( SlotRotateX != null )
                            SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel + al3 );

                        break;
                    case WheelStyle .SplitSlot:
                        float an4 = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an4 );

                        float am4 = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am4 );


                        float al4 = StopAngleThirdWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        if ( SlotRotateX != null )
                            SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, StartAngleThirdWheel + al4 );

                        break;
                    case WheelStyle .TwoSlot:
                        float an5 = stopAngle * StopAnimation .Evaluate ( timer / EndSpinTime );
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, startAngle + an5 );

                        float am5 = StopAngleSecondWheel * StopAnimation .Evaluate ( timer / EndSpinTime );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, StartAngleSecondWheel + am5 );

                        break;
                    // Each assigned strip now moves toward its own result offset, so strips that
                    // share a start can stop on different symbols.
                    case WheelStyle .TwentySlot:
                        if ( SlotRotate1 != null )
                            SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, star_A1 + ( Stop_A1 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate2 != null )
                            SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, star_A2 + ( Stop_A2 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate3 != null )
                            SlotRotate3 .transform .localPosition = new Vector2 ( SlotRotate3 .transform .localPosition .x, star_A3 + ( Stop_A3 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate4 != null )
                            SlotRotate4 .transform .localPosition = new Vector2 ( SlotRotate4 .transform .localPosition .x, star_A4 + ( Stop_A4 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate5 != null )
                            SlotRotate5 .transform .localPosition = new Vector2 ( SlotRotate5 .transform .localPosition .x, star_A5 + ( Stop_A5 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate6 != null )
                            SlotRotate6 .transform .localPosition = new Vector2 ( SlotRotate6 .transform .localPosition .x, star_A6 + ( Stop_A6 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate7 != null )
                            SlotRotate7 .transform .localPosition = new Vector2 ( SlotRotate7 .transform .localPosition .x, star_A7 + ( Stop_A7 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate8 != null )
                            SlotRotate8 .transform .localPosition = new Vector2 ( SlotRotate8 .transform .localPosition .x, star_A8 + ( Stop_A8 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate9 != null )
                            SlotRotate9 .transform .localPosition = new Vector2 ( SlotRotate9 .transform .localPosition .x, star_A9 + ( Stop_A9 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate10 != null )
                            SlotRotate10 .transform .localPosition = new Vector2 ( SlotRotate10 .transform .localPosition .x, star_A10 + ( Stop_A10 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate11 != null )
                            SlotRotate11 .transform .localPosition = new Vector2 ( SlotRotate11 .transform .localPosition .x, star_A11 + ( Stop_A11 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate12 != null )
                            SlotRotate12 .transform .localPosition = new Vector2 ( SlotRotate12 .transform .localPosition .x, star_A12 + ( Stop_A12 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate13 != null )
                            SlotRotate13 .transform .localPosition = new Vector2 ( SlotRotate13 .transform .localPosition .x, star_A13 + ( Stop_A13 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate14 != null )
                            SlotRotate14 .transform .localPosition = new Vector2 ( SlotRotate14 .transform .localPosition .x, star_A14 + ( Stop_A14 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate15 != null )
                            SlotRotate15 .transform .localPosition = new Vector2 ( SlotRotate15 .transform .localPosition .x, star_A15 + ( Stop_A15 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate16 != null )
                            SlotRotate16 .transform .localPosition = new Vector2 ( SlotRotate16 .transform .localPosition .x, star_A16 + ( Stop_A16 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate17 != null )
                            SlotRotate17 .transform .localPosition = new Vector2 ( SlotRotate17 .transform .localPosition .x, star_A17 + ( Stop_A17 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate18 != null )
                            SlotRotate18 .transform .localPosition = new Vector2 ( SlotRotate18 .transform .localPosition .x, star_A18 + ( Stop_A18 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate19 != null )
                            SlotRotate19 .transform .localPosition = new Vector2 ( SlotRotate19 .transform .localPosition .x, star_A19 + ( Stop_A19 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        if ( SlotRotate20 != null )
                            SlotRotate20 .transform .localPosition = new Vector2 ( SlotRotate20 .transform .localPosition .x, star_A20 + ( Stop_A20 * StopAnimation .Evaluate ( timer / EndSpinTime ) ) );
                        break;
                }


                // Waits one frame between steps.
                yield return 0;

            }
            // Raised once the second-phase loop ends, including when that loop was skipped.
            EventCompleteListener .Event_OnResultSpinCompleted ( );
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                // After half a second, ExecuteAfterTime switches the idle roulette rotation back
                // on.
                StartCoroutine ( ExecuteAfterTime ( 0.5f ) );
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .PreviewResult ( Result, Multiply, Drawtime );
                }
            }
            // Slot styles show the result on the preview board here; SetLastResult does so only
            // for SplitSlot and IndividualSlot.
            if ( wheelStyle == WheelStyle .IndividualSlot || wheelStyle == WheelStyle .SplitSlot || wheelStyle == WheelStyle .TwoSlot
                || wheelStyle == WheelStyle .TwentySlot )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .PreviewResult ( Result, Multiply, Drawtime );
                }
            }
            // Stops the spin sound if the source still reports playing, so the ball-drop clip
            // starts on a quiet source.
            if ( audioSource .isPlaying )
            {
                audioSource .Stop ( );
            }
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                audioSource .PlayOneShot ( BallDropSound );
            }
            // For G220 the label shows Static_Function.GetFigureFromPatti(Result) instead of
            // Result; the check uses the runtime-selected game type, not WheelType.
            if ( CenterResult != null )
            {
                if ( Static_RuntimeVariable .SelectedGameType == GameType .G220 )
                {
                    CenterResult .text = Static_Function .GetFigureFromPatti ( Result );
                }
                else
                    CenterResult .text = Result;
            }
        }
        /// <summary>
        /// Started by PreSpinWheel with 0.5 seconds after a roulette stop, and not cancelled by any
        /// other method.
        /// </summary>
        IEnumerator ExecuteAfterTime ( float time )
        {
            yield return new WaitForSeconds ( time );

            RouletteRotateAlways = true;
        }
        /// <summary>
        /// Shows a known result at once, with no animation and no events. Wheels are set straight
        /// to their result angles. The roulette ball goes to its angle, with the wheel at 0, its
        /// height already reduced and the idle rotation on. Slot strips go to the resting place a
        /// full spin would reach. TwoSlot and TwentySlot have no case here, so their strips are not
        /// moved.
        /// </summary>
        public void SetLastResult ( string LastResult, string multiply )
        {
            // Any multiplier other than "N" becomes "N" when the retailer data has ShowJackpot
            // off, so the strip and the preview both get "N".
            if ( multiply != "N" && !Static_RuntimeVariable .Retailer_Data .ShowJackpot )
            {
                multiply = "N";
            }
            switch ( wheelStyle )
            {
                case WheelStyle .SingleWheel:
                    // The angle is written as an absolute rotation, replacing whatever the wheel
                    // showed.
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult, WheelPosition .Single );
                    transform .eulerAngles = new Vector3 ( 0, 0, _resultAngle );
                    break;
                // Same split as in PreSpinWheel: all but the last character for the first wheel,
                // the last for the second.
                case WheelStyle .DoubleWheel:
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 0, LastResult .Length - 1 ), WheelPosition .Double );
                    _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( LastResult .Length - 1, 1 ), WheelPosition .Single );
                    transform .eulerAngles = new Vector3 ( 0, 0, _resultAngle );
                    SecondWheel .transform .eulerAngles = new Vector3 ( 0, 0, _resultAngleSecond );
                    break;
                case WheelStyle .TripleWheel:
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 0, 1 ), WheelPosition .Triple );
                    _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 1, 1 ), WheelPosition .Double );
                    _resultAngleThird = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 2, 1 ), WheelPosition .Single );
                    transform .eulerAngles = new Vector3 ( 0, 0, _resultAngle );
                    SecondWheel .transform .eulerAngles = new Vector3 ( 0, 0, _resultAngleSecond );
                    ThirdWheel .transform .eulerAngles = new Vector3 ( 0, 0, _resultAngleThird );
                    break;
                // Wheel angle 0 matches where a spin leaves the wheel, on a whole turn, so the
                // ball's angle alone carries the result.
                case WheelStyle .RouletteWheel:
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult, WheelPosition .Single );
                    RouletteBall .transform .eulerAngles = new Vector3 ( RouletteBall .transform .eulerAngles .x, RouletteBall .transform .eulerAngles .y, _resultAngle );
                    transform .eulerAngles = new Vector3 ( transform .eulerAngles .x, transform .eulerAngles .y, 0 );
                    break;
                // _halfTime is SlotImageLength * (BeginSpinTime + EndSpinTime) / 2 minus one
                // SlotImageLength, which is the rest position a full spin reaches before its
                // result offset: 750 - 100 = 650 for 100, 10 and 5. Both first strips get
                // LastResult's offset, and SlotRotateX gets multiply's.
                case WheelStyle .IndividualSlot:
                    float _halfTime = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) - SlotImageLength;
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult, WheelPosition .Single );
                    _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, multiply, WheelPosition .Single );

                    if ( SlotRotate1 != null )
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, _halfTime + _resultAngle );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, _halfTime + _resultAngle );
                    if ( SlotRotateX != null )
                        SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, _halfTime + _resultAngleSecond );
                    break;
                // Same resting base; LastResult is split into two two-character halves as in a
                // spin, and multiply goes to SlotRotateX.
                case WheelStyle .SplitSlot:
                    float _halfTime2 = ( SlotImageLength * ( BeginSpinTime + EndSpinTime ) / 2 ) - SlotImageLength;
                    _resultAngle = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 0, 2 ), WheelPosition .Single );
                    _resultAngleSecond = Static_ResultList .GetWheelAngle ( WheelType, LastResult .Substring ( 2, 2 ), WheelPosition .Single );
                    _resultAngleThird = Static_ResultList .GetWheelAngle ( WheelType, multiply, WheelPosition .Single );
                    if ( SlotRotate1 != null )
                        SlotRotate1 .transform .localPosition = new Vector2 ( SlotRotate1 .transform .localPosition .x, _halfTime2 + _resultAngle );
                    if ( SlotRotate2 != null )
                        SlotRotate2 .transform .localPosition = new Vector2 ( SlotRotate2 .transform .localPosition .x, _halfTime2 + _resultAngleSecond );
                    if ( SlotRotateX != null )
                        SlotRotateX .transform .localPosition = new Vector2 ( SlotRotateX .transform .localPosition .x, _halfTime2 + _resultAngleThird );
                    break;
            }

            // Leaves roulette in the state a finished spin reaches: preview shown, ball at its
            // reduced height and idle rotation running.
            if ( wheelStyle == WheelStyle .RouletteWheel )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .PreviewResult ( LastResult, multiply, Drawtime );
                }
                // Sets the final reduced height directly instead of running scaleOverTime.
                RouletteBall .GetComponent<RectTransform> ( ).sizeDelta = ( BallOriginalSize - new Vector2 ( 0, HeightReduceRltBall ) );
                RouletteRotateAlways = true;
            }
            if ( wheelStyle == WheelStyle .SplitSlot || wheelStyle == WheelStyle .IndividualSlot )
            {
                if ( RltPreviewBoard != null )
                {
                    RltPreviewBoard .PreviewResult ( LastResult, multiply, Drawtime );
                }
            }

            // Same label rule as after a spin, applied to LastResult.
            if ( CenterResult != null )
            {
                if ( Static_RuntimeVariable .SelectedGameType == GameType .G220 )
                {
                    CenterResult .text = Static_Function .GetFigureFromPatti ( LastResult );
                }
                else
                    CenterResult .text = LastResult;
            }
        }
    }
}

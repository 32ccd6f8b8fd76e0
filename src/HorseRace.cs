/*
 * Runs the horse race window. StartRace resets the horses and the track, shows an entry animation,
 * and then HorseRun moves each horse along a shuffled animation curve in two timed phases. The
 * public Result is expected to be set by another component during the first phase; it picks the
 * horse that reaches the finish, and the others stop short. While the race runs, ScoreUpdate
 * reorders the score cards by track position every half second. At the end the winner panel shows
 * and the window hides after a delay. Start must run first, because it records the begin positions
 * that StartRace restores.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Static.Static_FixedVariable;
using Assets.scripts.Games;
using static Static.Static_RuntimeVariable;
using static Static.Static_Function;


[RequireComponent(typeof(AudioSource))]
public class HorseRace : MonoBehaviour
{
    [SerializeField]
    float BeginSpinTime = 10f;

    [SerializeField]
    float EndSpinTime = 5f;

    [SerializeField] 
    List<Horses> HorseList;

    [SerializeField]
    List<Animator> HorseList_Front;

    private List<Vector3> HorsesBeginPosition = new List<Vector3>();

    
    [SerializeField]
    Animator RaceTrack;

    [SerializeField]
    List<AnimationCurve> horseAnimationCurves;

    [SerializeField]
    GameEventHandler EventCompleteListener;

    [SerializeField]
    HorseFinishCapture horseFinishCapture;

    [SerializeField]
    List<HorseScoreCard> ScoreCards;

    private GameObject horseRaceWindow;

    /// <summary>
    /// Local x of the finish line. Horses run leftward from StartPosition (625) to here (-625), so
    /// a smaller x means further ahead.
    /// </summary>
    int FinishPosition = -625;

    int StartPosition = 625;

    private Vector3 raceTrackBeginPosition;

    [SerializeField]
    Animator EntryWindow;

    [SerializeField]
    List<Sprite> HorseHeadImg;

    [SerializeField]
    Image WinHorseImg;

    [SerializeField]
    Text WinHorseName;

    [SerializeField]
    Text WinHorseCode;

    [SerializeField]
    Text DrawTimeLabel;

    [SerializeField]
    GameObject WinnerPanel;

    [SerializeField]
    float HideWindowAfterSec = 3f;

    [HideInInspector]
    public string Result = default;

    [HideInInspector]
    public string Multiply = default;

    bool _IsSpin = false;

    float timer = 0f;

    AudioSource audioSource;

    /// <summary>
    /// Keyed by index in HorseList; each entry is the horse's start x (625) at its own lane y.
    /// </summary>
    Dictionary<int, Vector2> startPosition;

    /// <summary>
    /// Per-frame target of each horse; in the second phase it is recomputed every frame from
    /// stopPositionTemp.
    /// </summary>
    Dictionary<int, Vector2> stopPosition;

    /// <summary>
    /// Final x each horse heads for in the second phase: the finish line for the winner, a shorter
    /// distance for the others.
    /// </summary>
    Dictionary<int, Vector2> stopPositionTemp;

    

    private void OnEnable()
    {
        // Clears the running flag on every enable, so the movement loops only run after HorseRun
        // sets it again.
        _IsSpin = false;
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        horseRaceWindow = gameObject;
        // The window stays hidden until StartRace activates it; the transforms below can still be
        // read while it is inactive.
        horseRaceWindow.SetActive(false);

        EntryWindow.gameObject.SetActive(false);

        
        HorsesBeginPosition.Clear();

        HorseList.ForEach(x =>
        {
            // Stored in HorseList order so that StartRace can restore each horse by the same
            // index.
            HorsesBeginPosition.Add(x.transform.localPosition);
        });

        
        raceTrackBeginPosition = RaceTrack.transform.localPosition;

        

        startPosition = new Dictionary<int, Vector2>();

        stopPosition = new Dictionary<int, Vector2>();

        stopPositionTemp = new Dictionary<int, Vector2>();

        for (var i = 0; i < HorseList.Count; i++)
        {
            startPosition[i] = new Vector2(StartPosition, HorseList[i].transform.localPosition.y);

            stopPosition[i] = new Vector2(FinishPosition, HorseList[i].transform.localPosition.y);

            stopPositionTemp[i] = new Vector2(FinishPosition, HorseList[i].transform.localPosition.y);

        }

    }

    IEnumerator EntryWindowShow()
    {
        EntryWindow.gameObject.SetActive(true);
        EntryWindow.SetTrigger("start");
        // Five seconds for the entry animation and then one second of the front horses running, so
        // the race starts about six seconds after StartRace.
        yield return new WaitForSeconds(5);
        HorseList_Front.ForEach((x) => {
            x.SetBool("run", true);
        });
        yield return new WaitForSeconds(1);
        HorseList_Front.ForEach((x) => {
            x.SetBool("run", false);
        });
        EntryWindow.gameObject.SetActive(false);
        HorseRun();
    }

    public void StartRace()
    {

        // Covers a call that arrives before Start has assigned the window.
        if (horseRaceWindow == null)
        {
            horseRaceWindow = this.gameObject;
        }

        RaceTrack.gameObject.SetActive(false);

        HorseList.ForEach(x => x.gameObject.SetActive(false));

        RaceTrack.gameObject.transform.localPosition = raceTrackBeginPosition;

        var ii = 0;

        if(DrawTimeLabel != null)
        {
            DrawTimeLabel.text = "Draw Time: " + Draw_Data.DrawTime.ToString("hh:mm:ss tt");
        }

        // ii walks HorsesBeginPosition in step with HorseList, so both lists need the same order
        // and count.
        HorseList.ForEach(x =>
        {
            x.transform.localPosition = HorsesBeginPosition[ii++];
        });

        WinnerPanel.SetActive(false);
        // The object must be active before StartCoroutine, because Unity cannot start a coroutine
        // on an inactive object.
        horseRaceWindow.SetActive(true);
        StartCoroutine(EntryWindowShow());
    }

    private void HorseRun()
    {
        RaceTrack.gameObject.SetActive(true);

        HorseList.ForEach(x => x.gameObject.SetActive(true));
        RaceTrack.SetTrigger("start");
        HorseList.ForEach(x => x.Run());

        horseFinishCapture.gameObject.SetActive(true);
        horseFinishCapture.ResetPreview();

        // Sorting on random keys shuffles the curves, so each race gives every horse a different
        // pace profile; there must be at least as many curves as horses.
        horseAnimationCurves = horseAnimationCurves.OrderBy(x => Random.value).ToList();

        for (var i = 0; i < HorseList.Count; i++)
        {
            // Targets are rebuilt from each horse's current y, so every horse runs straight along
            // its own lane.
            stopPosition[i] = new Vector2(FinishPosition, HorseList[i].transform.localPosition.y);

            stopPositionTemp[i] = new Vector2(FinishPosition, HorseList[i].transform.localPosition.y);
        }


        timer = 0f;
        _IsSpin = true;
        // Cleared so the previous race's result is not reused; a new one has to arrive before the
        // first phase ends.
        Result = string.Empty;
        StartCoroutine(HorseMovement());

        // Refreshes the ranking every 0.5 s until HorseMovement cancels it after the second phase.
        InvokeRepeating(nameof(ScoreUpdate), .5f, .5f);
    }

    IEnumerator HorseMovement()
    {
        audioSource.PlayOneShot(audioSource.clip);

        // Both phases sample the curves against the whole duration. With 10 s and 5 s, the first
        // phase reads the curve from 0 to about 0.67.
        var Totaltime = BeginSpinTime + EndSpinTime;

        while (_IsSpin && timer < BeginSpinTime)
        {
            timer += Time.deltaTime;
            for (var i = 0; i < HorseList.Count; i++)
            {
                // A curve value of 0.5 places the horse at x 0, halfway between 625 and -625.
                HorseList[i].transform.localPosition = Vector2.Lerp(startPosition[i], stopPosition[i], horseAnimationCurves[i].Evaluate((timer /Totaltime)));
            }
            yield return 0;
        }
        EventCompleteListener.Event_OnPreSpinCompleted();

        // With no result, clearing _IsSpin skips the second phase, so the horses stay where they
        // are. The completion event, the audio stop and HideWindow still run, but the winner panel
        // does not.
        if (string.IsNullOrEmpty(Result))
        {
            _IsSpin = false;

            EventCompleteListener.Event_OnNoResultFoundError();
        }
        else
        {
            //make horse move distance
            for (var i = 0; i < HorseList.Count; i++)
            {
                if (HorseList[i].HorseID == Result)
                {
                    // The winner heads for the finish line; the other horses end at a random x
                    // between -350 and -250, behind it.
                    stopPositionTemp[i] = new Vector2(FinishPosition, HorseList[i].transform.localPosition.y);
                }
                else
                {
                    //// Make other horse position random (long distance horse)
                    stopPositionTemp[i] = new Vector2(Random.Range(-250, -350), HorseList[i].transform.localPosition.y);
                }
            } 
        }

        
        timer = 0f;
        while (_IsSpin && timer < EndSpinTime)
        {
            timer += Time.deltaTime;
            for (var i = 0; i < HorseList.Count; i++)
            {
                

                // Each frame the target slides from the horse's current x toward its final x by
                // timer/EndSpinTime. The horse then moves toward that target by the curve value at
                // timer/Totaltime.
                stopPosition[i] = new Vector2(Mathf.Lerp(HorseList[i].transform.localPosition.x , stopPositionTemp[i].x, (timer / EndSpinTime)), HorseList[i].transform.localPosition.y);

                HorseList[i].transform.localPosition = Vector2.Lerp(HorseList[i].transform.localPosition, stopPosition[i], horseAnimationCurves[i].Evaluate((timer / Totaltime)));
            }
            yield return 0;
        }

        EventCompleteListener.Event_OnResultSpinCompleted();

        //MusicStop
        if (audioSource.isPlaying)
            audioSource.Stop();

       CancelInvoke(nameof(ScoreUpdate));

        RaceTrack.ResetTrigger("start");

        HorseList.ForEach(x => x.Idle());

        // Result has to be a 1-based number that matches the order of HorseHeadImg. "3", for
        // example, picks index 2. Without a result there is no winner to show.
        if (!string.IsNullOrEmpty(Result))
        {
            WinHorseImg.sprite = HorseHeadImg[System.Convert.ToInt16(Result) - 1];
            WinHorseName.text = GetHorseNameByResult(Result);
            WinHorseCode.text = Result;
            WinnerPanel.SetActive(true);
        }
        // Runs whether or not there was a winner, hiding the window after HideWindowAfterSec.
        StartCoroutine(HideWindow());
    }

    public IEnumerator HideWindow()
    {
        yield return new WaitForSeconds(HideWindowAfterSec);
        horseRaceWindow.SetActive(false);
        horseFinishCapture.HidePreview();
    }

    private void ScoreUpdate()
    {
        // Sorted by world x ascending, so the leftmost horse, which is the one furthest ahead,
        // gets rank 0.
        var horsePosition = HorseList.OrderBy(h => h.transform.position.x).ToList();

        int i = 0;
        while (i < horsePosition.Count)
        {
            var score = ScoreCards.Where(x => x.HorseCode == horsePosition[i].HorseID).FirstOrDefault();

            if(score != null)
            {
                // Position caches the card's last rank, so SetSiblingIndex only runs when the rank
                // changes. Cards with no matching HorseCode stay where they are.
                if (score.Position != i)
                {
                    score.transform.SetSiblingIndex(i);
                    score.Position = i;
                }
            }

            i++;
        }
            
    }

}

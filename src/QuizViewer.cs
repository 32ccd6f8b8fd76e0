/*
 * Runs a quiz board on a one-second repeating timer measured against the draw clock in shared
 * runtime data. Each tick works out the seconds left, counted to 30 seconds past the quiz time.
 * When time runs out or reaches 10 it fetches new quiz data from a web service; from 30 down it
 * shows the questions and shuffled suggestions, and from 9 down the answer lines. showQuiz and
 * ShowOptions redraw only when their visible flags change, so callers that need a forced clear set
 * both flags true first. The fetch coroutine replaces _quizData when its request finishes, which
 * can be a later frame than the tick that started it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Models;
using Assets.scripts.Models;
using Newtonsoft.Json;
using Static;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class QuizViewer : MonoBehaviour
{
    [SerializeField] private GameObject ObjectBigMsg;
    [SerializeField] private Text textInfoMsg;

    [SerializeField] private List<QuizSuggestion> suggessionList;
    [SerializeField] private Text AnswerLabelA;
    [SerializeField] private Text AnswerLabelB;

    [SerializeField] private QuizQuestion QuestionA;
    [SerializeField] private QuizQuestion QuestionB;

    /// <summary>
    /// This starts as an empty object, not null. It becomes null when a successful response's list
    /// has no first item, and the tick treats that as having no quiz data.
    /// </summary>
    private Models.QuizData_Response.QuizData _quizData = new Models.QuizData_Response.QuizData();

    private System.Random random = new System.Random();
    private List<string> suffledList = new List<string>();

    /// <summary>
    /// These flags record what is drawn, so repeated ticks skip redrawing and the suggestions are
    /// shuffled only once per showing.
    /// </summary>
    private bool _isOptionVisible;
    private bool _isQuizVisible;
    private int _timeLeft;

    /// <summary>
    /// Both flags are set true before the hide calls so that the hide branches run and blank the
    /// labels. Every InvokeRepeating here is preceded by CancelInvoke, so only one timer schedule
    /// is active.
    /// </summary>
    private void Start()
    {
        BigMsgShowHide(true, string.Empty);
        _isOptionVisible = true;
        _isQuizVisible = true;
        showQuiz(false);
        ShowOptions(false);
        UpdateInfoLabel(string.Empty);
       
        #region Timer

        CancelInvoke("QuizTimerTick");
        InvokeRepeating("QuizTimerTick", 0.0f, 1.0f);

        #endregion
    }
    
    /// <summary>
    /// Showing repeats the Start reset. Hiding only stops the timer and leaves whatever is drawn in
    /// place.
    /// </summary>
    public void QuizViewerShowHide(bool show)
    {
        if (show)
        {
            BigMsgShowHide(true, string.Empty);
            _isOptionVisible = true;
            _isQuizVisible = true;
            showQuiz(false);
            ShowOptions(false);
            UpdateInfoLabel(string.Empty);
      
            #region Timer

            CancelInvoke("QuizTimerTick");
            InvokeRepeating("QuizTimerTick", 0.0f, 1.0f);

            #endregion
        }
        else
        {
            CancelInvoke("QuizTimerTick");
        }
    }

    private void OnDestroy()
    {
        CancelInvoke("QuizTimerTick");
    }
    
    /// <summary>
    /// Showing fills the first ten suggestion slots, so suggessionList needs at least ten entries.
    /// Hiding blanks the questions and slots and shows the big message. A null _quizData skips
    /// both.
    /// </summary>
    public void showQuiz(bool show)
    {
        if (_quizData == null)
            return;
        if (show)
        {
            if (!_isQuizVisible)
            {
                BigMsgShowHide(false, string.Empty);
                QuestionA.SetQuestion(_quizData.Quiz_A);
                QuestionB.SetQuestion(_quizData.Quiz_B);
                suffledList.Clear();
                suffledList.Add(_quizData.Shape_1);
                suffledList.Add(_quizData.Shape_2);
                suffledList.Add(_quizData.Shape_3);
                suffledList.Add(_quizData.Shape_4);
                suffledList.Add(_quizData.HideVal_S5);
                suffledList.Add(_quizData.HideVal_S6);
                suffledList.Add(_quizData.HideVal_S7);
                suffledList.Add(_quizData.HideVal_S8);
                suffledList.Add(_quizData.HideVal_S9);
                suffledList.Add(_quizData.HideVal_S10);
                
                // Each item gets one random.Next() key and the list is sorted on it, giving a new
                // order each time the quiz becomes visible.
                suffledList = suffledList.OrderBy(x => random.Next()).ToList();
                
                suggessionList[0].SetSuggession(suffledList[0]);
                suggessionList[1].SetSuggession(suffledList[1]);
                suggessionList[2].SetSuggession(suffledList[2]);
                suggessionList[3].SetSuggession(suffledList[3]);
                suggessionList[4].SetSuggession(suffledList[4]);
                suggessionList[5].SetSuggession(suffledList[5]);
                suggessionList[6].SetSuggession(suffledList[6]);
                suggessionList[7].SetSuggession(suffledList[7]);
                suggessionList[8].SetSuggession(suffledList[8]);
                suggessionList[9].SetSuggession(suffledList[9]);
                _isQuizVisible = true;
            }
        }
        else
        {
            if (_isQuizVisible)
            {
                QuestionA.SetQuestion(string.Empty);
                QuestionB.SetQuestion(string.Empty);
                suggessionList[0].SetSuggession(string.Empty);
                suggessionList[1].SetSuggession(string.Empty);
                suggessionList[2].SetSuggession(string.Empty);
                suggessionList[3].SetSuggession(string.Empty);
                suggessionList[4].SetSuggession(string.Empty);
                suggessionList[5].SetSuggession(string.Empty);
                suggessionList[6].SetSuggession(string.Empty);
                suggessionList[7].SetSuggession(string.Empty);
                suggessionList[8].SetSuggession(string.Empty);
                suggessionList[9].SetSuggession(string.Empty);
                BigMsgShowHide(true, "Quiz time is over please wait for next quiz to start!!!");
                _isQuizVisible = false;
            }
        }
    }

    /// <summary>
    /// Each label lists answers 0 to 9 in two lines of five, taken from the A or B option fields.
    /// Hiding keeps the "Ans n:" prefixes with empty values.
    /// </summary>
    public void ShowOptions(bool show)
    {
        if (_quizData == null)
            return;
        if (show)
        {
            if (!_isOptionVisible)
            {
                AnswerLabelA.text = string.Format(
                    "Ans 0:{0}  Ans 1:{1}  Ans 2:{2}  Ans 3:{3}  Ans 4:{4}" + System.Environment.NewLine +
                    "Ans 5:{5}  Ans 6:{6}  Ans 7:{7}  Ans 8:{8}  Ans 9:{9}", _quizData.Option_A0, _quizData.Option_A1,
                    _quizData.Option_A2,
                    _quizData.Option_A3, _quizData.Option_A4, _quizData.Option_A5, _quizData.Option_A6,
                    _quizData.Option_A7, _quizData.Option_A8,
                    _quizData.Option_A9);
                AnswerLabelB.text = string.Format(
                    "Ans 0:{0}  Ans 1:{1}  Ans 2:{2}  Ans 3:{3}  Ans 4:{4}" + System.Environment.NewLine +
                    "Ans 5:{5}  Ans 6:{6}  Ans 7:{7}  Ans 8:{8}  Ans 9:{9}", _quizData.Option_B0, _quizData.Option_B1,
                    _quizData.Option_B2,
                    _quizData.Option_B3, _quizData.Option_B4, _quizData.Option_B5, _quizData.Option_B6,
                    _quizData.Option_B7, _quizData.Option_B8,
                    _quizData.Option_B9);
                _isOptionVisible = true;
            }
        }
        else
        {
            if (_isOptionVisible)
            {
                AnswerLabelA.text = "Ans 0:  Ans 1:  Ans 2:  Ans 3:  Ans 4:" + System.Environment.NewLine +
                                    "Ans 5:  Ans 6:  Ans 7:  Ans 8:  Ans 9:";
                AnswerLabelB.text = "Ans 0:  Ans 1:  Ans 2:  Ans 3:  Ans 4:" + System.Environment.NewLine +
                                    "Ans 5:  Ans 6:  Ans 7:  Ans 8:  Ans 9:";

                _isOptionVisible = false;
            }
        }
    }

    private void ClearAllBoard()
    {
        // The flags say the board shows, so the two calls below clear it.
        _isOptionVisible = true;
        _isQuizVisible = true;
        showQuiz(false);
        ShowOptions(false);
        BigMsgShowHide(true, "Quiz time is over please wait for next Quiz to start!!!");
    }

    /// <summary>
    /// Example, in seconds after QuizTime: at 5 the value is 25, so the quiz shows and the options
    /// stay hidden. At 20 it is 10, which starts a fetch, and the else-if skips showQuiz on that
    /// tick. At 21 it is 9 and the options appear. At 30 it is 0, so the board clears and a fetch
    /// starts.
    /// </summary>
    private void QuizTimerTick()
    {
        #region No Draw Data

        // Without draw data there is no clock or game ID, so the board stays cleared and nothing
        // is fetched.
        if (Static_RuntimeVariable.Draw_Data == null)
        {
            ClearAllBoard();
            return;
        }

        #endregion
        
        #region No quiz data

        if (_quizData == null)
        {
            ClearAllBoard();
            // A new fetch starts on every tick while the data is null, because nothing here waits
            // for a pending request.
            StartCoroutine(GetQuizData(Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.G100D.ActiveSeriesCnR));
            return;
        }

        #endregion

        #region Not Session

        if (_quizData != null)
        {
            // The int cast drops fractions toward zero, so 9.8 seconds becomes 9.
            _timeLeft = (int)(_quizData.QuizTime.AddSeconds(30) - Static_RuntimeVariable.Draw_Data.CurrentTime).TotalSeconds;
            // A negative value clears the board and fetches again on every following tick, until
            // new data moves QuizTime forward.
            if(_timeLeft < 0)
            {
                ClearAllBoard();
                StartCoroutine(GetQuizData(Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.G100D.ActiveSeriesCnR));
                return;
            }
        }
        
        #endregion

        #region Each Time

        // Only the exact values 0 and 10 trigger here. A clock jump past 0 is still caught by the
        // negative check above.
        if(_timeLeft == 0)
        {
            ClearAllBoard();
            StartCoroutine(GetQuizData(Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.G100D.ActiveSeriesCnR));
        }
        else if(_timeLeft == 10)
        {
            StartCoroutine(GetQuizData(Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.G100D.ActiveSeriesCnR));
        }
        else if(_timeLeft <= 30)
        {
            showQuiz(true);
        }
        
        // This runs after the branch above, so at 0 the options are drawn again from the current
        // data right after ClearAllBoard. Any value above 9, including one over 30, hides them.
        if(_timeLeft <= 9)
        {
            ShowOptions(true);
        }
        else
        {
            ShowOptions(false);
        }
        
        #endregion

        #region Update TimeLeft Lable

        // At zero or below the label keeps its last text. Clamping with the value itself as the
        // upper bound leaves a positive value unchanged.
        if(_timeLeft > 0)
        {
            UpdateInfoLabel(string.Format("Next quiz in {0} seconds.",Mathf.Clamp(_timeLeft, 0, _timeLeft)));
        }
        
        #endregion
        
    }

    /// <summary>
    /// Does nothing once time has run out. The coroutine runs only until it sends its request
    /// before StartCoroutine returns, so the redraw below uses the data held before the fetch
    /// completes.
    /// </summary>
    public void RefreshQuizOnChanceChange()
    {
        if(_timeLeft <= 0) return;
        ClearAllBoard();
        StartCoroutine(GetQuizData(Static_RuntimeVariable.Draw_Data.GameID, Static_RuntimeVariable.G100D.ActiveSeriesCnR));
        if(_timeLeft <= 30)
        {
            showQuiz(true);
        }
        
        if(_timeLeft <= 9)
        {
            ShowOptions(true);
        }
        else
        {
            ShowOptions(false);
        }
    }

    /// <summary>
    /// The shared request goes as the body, with the draw and chance IDs formatted into the URL. A
    /// failed status or request stores an empty QuizData rather than null, so the next tick takes
    /// the time calculation instead of the null branch.
    /// </summary>
    IEnumerator GetQuizData(int DrawID, int ChanceID) {
        Common_Request Common_Request = Static_RuntimeVariable.Common_Request;
        byte[] Bytebody = new System.Text.UTF8Encoding().GetBytes(JsonConvert.SerializeObject(Common_Request));

        string url = string.Format(Static_ServiceVariable.ServiceURL_GetQuizDataCurrent, DrawID, ChanceID);

        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            www.timeout = Static.Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(Bytebody);
            www.SetRequestHeader(Static.Static_ServiceVariable.ServiceRequestContentHeader, Static.Static_ServiceVariable.ServiceRequestContentType);
          yield return www.SendWebRequest();
            if (www.error == null)
            {
                QuizData_Response response = JsonConvert.DeserializeObject<QuizData_Response>(www.downloadHandler.text);
                if (response.Status == true)
                {
                    _quizData = response.datalist.FirstOrDefault();
                }
                else
                {
                    _quizData = new QuizData_Response.QuizData();
                }
            }
            else
            {
                _quizData = new QuizData_Response.QuizData();
            }
        }
    }

    /// <summary>
    /// The text goes to the first Text found on the object or its children. Hiding only deactivates
    /// the object, so the last text stays set.
    /// </summary>
    private void BigMsgShowHide(bool Show, string msg)
    {
        if (ObjectBigMsg == null) { return; }

        if (Show)
        {
            ObjectBigMsg.SetActive(true);
            ObjectBigMsg.GetComponentInChildren<Text>().text = msg;
        }
        else
        {
            ObjectBigMsg.SetActive(false);
        }
    }

    private void UpdateInfoLabel(string msg)
    {
        if (textInfoMsg == null) { return; }
        textInfoMsg.text = msg;
    }
}

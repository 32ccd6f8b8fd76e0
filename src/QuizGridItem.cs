/*
 * Fills one quiz card from a single QuizData record. A null record hides the card. A record
 * missing either question string keeps the card visible but blanks everything except the header.
 * Any other record draws both questions, ten shuffled suggestion strings, option labels read by
 * reflection, and the correct-answer marks once the result is declared. The filled path indexes
 * slots 0 to 9 directly, so every serialized list here must hold at least ten entries.
 * QuizGridList calls BindData with either a server record or a fresh empty QuizData to clear the
 * card.
 */
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quiz List data element
/// </summary>
public class QuizGridItem : MonoBehaviour
{
    #region Variables
    
    /// <summary>
    /// Quiz Time UI
    /// </summary>
    [SerializeField]
    private Text QuizTime;

    /// <summary>
    /// Quiz Point UI
    /// </summary>
    [SerializeField]
    private Text QuizPoint;

    /// <summary>
    /// Quiz Combi UI
    /// </summary>
    [SerializeField]
    private Text quizCombi;

    /// <summary>
    /// Current Flag UI
    /// </summary>
    [SerializeField]
    private GameObject CurrentFlag;

    /// <summary>
    /// Suggest List
    /// </summary>
    [SerializeField]
    private List<QuizSuggestion> suggessionList;
    /// <summary>
    /// AnswerLabel A
    /// </summary>
    [SerializeField]
    private List<Text> AnswerLabelA;
    /// <summary>
    /// Answer Label B 
    /// </summary>
    [SerializeField]
    private List<Text> AnswerLabelB;
    /// <summary>
    /// AnswerMarkA 
    /// </summary>
    [SerializeField]
    private List<GameObject> AnswerMarkA;
    /// <summary>
    /// AnswerMarkB
    /// </summary>
    [SerializeField]
    private List<GameObject> AnswerMarkB;
    /// <summary>
    /// Question A
    /// </summary>
    [SerializeField]
    private QuizQuestion QuestionA;
    /// <summary>
    /// Question B
    /// </summary>
    [SerializeField]
    private QuizQuestion QuestionB;

    /// <summary>
    /// Random
    /// </summary>
    private System.Random random = new System.Random();

    /// <summary>
    /// Suffled list
    /// </summary>
    private List<string> suffledList = new List<string>();

    #endregion

    #region Unity Methods

    // Use this for initialization
    void Start()
    {
    }

    #endregion

    #region Public Methods
    
    /// <summary>
    /// Bind Data
    /// </summary>
    /// <param name="_quizData">Quizdata</param>
    public void BindData(QuizData_Response.QuizData _quizData)
    {
        // No data
        if (_quizData == null)
        {
            // A null record hides the whole card, and the early return leaves its contents exactly
            // as the last bind set them.
            this.gameObject.SetActive(false);
            return;
        }
        // Has data
        this.gameObject.SetActive(true);

        // Check if questions are missing
        if (string.IsNullOrEmpty(_quizData.Quiz_A) || string.IsNullOrEmpty(_quizData.Quiz_B))
        {
            // Either question missing blanks every part of the card, while the card itself stays
            // active (unlike the null case).
            this.QuestionA.SetQuestion(string.Empty);
            this.QuestionB.SetQuestion(string.Empty);

            suggessionList.ForEach(x => {
                x.SetSuggession(string.Empty);
            });

            AnswerLabelA.ForEach(x => {
                x.text = string.Empty;
            });

            AnswerLabelB.ForEach(x => {
                x.text = string.Empty;
            });

            AnswerMarkA.ForEach(x => {
                x.gameObject.SetActive(false);
            });

            AnswerMarkB.ForEach(x => {
                x.gameObject.SetActive(false);
            });

            this.QuizPoint.text = string.Empty;
            this.quizCombi.text = string.Empty;
            this.QuizTime.text = string.Empty;
            this.CurrentFlag.SetActive(false);

            // QuizTime was cleared just above and is set again here, so even a blank card shows
            // its serial number and time. In the format, hh is a 12-hour clock and tt adds the
            // AM/PM designator.
            this.QuizTime.text = "Quiz No " + _quizData.SerialID.ToString() + Environment.NewLine + _quizData.QuizTime.ToString("dd-MM-yyyy hh:mm:ss tt");
        }
        else
        {
            this.QuizTime.text = "Quiz No " + _quizData.SerialID.ToString() + Environment.NewLine + _quizData.QuizTime.ToString("dd-MM-yyyy hh:mm:ss tt");
            
            this.QuestionA.SetQuestion(_quizData.Quiz_A);
            this.QuestionB.SetQuestion(_quizData.Quiz_B);

            // The list field is reused across binds, so it is cleared before the ten strings are
            // added in a fixed order: four shapes, then the six hidden values.
            this.suffledList.Clear();
            this.suffledList.Add(_quizData.Shape_1);
            this.suffledList.Add(_quizData.Shape_2);
            this.suffledList.Add(_quizData.Shape_3);
            this.suffledList.Add(_quizData.Shape_4);
            this.suffledList.Add(_quizData.HideVal_S5);
            this.suffledList.Add(_quizData.HideVal_S6);
            this.suffledList.Add(_quizData.HideVal_S7);
            this.suffledList.Add(_quizData.HideVal_S8);
            this.suffledList.Add(_quizData.HideVal_S9);
            this.suffledList.Add(_quizData.HideVal_S10);
            // Each element gets a fresh random key, so the same record can show its suggestions in
            // different slots on every bind.
            this.suffledList = this.suffledList.OrderBy(x => random.Next()).ToList();

            // Each of the ten suggestion slots takes one shuffled string; suggessionList with
            // fewer than ten entries throws here.
            this.suggessionList[0].SetSuggession(suffledList[0]);
            this.suggessionList[1].SetSuggession(suffledList[1]);
            this.suggessionList[2].SetSuggession(suffledList[2]);
            this.suggessionList[3].SetSuggession(suffledList[3]);
            this.suggessionList[4].SetSuggession(suffledList[4]);
            this.suggessionList[5].SetSuggession(suffledList[5]);
            this.suggessionList[6].SetSuggession(suffledList[6]);
            this.suggessionList[7].SetSuggession(suffledList[7]);
            this.suggessionList[8].SetSuggession(suffledList[8]);
            this.suggessionList[9].SetSuggession(suffledList[9]);

            // Only Option_A0 is tested. When it is zero, all twenty option labels and the point
            // text are blanked, even if other options hold values.
            if (_quizData.Option_A0 == 00.00m)
            {
                for (int i = 0; i <= 9; i++)
                {
                    this.AnswerLabelA[i].text = string.Empty;
                    this.AnswerLabelB[i].text = string.Empty;
                }
                this.QuizPoint.text = string.Empty;
            }
            else
            {
                for (int i = 0; i <= 9; i++)
                {
                    // The property name is built per index, e.g. i = 3 reads "Option_A3". The
                    // null-conditional operators turn a missing property or a null value into just
                    // the prefix "Ans 3: ".
                    this.AnswerLabelA[i].text = string.Format("Ans {0}: ", i) + _quizData.GetType().GetProperty(string.Format("Option_A{0}", i))?.GetValue(_quizData)?.ToString();
                    this.AnswerLabelB[i].text = string.Format("Ans {0}: ", i) + _quizData.GetType().GetProperty(string.Format("Option_B{0}", i))?.GetValue(_quizData)?.ToString();
                }
                this.QuizPoint.text = _quizData.PointRank.ToString();
            }

            // Marks appear only once the result is declared. Exactly the index equal to
            // CorrectOption is shown: CorrectOption_A = 4 shows only AnswerMarkA[4], and a value
            // outside 0–9 shows no mark.
            if (_quizData.IsResultDeclared)
            {
                for (int i = 0; i <= 9; i++)
                {
                    this.AnswerMarkA[i].SetActive(_quizData.CorrectOption_A == i);
                    this.AnswerMarkB[i].SetActive(_quizData.CorrectOption_B == i);
                }

                this.quizCombi.text = _quizData.Combination.ToString();
            }
            else
            {
                // Clearing the combination and every mark here keeps marks from a previous bind
                // from lingering on an undeclared quiz.
                this.quizCombi.text = string.Empty;
                for (int i = 0; i <= 9; i++)
                {
                    this.AnswerMarkA[i].SetActive(false);
                    this.AnswerMarkB[i].SetActive(false);
                }
            }
        }
    }

    #endregion
}

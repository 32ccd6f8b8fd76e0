/*
 * Checks the quiz views of Card Joker: the live QuizViewer, the QuizGridList history of a draw's
 * rounds, and the QuizQuestion and QuizSuggestion cards that turn codes into shape sprites. The
 * views keep their state in non-public fields. The tests read those fields by name through
 * reflection and compare sprite names joined into one string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Static;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class QuizTests : Harness
{
    private static T Field<T>(object owner, string name)
    {
        // Reads an instance field of the runtime type by name, public or not. An unknown name
        // makes GetField return null so GetValue throws, and a wrong T fails the cast.
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    private static string Shapes(Component card, string list)
    {
        // Null sprites show as "-", so an unset image still takes its place in the joined list.
        return string.Join(",", Field<List<Image>>(card, list).Select(i => i.sprite == null ? "-" : i.sprite.name));
    }

    [Fact]
    public void LiveQuiz_ShowsQuestionsHintsOptionsAndCountdown_AndHidingClosesIt()
    {
        var gc = OpenGame(GameType.Card_Joker);
        // The first call shows the view; the second call, at the end, hides it.
        gc.ShowAndHideQuizView();
        var viewer = Object.FindObjectOfType<QuizViewer>();
        Assert.NotNull(viewer);
        Until(() => viewer.GetComponentsInChildren<Text>().Any(t => t.text.StartsWith("Next quiz in")), "the countdown");
        var questionA = Field<QuizQuestion>(viewer, "QuestionA");
        Until(() => Shapes(questionA, "shapeList15").StartsWith("blank"), "the questions");
        // All 15 question shapes, and every hint's shapes, use blank sprites.
        Assert.Equal(15, Shapes(questionA, "shapeList15").Split(',').Count(n => n.StartsWith("blank")));
        Assert.All(Field<List<QuizSuggestion>>(viewer, "suggessionList"), h => Assert.StartsWith("blank", Shapes(h, "shapeList7")));

        // Waits for real options: "Ans 0:" followed by two spaces means option 0 is still empty.
        Until(() => Field<Text>(viewer, "AnswerLabelA").text.Contains("Ans 0:") && !Field<Text>(viewer, "AnswerLabelA").text.StartsWith("Ans 0:  "), "the options");
        Until(() => viewer.GetComponentsInChildren<Text>().Any(t => t.text.StartsWith("Quiz time is over")), "the round's end");
        // Once the round ends, the options clear back to empty labels.
        Until(() => Field<Text>(viewer, "AnswerLabelA").text.StartsWith("Ans 0:  Ans 1:"), "the options to clear");
        gc.ShowAndHideQuizView();
        Assert.False(viewer.gameObject.activeSelf);
    }

    [Fact]
    public void QuizHistory_FillsTheDrawsRoundsInOrder_MarksDeclaredAnswers_AndBlanksWithoutAReply()
    {
        SignIn();   // 20D shows series 01, the series the viewer asks for
        Object.FindObjectOfType<QuizGridList>().ShowWindow();
        var chance = Field<Dropdown>(Object.FindObjectOfType<QuizGridList>(), "ChanceDropdown");
        // After sign-in on 20D, the series dropdown opens on 01.
        Assert.Equal("01", chance.options[chance.value].text);
        chance.value = 5;   // series 06, then the list opens again on the viewer's series
        Object.FindObjectOfType<QuizGridList>().ShowWindow();
        // After reopening, the stored series ID reads 0, not the picked index 5.
        Assert.Equal(0, Field<int>(Object.FindObjectOfType<QuizGridList>(), "_selectedSeriesID"));

        OpenGame(GameType.Card_Joker);
        var list = Object.FindObjectOfType<QuizGridList>();
        list.ShowWindow();
        var rows = Field<List<QuizGridItem>>(list, "quizGridItems");
        // Row 27 holds the 28th round, so a title on it means the list is filled.
        Until(() => Field<Text>(rows[27], "QuizTime").text.StartsWith("Quiz No 28"), "the rounds");
        // Carriage returns are stripped so the title check holds for either line ending.
        Assert.StartsWith("Quiz No 1\n", Field<Text>(rows[0], "QuizTime").text.Replace("\r", ""));
        var draw = Static_RuntimeVariable.Draw_Data.GameID;
        Assert.Equal(draw, Field<int>(list, "_selectedDrawID"));
        Assert.Equal(Static_RuntimeVariable.G100D.ActiveSeriesCnR, Field<int>(list, "_selectedSeriesID"));   // the viewer's series
        // The first round ended long before the draw: its answers are declared and marked.
        var marks = Field<List<GameObject>>(rows[0], "AnswerMarkA");
        Assert.Equal(1, marks.Count(m => m.activeSelf));
        // The marked answer's index equals the first digit of the row's quizCombi: a combi
        // starting with 2 lights mark 2.
        Assert.Equal(Field<Text>(rows[0], "quizCombi").text[0] - '0', marks.FindIndex(m => m.activeSelf));
        // The last round is not yet declared, so none of its marks show.
        Assert.DoesNotContain(Field<List<GameObject>>(rows[27], "AnswerMarkA"), m => m.activeSelf);

        System.Environment.SetEnvironmentVariable("GAME_SERVICE_URL", "http://127.0.0.1:1/");
        list.ButtonClickRefresh();
        // With the service unreachable, the refresh blanks every row to round 0 with an empty
        // combi.
        Until(() => Field<Text>(rows[0], "QuizTime").text.StartsWith("Quiz No 0"), "the rows to blank");
        Assert.All(rows, r => Assert.Equal("", Field<Text>(r, "quizCombi").text));
    }

    [Fact]
    public void QuestionAndHintCards_CodesBecomeShapes_BadCodesBlank()
    {
        OpenGame(GameType.Card_Joker);
        var row = Field<List<QuizGridItem>>(Object.FindObjectOfType<QuizGridList>(), "quizGridItems")[0];
        var question = Field<QuizQuestion>(row, "QuestionA");
        question.SetQuestion("A01B12A23B34A45B56A67B7");
        // The expected names show the format. Each letter-digit pair becomes one shape, with A
        // giving prefix 1 and B prefix 2, so A0 is blank10. Each lone digit between pairs becomes
        // its own shape, and 8 pairs plus 7 digits fill all 15.
        Assert.Equal("blank10,blank1,blank21,blank2,blank12,blank3,blank23,blank4,blank14,blank5,blank25,blank6,blank16,blank7,blank27", Shapes(question, "shapeList15"));
        question.SetQuestion("Z01B12A23B34A45B56A67B7");
        // An unknown leading letter, Z, blanks every shape.
        Assert.All(Field<List<Image>>(question, "shapeList15"), i => Assert.Equal("blank", i.sprite.name));

        var hint = Field<List<QuizSuggestion>>(row, "suggessionList")[0];
        hint.SetSuggession("A31B2");
        // A31B2 fills three of the seven hint shapes (A3, 1 and B2); the rest stay blank.
        Assert.Equal("blank13,blank1,blank22,blank,blank,blank,blank", Shapes(hint, "shapeList7"));
        hint.SetSuggession("A3");
        // A single pair is not enough, and all seven shapes stay blank.
        Assert.All(Field<List<Image>>(hint, "shapeList7"), i => Assert.Equal("blank", i.sprite.name));
    }
}

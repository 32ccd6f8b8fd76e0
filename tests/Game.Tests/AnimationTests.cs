/*
 * Drives whole draws of four game types through their result visuals and checks what each one
 * shows against the result drawn by the in-process server. Each test opens a game through the
 * harness, advances frames with Until, and reads private UI fields of the scene's components by
 * reflection through Get. The last test makes the server give no result, first by refusing a spin
 * and then by moving its clock back an hour, and checks that each visual shows the error dialog
 * and unlocks input.
 */
using System.Linq;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : Harness
{
    /// <summary>
    /// Reads the named field, public or not, and casts it to T. A name that is not found gives a
    /// null FieldInfo, so GetValue throws NullReferenceException rather than failing an assertion.
    /// </summary>
    private static T Get<T>(object owner, string field) { return (T)GameScenesField(owner, field).GetValue(owner); }

    private static System.Reflection.FieldInfo GameScenesField(object o, string name)
    {
        // Private fields declared on a base class are not found here, because the NonPublic flag
        // only reaches the runtime type's own private fields.
        return o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
    }

    [Fact]
    public void HorseRace_TheDrawnHorseWins_AndTheCycleGoesOn()
    {
        var gc = OpenGame(GameType.LCHorse);
        // The true argument also finds the race while its object is inactive, which it is until
        // the draw starts; Single fails unless there is exactly one.
        var race = Object.FindObjectsOfType<HorseRace>(true).Single();
        // Taken before the race runs, so the winner can be checked against this draw's result on
        // the server after Draw_Data has moved on to the next draw.
        var firstDraw = Static_RuntimeVariable.Draw_Data.GameID;
        Until(() => race.gameObject.activeSelf, "the race to start");
        // Checked before the winner panel opens: the name exists but stays hidden until its parent
        // panel is shown.
        Assert.False(Get<Text>(race, "WinHorseName").gameObject.activeInHierarchy);   // shows only with its panel
        Until(() => Get<GameObject>(race, "WinnerPanel").activeSelf, "the winner");
        var result = Server.ResultOf(firstDraw);
        Assert.Equal(result, race.Result);
        Assert.Equal(result, Get<Text>(race, "WinHorseCode").text);
        Assert.Equal(Static_Function.GetHorseNameByResult(result), Get<Text>(race, "WinHorseName").text);
        Assert.Equal("head" + result, Get<Image>(race, "WinHorseImg").sprite.name);
        var horses = Get<System.Collections.Generic.List<Horses>>(race, "HorseList");
        // The winning horse must end at x = -625, compared to one decimal place, and every other
        // horse must stay right of -400, so the winner is clearly ahead.
        Assert.Equal(-625f, horses.Single(h => h.HorseID == result).transform.localPosition.x, 1);
        Assert.All(horses.Where(h => h.HorseID != result), h => Assert.True(h.transform.localPosition.x > -400));
        // The winner's score card is moved to sibling index 0, the top of its list.
        Assert.Equal(0, race.GetComponentsInChildren<HorseScoreCard>(true).Single(c => c.HorseCode == result).transform.GetSiblingIndex());
        Assert.True(Get<Image>(race.GetComponentInChildren<HorseFinishCapture>(), "previewWindow").gameObject.activeSelf);   // the photo finish
        Until(() => Static_RuntimeVariable.Draw_Data.GameID != firstDraw, "the next draw");
        // The race window closes only after the next draw has been loaded.
        Until(() => !race.gameObject.activeSelf, "the race window to close");
    }

    [Fact]
    public void OneDMatrix_StopsOnTheDrawnResult_WithPrefixAndMultiplier()
    {
        var gc = OpenGame(GameType.G1D);
        var drawName = Static_RuntimeVariable.Draw_Data.DrawName;
        var matrix = gc.GetComponentInChildren<MatrixResult1D>(true);
        Until(() => matrix.gameObject.activeSelf, "the matrix");
        // LockUserInput going false is what marks the matrix as having stopped.
        Until(() => !Static_RuntimeVariable.LockUserInput, "the matrix to stop");
        // The result text is the draw name with the result appended, e.g. a name "A" and a result
        // "7" give "A7".
        Assert.Equal(drawName + Static_RuntimeVariable.Result_Data.Result, Get<Text>(matrix, "Result_Texts").text);
        Assert.Equal("-N", Get<Text>(matrix, "JackpotX_Text").text);
    }

    [Fact]
    public void LuckyCard_WinAnimationPlaysForABaharResult()
    {
        var gc = OpenGame(GameType.LCard);
        Commands.Click("GameController/Chips/Chip_10", "left");
        Commands.Click("GameController/Board/C1_KH", "left");
        gc.ButtonClick_ManualSpin();
        Until(() => !Static_RuntimeVariable.LockUserInput, "the deal");
        var win = Get<Animator>(gc.LCardWindow, "winAnimator");
        // The equality covers both directions: a result ending in "B" must fire the "win" trigger,
        // and any other result must not.
        Assert.Equal(Static_RuntimeVariable.Result_Data.Result.EndsWith("B"), win.Triggers.Contains("win"));
    }

    [Fact]
    public void NoResult_EachVisualReportsTheError_AndUnlocks()
    {
        var gc = OpenGame(GameType.LCard);
        // With a zero balance on the server the spin is refused, so the dealing path runs with no
        // result.
        Server.Retailers[0].Balance = 0;   // the server refuses the spin: no result to deal to
        Commands.Click("GameController/Chips/Chip_10", "left");
        Commands.Click("GameController/Board/C1_KH", "left");
        gc.ButtonClick_ManualSpin();
        Until(() => gc._ErrorDialog.gameObject.activeSelf, "the lucky card error");
        Until(() => !Static_RuntimeVariable.LockUserInput, "the deal to end");

        foreach (var type in new[] { GameType.G1D, GameType.LCHorse, GameType.G20D })
        {
            // Each game type is opened from a fresh sign-in, so it starts with its own draw
            // details.
            gc = OpenGame(type);
            Until(() => Static_RuntimeVariable.LockUserInput, "bets to close");
            Server.ClockOffset = System.TimeSpan.FromHours(-1);   // the server has not closed the draw
            Until(() => gc._ErrorDialog.gameObject.activeSelf, type + " error");
            Until(() => !Static_RuntimeVariable.LockUserInput, type + " to unlock");
            // The clock is restored before the next game type opens, so that game's draw can close
            // normally.
            Server.ClockOffset = System.TimeSpan.Zero;
        }
    }
}

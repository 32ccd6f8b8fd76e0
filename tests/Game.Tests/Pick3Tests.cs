/*
 * Drives the Pick3 play board and its keyboard. It checks how typed numbers become stakes in the
 * GameController's _CardList and its total, how a bet reaches the server and the printer, and what
 * the result preview shows. It also checks how shortcuts lead on to the 100D game. Fields are
 * filled through Commands.Set by their path under Pick3PlayBoard, and stakes are read back by
 * chance type and item.
 */
using System.Linq;
using Assets.scripts.common;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class Pick3Tests : Harness
{
    private static void Type(string field, string text) { Commands.Set("Pick3PlayBoard/" + field, text); }

    /// <summary>
    /// Single fails the test when no card, or more than one, matches the chance type and item.
    /// </summary>
    private static int Stake(GameController gc, int chance, string item) { return gc._CardList.Single(c => c.ChanceType == chance && c.Item == item).Quantity; }

    [Fact]
    public void Pick3_TypedNumbersAndRangesStakeTheirCards_AndABetPostsAndPrints()
    {
        var gc = OpenGame(GameType.GP3);
        var board = Object.FindObjectOfType<Pick3PlayBoard>();
        Type("Panel_Main/ST0", "123");
        Type("Panel_Main/FP0", "45");
        // Each typed number stakes 10 on its card: ST fields use chance type 1 and FP fields type
        // 3, so the total reads 20.
        Assert.Equal(10, Stake(gc, 1, "123"));
        Assert.Equal(10, Stake(gc, 3, "45"));
        Assert.Equal("20", gc._TotalPlacedText.text);
        Type("Panel_Main/ST0", "");   // an emptied field drops its stake
        Assert.Equal(0, Stake(gc, 1, "123"));
        Type("Panel_Main/ST1", "12a");   // text that is not a number is wiped
        Type("Panel_Main/FP1", "4x");
        // Both bad entries are wiped, so the joined text of ST1 and FP1 is empty.
        Assert.Equal("", Object.FindObjectsOfType<InputField>().Single(f => f.name == "ST1").text + Object.FindObjectsOfType<InputField>().Single(f => f.name == "FP1").text);
        Type("Panel_Main/ST0", "123");

        // Button 2 puts a random box number, chance type 2, into the first empty field, leaving
        // exactly one staked box card.
        board.RandomButtonClick(2);   // a random box number in the first empty field
        Assert.Equal(1, gc._CardList.Count(c => c.ChanceType == 2 && c.Quantity > 0));

        board.ChangePanel(false);   // the range panel starts clear
        Assert.Equal(0, gc._CardList.Sum(c => c.Quantity));
        // The range 120 to 125 stakes six straight cards at 10 each, 60 in all, the ticket total
        // checked below.
        Type("Panel_Range/STFrom", "120");
        Type("Panel_Range/STTo", "125");
        Assert.Equal(6, gc._CardList.Count(c => c.ChanceType == 1 && c.Quantity == 10));

        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 1, "the ticket");
        // One more step lets the slip print after the ticket is posted.
        Player.Step(0.05f);
        Assert.Equal(60m, Server.Tickets[0].Total);
        Assert.Contains("120 x 10", Printed());
    }

    [Fact]
    public void Pick3_ResultPreviewShowsTheLastDrawsBreakdown()
    {
        OpenGame(GameType.GP3);
        string Shown(string name) { return Object.FindObjectsOfType<Text>().Single(t => t.name == name).text; }
        // Waits until the schema is filled and the preview has text, since both arrive after the
        // scene opens.
        Until(() => Static_RuntimeVariable.P3ResultSchema.Count == 1000 && !string.IsNullOrEmpty(Shown("Result_ST")), "the preview");
        var last = Static_RuntimeVariable.Draw_Data.OldResultList[0].Result;
        Assert.Equal(last, Shown("Result_ST"));
        // FP shows the first two digits of the last result.
        Assert.Equal(last.Substring(0, 2), Shown("Result_FP"));
        int kinds = last.Distinct().Count();
        // The box label used depends on how many distinct digits the result has: for 112, with two
        // kinds, Result_BX2 must contain the reversed 211.
        Assert.Contains(new string(last.Reverse().ToArray()), Shown(kinds == 1 ? "Result_BX1" : kinds == 2 ? "Result_BX2" : "Result_BX3"));
        // With three distinct digits Result_AT1 reads NA; otherwise Result_AT3 does.
        Assert.Equal("NA", Shown(kinds == 3 ? "Result_AT1" : "Result_AT3"));
    }

    [Fact]
    public void Pick3_ArrowsMoveBetweenFields_AndABarcodeGoesToTheClaim()
    {
        var gc = OpenGame(GameType.GP3);
        Player.Step(0.05f);
        var start = EventSystemFocus();
        Input.PressKey(KeyCode.DownArrow);
        Player.Step(0.05f);
        // DownArrow moves the EventSystem selection to another field.
        Assert.NotEqual(start, EventSystemFocus());

        // A barcode typed into a number field goes to the claim instead of staking. An unknown one
        // shows the not-found message and clears the field.
        Type("Panel_Main/ST1", "Z999Z");
        Until(() => gc._PopupMessageBox.txtMessage.text == "Ticket not found", "the claim");
        Assert.Equal("", Object.FindObjectsOfType<InputField>().Single(f => f.name == "ST1").text);
    }

    private static string EventSystemFocus()
    {
        var focused = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        // Returns null when nothing is selected, so the comparison in the arrow test still works
        // if nothing was focused at the start.
        return focused == null ? null : focused.name;
    }

    [Fact]
    public void HundredDAndPick3Keyboards_ArrowsAndShortcutsReachTheTools()
    {
        var gc = OpenGame(GameType.GP3);
        Type("Panel_Main/ST0", "123");
        Input.PressKey(Static_Keyboard.Key_Double);
        Player.Step(0.05f);
        // Key_Double doubles the 10 stake to 20; Key_Clear then drops it to 0.
        Assert.Equal("20", gc._TotalPlacedText.text);
        Input.PressKey(Static_Keyboard.Key_Clear);
        Player.Step(0.05f);
        Assert.Equal("0", gc._TotalPlacedText.text);
        Input.PressKey(Static_Keyboard.Key_Claim);
        Player.Step(0.05f);
        // Claiming with no ticket given reports not found.
        Assert.Equal(Static_FixedVariable.Message_ClaimNotFound, gc._PopupMessageBox.txtMessage.text);
        Input.PressKey(Static_Keyboard.Key_NavGame);
        Player.Step(0.05f);
        Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Static_FixedVariable.SceneName_GM_100D, "the 100D scene");

        var before = Static_RuntimeVariable.Draw_Data;
        // The Pick3 draw data is replaced once 100D loads its own, so the wait keys on the
        // reference changing.
        Until(() => Static_RuntimeVariable.Draw_Data != before, "the 100D draw");
        Input.PressKey(KeyCode.RightArrow);
        Player.Step(0.05f);
        // RightArrow focuses the first 100D card, N0001.
        Assert.Equal("N0001", Object.FindObjectsOfType<CardsKeyboardHandler20D>().Single(k => k.IsFocused).name);
        var hundred = Object.FindObjectOfType<GameController100D>();
        foreach (var key in new[] { KeyCode.Alpha3, KeyCode.Keypad0 }) { Input.PressKey(key); Player.Step(0.05f); }
        // Typing 3 and then keypad 0 enters 30 in the focused card's field, and the bet then posts
        // a 30-point ticket.
        Assert.Equal("30", Object.FindObjectsOfType<CardsKeyboardHandler20D>().Single(k => k.IsFocused).GetComponentInChildren<InputField>().text);
        Input.PressKey(Static_Keyboard.Key_Bet);
        Until(() => Server.Tickets.Count == 1, "the 100D ticket");
        Assert.Equal(30m, Server.Tickets[0].Total);
    }
}

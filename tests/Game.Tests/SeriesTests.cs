/*
 * Drives the 20D betting board end to end: each test signs in and waits until the health bar
 * allows a bet. It then writes text straight into board cells by their scene path and reads the
 * result back from the controller's card list, totals text and popup. The series, family and copy
 * toggles, PageUp/PageDown and the arrow keys all act on that same controller. One test follows
 * the game button into the 100D scene, the result tests compare the matrix and old-result cards
 * with the draw the server recorded, and the last test checks the Pick 3 result cards.
 */
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class SeriesTests : Harness
{
    /// <summary>
    /// Returns the 20D controller only after its health bar allows a bet, so the tests can type
    /// into cells at once.
    /// </summary>
    private static GameController20D Open20D()
    {
        SignIn();
        var gc = Object.FindObjectOfType<GameController20D>();
        Until(() => gc._HealthBar.AllowBet(), "the 20D draw");
        return gc;
    }

    /// <summary>
    /// Builds the cell path from the item: the first two digits plus one give the series number. So
    /// "0012" writes to Series01/N0012 and "0105" writes to Series02/N0105, and the text lands in
    /// that cell's count field.
    /// </summary>
    private static void Type(string item, string text) { Commands.Set($"GameController20D/Board/Series{int.Parse(item.Substring(0, 2)) + 1:00}/N{item}/txtCount", text); }

    /// <summary>
    /// Single throws if no card, or more than one card, carries the item, so each lookup also
    /// checks that the item is unique on the board.
    /// </summary>
    private static PlayCards Card(GameController gc, string item) { return gc._CardList.Single(c => c.Item == item); }

    [Fact]
    public void After20DLogin_TypedCellsStakeTheCards_AndABetPostsAndPrints()
    {
        var gc = Open20D();
        Type("0012", "20");
        Type("0034", "15");
        Assert.Equal(20, Card(gc, "0012").Quantity);
        // 20 on 0012 plus 15 on 0034 give the 35 shown.
        Assert.Equal("35", gc._TotalPlacedText.text);
        Type("0056", "900");
        // The 900 typed is held to 500 on the card, and the limit message is raised.
        Assert.Equal(500, Card(gc, "0056").Quantity);
        Assert.Equal(Static_FixedVariable.Message_LimitExceeded, gc._PopupMessageBox.txtMessage.text);
        // Emptying the cell takes the 500 off again, so the ticket posted next totals 35 and holds
        // only the first two cards.
        Type("0056", "");
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 1, "the ticket");
        Player.Step(0.05f);
        Assert.Equal(35m, Server.Tickets[0].Total);
        Assert.Contains("0012 x 20", Printed());
        // The board is cleared after the bet, so the total goes back to 0.
        Assert.Equal("0", gc._TotalPlacedText.text);
    }

    [Fact]
    public void PageDownShowsTheNextSeries_ItsStakesAreKept_AndTheArrowsMoveOnIt()
    {
        var gc = Open20D();
        Input.PressKey(KeyCode.PageDown);
        Run(0.1f);
        // PageDown moves the focus from series 1 to series 2, and item 0105 typed below sits in
        // that series.
        Assert.Equal(2, gc.MultiSeries_FocusedChance);
        Type("0105", "10");
        Object.FindObjectsOfType<UnityEngine.UI.Toggle>().Single(t => t.name == "Series03").isOn = true;   // the shown series copies
        Assert.Equal(10, Card(gc, "0105").Quantity);
        // 0205 is the same cell in series 3, and it gets the 10 only because that series' toggle
        // was switched on.
        Assert.Equal(10, Card(gc, "0205").Quantity);
        Input.PressKey(KeyCode.RightArrow);
        Player.Step(0.05f);
        Assert.Equal("Series02", Object.FindObjectsOfType<CardsKeyboardHandler20D>().Single(k => k.IsFocused).transform.parent.name);
        Input.PressKey(KeyCode.PageUp);
        Player.Step(0.05f);
        // PageUp moves the focus back to series 1.
        Assert.Equal(1, gc.MultiSeries_FocusedChance);
    }

    [Fact]
    public void FamilyAndSeriesCopies_FollowTheirToggles()
    {
        var gc = Open20D();
        gc.checkFamily.isOn = true;
        Type("0012", "10");
        // The family of 12 (12, 17, 21, 26, 62, 67, 71, 76) in every series, as the 20D board copies it.
        Assert.Equal(new[] { "12", "17", "21", "26", "62", "67", "71", "76" }, gc._CardList.Where(c => c.Quantity == 10).Select(c => c.Item.Substring(2)).Distinct().OrderBy(i => i));
        Assert.Equal(160, gc._CardList.Count(c => c.Quantity == 10));   // eight numbers in twenty series
        // Turning family off and clearing leaves every card at zero before the copy-toggle part
        // begins.
        gc.checkFamily.isOn = false;
        gc.ButtonClick_Clear();

        foreach (var name in new[] { "Series01", "Series02" })   // series 1 (in focus) copies to series 2
            Object.FindObjectsOfType<UnityEngine.UI.Toggle>().Single(t => t.name == name).isOn = true;
        Type("0045", "10");
        Assert.Equal(10, Card(gc, "0145").Quantity);
        // 10 on 0045 plus its copy on 0145 give 20.
        Assert.Equal("20", gc._TotalPlacedText.text);
    }

    [Fact]
    public void ABarcodeTypedInACell_GoesToTheClaim()
    {
        var gc = Open20D();
        // A barcode shape typed into a count cell goes to the server as a claim instead of staking
        // the card; this barcode is unknown, and the card stays at 0.
        Type("0012", "Z999Z");
        Until(() => gc._PopupMessageBox.txtMessage.text == "Ticket not found", "the claim");
        Assert.Equal(0, Card(gc, "0012").Quantity);
    }

    [Fact]
    public void The100DBoard_FromTheGame_StakesSeries_AndTheMarketRate()
    {
        SignIn();
        Object.FindObjectOfType<GameController20D>().NavigateToGame();
        Until(() => SceneManager.GetActiveScene().name == Static_FixedVariable.SceneName_GM_100D, "the 100D scene");
        // The draw held before the scene change is kept, so the wait below ends only on a new draw
        // of the 100D type and not on the old 20D one.
        var before = Static_RuntimeVariable.Draw_Data;
        Until(() => Static_RuntimeVariable.Draw_Data != before && Static_RuntimeVariable.Draw_Data.GameTypeID == (int)GameType.G100D, "the 100D draw");
        var gc = Object.FindObjectOfType<GameController100D>();
        Commands.Set("GameController100D/Board/Series01/N0077/txtCount", "40");
        Assert.Equal(40, gc._CardList.Single(c => c.Item == "0077").Quantity);
        Assert.Equal("40", gc._TotalPlacedText.text);   // the 100D totals
        // The quantity and market texts are read from the first Text object in the scene with each
        // name.
        Assert.Equal("0", Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => t.name == "txtQnty_1").text);
        gc.MarketRateChange(false);
        Assert.Equal("20", Object.FindObjectsOfType<UnityEngine.UI.Text>().First(t => t.name == "txtMarket_1").text);
    }

    [Fact]
    public void SeriesKeyboard_ArrowsFocusCells_AndShortcutsReachTheTools()
    {
        var gc = Open20D();
        Input.PressKey(KeyCode.DownArrow);
        Player.Step(0.05f);
        Input.PressKey(KeyCode.RightArrow);
        Player.Step(0.05f);
        // Down and then Right from the starting focus land on cell N0011, and the cell's input
        // field takes keyboard focus too.
        var focused = Object.FindObjectsOfType<CardsKeyboardHandler20D>().Single(k => k.IsFocused);
        Assert.Equal("N0011", focused.name);   // row 1, column 1 of the first series
        Assert.True(focused.GetComponentInChildren<UnityEngine.UI.InputField>().isFocused);

        Type("0012", "20");
        // The clear shortcut removes the 20 staked on 0012, and the NavGame shortcut then loads
        // the same 100D scene as the game button.
        Input.PressKey(Static_Keyboard.Key_Clear);
        Player.Step(0.05f);
        Assert.Equal(0, Card(gc, "0012").Quantity);
        Input.PressKey(Static_Keyboard.Key_NavGame);
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_GM_100D, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The20DResults_TheMatrixStopsOnTheTwentyNumbers_AndTheCardsShowThem()
    {
        var gc = Open20D();
        var firstDraw = Static_RuntimeVariable.Draw_Data.GameID;
        var old = Static_RuntimeVariable.Draw_Data.OldResultList[0];
        Player.Step(0.05f);
        // The newest old-result card shows R_19 of the newest old result from its second character
        // on.
        Assert.Equal(old.R_19.Substring(1), gc._OldResult20DList[0].ResultText20.text);

        Until(() => gc._MatrixResult20D.gameObject.activeSelf, "the matrix");
        // The matrix is awaited in two steps, first shown and then input unlocked. Only then must
        // its texts equal, in order, the comma-separated result the server recorded for that draw.
        Until(() => !Static_RuntimeVariable.LockUserInput, "the matrix to stop");
        var drawn = Server.ResultOf(firstDraw).Split(',');
        var shown = gc._MatrixResult20D.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text).ToArray();
        Assert.Equal(drawn, shown);
        Until(() => Static_RuntimeVariable.Draw_Data.GameID != firstDraw, "the next draw");
        Player.Step(0.05f);
        // Once the next draw starts, the newest old-result card shows the first drawn number from
        // its second character on.
        Assert.Equal(drawn[0].Substring(1), gc._OldResult20DList[0].ResultText.text);
    }

    [Fact]
    public void ThePick3ResultCards_ShowTheLastDraws()
    {
        var gc = (GameControllerP3)OpenGame(GameType.GP3);
        Player.Step(0.05f);
        var last = Static_RuntimeVariable.Draw_Data.OldResultList;
        // The first five old results, in list order, must match the Pick 3 result cards one for
        // one.
        Assert.Equal(last.Take(5).Select(r => r.Result), gc._OldResultF3List.Select(c => c.ResultText.text));
    }
}

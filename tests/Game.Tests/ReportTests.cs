/*
 * Drives the report screens reached from a game: the sale report, the point log, the result
 * history and the ticket screen, plus the error dialog each one shows. Most tests first play the
 * two Card Joker tickets from Play, one kept and one cancelled, so totals and rows can be checked
 * against known amounts. Open loads a scene and steps two frames before the test looks at it. The
 * screens' close and navigation keys return to the game's scene, found through
 * SceneNameByGameTypeID.
 */
using System;
using System.Linq;
using Assets.scripts.Games;
using Assets.scripts.Utility;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class ReportTests : Harness
{
    /// <summary>Two tickets on Card Joker: 20 points on KH and QS, and 30 on KH, QS and JC,
    /// which is cancelled.</summary>
    private (GameServer.Ticket kept, GameServer.Ticket cancelled) Play(GameController gc)
    {
        // Chip 10 is picked once and stays selected, so every card clicked in both tickets stakes
        // 10.
        Commands.Click("GameController/Chips/Chip_10", "left");
        foreach (var c in new[] { "KH", "QS" }) Commands.Click("GameController/Board/C1_" + c, "left");
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 1, "the first ticket");
        Player.Step(0.05f);
        foreach (var c in new[] { "KH", "QS", "JC" }) Commands.Click("GameController/Board/C1_" + c, "left");
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 2, "the second ticket");
        Player.Step(0.05f);
        // The cancel acts on the barcode typed into the ticket field, here the second ticket's.
        gc._txtTicketNo.Type(Server.Tickets[1].Barcode);
        gc.ToolsBtnClick_Cancel();
        Until(() => Server.Tickets[1].Cancelled, "the cancel");
        return (Server.Tickets[0], Server.Tickets[1]);
    }

    /// <summary>
    /// Joins every Text under root with "|", so a grid row can be matched as one string.
    /// </summary>
    private static string Texts(Component root) { return string.Join("|", root.GetComponentsInChildren<Text>().Select(t => t.text)); }

    private static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Player.Step(0.05f);
        Player.Step(0.05f);
    }

    [Fact]
    public void SaleReport_RowsAndTotalsFollowTheTickets_AndPrints()
    {
        var gc = OpenGame(GameType.Card_Joker);
        Play(gc);
        Open(Static_FixedVariable.scene_Reports);
        var report = UnityEngine.Object.FindObjectOfType<RetailerReport>();
        // Only the kept 20 counts as sale and the cancelled 30 is left out, so TextTotalNTP is 20
        // as well.
        Until(() => report.TextTotalSale.text == "20.00", "the report");
        Assert.Equal("0.00", report.TextTotalClaim.text);
        Assert.Equal("20.00", report.TextTotalNTP.text);
        // The day's row holds today's date, then 20, 0 and 20, matching the totals.
        Assert.Contains(DateTime.Now.ToString("dd-MM-yyyy") + "|20|0|20", Texts(report.grid));
        report.PrintReport();
        Assert.Contains("----- SALE REPORT -----", Printed());
        Assert.Contains("Sale: 20", Printed());

        report.ShowReport((int)RetailerReport.ReportDate.Yesterday);
        Until(() => report.TextTotalSale.text == "0.00", "the empty day");
        var printed = Printed();
        report.PrintReport();
        // Printing an empty day adds nothing, so the printed text is unchanged.
        Assert.Equal(printed, Printed());   // nothing to print
    }

    [Fact]
    public void SaleReport_PresetsPickTheirDates()
    {
        OpenGame(GameType.Card_Joker);
        Open(Static_FixedVariable.scene_Reports);
        var report = UnityEngine.Object.FindObjectOfType<RetailerReport>();
        var today = DateTime.Now.Date;
        // Days since Monday: Sunday (0) gives 6, Monday (1) gives 0 and Wednesday (3) gives 2.
        int sinceMonday = ((int)today.DayOfWeek + 6) % 7;
        // Last week runs from the Monday before this week's Monday to the Sunday just before it;
        // on a Wednesday that is 9 to 3 days back. Last month runs from its first day to the day
        // before this month's first.
        var expected = new (RetailerReport.ReportDate, DateTime, DateTime)[]
        {
            (RetailerReport.ReportDate.Today, today, today),
            (RetailerReport.ReportDate.Yesterday, today.AddDays(-1), today.AddDays(-1)),
            (RetailerReport.ReportDate.ThisWeek, today.AddDays(-sinceMonday), today),
            (RetailerReport.ReportDate.LastWeek, today.AddDays(-sinceMonday - 7), today.AddDays(-sinceMonday - 1)),
            (RetailerReport.ReportDate.ThisMonth, new DateTime(today.Year, today.Month, 1), today),
            (RetailerReport.ReportDate.LastMonth, new DateTime(today.Year, today.Month, 1).AddMonths(-1), new DateTime(today.Year, today.Month, 1).AddDays(-1)),
        };
        foreach (var (preset, from, to) in expected)
        {
            report.ShowReport((int)preset);
            // Pairing each date with its preset makes a failure name the preset.
            Assert.Equal((preset, from), (preset, report.DateFrom.SelectedDate));
            Assert.Equal((preset, to), (preset, report.DateTo.SelectedDate));
        }
        // A custom range set on both pickers is shown through DateRange, whose label starts with
        // the from date.
        report.DateFrom.SelectedDate = today.AddDays(-3);
        report.DateTo.SelectedDate = today.AddDays(-2);
        report.ShowReport((int)RetailerReport.ReportDate.DateRange);
        Until(() => report.TextDateRange.text.StartsWith(today.AddDays(-3).ToString("dd-MM-yyyy")), "the range");

        Input.PressKey(Static_Keyboard.Key_Close);
        Player.Step(0.05f);
        Player.Step(0.05f);
        // Key_Close leaves the report for the Card Joker scene.
        Assert.Equal(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.Card_Joker), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PointLog_NewestFirst_ColouredByAddOrMinus_WithTotals()
    {
        var gc = OpenGame(GameType.Card_Joker);
        Play(gc);
        Open(Static_FixedVariable.SceneName_LogReport);
        var log = UnityEngine.Object.FindObjectOfType<PointLog>();
        // The point log counts both bets, 20 and 30, as sale, so its total is 50 and the cancel
        // does not lower it.
        Until(() => log.TextTotalSale.text == "Total Sale: 50.00", "the point log");
        Assert.Equal("Total Claim: 0.00", log.TextTotalWin.text);
        Assert.Equal("Sale - Claim: 50.00", log.EndPoint.text);
        var types = log.GetComponentsInChildren<Text>().Where(t => t.name == "TicketAdjType").Select(t => t.text).ToList();
        // Rows run newest first: the cancel, then the two bets.
        Assert.Equal(new[] { "Ticket Cancel", "Ticket Bet", "Ticket Bet" }, types);
        // A row counts as green when its green channel exceeds red; of the three rows, only the
        // cancel row, which adds points back, does.
        var colours = log.GetComponentsInChildren<Image>().Where(i => i.name == "BackgroundImage").Select(i => i.color.g > i.color.r).ToList();
        Assert.Equal(new[] { true, false, false }, colours);

        Input.PressKey(Static_Keyboard.Key_Close);
        Player.Step(0.05f);
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.Card_Joker), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResultHistory_ShowsTheDaysResultsNewestFirst_AsTheGameShowsThem()
    {
        OpenGame(GameType.G1D);
        Open(Static_FixedVariable.scene_Results);
        var history = UnityEngine.Object.FindObjectOfType<ResultHistory>();
        Until(() => history.GetComponentsInChildren<Text>().Any(t => t.name == "Result00"), "the results");
        var shown = history.GetComponentsInChildren<Text>().Where(t => t.name == "Result00").Select(t => t.text).ToList();
        // The expected rows are the day's draws up to the server's current time, newest first,
        // each shown as the draw name followed by its result.
        var draws = Server.DayDraws((int)GameType.G1D, Server.Now).Where(d => d.time <= Server.Now).OrderByDescending(d => d.time).ToList();
        Assert.Equal(draws.Select(d => GameServer.Rules.DrawName(d.id) + Server.ResultOf(d.id)), shown);
        Static_RuntimeVariable.Common_Request.AuthToken = "ended";   // refused: no rows of the last date stay
        history.LoadResult();
        Until(() => history._ErrorDialog.gameObject.activeSelf, "the refusal");
        // After the refusal, no rows remain from the earlier load.
        Assert.DoesNotContain(history.GetComponentsInChildren<Text>(), t => t.name == "Result00");
        history.OnSystemError_Handler(Assets.scripts.Utility.ErrorCategory.Warning);

        Input.PressKey(Static_Keyboard.Key_NavGame);
        Player.Step(0.05f);
        // Key_NavGame goes back to the G1D scene.
        Assert.Equal(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.G1D), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TicketScreen_ListsClaimsCancelsReprintsAndShowsDetails()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var (kept, cancelled) = Play(gc);
        Commands.Click("GameController/Chips/Chip_10", "left");
        foreach (var c in new[] { "KH", "QS" }) Commands.Click("GameController/Board/C1_" + c, "left");
        gc.ButtonClick_Bet();
        // A third, open ticket of 20 on KH and QS gives the screen one ticket in each state.
        Until(() => Server.Tickets.Count == 3, "the third ticket");
        var open = Server.Tickets[2];
        Player.Step(0.05f);
        gc.ToolsBtnClick_Reports();
        Player.Step(0.05f);
        var screen = UnityEngine.Object.FindObjectOfType<TicketDetails>();
        var grid = UnityEngine.Object.FindObjectOfType<TicketGridAdapter>();
        Until(() => grid.Data != null && grid.Data.Count == 3, "the ticket list");
        // The grid lists newest first: open, cancelled, kept.
        Assert.Equal(new[] { open.TicketID, cancelled.TicketID, kept.TicketID }, grid.Data.Select(t => t.TicketID));

        // Cell0 is the open ticket; cancelling it also prints a cancel slip.
        Commands.Click("TicketDetails/_TicketGrid/Cell0/CancelBtn", "left");
        Until(() => open.Cancelled, "the cancel");
        Until(() => Printed().Contains("----- CANCEL -----"), "the cancel slip");
        // Cell2 is the kept ticket. Reprinting marks its slip DUPLICATE, and its KH line follows
        // that mark.
        Commands.Click("TicketDetails/_TicketGrid/Cell2/PrintBtn", "left");
        Until(() => Printed().Contains("DUPLICATE"), "the duplicate");
        Assert.Contains("KH x 10", Printed().Substring(Printed().IndexOf("DUPLICATE")));

        Commands.Click("TicketDetails/_TicketGrid/Cell2/DetailsBtn", "left");
        var details = UnityEngine.Object.FindObjectOfType<TicketItemDetails>();
        Until(() => details.GetComponentsInChildren<Text>().Count(t => t.name == "Item") == 2, "the ticket's lines");
        // Sorted so the order of the detail lines does not matter.
        Assert.Equal(new[] { "KH", "QS" }, details.GetComponentsInChildren<Text>().Where(t => t.name == "Item").Select(t => t.text).OrderBy(t => t));

        Until(() => Server.ResultOf(kept.GameID) != null, "the draw");   // the clock runs on: KH or QS may win
        // The expected win sums the pay rule for both 10-point lines against the drawn result. It
        // decides which message and which slip to expect.
        var win = GameServer.Rules.Pay((int)GameType.Card_Joker, 1, "KH", 10, Server.ResultOf(kept.GameID)) + GameServer.Rules.Pay((int)GameType.Card_Joker, 1, "QS", 10, Server.ResultOf(kept.GameID));
        Commands.Click("TicketDetails/_TicketGrid/Cell2/ClaimBtn", "left");
        var popup = UnityEngine.Object.FindObjectsOfType<popupScript>(true).First();
        Until(() => popup.txtMessage.text == (win > 0 ? $"Claimed {win} points" : "Better luck next time"), "the claim");
        Assert.Equal(win > 0, Printed().Contains("----- CLAIM -----"));
        screen.ButtonClick_AllClaimTicket();
        // Nothing is left to claim, with one ticket claimed and two cancelled, so claim-all
        // reports 0 tickets.
        Until(() => popup.txtMessage.text == "Claimed 0 tickets, 0 points", "the claim-all");
        var balance = Static_RuntimeVariable.Retailer_Data.Balance;
        Static_RuntimeVariable.Common_Request.AuthToken = "ended";   // the session ended: refused
        screen.ButtonClick_AllClaimTicket();
        Until(() => popup.txtMessage.text == "Session expired, please log in again", "the refusal");
        // The refused claim leaves the balance as it was.
        Assert.Equal(balance, Static_RuntimeVariable.Retailer_Data.Balance);

        var tabs = UnityEngine.Object.FindObjectOfType<TabController>();
        // Tab 2 brings up the result history.
        tabs.ButtonMouseClick(2);
        Assert.True(UnityEngine.Object.FindObjectOfType<ResultHistory>() != null);

        screen.ButtonClick_BackToGame();
        Player.Step(0.05f);
        // Back to game returns to the Card Joker scene.
        Assert.Equal(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.Card_Joker), SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReportScreens_ErrorDialogGoesWhereItsCategorySays()
    {
        OpenGame(GameType.Card_Joker);
        // Each report scene is checked in turn with the same two dialogs.
        foreach (var scene in new[] { Static_FixedVariable.scene_Reports, Static_FixedVariable.scene_Results, Static_FixedVariable.SceneName_LogReport, Static_FixedVariable.SceneName_TicketDetails })
        {
            Open(scene);
            var box = UnityEngine.Object.FindObjectOfType<ErrorMessageBox>(true);
            box.ShowError("c", "d", ErrorSeverity.Warning, "Ok", ErrorCategory.Warning);
            box.btnOk.onClick.Invoke();
            // A Warning dismissed with OK only hides the box, and the scene stays.
            Assert.False(box.gameObject.activeSelf);
            Player.Step(0.05f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            box.ShowError("c", "d", ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
            box.btnOk.onClick.Invoke();
            Player.Step(0.05f);
            // OK on an Ethernet error leads to the login scene, and the next pass opens its own
            // scene from there.
            Assert.Equal(Static_FixedVariable.SceneName_Login, SceneManager.GetActiveScene().name);
        }
    }
}

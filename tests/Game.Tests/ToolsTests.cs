/*
 * Exercises the game's ticket tools against the server: claim, cancel, reprint, advance betting,
 * the claim window with its scanner, logout, and navigation together with the error dialog. The
 * helpers stake by clicking a chip and then each card by its scene path. They post the ticket and
 * return the server's record of it, so a test can feed that barcode back into claim or cancel.
 * UntilDrawn lets a test wait past one draw's close and result before it claims, or tries to
 * cancel, against a drawn game.
 */
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Games;
using Assets.scripts.Utility;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class ToolsTests : Harness
{
    /// <summary>
    /// The chip is clicked first so that every card clicked after it takes that chip's value. Each
    /// card is reached through the path of the active object that holds its game object.
    /// </summary>
    private static void Stake(GameController gc, int chip, params string[] items)
    {
        Commands.Click($"GameController/Chips/Chip_{chip}", "left");
        foreach (var item in items)
            Commands.Click(Player.ActiveObjects().First(o => o.obj == gc._CardList.Single(c => c.Item == item).gameObject).path, "left");
    }

    /// <summary>Stakes the cards and posts the ticket; gives the server's record of it.</summary>
    private GameServer.Ticket Bet(GameController gc, params string[] items)
    {
        // Counting the tickets first lets the wait end on the new ticket even when the same test
        // has already posted others; the step afterwards lets the screen take the response before
        // the record is returned.
        int before = Server.Tickets.Count;
        Stake(gc, 10, items);
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count > before, "the ticket");
        Player.Step(0.05f);
        return Server.Tickets.Last();
    }

    private static void UntilDrawn(GameController gc)
    {
        // Waits for the lock first and then for its release; waiting only for the release would
        // pass at once while bets are still open.
        Until(() => Static_RuntimeVariable.LockUserInput, "bets to close");
        Until(() => !Static_RuntimeVariable.LockUserInput, "the result");
    }

    [Fact]
    public void ClaimFromTheGame_PaysAWinner_AndGivesTheServersWordOtherwise()
    {
        var gc = OpenGame(GameType.Card_Joker);
        // All twelve cards staked at 10 cover every result, so this ticket always wins and its
        // claim pays 120. The KH ticket wins only when KH is drawn.
        var all = Bet(gc, Static_ResultList.ResultList_12.ToArray());
        var none = Bet(gc, "KH");
        UntilDrawn(gc);
        var result = Server.ResultOf(all.GameID);
        var balance = Static_RuntimeVariable.Retailer_Data.Balance;

        // The barcode key on both sides marks the typed text as a scan, and the claim key then
        // sends it.
        gc._txtTicketNo.Type(Static_Keyboard.Key_Barcode + all.Barcode + Static_Keyboard.Key_Barcode);
        Input.PressKey(Static_Keyboard.Key_Claim);
        Until(() => Static_RuntimeVariable.Retailer_Data.Balance == balance + 120, "the claim");
        Assert.Equal("Claimed 120 points", gc._PopupMessageBox.txtMessage.text);
        // The balance text shows two decimals.
        Assert.Equal((balance + 120).ToString("0.00"), gc._HealthBar.txtBalance.text);
        Assert.Equal("", gc._txtTicketNo.text);

        gc._txtTicketNo.Type(none.Barcode);
        gc.ToolsBtnClick_Claim();
        var expected = result == "KH" ? "Claimed 120 points" : "Better luck next time";
        Until(() => gc._PopupMessageBox.txtMessage.text == expected, "the second claim");
        // A barcode the server does not know gets the not-found answer.
        gc._txtTicketNo.Type("999");
        gc.ToolsBtnClick_Claim();
        Until(() => gc._PopupMessageBox.txtMessage.text == "Ticket not found", "the unknown ticket");
    }

    [Fact]
    public void Cancel_RefundsAnOpenDraw_AndRefusesAClosedOne()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var open = Bet(gc, "KH", "QS");
        gc._txtTicketNo.Type(open.Barcode);
        Input.PressKey(Static_Keyboard.Key_CancelTicket);
        Until(() => gc._PopupMessageBox.txtMessage.text == Static_FixedVariable.Message_CancelSuccedded, "the cancel");
        // KH and QS at 10 each cost 20, and the refund brings the balance back to 5000.00.
        Assert.Equal("5000.00", gc._HealthBar.txtBalance.text);
        Assert.True(open.Cancelled);

        var closed = Bet(gc, "KH");
        // A ticket whose draw has been drawn is refused, and it stays uncancelled.
        UntilDrawn(gc);
        gc._txtTicketNo.Type(closed.Barcode);
        gc.ToolsBtnClick_Cancel();
        Until(() => gc._PopupMessageBox.txtMessage.text == "Draw is closed, the ticket cannot be cancelled", "the refusal");
        Assert.False(closed.Cancelled);
    }

    [Fact]
    public void Reprint_PrintsTheLastTicketAsADuplicate()
    {
        var gc = OpenGame(GameType.G1D);
        var ticket = Bet(gc, "7");
        gc.ReprintLastTicket();
        Until(() => Printed().Contains("DUPLICATE"), "the duplicate slip");
        var duplicate = Printed().Substring(Printed().IndexOf("DUPLICATE"));
        // The duplicate slip lists the stake as the draw name plus "7 x 10", with the barcode
        // between Z marks.
        Assert.Contains(Static_RuntimeVariable.Draw_Data.DrawName + "7 x 10", duplicate);
        Assert.Contains($"Z{ticket.Barcode}Z", duplicate);
    }

    [Fact]
    public void Advance_SelectsDrawsMultipliesTotals_AndPostsOneTicketPerDraw()
    {
        var gc = OpenGame(GameType.Card_Joker);
        gc.ButtonClick_Advance();
        var advance = Object.FindObjectOfType<AdvanceController>();
        Until(() => advance.GetComponentsInChildren<UnityEngine.UI.Toggle>().Length == 30, "the draw list");

        var toggles = advance.GetComponentsInChildren<UnityEngine.UI.Toggle>();
        toggles[0].isOn = true;
        toggles[1].isOn = true;
        // Each ticked draw adds one to the count, and typing 3 in the box sets the count to 3
        // directly.
        Assert.Equal(2, Static_RuntimeVariable.AdvanceSelectedCount);
        advance.TypeBox_TextChanged("3");
        Assert.Equal(3, Static_RuntimeVariable.AdvanceSelectedCount);

        Stake(gc, 10, "KH");
        // The total multiplies the stake by the selected draws: 10 × 3 = 30.
        Assert.Equal("30", gc._TotalPlacedText.text);
        advance.ConfirmAdvanceSelection();
        Assert.False(advance.gameObject.activeSelf);
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 3, "three tickets");
        Player.Step(0.05f);
        Assert.Equal(3, Server.Tickets.Select(t => t.GameID).Distinct().Count());
        // Three tickets on three different draws give three ticket headings in the print, and the
        // count resets to 0. The balance falls by 30, from 5000.00 to 4970.00.
        Assert.Equal(3, Printed().Split("----- TICKET -----").Length - 1);
        Assert.Equal(0, Static_RuntimeVariable.AdvanceSelectedCount);
        Assert.Equal("4970.00", gc._HealthBar.txtBalance.text);

        // Thirty draws on, every cached draw has passed: the cache empties and is fetched again.
        Server.ClockOffset = System.TimeSpan.FromSeconds(30 * Server.DrawIntervalSeconds);
        // The server clock and the held draw time both move thirty intervals ahead, past every
        // draw in the advance list.
        Static_RuntimeVariable.Draw_Data.DrawTime = Static_RuntimeVariable.Draw_Data.DrawTime.AddSeconds(30 * Server.DrawIntervalSeconds);
        gc.ButtonClick_Advance();
        Run(0.2f);
        // Opening the advance panel then empties the cache of passed draws; two more presses bring
        // back a fresh list of thirty.
        Assert.Empty(Static_RuntimeVariable.AdvanceDrawData);
        gc.ButtonClick_Advance();
        gc.ButtonClick_Advance();
        Until(() => advance.GetComponentsInChildren<UnityEngine.UI.Toggle>().Length == 30, "the fresh draw list");
    }

    [Fact]
    public void ClaimWindow_OpensCloses_ClaimsCancels_AndTakesTheCamerasCode()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var open = Bet(gc, "KH");
        var window = Object.FindObjectsOfType<ClaimWindow>(true).Single();
        // The lowercase z marks around the barcode are stripped before it is put into the field.
        window.ShowWindowWithTicketID("z" + open.Barcode + "z");
        Assert.True(window.gameObject.activeSelf);
        Assert.Equal(open.Barcode, window._BarcodeField.text);
        window.CancelProcess();
        Until(() => Printed().Contains("----- CANCEL -----"), "the cancel slip");
        Assert.Contains($"Ticket: {open.Barcode}", Printed());

        var all = Bet(gc, Static_ResultList.ResultList_12.ToArray());
        UntilDrawn(gc);
        var scanner = window.GetComponentInChildren<QRCodeDecodeController>();
        Assert.True(scanner.e_DeviceController.isPlaying);   // opening the window starts the camera
        // Decoding fills the barcode field and stops the camera.
        scanner.Decode(all.Barcode);
        Assert.Equal(all.Barcode, window._BarcodeField.text);
        Assert.False(scanner.e_DeviceController.isPlaying);
        window.ClaimProcess();
        Until(() => Printed().Contains("----- CLAIM -----"), "the claim slip");
        // The all-cards ticket wins 120, and the claim slip prints that amount.
        Assert.Contains("Claimed: 120", Printed());

        Input.PressKey(Static_Keyboard.Key_Close);
        Player.Step(0.05f);
        Assert.False(window.gameObject.activeSelf);
    }

    [Fact]
    public void Logout_ReturnsToLogin_AndEndsTheSession()
    {
        var gc = OpenGame(GameType.Card_Joker);
        gc.BackToLoginScene();
        Until(() => SceneManager.GetActiveScene().name == Static_FixedVariable.SceneName_Login, "the login scene");
        // Logout ends the server session and resets the retailer ID and the auth token.
        Assert.Empty(Server.Sessions);
        Assert.Equal(0, Static_RuntimeVariable.Retailer_Data.ID);
        Assert.Equal("", Static_RuntimeVariable.Common_Request.AuthToken);
    }

    [Fact]
    public void Navigation_LoadsEachScene_AndTheErrorDialogGoesWhereItsCategorySays()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var expected = new (string, string)[]
        {
            ("ToolsBtnClick_Ticket", Static_FixedVariable.scene_Reports), ("ToolsBtnClick_Settings", Static_FixedVariable.SceneName_Settings),
            ("ToolsBtnClick_Log", Static_FixedVariable.SceneName_LogReport), ("ToolsBtnClick_Password", Static_FixedVariable.scene_Password),
            ("ToolsBtnClick_Reports", Static_FixedVariable.SceneName_TicketDetails), ("NavigateToGame", Static_FixedVariable.SceneName_GM_100D),
            ("NavigateToResult", Static_FixedVariable.scene_Results), ("NavigateToReport", Static_FixedVariable.scene_Reports),
            ("NavigateToHistory", Static_FixedVariable.scene_History),
        };
        foreach (var (navigate, scene) in expected)
        {
            // Each action starts from a freshly loaded Joker scene, since the action before it
            // left the game.
            Commands.Game("Card_Joker");
            Player.Step(0.05f);
            Commands.Call("GameController." + navigate, null);
            Player.Step(0.05f);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
        }
        Commands.Game("Card_Joker");
        Player.Step(0.05f);
        // The controller is looked up again after each scene load, because the earlier one
        // belonged to the scene that was unloaded.
        gc = Object.FindObjectOfType<GameController>();
        // A Danger error from the system handler leaves the game scene in place.
        gc.OnSystemError_Handler(ErrorCategory.Danger);
        Player.Step(0.05f);
        Assert.Equal(SceneName(GameType.Card_Joker), SceneManager.GetActiveScene().name);
        gc = Object.FindObjectOfType<GameController>();
        gc._ErrorDialog.ShowError("c", "d", ErrorSeverity.Warning, "Ok", ErrorCategory.Warning);
        gc._ErrorDialog.btnOk.onClick.Invoke();
        // A Warning dialog closes on Ok and stays in the game, while an Ethernet dialog whose
        // button says Login leads to the login scene.
        Assert.False(gc._ErrorDialog.gameObject.activeSelf);
        Player.Step(0.05f);
        Assert.Equal(SceneName(GameType.Card_Joker), SceneManager.GetActiveScene().name);
        gc._ErrorDialog.ShowError("c", "d", ErrorSeverity.Danger, "Login", ErrorCategory.Ethernet);
        gc._ErrorDialog.btnOk.onClick.Invoke();
        Player.Step(0.05f);
        Assert.Equal(Static_FixedVariable.SceneName_Login, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Maps a game type to its scene name through its numeric ID.
    /// </summary>
    private static string SceneName(GameType t) { return Static_FixedVariable.SceneNameByGameTypeID((int)t); }
}

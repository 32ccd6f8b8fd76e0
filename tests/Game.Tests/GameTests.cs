/*
 * Plays the betting screens end to end through the harness: staking with chips and clicks, the
 * board tools, bet refusals, posting and printing a ticket, claims, the lucky card spin, the draw
 * cycle, keyboard shortcuts and the board layouts of particular games. Card clicks go through
 * Commands by the object's scene path, as host input would, while the tool buttons are called
 * directly on GameController. Each test signs in and opens its game anew through OpenGame, then
 * waits with Until on static program state or on the server's records.
 */
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class GameTests : Harness
{
    /// <summary>
    /// A card is identified by its item and its chance type together, because the same item can
    /// appear under more than one chance. Triple Chance cards use chance 3; every other board uses
    /// the default of 1. Single fails if no card, or more than one, matches.
    /// </summary>
    private static PlayCards Card(GameController gc, string item, int chance = 1)
    {
        return gc._CardList.Single(c => c.Item == item && c.ChanceType == chance);
    }

    /// <summary>
    /// Finds the component's object among the player's active objects and returns its scene path;
    /// First throws if the object is not active.
    /// </summary>
    private static string Path(Component c) { return Player.ActiveObjects().First(o => o.obj == c.gameObject).path; }

    /// <summary>
    /// "left" adds one chip to the card, "right" takes one off and "long" clears the card, as the
    /// staking test shows.
    /// </summary>
    private static void Click(Component c, string kind = "left") { Commands.Click(Path(c), kind); }

    /// <summary>
    /// Picks a chip by its button path, e.g. 50 gives "GameController/Chips/Chip_50".
    /// </summary>
    private static void Chip(GameController gc, int value) { Commands.Click($"GameController/Chips/Chip_{value}", "left"); }

    [Fact]
    public void DrawCycle_BetClosesSpinsLandsPaysAndLoadsTheNextDraw()
    {
        var gc = OpenGame(GameType.European_Roulette);
        var firstDraw = Static_RuntimeVariable.Draw_Data.GameID;
        // European roulette has 37 pockets, so 10 on each stakes 370 in total.
        foreach (var item in Static_ResultList.ResultList_ER) Click(Card(gc, item));   // 10 on every pocket
        gc.ButtonClick_Bet();
        // The seeded balance is 5000, so the ticket is confirmed once the balance reads 4630.
        Until(() => Static_RuntimeVariable.Retailer_Data.Balance == 5000 - 370, "the ticket");

        Until(() => Static_RuntimeVariable.LockUserInput, "bets to close");
        Until(() => Static_RuntimeVariable.Result_Data != null && !string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result), "the result");
        var result = Static_RuntimeVariable.Result_Data.Result;
        Assert.Equal(Server.ResultOf(firstDraw), result);
        Until(() => !Static_RuntimeVariable.LockUserInput, "the wheel to land");
        // Brings the angle into [0, 360) even when the remainder is negative: -30 % 360 is -30,
        // plus 360 gives 330, and % 360 leaves 330.
        var wheel = (gc._ResultWheel.transform.eulerAngles.z % 360 + 360) % 360;
        // Accepts a stop within one degree of zero on either side of the wrap.
        Assert.True(wheel < 1 || wheel > 359, $"wheel at {wheel}");   // a whole turn: the ball's angle is its pocket's

        Assert.Equal(370m, Static_RuntimeVariable.Result_Data.WinPoint);   // the winning pocket pays 37 times
        Assert.Equal(result, gc._ResultWheel.transform.Find("CenterResult").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Winner", Card(gc, result).GetComponent<Animator>().Triggers);
        Assert.Equal("370", gc.txtWinPoint.text);
        Until(() => Static_RuntimeVariable.Draw_Data.GameID != firstDraw, "the next draw");
        // Once the next draw loads, the result just drawn heads the list of old results.
        Assert.Equal(result, gc._OldResultList[0].ResultText.text);
    }

    [Fact]
    public void EnteringAGame_ShowsDrawResultsBalance_AndCountsDown()
    {
        var gc = OpenGame(GameType.European_Roulette);
        var last = Static_RuntimeVariable.Draw_Data.OldResultList[0].Result;
        Assert.Equal(last, gc._OldResultList[0].ResultText.text);
        Assert.Equal(Static_Function.RouletteColorByResult(last, false, true), gc._OldResultList[0].ResultText.color);
        // The screen dump lists each shown text as "path: text", so this checks that the preview
        // board displays the last result.
        Assert.Contains($"GameController/_ResultWheel/RltPreviewBoard/ResultText: {last}", Screen());
        // The seeded balance, formatted with two decimals.
        Assert.Equal("5000.00", gc._HealthBar.txtBalance.text);
        var before = gc._HealthBar.txtTimer.text;
        // Two seconds of engine time are forty 0.05 s frames, enough for the countdown text to
        // change.
        Run(2);
        Assert.NotEqual(before, gc._HealthBar.txtTimer.text);
    }

    [Fact]
    public void Staking_AddsSubtractsClears_AndKeepsLimits()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var card = Card(gc, "KH");
        Chip(gc, 50);
        Click(card);
        Click(card);
        // Two clicks with the 50 chip stake 100, and the placed total follows.
        Assert.Equal(100, card.Quantity);
        Assert.Equal("100", gc._TotalPlacedText.text);
        Click(card, "right");
        Assert.Equal(50, card.Quantity);
        Click(card, "long");
        Assert.Equal(0, card.Quantity);

        Chip(gc, 100);
        for (int i = 0; i < 6; i++) Click(card);
        // Six clicks of 100 would stake 600, but the card stops at 500 and the limit message is
        // shown.
        Assert.Equal(500, card.Quantity);
        Assert.Equal(Static_FixedVariable.Message_LimitExceeded, gc._PopupMessageBox.txtMessage.text);

        Chip(gc, 1);
        var other = Card(gc, "QS");
        Click(other);
        Assert.Equal(0, other.Quantity);   // below the minimum of 5
        Assert.Equal(Static_FixedVariable.Message_LimitLow, gc._PopupMessageBox.txtMessage.text);

        Chip(gc, 10);
        // With erase on, a left click clears the card, here the 500 staked above, instead of
        // adding a chip.
        gc._EraseButton.ButtonClick();
        Click(card);
        Assert.Equal(0, card.Quantity);
        Assert.Equal("0", gc._TotalPlacedText.text);
    }

    [Fact]
    public void BoardTools_ClearDoubleRepeatRandomSelectors()
    {
        var gc = OpenGame(GameType.European_Roulette);
        Chip(gc, 10);
        Click(Card(gc, "7"));
        gc.ButtonClick_Double();
        // Double doubles each card's stake, so 10 becomes 20.
        Assert.Equal(20, Card(gc, "7").Quantity);
        gc.ButtonClick_Clear();
        Assert.Equal(0, Card(gc, "7").Quantity);
        Assert.Equal(Static_FixedVariable.Message_BoardCleared, gc._PopupMessageBox.txtMessage.text);

        gc.ButtonClick_Random("5_1");
        // Random "5_1" stakes the current chip, 10, on five cards.
        Assert.Equal(5, gc._CardList.Count(c => c.Quantity == 10));
        gc.ButtonClick_Clear();

        gc.ButtonClick_EvenOdd_Left("r_1");   // red pockets
        Assert.All(gc._CardList.Where(c => c.Quantity > 0), c => Assert.Equal(Color.red, Static_Function.RouletteColorByResult(c.Item)));
        // 18 red pockets get a stake and every staked card is red; the right-hand call with the
        // same key takes them all off again.
        Assert.Equal(18, gc._CardList.Count(c => c.Quantity > 0));
        gc.ButtonClick_EvenOdd_Right("r_1");
        Assert.Equal("0", gc._TotalPlacedText.text);

        gc.ButtonClick_EvenOdd_Left("l_1");   // first half in board order
        Assert.Equal(18, gc._CardList.Count(c => c.Quantity > 0));
        gc.ButtonClick_Clear();

        gc.ButtonClickLeft_SelectRowCol("r_0_1");   // row 0: the first ten cards
        // All ten cards of row 0 get a stake; the right-hand call removes them, leaving the total
        // at 0.
        Assert.Equal(10, gc._CardList.Count(c => c.Quantity > 0 && c.RowPosition == 0));
        gc.ButtonClickRight_SelectRowCol("r_0_1");
        Assert.Equal("0", gc._TotalPlacedText.text);

        Click(Card(gc, "7"));
        gc.ButtonClick_Bet();
        // A posted ticket empties the board, which is why Repeat below has a previous bet to
        // restore.
        Until(() => gc._PopupMessageBox.txtMessage.text.StartsWith(Static_FixedVariable.Message_TicketPostSucceded), "the ticket");
        gc.ButtonClick_Repeat();
        // Repeat restores the 10 on "7" from the ticket just posted.
        Assert.Equal(10, Card(gc, "7").Quantity);
    }

    [Fact]
    public void Bet_Refusals_EachGiveTheirPopup()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var popup = gc._PopupMessageBox.txtMessage;
        gc.ButtonClick_Bet();
        Assert.Equal(Static_FixedVariable.Message_PlaceYourBetPlz, popup.text);

        Chip(gc, 5);
        Click(Card(gc, "KH"));
        gc.ButtonClick_Bet();
        // A single 5 chip gives 5, below the minimum of 10 per ticket.
        Assert.Equal(Static_FixedVariable.Message_Miniumum10Pnt, popup.text);

        // The second click brings the stake to 10, so the next refusal comes from the balance of
        // 5.
        Click(Card(gc, "KH"));
        Static_RuntimeVariable.Retailer_Data.Balance = 5;
        gc.ButtonClick_Bet();
        Assert.Equal(Static_FixedVariable.Message_LowBalance, popup.text);

        var dropdown = Object.FindObjectOfType<CustomerDropdown>().dropdown;
        dropdown.ClearOptions();
        gc.ButtonClick_Bet();
        // With no customer numbers in the dropdown the bet asks for a mobile number, and none of
        // these refusals posts a ticket.
        Assert.Equal(Static_FixedVariable.Message_MobileRequired, popup.text);
        Assert.Empty(Server.Tickets);

        Until(() => !gc._HealthBar.AllowBet(), "bets to close");
        // Input is unlocked by hand so the bet reaches the closed-betting check and gets that
        // message.
        Static_RuntimeVariable.LockUserInput = false;
        gc.ButtonClick_Bet();
        Assert.Equal(Static_FixedVariable.Message_BetTimeOver, popup.text);
    }

    [Fact]
    public void Bet_PostsClearsUpdatesBalance_AndPrintsTheSlip()
    {
        var gc = OpenGame(GameType.Card_Joker);
        Chip(gc, 50);
        Click(Card(gc, "KH"));
        Click(Card(gc, "QS"));
        Input.PressKey(Static_Keyboard.Key_Bet);
        Until(() => Server.Tickets.Count == 1, "the ticket");
        // One more frame after the server records the ticket lets the client clear the board,
        // update the balance and print.
        Player.Step(0.05f);

        var ticket = Server.Tickets[0];
        Assert.Equal(100m, ticket.Total);
        // The mobile number comes from the seeded customer selected in the dropdown.
        Assert.Equal("9000000001", ticket.MobileNo);
        Assert.Equal("0", gc._TotalPlacedText.text);
        // 5000 less the 100 staked on KH and QS.
        Assert.Equal("4900.00", gc._HealthBar.txtBalance.text);
        Assert.Contains("KH x 50", Printed());
        // The slip prints the barcode wrapped in "Z", the same form the claim test feeds to the
        // scanner.
        Assert.Contains($"Barcode: Z{ticket.Barcode}Z", Printed());
    }

    [Fact]
    public void ClaimWindow_OpensTheCamera_AndAScannedBarcodeGoesToTheClaim()
    {
        var gc = OpenGame(GameType.Card_Joker);
        Chip(gc, 10);
        Click(Card(gc, "KH"));
        gc.ButtonClick_Bet();
        Until(() => Server.Tickets.Count == 1, "the ticket");
        Commands.Call("ClaimWindow.ToggleWindow", "true");
        var claim = Object.FindObjectOfType<ClaimWindow>();
        // Opening the claim window starts the camera.
        Assert.True(Object.FindObjectOfType<QRCodeDecodeController>().e_DeviceController.isPlaying);
        Commands.Call("QRCodeDecodeController.Decode", "Z" + Server.Tickets[0].Barcode + "Z");
        // A decoded barcode stops the camera.
        Assert.False(Object.FindObjectOfType<QRCodeDecodeController>().e_DeviceController.isPlaying);
        claim.ClaimProcess();
        // The draw of that ticket has not run yet, so the claim reports that no result has been
        // declared.
        Until(() => claim._PopupMessageBox.txtMessage.text == "Result not declared yet", "the claim");
    }

    [Fact]
    public void ManualSpin_DealsTheLuckyCards_AndSettlesAtOnce()
    {
        var gc = OpenGame(GameType.LCard);
        Chip(gc, 10);
        Click(Card(gc, "KH"));
        gc.ButtonClick_ManualSpin();
        // Input locks as soon as the spin is asked for, before the server answers.
        Assert.True(Static_RuntimeVariable.LockUserInput);
        Until(() => !Static_RuntimeVariable.LockUserInput, "the deal");
        var result = Static_RuntimeVariable.Result_Data.Result;
        // A manual spin posts a ticket whose own draw the server settles at once; the dealt result
        // is the server's result for that draw.
        Assert.Equal(Server.Results[Server.Tickets[0].GameID], result);
        Assert.False(gc.LCardWindow.IsReset);
        // The dealt card is the one whose number, followed by "_", begins the result.
        var dealt = gc.LCardWindow.GetComponentsInChildren<LuckyCardResult>().Single(c => result.StartsWith(c.CardNo + "_"));
        Assert.NotEqual(0, dealt.GetComponent<Animator>().Parameters["position"]);
        // The settled balance is taken from the server straight away, with no wait for a draw
        // cycle.
        Assert.Equal(Server.Retailers[0].Balance, Static_RuntimeVariable.Retailer_Data.Balance);

        Until(() => gc._CardList.All(c => c.Quantity == 0), "the board to reset");
        Click(Card(gc, "KH"));
        Click(Card(gc, "JD"), "long");   // clearing another card leaves this stake
        // A long click on a card with no stake leaves the other card's stake as it is.
        Assert.Equal(10, Card(gc, "KH").Quantity);
        Click(Card(gc, "KH"), "long");
        Click(Card(gc, "QS"));   // the next stake resets the deck
        Assert.True(gc.LCardWindow.IsReset);
        gc.ButtonClick_ManualSpin();   // a draw of its own: the first ticket keeps its result
        Until(() => Server.Tickets.Count == 2, "the second spin");
        Assert.NotEqual(Server.Tickets[0].GameID, Server.Tickets[1].GameID);
        // The second spin gets a new game ID, and the first ticket's result is unchanged.
        Assert.Equal(result, Server.Results[Server.Tickets[0].GameID]);
    }

    [Fact]
    public void NoResult_ShowsTheErrorDialog_AndTheCycleRecovers()
    {
        var gc = OpenGame(GameType.Card_Joker);
        var firstDraw = Static_RuntimeVariable.Draw_Data.GameID;
        Until(() => Static_RuntimeVariable.LockUserInput, "bets to close");
        // With the server's clock an hour behind, the closed draw has no result yet, so the
        // client's request fails.
        Server.ClockOffset = System.TimeSpan.FromHours(-1);   // the server has not closed the draw
        Until(() => gc._ErrorDialog.gameObject.activeSelf, "the error dialog");
        Assert.Equal(Static_FixedVariable.Message_TicketPostError, gc._ErrorDialog.txtCaption.text);
        Server.ClockOffset = System.TimeSpan.Zero;
        Until(() => Static_RuntimeVariable.Draw_Data.GameID != firstDraw, "the next draw");
        // After the next draw, input is unlocked again, and the balance is untouched because
        // nothing was staked.
        Assert.False(Static_RuntimeVariable.LockUserInput);
        Assert.Equal("5000.00", gc._HealthBar.txtBalance.text);
    }

    [Fact]
    public void Keyboard_ArrowsMoveFocus_AndShortcutsReachTheTools()
    {
        var gc = OpenGame(GameType.Card_Joker);
        Input.PressKey(KeyCode.RightArrow);
        Player.Step(0.05f);
        // Right arrow moves keyboard focus from the first card to the second in the order of
        // ResultList_12; the frame step lets the key be read.
        var focused = Object.FindObjectsOfType<CardsKeyboardHandler>().Single(k => k.IsFocused);
        Assert.Same(Card(gc, Static_ResultList.ResultList_12[1]).gameObject, focused.gameObject);
        Input.PressKey(KeyCode.LeftArrow);
        Player.Step(0.05f);
        var first = Card(gc, Static_ResultList.ResultList_12[0]);
        Assert.Same(first.gameObject, Object.FindObjectsOfType<CardsKeyboardHandler>().Single(k => k.IsFocused).gameObject);
        foreach (var key in new[] { KeyCode.Alpha2, KeyCode.Keypad5 }) { Input.PressKey(key); Player.Step(0.05f); }
        // The digits 2 and keypad 5 typed on the focused card stake 25.
        Assert.Equal(25, first.Quantity);   // digits typed on the focused card
        Input.PressKey(KeyCode.Backspace);
        Player.Step(0.05f);
        // Backspace leaves the card at 0.
        Assert.Equal(0, first.Quantity);

        Chip(gc, 10);
        Click(Card(gc, "KH"));
        Input.PressKey(Static_Keyboard.Key_Clear);
        Player.Step(0.05f);
        Assert.Equal(0, Card(gc, "KH").Quantity);
        Input.PressKey(Static_Keyboard.Key_Claim);
        Player.Step(0.05f);
        // With no ticket to claim, the claim shortcut shows the not-found message.
        Assert.Equal(Static_FixedVariable.Message_ClaimNotFound, gc._PopupMessageBox.txtMessage.text);
        Input.PressKey(Static_Keyboard.Key_Barcode_Code);
        Player.Step(0.05f);
        // The focus change takes effect at the end of a frame, which is why a step comes before
        // this check.
        Assert.True(gc._txtTicketNo.isFocused);
        Input.PressKey(Static_Keyboard.Key_NavGame);
        Player.Step(0.05f);
        // The game navigation key switches to the 100D game scene.
        Assert.Equal(Static_FixedVariable.SceneName_GM_100D, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void G1D_CardsShowTheDrawPrefix()
    {
        var gc = OpenGame(GameType.G1D);
        var drawName = Static_RuntimeVariable.Draw_Data.DrawName;
        // On the 1D board the card shows the draw name before the item, while Item itself stays
        // bare.
        Assert.Equal(drawName + "7", Card(gc, "7").txtItem.text);
        Assert.Equal("7", Card(gc, "7").Item);
    }

    [Fact]
    public void TripleChance_TabsHoldTheThreeDigitBoard_AndRowsStayOnTheirTab()
    {
        var gc = OpenGame(GameType.Triple_Chance);
        // Triple Chance holds 1110 cards across its tabs.
        Assert.Equal(1110, gc._CardList.Count);
        gc.TabPageChange(false);
        Assert.Equal(1, gc.tabControl.selectedIndex);
        Assert.True(Card(gc, "123", 3).gameObject.activeInHierarchy);
        // After the switch to tab 1, the three-digit card 123 is shown and 023 is hidden with its
        // tab.
        Assert.False(Card(gc, "023", 3).gameObject.activeInHierarchy);

        Chip(gc, 10);
        gc.ButtonClickLeft_SelectRowCol("r_2_3");   // row 2 of the tab shown: 120..129
        var staked = gc._CardList.Where(c => c.Quantity > 0).Select(c => c.Item).ToList();
        // Only row 2 of the tab on show is staked, in board order: "120" up to "129", compared as
        // an ordered sequence.
        Assert.Equal(Enumerable.Range(120, 10).Select(n => n.ToString()), staked);
        gc.TabPageChange(true);
        Assert.Equal(0, gc.tabControl.selectedIndex);
    }
}

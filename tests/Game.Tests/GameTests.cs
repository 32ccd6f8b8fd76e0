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
    private static PlayCards Card(GameController gc, string item, int chance = 1)
    {
        return gc._CardList.Single(c => c.Item == item && c.ChanceType == chance);
    }

    private static string Path(Component c) { return Player.ActiveObjects().First(o => o.obj == c.gameObject).path; }

    private static void Click(Component c, string kind = "left") { Commands.Click(Path(c), kind); }

    private static void Chip(GameController gc, int value) { Commands.Click($"GameController/Chips/Chip_{value}", "left"); }

    [Fact]
    public void DrawCycle_BetClosesSpinsLandsPaysAndLoadsTheNextDraw()
    {
        var gc = OpenGame(GameType.European_Roulette);
        var firstDraw = Static_RuntimeVariable.Draw_Data.GameID;
        foreach (var item in Static_ResultList.ResultList_ER) Click(Card(gc, item));   // 10 on every pocket
        gc.ButtonClick_Bet();
        Until(() => Static_RuntimeVariable.Retailer_Data.Balance == 5000 - 370, "the ticket");

        Until(() => Static_RuntimeVariable.LockUserInput, "bets to close");
        Until(() => Static_RuntimeVariable.Result_Data != null && !string.IsNullOrEmpty(Static_RuntimeVariable.Result_Data.Result), "the result");
        var result = Static_RuntimeVariable.Result_Data.Result;
        Assert.Equal(Server.ResultOf(firstDraw), result);
        Until(() => !Static_RuntimeVariable.LockUserInput, "the wheel to land");

        Assert.Equal(370m, Static_RuntimeVariable.Result_Data.WinPoint);   // the winning pocket pays 37 times
        Assert.Equal(result, gc._ResultWheel.transform.Find("CenterResult").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Winner", Card(gc, result).GetComponent<Animator>().Triggers);
        Assert.Equal("370", gc.txtWinPoint.text);
        Until(() => Static_RuntimeVariable.Draw_Data.GameID != firstDraw, "the next draw");
        Assert.Equal(result, gc._OldResultList[0].ResultText.text);
    }
}

/*
 * Pins down the rules the screens rest on: popup queueing and close callbacks, the dated daily ad
 * limit, gem prices, red-dot ids, how blocks go, fall and close columns, coin settlement, the
 * revive timeout and an unready ad. Several tests set the board, score or player data directly
 * first, so the expected numbers follow from those values.
 */
using System;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void PopupQueueShowsInTurnAndRunsCloseCallbacks()
    {
        int closed = 0;
        // Show puts id 3 up at once, while queued id 2 waits behind id 1; closing goes top first:
        // id 3 has no callback (0), id 1 adds 1 and releases id 2, which adds 10, for 11.
        Popup.ShowEnQueue<StorePopUp>(PopupIDs.Store, () => closed += 1).Init(1);
        Popup.ShowEnQueue<StorePopUp>(PopupIDs.Store, () => closed += 10).Init(2);
        Popup.Show<StorePopUp>(PopupIDs.Store).Init(3);
        Do("wait 0.1");
        Assert.Contains("StorePopUp/id: 1", screen);
        Assert.Contains("StorePopUp/id: 3", screen);
        Assert.DoesNotContain("id: 2", screen);
        Assert.DoesNotContain("id: 2", Do("click OnClickClose"));
        Assert.Equal(0, closed);
        Assert.Contains("StorePopUp/id: 2", Do("click OnClickClose"));
        Assert.Equal(1, closed);
        Assert.DoesNotContain("StorePopUp", Do("click OnClickClose"));
        Assert.Equal(11, closed);
    }

    [Fact]
    public void DailyGemAdsRunOutAndComeBackOnANewDay()
    {
        for (int i = 0; i < 3; i++) Player.AddDailyGetGemTimes();
        Assert.DoesNotContain("(red point gem)", Host.Boot());
        // Moving the stored day back a day resets the used count to 0, so the dot and 3/3 return.
        Player.gemDay = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        Assert.Equal(0, Player.DailyGetGemTimes);
        Assert.Contains("(red point gem)", screen = Host.Boot());
        Assert.Contains("今日广告次数3/3", Do("click OnClickAdGet"));
    }

    [Fact]
    public void GemRoleUnlocksOnlyWithEnoughGems()
    {
        Player.AddGem(49);
        // Role 2 costs 50 gems; with 49, choosing buys nothing and spends nothing.
        Assert.Contains("RoleView/curCostumeInfo: 50", Do("click right", "click right"));
        Assert.Contains("Tip/content: 钻石不足", Do("click chooseBtn"));
        Assert.Equal(RewardStates.locked, Player.GetRoleData(2).state);
        Assert.Equal(49, Player.Gem);
        Player.AddGem(1);
        Assert.Contains("RoleView/curCostumeInfo: 去使用", Do("click chooseBtn"));
        Assert.Equal(0, Player.Gem);
    }

    [Fact]
    public void RedPointsFollowStoredIdsAndAssets()
    {
        var dots = RedPointMgr.Instance;
        Assert.Contains("(red point upgrade)", screen);
        // A repeated id is stored once; id 11 alone lights no cup dot while id 1 does, and dots
        // update only after a wait.
        dots.AddId(RedPointMgr.cupId, 11);
        dots.AddId(RedPointMgr.cupId, 11);
        Assert.Equal(new[] { "11" }, dots.NotUsedIds(RedPointMgr.cupId));
        Assert.DoesNotContain("(red point cup)", Do("wait 0.1"));
        dots.AddId(RedPointMgr.cupId, 1);
        Assert.Contains("(red point cup)", Do("wait 0.1"));
        Assert.Contains("(red point role_cup)", screen);
        dots.RemoveId(RedPointMgr.cupId, 1);
        Assert.Equal(new[] { "11" }, dots.NotUsedIds(RedPointMgr.cupId));
        for (int deco = 1; deco <= 2; deco++) Player.decos.Add(new DecoSaveData { world = 0, decoId = deco, level = 2 });
        Player.AddCoin(500);
        Do("wait 0.1");
        Assert.Contains("(red point box)", screen);
        Assert.DoesNotContain("(red point upgrade)", screen);
        Assert.DoesNotContain("(red point cup)", screen);
    }

    [Fact]
    public void GroupsGoBlocksFallColumnsCloseAndNoMovesEnds()
    {
        Do("open Query", "click OnClickNo");
        var board = Board;
        for (int r = 0; r < PopstarLogic.Size; r++)
        {
            // (r + c) % 5 leaves no same-coloured neighbours, with column 0 holding rows 0 and 1
            // only; the two copies below make the only pairs.
            for (int c = 0; c < PopstarLogic.Size; c++) board[r, c] = r > 1 && c == 0 ? null : (BlockColor)((r + c) % 5);
        }
        board[1, 0] = board[0, 0];
        board[4, 1] = board[3, 1];
        // Blocks above fall two rows, so (3, 1) gets (5 + 1) % 5 = 1, and rows 8 and 9 empty.
        Do("tap 3 1");
        Assert.Equal((BlockColor)1, Board[3, 1]);
        Assert.Null(Board[8, 1]);
        // Emptying column 0 shifts the columns left, so (0, 8) takes the old (0, 9) colour 4; two
        // pairs score 40, and with none left the revive popup opens.
        Do("tap 0 0");
        Assert.Equal((BlockColor)1, Board[3, 0]);
        Assert.Equal((BlockColor)4, Board[0, 8]);
        Assert.Null(Board[0, 9]);
        Assert.Equal(40, GameLogic.Instance.GameScore());
        Assert.Contains("PopUpContinueGame/TimeRemain: 5", screen);
    }

    [Fact]
    public void SettlementAddsRoundExtraAndSkinCoins()
    {
        Do("open Query", "click OnClickNo");
        PopstarLogic.Instance.score = 250;
        PopstarLogic.Instance.coin = 30;
        Player.RecentUsingCostumeId = 2;
        var s = new PopUpGameOver.Settlement();
        // The 35 splits into 30 round, 2 extra and 3 skin coins.
        Assert.Equal(35, GameLogic.Instance.GameCoinSettlement(ref s));
        Assert.Equal((30, 2, 3), (s.coin, s.extraCoin, s.skinCoin));
    }

    [Fact]
    public void ReviveRunningOutFinishesTheGame()
    {
        PlayToEnd();
        Do("wait 5.1");
        Assert.DoesNotContain("TimeRemain", screen);
        Assert.Contains("PopUpGameOver/scoreText", screen);
        Assert.Equal(1, Player.GameTimes);
    }

    [Fact]
    public void AdNotReadyShowsATipAndGivesNothing()
    {
        Mediation.RewardVideoReady = false;
        Do("click OnClickAdGet", "click OnClickAdGetAsset");
        Assert.Contains("Tip/content: 广告未加载好", screen);
        Assert.Contains("GetAssetPopup/adAmount", screen);
        Assert.Equal(0, Player.Gem);
        Assert.Equal(0, Player.DailyGetGemTimes);
    }
}

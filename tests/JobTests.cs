/*
 * Drives each player action through host commands and reads the resulting screen text. Every test
 * gets Play's fresh state: cleared prefs, a new PlayerData, a ready reward video and a booted
 * menu. Do sends commands such as click, open, tap, brush and wait, and keeps the last screen.
 * Assertions look in that screen for lines like 'PlayerGemUI/gem: 20', bracketed buttons such as
 * '[Hide]' and red-dot markers, or read the player data and the board directly.
 */
using System.Linq;
using Xunit;

/// <summary>One test for each thing a player does, through the host's commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void MenuShowsAssetsTabsRoleInUseAndDots()
    {
        // A new player owns one of seven roles and no cups or pets, and still has today's gem ads,
        // hence the gem dot.
        Assert.Contains("PlayerCoinUI/coin: 0", screen);
        Assert.Contains("PlayerGemUI/gem: 0", screen);
        Assert.Contains("PlayerScoreUI/score: 0", screen);
        Assert.Contains("Role/proceed: 1/7", screen);
        Assert.Contains("Cup/proceed: 0/3", screen);
        Assert.Contains("Pet/proceed: 0/2", screen);
        Assert.Contains("RoleView/curName: 小星", screen);
        Assert.Contains("RoleView/curCostumeInfo: 使用中", screen);
        Assert.Contains("(red point gem)", screen);
    }

    [Fact]
    public void GemsForAnAdUpToTheDailyLimit()
    {
        Do("click OnClickAdGet");
        Assert.Contains("GetAssetPopup/adAmount: 观看一段广告并获取20钻石", screen);
        Assert.Contains("GetAssetPopup/remnantTimes: 今日广告次数3/3", screen);
        // Each ad gives 20 gems; the wait lets the popup close before the count is read.
        Do("click OnClickAdGetAsset", "wait 1");
        Assert.DoesNotContain("adAmount", screen);
        Assert.Contains("PlayerGemUI/gem: 20", screen);
        // Two more ads make three, for 60 gems; a fourth request only shows the limit tip, which
        // is gone two seconds later.
        Do("click OnClickAdGet", "click OnClickAdGetAsset", "click OnClickAdGet", "click OnClickAdGetAsset", "click OnClickAdGet");
        Assert.Contains("今日广告次数0/3", Do("click OnClickAdGetAsset"));
        Assert.Contains("Tip/content: 今日广告次数已达上限！", screen);
        Assert.Equal(60, Player.Gem);
        Assert.DoesNotContain("已达上限", Do("wait 2"));
    }

    [Fact]
    public void ToolForAnAd()
    {
        Do("open AdForTool");
        // The tool is picked at random among three, so the icon is matched by pattern.
        Assert.Matches("icon <(changeColor|hammer|shuffle)Sprite>", screen);
        Do("click OnClickAdGetTool");
        Assert.Equal(4, Player.propTimes.Sum());
        Assert.DoesNotContain("OnClickAdGetTool", screen);
        Assert.DoesNotContain("OnClickClose", Do("open AdForTool", "click OnClickClose"));
    }

    [Fact]
    public void BoxShowsItsRewardsThenTheQueuedSkins()
    {
        // Hide appears only after a second, and an entry's description lasts under 1.5 seconds;
        // each Hide then shows one queued skin, role 2 before cup 1, until none is left.
        Assert.DoesNotContain("[Hide]", Do("open Box coin:100 Role:2 cup:1"));
        Do("wait 1");
        Assert.Contains("BoxRwdUIEntity/amount: +100", screen);
        Assert.Contains("BoxRwdUIEntity/_name: 金币", screen);
        Assert.Contains("[Hide]", screen);
        Assert.Contains("Desc/_desc: 用来解锁角色", Do("click OnClick"));
        Assert.DoesNotContain("_desc", Do("wait 1.5"));
        Do("click Hide");
        Assert.Contains("UnlockNewSkin/title: 钻钻", screen);
        Assert.Contains("UnlockNewSkin/got: 已获得", screen);
        Assert.Contains("UnlockNewSkin/title: 银杯", Do("click Hide"));
        Assert.DoesNotContain("UnlockNewSkin", Do("click Hide"));
    }

    [Fact]
    public void NewSkinAndNewCupUnlockByAd()
    {
        RedPointMgr.Instance.AddId(RedPointMgr.roleId, 3);
        Do("open NewSkin Role 3");
        Assert.Contains("UnlockNewSkin/title: 影子", screen);
        Assert.Contains("UnlockNewSkin/info: 观看3次广告解锁", screen);
        Assert.Contains("UnlockNewSkin/Hide: 拒绝", screen);
        // One ad click unlocks role 3, clears the dot stored above and drops the refuse button;
        // cup 1 and pet 1 unlock the same way, each count going from 0 to 1.
        Do("click OnClickAdGet");
        Assert.Equal(RewardStates.unlocked, Player.GetRoleData(3).state);
        Assert.Empty(RedPointMgr.Instance.NotUsedIds(RedPointMgr.roleId));
        Assert.Contains("UnlockNewSkin/got: 已获得", screen);
        Assert.DoesNotContain("拒绝", screen);
        Do("click Hide", "open NewCup 1");
        Assert.Contains("UnlockNewCup/info: info::银质奖杯", screen);
        Assert.Contains("Cup/proceed: 1/3", Do("click OnClickAdGet"));
        Assert.Contains("Pet/proceed: 1/2", Do("click Hide", "open NewSkin pet 1", "click OnClickAdGet"));
    }

    [Fact]
    public void RoleViewBuysChoosesAndUnlocksByAd()
    {
        // Role 1 costs 100 coins: the first choose buys it with exactly 100, and the second puts
        // it in use.
        Do("click right");
        Assert.Contains("RoleView/curName: 金宝", screen);
        Assert.Contains("RoleView/curCostumeInfo: 100", screen);
        Assert.Contains("Tip/content: 金币不足", Do("click chooseBtn"));
        Player.AddCoin(100);
        Assert.Contains("RoleView/curCostumeInfo: 去使用", Do("click chooseBtn"));
        Assert.Equal(0, Player.Coin);
        Assert.Contains("RoleView/curCostumeInfo: 使用中", Do("click chooseBtn"));
        Assert.Equal(1, Player.RecentUsingCostumeId);
        // Three steps right reach role 4, which shows progress instead of a price; after its state
        // is set to await an ad, stepping away and back redraws it, so choose unlocks it and three
        // of seven are owned.
        Assert.Contains("RoleView/proceedText: 0/500", Do("click right", "click right", "click right"));
        Player.GetRoleData(4).state = RewardStates.waitingAd2Unlock;
        Do("click left", "click right", "click chooseBtn");
        Assert.Equal(RewardStates.unlocked, Player.GetRoleData(4).state);
        Assert.Contains("Role/proceed: 3/7", screen);
    }

    [Fact]
    public void SettingsToggleAndMuteSounds()
    {
        Do("open Setting");
        Assert.Contains("SettingPopup/version: 版本号：1.0.0", screen);
        Assert.Contains("SettingPopup/qq: QQ群号：123456789", screen);
        Assert.Contains("musicOpen <musicOpen>", screen);
        Assert.Contains("musicClose <musicClose>", Do("click OnClickMusic"));
        Assert.Contains("effectClose <effectClose>", Do("click OnClickEffect"));
        Assert.Equal(-1, Player.musicVolume);
        Assert.Equal(-1, Player.effectVolume);
        // The log is cleared so only later sounds count: with effects off, clicks log nothing, and
        // once effects are back on the ad click logs clickBtn.
        log.GetStringBuilder().Clear();
        Do("click Hide", "click OnClickAdGet", "click Hide");
        Assert.DoesNotContain("sound:", log.ToString());
        Do("open Setting", "click OnClickEffect", "click Hide", "click OnClickAdGet");
        Assert.Contains("sound: clickBtn", log.ToString());
    }

    [Fact]
    public void NewRoundTapsGroupsNotLoneBlocks()
    {
        // No starts a new round; a lone block stays when tapped, while a group goes and scores at
        // least 20.
        Do("open Query", "click OnClickNo");
        Assert.Contains("score 0", screen);
        var (row, column) = Find(true).Value;
        Do($"tap {row} {column}");
        Assert.NotNull(Board[row, column]);
        (row, column) = Find(false).Value;
        Do($"tap {row} {column}");
        Assert.True(GameLogic.Instance.GameScore() >= 20);
        Assert.Contains("score " + GameLogic.Instance.GameScore(), screen);
    }

    [Fact]
    public void BrushRecoloursWithAPropElseWarns()
    {
        // Five colours are offered minus the block's own; a block of colour 4 is offered (4 + 1) %
        // 5 = 0.
        Do("open Query", "click OnClickNo", "brush 0 0");
        int own = (int)Board[0, 0];
        Assert.Contains("Brush <brush>", screen);
        Assert.DoesNotContain($"[OnClickColor {own}]", screen);
        Assert.Contains($"[OnClickColor {(own + 1) % 5}]", screen);
        // Cancel keeps the prop; recolouring uses the only brush prop, so a third brush shows a
        // Hide popup instead of colours.
        Assert.DoesNotContain("[OnClickCancel]", Do("click OnClickCancel"));
        Do("brush 0 0", $"click OnClickColor {(own + 1) % 5}");
        Assert.Equal((BlockColor)((own + 1) % 5), Board[0, 0]);
        Assert.Equal(0, Player.GetPropTimes(1));
        Assert.Contains("[Hide]", Do("brush 0 0"));
        Assert.DoesNotContain("[Hide]", Do("click Hide"));
    }

    [Fact]
    public void PauseContinuesOrSavesAndGoesBack()
    {
        Do("open Query", "click OnClickNo");
        var (row, column) = Find(false).Value;
        Do($"tap {row} {column}", "open Pause");
        // The text from the first '9 ' on is kept as the board, which returning via Yes must
        // reproduce.
        string board = screen.Substring(screen.IndexOf("9 "));
        Assert.DoesNotContain("OnClickContinue", Do("click OnClickContinue"));
        Do("open Pause", "click OnClickBack2Main");
        Assert.Contains("PlayerScoreUI", screen);
        Do("open Query", "click OnClickYes");
        Assert.EndsWith(board, screen);
    }

    [Fact]
    public void ReviveCountsDownAndGivesAFreshBoard()
    {
        PlayToEnd();
        Assert.Contains("PopUpContinueGame/TimeRemain: 5", screen);
        // The countdown starts at 5, and the give-up button appears between 2.5 and 3.5 seconds;
        // continuing keeps the score and gives a non-empty board.
        Assert.DoesNotContain("[OnClickDontContinue]", Do("wait 2.5"));
        Assert.Contains("[OnClickDontContinue]", Do("wait 1"));
        int score = GameLogic.Instance.GameScore();
        Do("click OnClickContinueGame");
        Assert.DoesNotContain("TimeRemain", screen);
        Assert.Null(Find(true) is null && Find(false) is null ? "empty" : null);
        Assert.Contains("score " + score, screen);
    }

    [Fact]
    public void GameOverSettlesRewardsOnceAndGoesBack()
    {
        PlayToEnd();
        int score = GameLogic.Instance.GameScore();
        Do("wait 3", "click OnClickDontContinue");
        Assert.Contains("BestScore <best>", screen);
        Assert.DoesNotContain("[OnClickADReward]", Do("wait 2.5"));
        Assert.Contains("[OnClickADReward]", Do("wait 0.3"));
        Assert.Contains("[OnClockNoThanks]", Do("wait 1"));
        Assert.Contains("PopUpGameOver/scoreText: " + score, screen);
        // The expected total comes from a fresh Settlement; coins end at exactly twice it, so two
        // ad clicks double the reward once.
        var s = new PopUpGameOver.Settlement();
        int total = GameLogic.Instance.GameCoinSettlement(ref s);
        Assert.Contains("PopUpGameOver/totalCoin: +" + total, screen);
        Do("click OnClickADReward", "click OnClickADReward", "wait 2");
        Assert.Equal(total * 2, Player.Coin);
        // A score of 500 or more queues a second skin popup, hence two Hides; role 5 is left
        // awaiting an ad, as no ad button was clicked.
        Assert.Contains("UnlockNewSkin/title: " + (score >= 500 ? "高手" : "新手"), screen);
        Assert.Contains("[OnClickAdGet]", screen);
        Do(score >= 500 ? new[] { "click Hide", "click Hide" } : new[] { "click Hide" });
        Assert.Contains("PlayerScoreUI/score: " + score, screen);
        Assert.Contains("PlayerCoinUI/coin: " + total * 2, Do("wait 1"));
        Assert.Contains("(red point role)", screen);
        Assert.Equal(RewardStates.waitingAd2Unlock, Player.GetRoleData(5).state);
    }

    [Fact]
    public void PopupsOpenedWhileOneShowsWaitTheirTurn()
    {
        Assert.Contains("StorePopUp/id: 7", Do("open Store 7"));
        Do("open Setting");
        Assert.DoesNotContain("SettingPopup", screen);
        Assert.Contains("SettingPopup", Do("click OnClickClose"));
        Assert.DoesNotContain("StorePopUp", screen);
    }
}

/*
 * Turns the end of a game into rewards and scene changes. It settles coins, counts the game, and
 * marks roles whose goals are met for ad unlock. It then queues the popups and returns to the
 * menu, saving the board only when the game wasn't finished.
 */
using System;
using System.Collections.Generic;

public class GameLogic : SingletonMono<GameLogic>
{
    /// <summary>
    /// Set by FinishGame so BackToMenu doesn't save a game that has ended.
    /// </summary>
    private bool finished;

    public int GameScore()
    {
        return PopstarLogic.Instance.score;
    }

    public int GameCoinSettlement(ref PopUpGameOver.Settlement settlement)
    {
        int coin = PopstarLogic.Instance.coin;
        RoleConfig role = RoleSets.Instance.GetRoleConfig(SaveData.playerData.RecentUsingCostumeId);
        settlement.coin = coin;
        // Integer division: score 1250 gives 12 extra coins. With 30 game coins and a role
        // coinAddition of 20, skinCoin is 30*20/100 = 6, for a total of 48.
        settlement.extraCoin = GameScore() / 100;
        settlement.skinCoin = coin * role.coinAddition / 100;
        return settlement.coin + settlement.extraCoin + settlement.skinCoin;
    }

    public void ContinueGame()
    {
        PopstarLogic.Instance.Deal();
    }

    public void FinishGame()
    {
        finished = true;
        SaveData.ClearGameSaveData();
        PlayerData player = SaveData.playerData;
        // Counted before the goal checks, so this game counts toward gameTimes goals.
        player.GameTimes++;
        SaveData.Save();

        // BestScore itself isn't raised here; the check uses the higher of it and this game's
        // score.
        int best = Math.Max(player.BestScore, GameScore());
        var reached = RoleSets.Instance.data.FindAll(r => player.GetRoleData(r.Id).state == RewardStates.locked && GoalReached(r, best));
        Action back = BackToMenu;
        // The game-over popup gets BackToMenu only when no role is reached; otherwise the last
        // unlock popup gets it, so exactly one popup holds it.
        Popup.ShowEnQueue<PopUpGameOver>(PopupIDs.GameOver, reached.Count == 0 ? back : null).Init();

        for (int i = 0; i < reached.Count; i++)
        {
            player.GetRoleData(reached[i].Id).state = RewardStates.waitingAd2Unlock;
            SaveData.Save();
            RedPointMgr.Instance.AddId(RedPointMgr.roleId, reached[i].Id);
            Popup.ShowEnQueue<UnlockNewSkin>(PopupIDs.NewSkin, i == reached.Count - 1 ? back : null).Init(reached[i], true);
        }
    }

    private bool GoalReached(RoleConfig role, int bestScore)
    {
        PlayerData player = SaveData.playerData;
        switch (role.unlockWay.unlockType)
        {
            case UnlockType.score:
                return bestScore >= role.cost;
            case UnlockType.gameTimes:
                return player.GameTimes >= role.cost;
            case UnlockType.signInTimes:
                return player.SignInGameTimes >= role.cost;
            case UnlockType.ad:
                return player.watchedAdTimes >= role.cost;
        }
        // Unlock types not listed never count as reached.
        return false;
    }

    public void BackToMenu()
    {
        if (!finished)
        {
            SaveData.SaveGameData();
        }
        SceneTransition.Instance.PlayTransition(SceneTransition.MenuScene);
    }
}

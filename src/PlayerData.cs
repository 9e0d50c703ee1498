/*
 * Saved player state: assets, scores, settings, prop counts, the daily gem counter and unlock
 * states for roles, cups and pets. Most change methods save at once. Coin and gem changes also
 * broadcast PlayerAssetChange, and real unlocks broadcast UnlockNewRole_Cup.
 */
using System;
using System.Collections.Generic;

public enum RewardStates
{
    locked,
    waitingAd2Unlock,
    unlocked,
}

[Serializable]
public class IRewardSaveData
{
    public int Id;
    public RewardStates state;
}

[Serializable]
public class DecoSaveData
{
    public int world;
    public int decoId;
    public int level;
}

[Serializable]
public class PlayerData
{
    public int Coin;
    public int Gem;
    public int BestScore;
    public int GameTimes;
    public int SignInGameTimes;
    public int watchedAdTimes;
    public int RecentUsingCostumeId;
    public int musicVolume = 1;
    public int effectVolume = 1;
    /// <summary>
    /// One count per prop type, indexed by type - 1.
    /// </summary>
    public int[] propTimes = { 1, 1, 1 };
    public int gemTimes;
    public string gemDay = string.Empty;
    /// <summary>
    /// New saves start with role 0 unlocked.
    /// </summary>
    public List<IRewardSaveData> roles = new List<IRewardSaveData> { new IRewardSaveData { Id = 0, state = RewardStates.unlocked } };
    public List<IRewardSaveData> cups = new List<IRewardSaveData>();
    public List<IRewardSaveData> pets = new List<IRewardSaveData>();
    public List<DecoSaveData> decos = new List<DecoSaveData>();

    private static string Today => DateTime.Today.ToString("yyyy-MM-dd");

    /// <summary>
    /// A count stored on an earlier day reads as 0.
    /// </summary>
    public int DailyGetGemTimes => gemDay == Today ? gemTimes : 0;

    public void AddCoin(int amount)
    {
        Coin += amount;
        AssetChanged();
    }

    public void AddGem(int amount)
    {
        Gem += amount;
        AssetChanged();
    }

    public void DeductCoin(int amount)
    {
        Coin -= amount;
        AssetChanged();
    }

    public void DeductGem(int amount)
    {
        Gem -= amount;
        AssetChanged();
    }

    private void AssetChanged()
    {
        SaveData.Save();
        GameEventCenter.Broadcast(Event_Type.PlayerAssetChange);
    }

    public int GetPropTimes(int type)
    {
        // Types start at 1: type 1 reads propTimes[0].
        return propTimes[type - 1];
    }

    public void AddPropTimes(int type, int times)
    {
        propTimes[type - 1] += times;
        SaveData.Save();
    }

    public void AddDailyGetGemTimes()
    {
        // Restarts on a new day: with gemDay yesterday and gemTimes 3, DailyGetGemTimes is 0, so
        // gemTimes becomes 1 and gemDay becomes today.
        gemTimes = DailyGetGemTimes + 1;
        gemDay = Today;
        SaveData.Save();
    }

    public void SetBestScore(int score)
    {
        BestScore = score;
        SaveData.Save();
    }

    public void SetMusic(int volume)
    {
        musicVolume = volume;
        SaveData.Save();
    }

    public void SetEffect(int volume)
    {
        effectVolume = volume;
        SaveData.Save();
    }

    public IRewardSaveData GetRoleData(int id)
    {
        return GetData(roles, id);
    }

    public bool UnlockRoleCostume(int id)
    {
        return Unlock(GetData(roles, id));
    }

    public bool UnlockCup(int id)
    {
        return Unlock(GetData(cups, id));
    }

    public bool UnlockPet(int id)
    {
        return Unlock(GetData(pets, id));
    }

    private static IRewardSaveData GetData(List<IRewardSaveData> list, int id)
    {
        // A missing id is added as a new locked entry, so lookups can grow the list; nothing is
        // saved here.
        var data = list.Find(d => d.Id == id);
        if (data == null)
        {
            data = new IRewardSaveData { Id = id };
            list.Add(data);
        }
        return data;
    }

    private bool Unlock(IRewardSaveData data)
    {
        // An item already unlocked returns false without saving or broadcasting.
        if (data.state == RewardStates.unlocked)
        {
            return false;
        }
        data.state = RewardStates.unlocked;
        SaveData.Save();
        GameEventCenter.Broadcast(Event_Type.UnlockNewRole_Cup);
        return true;
    }

    public static int UnlockedCount(List<IRewardSaveData> list)
    {
        return list.FindAll(d => d.state == RewardStates.unlocked).Count;
    }

    public bool IfCanUnlockBox()
    {
        return Coin >= GameConfig.Instance.BoxCost;
    }

    public int GetDecoLevelById(int world, int decoId)
    {
        var deco = decos.Find(d => d.world == world && d.decoId == decoId);
        return deco == null ? 0 : deco.level;
    }

    public bool IfMaxLevel(int world)
    {
        var sets = WorldSets.Instance;
        // A world is at max when neither deco 1 nor deco 2 has a config for its next level.
        return sets.GetDecoConfig(world, 1, GetDecoLevelById(world, 1) + 1) == null
            && sets.GetDecoConfig(world, 2, GetDecoLevelById(world, 2) + 1) == null;
    }
}

/*
 * Cup configs, lookup by id and the saved count of unlocked cups.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CupConfig : IRewardConfig
{
}

public class CupSets : ScriptableSingleton<CupSets>
{
    public List<CupConfig> cupSets;

    public CupConfig GetCupConfig(int id)
    {
        // Find returns null when no cup has that id.
        return cupSets.Find(c => c.Id == id);
    }

    public int GetUnlockedCupCount()
    {
        return PlayerData.UnlockedCount(SaveData.playerData.cups);
    }
}

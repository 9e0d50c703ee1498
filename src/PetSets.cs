/*
 * Pet configs with their UI prefabs, lookup by id, null when absent, and the saved count of
 * unlocked pets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PetConfig : IRewardConfig
{
    public GameObject uiPrefab;
}

public class PetSets : ScriptableSingleton<PetSets>
{
    public List<PetConfig> petSets;

    public PetConfig GetPetConfig(int id)
    {
        return petSets.Find(p => p.Id == id);
    }

    public int GetUnlockedPetCount()
    {
        return PlayerData.UnlockedCount(SaveData.playerData.pets);
    }
}

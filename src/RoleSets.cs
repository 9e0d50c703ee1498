/*
 * Defines the ways an item can be unlocked and the role configs, which RoleSets keeps in a list
 * loaded as a ScriptableSingleton. Lookups go by Id or by list position; GetRoleConfig gives null
 * and GetIndexOf gives -1 for an unknown id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UnlockType
{
    coin,
    gem,
    ad,
    score,
    gameTimes,
    signInTimes,
    Box,
}

[Serializable]
public class UnlockWay
{
    public UnlockType unlockType;
}

[Serializable]
public class RoleConfig : IRewardConfig
{
    public int cost;
    public UnlockWay unlockWay;
    public GameObject uiPrefab;
    public int coinAddition;
}

public class RoleSets : ScriptableSingleton<RoleSets>
{
    public List<RoleConfig> data;

    public RoleConfig GetRoleConfig(int id)
    {
        return data.Find(r => r.Id == id);
    }

    public RoleConfig GetRoleConfigByIndex(int index)
    {
        return data[index];
    }

    public int GetIndexOf(int id)
    {
        return data.FindIndex(r => r.Id == id);
    }

    public int GetUnlockedRoleCount()
    {
        return PlayerData.UnlockedCount(SaveData.playerData.roles);
    }
}

/*
 * Shared fields of the role, cup and pet configs.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class IRewardConfig
{
    public int Id;
    public string _name;
    public Sprite icon;
    public string info;
    public string unlockDesc;
}

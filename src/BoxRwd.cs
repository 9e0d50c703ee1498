/*
 * Reward kinds and the serializable record of one box reward with its icon.
 */
using System;
using UnityEngine;

public enum BoxRwdType
{
    coin,
    gem,
    cup,
    pet,
    Role,
}

[Serializable]
public class BoxRwd
{
    public BoxRwdType rwdType;
    public int Id;
    public int amount;
    public string _name;
    public string desc;
    public Sprite rwdIcon;
}

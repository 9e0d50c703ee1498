/*
 * Holds decoration unlock configs keyed by world, deco id and level, loaded as a
 * ScriptableSingleton. Lookups return the first match or null; the current-world variant takes its
 * world index from DecorationManager.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DecoConfig
{
    public int world;
    public int decoId;
    public int level;
    public int Cost;
    public UnlockType unlockType;
}

public class WorldSets : ScriptableSingleton<WorldSets>
{
    public List<DecoConfig> decos;

    public DecoConfig GetDecoConfig(int world, int decoId, int level)
    {
        return decos.Find(d => d.world == world && d.decoId == decoId && d.level == level);
    }

    public DecoConfig GetCurrentWorldDecoConfig(int decoId, int level)
    {
        return GetDecoConfig(DecorationManager.Instance.CurrentWorldIndex, decoId, level);
    }
}

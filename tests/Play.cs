using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Menu as the host does, for a new player, and drives it with the host's commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();
    protected string screen;

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        SaveData.playerData = new PlayerData();
        Mediation.RewardVideoReady = true;
        screen = Host.Boot();
    }

    protected string Do(params string[] commands)
    {
        foreach (var command in commands) screen = Host.Run(command);
        return screen;
    }

    protected static PlayerData Player => SaveData.playerData;
    protected static BlockColor?[,] Board => PopstarLogic.Instance.board;

    /// <summary>A block with (alone false) or without (alone true) a same-coloured neighbour.</summary>
    protected static (int row, int column)? Find(bool alone)
    {
        for (int r = 0; r < PopstarLogic.Size; r++)
        {
            for (int c = 0; c < PopstarLogic.Size; c++)
            {
                if (Board[r, c] == null) continue;
                bool pair = new[] { (r + 1, c), (r - 1, c), (r, c + 1), (r, c - 1) }
                    .Any(n => n.Item1 >= 0 && n.Item1 < PopstarLogic.Size && n.Item2 >= 0 && n.Item2 < PopstarLogic.Size && Board[n.Item1, n.Item2] == Board[r, c]);
                if (pair != alone) return (r, c);
            }
        }
        return null;
    }

    /// <summary>Starts a new round and taps groups until none is left and the revive popup shows.</summary>
    protected void PlayToEnd()
    {
        Do("open Query", "click OnClickNo");
        while (Find(false) is (int row, int column)) Do($"tap {row} {column}");
    }
}

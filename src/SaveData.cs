/*
 * Persists two records as JSON strings in PlayerPrefs: player data, read lazily on first access
 * and cached, and a snapshot of the current board, score and coin. Save and SaveGameData only set
 * the PlayerPrefs strings; LoadGameData fills loadedGame, which stays null when nothing was saved
 * or after ClearGameSaveData.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSaveData
{
    public int[] blocks;
    public int score;
    public int coin;
}

public static class SaveData
{
    private const string PlayerKey = "PlayerData";
    private const string GameKey = "GameData";

    private static PlayerData data;
    public static GameSaveData loadedGame;

    public static PlayerData playerData
    {
        get
        {
            if (data == null)
            {
                string json = PlayerPrefs.GetString(PlayerKey, string.Empty);
                // An empty stored string means no save exists yet, so a fresh PlayerData is used.
                data = json == string.Empty ? new PlayerData() : JsonUtility.FromJson<PlayerData>(json);
            }
            return data;
        }
        set
        {
            data = value;
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetString(PlayerKey, JsonUtility.ToJson(playerData));
    }

    public static void SaveGameData()
    {
        var logic = PopstarLogic.Instance;
        int size = PopstarLogic.Size;
        var save = new GameSaveData { blocks = new int[size * size], score = logic.score, coin = logic.coin };
        for (int i = 0; i < save.blocks.Length; i++)
        {
            // Row-major flattening: with Size 10, index 23 is board[2, 3]; an empty cell is stored
            // as -1.
            BlockColor? block = logic.board[i / size, i % size];
            save.blocks[i] = block.HasValue ? (int)block.Value : -1;
        }
        PlayerPrefs.SetString(GameKey, JsonUtility.ToJson(save));
    }

    public static void LoadGameData()
    {
        string json = PlayerPrefs.GetString(GameKey, string.Empty);
        loadedGame = json == string.Empty ? null : JsonUtility.FromJson<GameSaveData>(json);
    }

    public static void ClearGameSaveData()
    {
        PlayerPrefs.DeleteKey(GameKey);
        loadedGame = null;
    }
}

/*
 * Decides which notification dots are visible. UpdateRedPoints runs at Start and whenever
 * PlayerAssetChange or UnlockNewRole_Cup is broadcast, and it maps each RedPoint's type to one
 * check. The "new" checks read comma-separated id lists stored in PlayerPrefs under the roleId,
 * cupId and petId keys. AddId and RemoveId edit those lists, and AddId broadcasts
 * UnlockNewRole_Cup so the dots refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RedPointMgr : MonoBehaviour
{
    [SerializeField]
    RedPoint[] redPoints;

    public static RedPointMgr Instance;
    /// <summary>
    /// These are PlayerPrefs keys for the id lists, not ids themselves.
    /// </summary>
    public static string roleId = "roleID";
    public static string cupId = "cupID";
    public static string  petId= "petId";

    void Awake() {
        Instance = this;
    }

    void Start() {
        UpdateRedPoints();
    }




    private void OnEnable() {
        // Listens only while enabled, so changes made while disabled are not seen until the next
        // broadcast.
        GameEventCenter.AddListener(Event_Type.PlayerAssetChange, UpdateRedPoints);
        GameEventCenter.AddListener(Event_Type.UnlockNewRole_Cup, UpdateRedPoints);
    }

    private void OnDisable() {
        GameEventCenter.RemoveListener(Event_Type.PlayerAssetChange, UpdateRedPoints);
        GameEventCenter.RemoveListener(Event_Type.UnlockNewRole_Cup, UpdateRedPoints);
    }

    public void UpdateRedPoints() {
        for (int i = 0; i < redPoints.Length; i++) {
            var p = redPoints[i];
            switch (p.redPointType) {
                case RedPoint.RedPointType.box:
                    p.SetActive(hasBox());
                    break;
                case RedPoint.RedPointType.role_cup:
                    p.SetActive(hasNewRole_Cup());
                    break;
                case RedPoint.RedPointType.upgrade:
                    p.SetActive(canUpgrade());
                    break;
                case RedPoint.RedPointType.role:
                    p.SetActive(hasNewRole());
                    break;
                case RedPoint.RedPointType.cup:
                    p.SetActive(hasNewCup());
                    break;
                case RedPoint.RedPointType.gem:
                    p.SetActive(hasGemCanGet());
                    break;
                case RedPoint.RedPointType.pet:
                    p.SetActive(hasNewPet());
                    break;
            }
        }

    }


    bool hasNewPet() {
        bool has = false;

        // True as soon as any configured pet id is in the stored pet list.
        for (int i = 0; i < ScriptableSingleton<PetSets>.Instance.petSets.Count; i++) {
            var config = ScriptableSingleton<PetSets>.Instance.petSets[i];
            if (IfHasId(petId, config.Id)) {
                has = true;
                break;
            }
        }
        return has;
    }

    bool hasBox() {
        return SaveData.playerData.IfCanUnlockBox();
    }

    /// <summary>
    /// True when either deco's next level can be paid for.
    /// </summary>
    bool canUpgrade() {
        // Nothing can be upgraded once the current world reports max level.
        if (SaveData.playerData.IfMaxLevel(DecorationManager.Instance.CurrentWorldIndex)) return false;

        bool can = false;

        int currentSceneIndex = DecorationManager.Instance.CurrentWorldIndex;

        // Decorations 1 and 2 are checked at their next level; a null config means no such level
        // exists.
        int nextLevel = SaveData.playerData.GetDecoLevelById(currentSceneIndex, 1) + 1;
        int nextLevel2 = SaveData.playerData.GetDecoLevelById(currentSceneIndex, 2) + 1;
        var deco = ScriptableSingleton<WorldSets>.Instance.GetCurrentWorldDecoConfig(1, nextLevel);
        var deco2 = ScriptableSingleton<WorldSets>.Instance.GetCurrentWorldDecoConfig(2, nextLevel2);

        if (deco != null) {
            if (deco.unlockType == UnlockType.coin) {
                // Cost must be strictly below the balance: 100 coins against a cost of 100 gives
                // false.
                can = deco.Cost < SaveData.playerData.Coin;
            }
            else if (deco.unlockType == UnlockType.gem) {
                can = deco.Cost < SaveData.playerData.Gem;
            }
            else if (deco.unlockType == UnlockType.ad) {
                can = true;
            }
        }

        if (deco2 != null) {
            if (deco2.unlockType == UnlockType.gem) {
                // |= keeps a true result from the first decoration, so either one is enough.
                can |= deco2.Cost < SaveData.playerData.Gem;
            }
            else if (deco2.unlockType == UnlockType.coin) {
                can |= deco2.Cost < SaveData.playerData.Coin;
            }
            else if(deco2.unlockType == UnlockType.ad) {
                // An ad unlock always counts as affordable.
                can = true;
            }
        }

        return can;
    }

    bool hasNewRole_Cup() {
        // The combined dot covers pets as well as roles and cups.
        return hasNewRole() || hasNewCup() || hasNewPet();
    }

    bool hasNewRole() {
        bool has = false;

        for (int i = 0; i < ScriptableSingleton<RoleSets>.Instance.data.Count; i++) {
            var config = ScriptableSingleton<RoleSets>.Instance.data[i];
            if (IfHasId(roleId, config.Id)) {
                has = true;
                break;
            }
        }
        return has;
    }

    bool hasNewCup() {
        bool has = false;

        for (int i = 0; i < ScriptableSingleton<CupSets>.Instance.cupSets.Count; i++) {
            var config = ScriptableSingleton<CupSets>.Instance.cupSets[i];
            if (IfHasId(cupId, config.Id)) {
                has = true;
                break;
            }
        }

        return has;
    }

    bool hasGemCanGet() {
        // Example: 2 gems taken today with a daily limit of 3 shows the dot.
        return SaveData.playerData.DailyGetGemTimes < ScriptableSingleton<GameConfig>.Instance.AdGetGemDailyTimes;
    }

    /// <summary>
    /// The list is stored as text such as "3,7": adding 9 gives "3,7,9", and adding 7 again leaves
    /// it unchanged.
    /// </summary>
    public void AddId(string saveData, int id) {
        string str = PlayerPrefs.GetString(saveData, string.Empty);
        List<string> ss = null;
        // An empty or missing key gives an empty list rather than one holding an empty string.
        if (str != string.Empty) {
            ss = str.Split(',').ToList();
        } else {
            ss = new List<string>();
        }

        if (!ss.Contains(string.Format("{0}", id))) {
            ss.Add(string.Format("{0}", id));

        }
        string tmp = String.Join(",", ss);
        PlayerPrefs.SetString(saveData, tmp);
        // Broadcasts even when the id was already present, so listeners refresh on every call.
        GameEventCenter.Broadcast(Event_Type.UnlockNewRole_Cup);
    }

    public void RemoveId(string saveData, int id) {
        string str = PlayerPrefs.GetString(saveData, string.Empty);
        List<string> ss = null;

        if (str != string.Empty) {
            ss = str.Split(',').ToList();
        }
        else {
            ss = new List<string>();
        }

        if (ss.Contains(string.Format("{0}", id))) {
            ss.Remove(string.Format("{0}", id));

        }
        string tmp = String.Join(",", ss);
        // Unlike AddId this raises no event, so dots refresh only on a later broadcast.
        PlayerPrefs.SetString(saveData, tmp);
    }

    bool IfHasId(string saveData, int id) {
        string str = PlayerPrefs.GetString(saveData, string.Empty);
        List<string> ss = null;

        if (str != string.Empty) {
            ss = str.Split(',').ToList();
        }
        else {
            ss = new List<string>();
        }
        // Ids are compared as decimal strings, matching the format AddId writes.
        return ss.Contains(string.Format("{0}", id));
    }
    /// <summary>
    /// Returns the stored list as strings, or an empty list when the key is unset.
    /// </summary>
    public List<string> NotUsedIds(string saveData) {
        string str = PlayerPrefs.GetString(saveData, string.Empty);
        List<string> ss = null;
        if (str != string.Empty) {
            ss = str.Split(',').ToList();
        }
        else {
            ss = new List<string>();
        }
        return ss;
    }
}

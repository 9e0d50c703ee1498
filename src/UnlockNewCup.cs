/*
 * Popup that shows a reward's icon and info and unlocks it as a cup through the reward-video path.
 * Init may come after Start begins: Start waits for a config before drawing, and OnEnable redraws
 * when one is already set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockNewCup : PopupWindowContainer {

    [SerializeField] Image rwdIcon;
    [SerializeField] Text info;

    IRewardConfig config;

    public void Init(IRewardConfig _config) {
        config = _config;
    }
    // Start is called before the first frame update
    IEnumerator Start() {
        yield return new WaitUntil(() => config != null);
        refreshUI();
    }


    private void OnEnable() {
        if (config != null) {
            refreshUI();

        }
    }


    void refreshUI() {

        rwdIcon.sprite = config.icon;
        info.text = "info::" + config.info;


    }

    /// <summary>
    /// The cup is unlocked here only when IsRewardVideoVisible returns true.
    /// </summary>
    public void OnClickAdGet() {
        if (Mediation.IsRewardVideoVisible(Mediation.ad_skin)) {
            SaveData.playerData.UnlockCup(config.Id);
        }
    }

    void OnRewardVideoFinished(bool finish) {
        SaveData.playerData.UnlockCup(config.Id);
    }
}

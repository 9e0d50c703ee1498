/*
 * Two-choice popup shown before entering the game scene. "Yes" restores the saved game with
 * LoadGameData and "no" erases it with ClearGameSaveData; either one then plays the transition to
 * the same scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class QueryPopup : PopupWindowContainer {
    public void OnClickYes() {
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
        SaveData.LoadGameData();
        SceneTransition.Instance.PlayTransition(SceneTransition.GameScene);
    }


    public void OnClickNo() {
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
        SaveData.ClearGameSaveData();
        SceneTransition.Instance.PlayTransition(SceneTransition.GameScene);
    }
}

/*
 * Shows the best score, drawn in Start and redrawn on every PlayerAssetChange event, since no
 * separate score event is listened for.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScoreUI : MonoBehaviour
{
    [SerializeField]
    private Text score;
    private void OnEnable()
    {
        GameEventCenter.AddListener(Event_Type.PlayerAssetChange, refresh);
    }
    void Start()
    {
        refresh();
    }

    private void refresh()
    {
        score.text = SaveData.playerData.BestScore.ToString();
    }

    private void OnDisable()
    {
        GameEventCenter.RemoveListener(Event_Type.PlayerAssetChange, refresh);
    }
}

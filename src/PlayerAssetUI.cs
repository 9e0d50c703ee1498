/*
 * Shows the saved coin and gem counts, refreshing on each PlayerAssetChange event while the object
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAssetUI : MonoBehaviour
{
    [SerializeField]
    private Text coin;
    [SerializeField]
    private Text gem;
    private void OnEnable()
    {
        GameEventCenter.AddListener(Event_Type.PlayerAssetChange, refresh);
    }
    void Start()
    {
        // The listener only catches later changes, so Start draws the current values once.
        refresh();
    }

    private void refresh()
    {
        coin.text = SaveData.playerData.Coin.ToString();
        gem.text = SaveData.playerData.Gem.ToString();
    }

    private void OnDisable()
    {
        GameEventCenter.RemoveListener(Event_Type.PlayerAssetChange, refresh);
    }
}

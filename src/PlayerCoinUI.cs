/*
 * Shows the saved coin count through MyExtension.Rolling2, passing 0 as the last argument in Start
 * and 1 on each PlayerAssetChange event received while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoinUI : MonoBehaviour
{
    [SerializeField]
    private Text coin;
    private void OnEnable()
    {
        GameEventCenter.AddListener(Event_Type.PlayerAssetChange, refresh);
    }
    void Start()
    {
        MyExtension.Rolling2(coin, SaveData.playerData.Coin, 0);
    }

    private void refresh()
    {
        MyExtension.Rolling2(coin, SaveData.playerData.Coin, 1);
    }

    private void OnDisable()
    {
        GameEventCenter.RemoveListener(Event_Type.PlayerAssetChange, refresh);
    }
}

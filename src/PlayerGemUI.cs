/*
 * Shows the saved gem count through Rolling2, passing 0 in Start and 1 on each PlayerAssetChange
 * received while enabled. Its button queues a GetAssetPopup offering GameConfig's AdGetGemAmount.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGemUI : MonoBehaviour
{
    [SerializeField]
    private Text gem;
    private void OnEnable()
    {
        GameEventCenter.AddListener(Event_Type.PlayerAssetChange, refresh);
    }
    void Start()
    {
        MyExtension.Rolling2(gem, SaveData.playerData.Gem, 0);
    }

    private void refresh()
    {
        MyExtension.Rolling2(gem, SaveData.playerData.Gem, 1);
    }

    private void OnDisable()
    {
        GameEventCenter.RemoveListener(Event_Type.PlayerAssetChange, refresh);
    }

    public void OnClickAdGet()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        Popup.ShowEnQueue<GetAssetPopup>(PopupIDs.GetAsset).Init(GameConfig.Instance.AdGetGemAmount, GetAssetPopup.Gem);
    }
}

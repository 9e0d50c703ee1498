/*
 * Popup that trades a reward video for gems, with a daily limit. Start calls ShowMiliAd with the
 * show id and then waits until Init has set a nonzero amount before filling the offer and
 * remaining-count texts. A successful claim adds the gems, counts one daily use and hides the
 * popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得钻石时调用，免费获得xx金币/xx钻石
/// </summary>
public class GetAssetPopup : PopupWindowContainer
{
    public static string Coin = "coin";
    public static string Gem = "gem";
    [SerializeField]
    private Text remnantTimes;

    private int amount;

    [SerializeField]
    private Text adAmount;
    public void Init(int _amount, string popType)
    {
        amount = _amount;
    }

    IEnumerator Start()
    {
        Mediation.ShowMiliAd(Mediation.show_GetAdGem);
        yield return new WaitUntil(() => amount != 0);
        adAmount.text = string.Format("观看一段广告并获取{0}钻石", amount);
        // The remaining count is limit minus used; with a limit of 5 and 2 used it reads "3/5".
        remnantTimes.text = string.Format("今日广告次数{0}/{1}", (GameConfig.Instance.AdGetGemDailyTimes - SaveData.playerData.DailyGetGemTimes), GameConfig.Instance.AdGetGemDailyTimes);

    }

    #region 广告获得钻石
    public void OnClickAdGetAsset()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        // The limit is checked before the video, so at 5 of 5 used only the tip appears and no
        // video is requested.
        if (SaveData.playerData.DailyGetGemTimes >= GameConfig.Instance.AdGetGemDailyTimes)
        {
            PopupTips.Show("今日广告次数已达上限！");
            return;
        }
        if (Mediation.IsRewardVideoVisible(Mediation.ad_getAdGem))
        {
            SaveData.playerData.AddGem(amount);
            SaveData.playerData.AddDailyGetGemTimes();
            Popup.Hide();
        }
    }
    public override void OnPopupClosed()
    {
        base.OnPopupClosed();
        OnClosed();
    }

    private void OnClosed()
    {
        Mediation.ShowMiliAd(Mediation.hide_GetAdGem);
    }
    #endregion
}

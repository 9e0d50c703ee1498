/*
 * Builds the end-of-run results popup. Init reads the score and the coin settlement from
 * GameLogic, fills the labels, spawns the current costume and starts ShowNext, which reveals the
 * rows and then the buttons on a timer. The ad reward path pays realGameCoin times the
 * LevelRewardMultiplier remote setting and then hides the popup. claimed stops OnClickADReward and
 * OnClockNoThanks from acting after a claim. Init must run before either button handler, since it
 * sets realGameCoin. The show_gameOver ad call in Init is paired with hide_gameOver when the popup
 * closes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopUpGameOver : PopupWindowContainer {
    [SerializeField] Text scoreText;

    [SerializeField] Text coinText,       //初始金币
                          extraCoin,      //额外金币
                          skinProfitCoin, //皮肤加成金币
                          totalCoin,      //总结算金币
                          adCoin;         //广告领取的金币
    [SerializeField] Transform coin;

    [SerializeField] RectTransform RoleParent;

    [SerializeField] GameObject CloseButton;
    [SerializeField] GameObject AdRewardButton;  //广告翻售金币按钮

    [SerializeField] GameObject BestScore;

    [SerializeField] Transform[] items;


    [SerializeField] ParticleSystem coinEffect;
    /// <summary>
    /// Total returned by GameCoinSettlement; it is the base for both the displayed total and the
    /// multiplied ad reward.
    /// </summary>
    int realGameCoin;
    Settlement settlement;

    /// <summary>
    /// Set once the multiplied reward is granted; after that both button handlers return early.
    /// </summary>
    bool claimed = false;

    public struct Settlement
    {
        public int coin;      //局内金币
        public int extraCoin; //额外金币收益
        public int skinCoin;    //皮肤收集的金币
    }

    public void Init()
    {
        // The comparison is strictly greater, so equalling the stored best shows no badge. It runs
        // before SetBestScore, so it still sees the old best.
        if (SingletonMono<GameLogic>.Instance.GameScore() > SaveData.playerData.BestScore)
        {
            BestScore.SetActive(true);
            BestScore.transform.localScale = Vector3.zero;
            BestScore.transform.DOScale(Vector3.one,0.8f).SetEase(Ease.InOutBack);
            SaveData.playerData.SetBestScore(SingletonMono<GameLogic>.Instance.GameScore());
        }
        else
        {
            BestScore.SetActive(false);
        }

        // GameCoinSettlement fills settlement through ref and returns the total; the labels below
        // read both.
        realGameCoin = SingletonMono<GameLogic>.Instance.GameCoinSettlement(ref settlement);


        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.gameOverAudio);
        AdRewardButton.SetActive(false);

        scoreText.Rolling2(SingletonMono<GameLogic>.Instance.GameScore(),2f);
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.scoreScroll);
       
        coinText.text = "+"+settlement.coin;
        extraCoin.text = string.Format("+{0}", settlement.extraCoin);
        skinProfitCoin.text = string.Format("+{0}", settlement.skinCoin);

        totalCoin.text = string.Format("+{0}", realGameCoin);
        // Example: realGameCoin 120 and a multiplier of 3 show "+360". The GameConfig value is
        // passed as the fallback for the remote setting.
        adCoin.text = string.Format("+{0}", realGameCoin * RemoteSettingHandler.GetRemoteSettingINT("LevelRewardMultiplier", ScriptableSingleton<GameConfig>.Instance.LevelRewardMultiplier));


        GameObject role = Instantiate(ScriptableSingleton<RoleSets>.Instance.GetRoleConfig(SaveData.playerData.RecentUsingCostumeId).uiPrefab, RoleParent);
        role.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        role.GetComponent<Role>().PlayUIAnim("Idle_Success", true);
        role.transform.DOScale(1,1f).SetEase(Ease.InOutBack);

        StartCoroutine(ShowNext());

        Mediation.ShowMiliAd(Mediation.show_gameOver);
    }

    IEnumerator ShowNext()
    {
        
        // Timing: after 1.5 s, each item scales up over 0.4 s, one after another. With three items
        // the ad button appears at 2.7 s and the close button at 3.7 s.
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].DOScale(1, 0.4f).SetEase(Ease.InOutBack);
            yield return new WaitForSeconds(0.4f);
        }

        AdRewardButton.SetActive(true);

        yield return new WaitForSeconds(1f);
        CloseButton.SetActive(true);
    }

    public void OnClickADReward()
    {
        // Repeat taps after a successful claim do nothing.
        if(claimed) return;

        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
        // The reward is granted here only when IsRewardVideoVisible returns true; otherwise the
        // tap only plays the click sound.
        if (Mediation.IsRewardVideoVisible(Mediation.ad_gameOverRwd))
        {
            AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.coinRainAudio);

            claimed = true;
            SaveData.playerData.AddCoin(realGameCoin * RemoteSettingHandler.GetRemoteSettingINT("LevelRewardMultiplier", ScriptableSingleton<GameConfig>.Instance.LevelRewardMultiplier));
            coinEffect.gameObject.SetActive(true);
            // The popup hides in the Rolling2 callback, so it closes after the 2-second roll
            // rather than at once.
            totalCoin.Rolling2(realGameCoin * RemoteSettingHandler.GetRemoteSettingINT("LevelRewardMultiplier", ScriptableSingleton<GameConfig>.Instance.LevelRewardMultiplier), 2f, () =>
            {
                Popup.Hide();
            });
        }
    }
    public void OnClockNoThanks() {
        if(claimed) return;
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
        Popup.Hide();
    }

    public override void OnPopupClosed()
    {
        base.OnPopupClosed();
        OnClosed();
    }

    void OnClosed()
    {
        Mediation.ShowMiliAd(Mediation.hide_gameOver);
    }

    /// <summary>
    /// Grants the same multiplied reward and runs the same closing sequence as OnClickADReward,
    /// without the claimed check.
    /// </summary>
    void OnRewardVideoFinished(bool finish)
    {
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.coinRainAudio);

        claimed = true;
        SaveData.playerData.AddCoin(realGameCoin * RemoteSettingHandler.GetRemoteSettingINT("LevelRewardMultiplier", ScriptableSingleton<GameConfig>.Instance.LevelRewardMultiplier));
        coinEffect.gameObject.SetActive(true);
        totalCoin.Rolling2(realGameCoin * RemoteSettingHandler.GetRemoteSettingINT("LevelRewardMultiplier", ScriptableSingleton<GameConfig>.Instance.LevelRewardMultiplier), 2f, () =>
        {
            Popup.Hide();
        });
    }
}

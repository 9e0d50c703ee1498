/*
 * Revive offer after a failed game with a five-second countdown. Update drains the cup image,
 * shows the whole seconds left, reveals the close button below two seconds and ends the game at
 * zero. A successful reward video calls ContinueGame instead. isOver stops the countdown once any
 * of these paths has fired.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpContinueGame : PopupWindowContainer
{
    [SerializeField]
    private Text TimeRemain;
    [SerializeField]
    private Image Cup;
    [SerializeField]
    private GameObject CloseButton;

    private bool isOver;

    float timer = 5;
    private void Start()
    {
        timer = 5;
        isOver = false;
        CloseButton.SetActive(false);
        Mediation.ShowMiliAd(Mediation.show_revive);
        AudioPlayer.instance.Play(AudioSources.Instance.gameFailAudio);
    }
    private void Update()
    {
        if (!isOver)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = 0;
                isOver = true;
                OnClickDontContinue();
            }
            else if (timer < 2)
            {
                CloseButton.SetActive(true);
            }
            // Fill and text follow the time left: 3.2 s gives a fill of 0.64 and the label "4",
            // and on the frame the time runs out both read 0.
            Cup.fillAmount = timer / 5;
            TimeRemain.text = Mathf.CeilToInt(timer).ToString();
        }
    }

    public void OnClickContinueGame()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);

        if (Mediation.IsRewardVideoVisible(Mediation.ad_revive))
        {         
                isOver = true;
                Popup.Hide();
                GameLogic.Instance.ContinueGame();          
        }
    }

    public void OnClickDontContinue()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        isOver = true;
        Popup.Hide();
        GameLogic.Instance.FinishGame();
    }

    public override void OnPopupClosed()
    {        
        OnClosed();
    }

    private void OnClosed()
    {
        Mediation.ShowMiliAd(Mediation.hide_revive);
    }

}

/*
 * Pause dialog. Continue hides the pause ad id and closes the dialog, while back-to-main hands
 * control to GameLogic.BackToMenu without closing the dialog here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePopup : PopupWindowContainer
{   
    public void OnClickContinue()
    {
        Mediation.ShowMiliAd(Mediation.hide_pause);
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        Hide();     
    }
    public void OnClickBack2Main()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        GameLogic.Instance.BackToMenu();
    }
}

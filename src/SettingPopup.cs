/*
 * Settings popup that shows the app version and the configured group number in qq, and toggles
 * music and effect volume between two states. Each volume is stored as an int where exactly 1
 * means on. A click negates the value, saves it and passes it to AudioPlayer, and the open and
 * closed icons are then reset from the saved value. Closing hides the setting ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : PopupWindowContainer
{
    [SerializeField]
    Text qq, version;



    [SerializeField]
    Image musicClose, musicOpen, effectClose, effectOpen;

    void Start() {
        version.text = "版本号：" + Application.version;

        qq.text = "QQ群号：" + ScriptableSingleton<GameConfig>.Instance.QQ;


        musicOpen.gameObject.SetActive(SaveData.playerData.musicVolume == 1);
        musicClose.gameObject.SetActive(!(SaveData.playerData.musicVolume == 1));

        effectOpen.gameObject.SetActive(SaveData.playerData.effectVolume == 1);
        effectClose.gameObject.SetActive(!(SaveData.playerData.effectVolume == 1));

    }


    public void OnClickMusic() {
        int volume = SaveData.playerData.musicVolume;
        // Example: 1 becomes -1 and shows the closed icon; the next click turns it back to 1.
        volume *= -1;
        SaveData.playerData.SetMusic(volume);

        musicOpen.gameObject.SetActive(SaveData.playerData.musicVolume == 1);
        musicClose.gameObject.SetActive(!(SaveData.playerData.musicVolume == 1));


        AudioPlayer.instance.SetMusicVolume(volume);

    }
    public void OnClickEffect() {
        int volume = SaveData.playerData.effectVolume;
        volume *= -1;
        SaveData.playerData.SetEffect(volume);
        effectOpen.gameObject.SetActive(SaveData.playerData.effectVolume == 1);
        effectClose.gameObject.SetActive(!(SaveData.playerData.effectVolume == 1));


        AudioPlayer.instance.SetEffectVolume(volume);

    }

    public override void OnPopupClosed() {
        base.OnPopupClosed();
        OnClosed();
    }

    void OnClosed()
    {
        Mediation.ShowMiliAd(Mediation.hide_setting);
    }
}

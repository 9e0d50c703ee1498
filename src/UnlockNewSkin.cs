/*
 * Popup announcing a new cup, role costume or pet. Init stores the config and achieveUnlock; Start
 * waits for the config, builds the preview, and shows either the ad and reject controls or the
 * close and got controls. Unlocking through the ad button or through OnRewardVideoFinished
 * switches the popup to the second set. The show_getNewSkin ad in Start is paired with
 * hide_getNewSkin on close.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UnlockNewSkin : PopupWindowContainer
{

    [SerializeField] Image rwdIcon;
    [SerializeField] Text info;
    [SerializeField] Transform m_Parent;
    [SerializeField]
    GameObject adBtn;

    [SerializeField]
    Text title;
    [SerializeField]
    GameObject closeBtn;
    [SerializeField]
    Text got;
    [SerializeField]
    Text reject;

    IRewardConfig config;


    bool achieveUnlock;
    public void Init(IRewardConfig _config, bool achieveUnlock) {
        config = _config;

        this.achieveUnlock = achieveUnlock;
    }

    // Start is called before the first frame update
    IEnumerator Start() {
        Mediation.ShowMiliAd(Mediation.show_getNewSkin);
        yield return new WaitUntil(() => config != null);
        refreshUI();
        // When achieveUnlock is true, the player can still unlock the item by ad; otherwise it is
        // shown as already got.
        adBtn.SetActive(achieveUnlock);
        reject.gameObject.SetActive(achieveUnlock);
        info.gameObject.SetActive(achieveUnlock);
        closeBtn.SetActive(!achieveUnlock);
        got.gameObject.SetActive(!achieveUnlock);

        title.text = config._name;  
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.newThings);
    }




    void refreshUI() {
        // Types are matched exactly with GetType, so a subclass of these configs gets no preview.
        if (config.GetType() == typeof(CupConfig)) {
            rwdIcon.gameObject.SetActive(true);
            rwdIcon.sprite = config.icon;
            // Cups show their sprite at native size; roles and pets get their UI prefab under
            // m_Parent instead.
            rwdIcon.SetNativeSize();
        }
        else if (config.GetType() == typeof(RoleConfig)) {
            rwdIcon.gameObject.SetActive(false);
            var obj = Instantiate(((RoleConfig)config).uiPrefab, m_Parent);
            obj.GetComponent<Role>().PlayUIAnim("Idle_1",true);
        }
        else if(config.GetType() == typeof(PetConfig)) {
            rwdIcon.gameObject.SetActive(false);
            var obj = Instantiate(((PetConfig)config).uiPrefab, m_Parent);
        }
            // A null unlockDesc shows empty text.
            info.text = config.unlockDesc??"";

        // The shake is applied to m_Parent, which holds the instantiated role or pet preview.
        m_Parent.transform.DOShakeRotation(1f,90,10,90);
    }

    public void OnClickAdGet() {
        AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
        // Everything below runs only when IsRewardVideoVisible returns true; otherwise the tap
        // just plays the click sound.
        if (Mediation.IsRewardVideoVisible(Mediation.ad_skin)) {
            if (config.GetType() == typeof(CupConfig)) {
                // The red dot is cleared only when the unlock reports success.
                if (SaveData.playerData.UnlockCup(config.Id)) {
                    RedPointMgr.Instance.RemoveId(RedPointMgr.cupId, config.Id);
                }
            }else if(config.GetType() == typeof(RoleConfig)) {
                if (SaveData.playerData.UnlockRoleCostume(config.Id)) {
                    RedPointMgr.Instance.RemoveId(RedPointMgr.roleId, config.Id);
                }
            }else if(config.GetType() == typeof(PetConfig)) {
                if (SaveData.playerData.UnlockPet(config.Id)) {
                    RedPointMgr.Instance.RemoveId(RedPointMgr.petId, config.Id);
                }
            }
            // The controls switch to the got state even if the unlock call returned false.
            closeBtn.SetActive(true);
            got.gameObject.SetActive(true);
            adBtn.SetActive(false);
            reject.gameObject.SetActive(false);
            info.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Runs the same unlock and control switch as OnClickAdGet, without the visibility check.
    /// </summary>
    void OnRewardVideoFinished(bool finish) {
        if (config.GetType() == typeof(CupConfig)) {
            if (SaveData.playerData.UnlockCup(config.Id)) {
                RedPointMgr.Instance.RemoveId(RedPointMgr.cupId, config.Id);
            }
        }else if (config.GetType() == typeof(RoleConfig)) {
            if (SaveData.playerData.UnlockRoleCostume(config.Id)) {
                RedPointMgr.Instance.RemoveId(RedPointMgr.roleId, config.Id);
            }
        }else if (config.GetType() == typeof(PetConfig)) {
            if (SaveData.playerData.UnlockPet(config.Id)) {
                RedPointMgr.Instance.RemoveId(RedPointMgr.petId, config.Id);
            }
        }
        closeBtn.SetActive(true);
        got.gameObject.SetActive(true);
        adBtn.SetActive(false);
        reject.gameObject.SetActive(false);
        info.gameObject.SetActive(false);
    }
    public override void OnPopupClosed() {
        base.OnPopupClosed();
        OnClosed();
    }

    void OnClosed() {
        Mediation.ShowMiliAd(Mediation.hide_getNewSkin);
    }
}

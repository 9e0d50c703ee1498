/*
 * Shows what an opened box held. OnEnable subscribes OpenBox to the OpenBox event, which the
 * OpenBox component broadcasts from OpenBoxFinish, so Init must hand over the reward list before
 * that event fires. Cup, pet and role rewards are then each queued as an UnlockNewSkin popup, and
 * any other reward becomes a BoxRwdUIEntity under boxRwdParent. OnDisable unsubscribes and
 * destroys those entities, and closing hides the ad id that Init showed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 获得csm和new dress时出现所含的箱子。打开箱子后弹出new csm/new dress
/// </summary>
public class BoxRwdPopup : PopupWindowContainer
{
    [SerializeField]
    private BoxRwdUIEntity boxRwdUIPrefab;
    [SerializeField]
    private Transform boxRwdParent;
    [SerializeField]
    private GameObject ClostButton;

    private List<BoxRwd> rwds;

    private Queue<GameObject> rwdEntities;
    private void OnEnable()
    {
        GameEventCenter.AddListener(Event_Type.OpenBox, OpenBox);
        // The close button is hidden here and again in Init; only OpenBox turns it back on, once
        // the rewards are revealed.
        ClostButton.SetActive(false);
        AudioPlayer.instance.Play(AudioSources.Instance.openBox);

    }

    public void Init(List<BoxRwd> _rwds)
    {
        rwds = _rwds;
        ClostButton.SetActive(false);
        Mediation.ShowMiliAd(Mediation.show_openTreasureBox);
    }
    private void OpenBox()
    {
        ClostButton.SetActive(true);
        for (int i = 0; i < rwds.Count; i++)
        {
            BoxRwd rwd = rwds[i];
            if (rwd.rwdType == BoxRwdType.cup)
            {
                // Skins go through the popup queue rather than this panel, so a box with three
                // skin rewards queues three UnlockNewSkin popups.
                var p = Popup.ShowEnQueue<UnlockNewSkin>(PopupIDs.NewSkin);
                var csm = CupSets.Instance.GetCupConfig(rwds[i].Id);
                p.Init(csm, false); //箱子里的dress肯定是locked类型              
            }
            else if (rwd.rwdType == BoxRwdType.pet)
            {
                var p = Popup.ShowEnQueue<UnlockNewSkin>(PopupIDs.NewSkin);
                var pet = PetSets.Instance.GetPetConfig(rwds[i].Id);
                p.Init(pet, false); //箱子里的dress肯定是locked类型               
            }
            else if(rwd.rwdType == BoxRwdType.Role)
            {
                var p = Popup.ShowEnQueue<UnlockNewSkin>(PopupIDs.NewSkin);
                var role = RoleSets.Instance.GetRoleConfig(rwds[i].Id);
                p.Init(role, false); //箱子里的dress肯定是locked类型为locked而不是waiting
            }
            else
            {
                BoxRwdUIEntity r = Instantiate(boxRwdUIPrefab, boxRwdParent);
                r.gameObject.SetActive(true);
                r.Init(rwd);
                // The queue is created on the first non-skin reward, so it stays null for a box
                // that holds only skins; OnDisable checks for that.
                if (rwdEntities == null)
                {
                    rwdEntities = new Queue<GameObject>();
                }
                rwdEntities.Enqueue(r.gameObject);
            }
        }
    }
    private void OnDisable()
    {
        GameEventCenter.RemoveListener(Event_Type.OpenBox, OpenBox);
        if (rwdEntities != null)
        {
            while (rwdEntities.Count > 0)
            {
                // Destroying the spawned entries on disable keeps a reused popup from showing
                // rewards left over from the previous box.
                Destroy(rwdEntities.Dequeue());
            }
        }
    }

    /// <summary>
    /// 点击屏幕自动关闭时使用
    /// </summary>
    public override void OnPopupClosed()
    {
        base.OnPopupClosed();
        OnClosed();
    }

    private void OnClosed()
    {
        Mediation.ShowMiliAd(Mediation.hide_openTreasureBox);
    }
}

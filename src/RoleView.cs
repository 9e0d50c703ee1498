/*
 * Role selection screen built on a scroll view of RoleSets data. Start wires the arrow buttons,
 * loads the data and registers onSelectChanged. It opens on the first role that RedPointMgr marks
 * as not used, or else on RecentUsingCostumeId. onSelectChanged draws the selected role's texts
 * and its price, progress or in-use state, then rebinds the choose button. That button buys the
 * role, unlocks it through a reward video or switches to it, and then redraws. Jump2RecentUse
 * repeats the opening choice.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoleView : IFancyScrollView
{
    [SerializeField]
    private Sprite adIcon;
    [SerializeField]
    private Sprite gemIcon;
    [SerializeField]
    private Sprite coinIcon;

    [SerializeField]
    private RoleCostumeScrollView scrollView;
    [SerializeField]
    private Text curCostumeInfo;
    [SerializeField]
    private Text curName;
    [SerializeField]
    private Text curDesc;
    [SerializeField]
    private Text curInfo;  
    [SerializeField]
    private Button left;
    [SerializeField]
    private Button right;
    [SerializeField]
    private Button chooseBtn;

    [SerializeField]
    private Slider proceed;
    [SerializeField]
    private Text proceedText;
    [SerializeField]
    private Image btnIcon;

    /// <summary>
    /// This field is static, so one callback is shared by every RoleView; OnChangeCostumeId
    /// replaces it rather than adding to it.
    /// </summary>
    static Action<int> OnChangeCostume;
    /// <summary>
    /// Index of the role last drawn by onSelectChanged; the choose handler and UnlockByType redraw
    /// with it after a change.
    /// </summary>
    private int curIndex;

    private void Start()
    {
        left.onClick.AddListener(() =>
        {
            AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
            scrollView.OnSelectLeft();
        });
        right.onClick.AddListener(() =>
        {
            AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
            scrollView.OnSelectRight();
        });

        scrollView.UpdateData(RoleSets.Instance.data);
        scrollView.OnSelectionChanged(onSelectChanged);
        int firstIndex;
        // A role not yet used takes priority as the starting item; otherwise RecentUsingCostumeId
        // is passed to Jump2 as it is.
        if (!checkIfHasNotUsed(out firstIndex))
        {
            firstIndex = SaveData.playerData.RecentUsingCostumeId;
        }       
        scrollView.Jump2(firstIndex);
        // Called directly so the texts and button match the starting item.
        onSelectChanged(firstIndex);
    }

    private bool checkIfHasNotUsed(out int _index)
    {
        bool has = false;
        int first = 0;
        // Only the first not-used id counts. Ids are stored as strings, and int.Parse throws if
        // one is not a whole number. With no ids the result is false with index 0.
        var notUsedIds = RedPointMgr.Instance.NotUsedIds(RedPointMgr.roleId);
        if (notUsedIds.Count > 0)
        {
            var roleId = int.Parse(notUsedIds[0]);
            var index = RoleSets.Instance.GetIndexOf(roleId);
            has = true;
            first = index;
        }
        _index = first;
        return has;
    }

    public static void OnChangeCostumeId(Action<int> _action)
    {
        OnChangeCostume = _action;
    }

    private void onSelectChanged(int index)
    {
        int usingRoleId = SaveData.playerData.RecentUsingCostumeId;

        RoleConfig choose = RoleSets.Instance.GetRoleConfigByIndex(index);
        int roleId = choose.Id;
        // The button handler below captures this save entry and reads its state at click time, not
        // the state drawn now.
        IRewardSaveData rwdSave = SaveData.playerData.GetRoleData(roleId);

        curName.text = choose._name;
        curDesc.text = choose.unlockDesc;
        curInfo.text = choose.info;

        //初始化ui状态
        proceed.gameObject.SetActive(false);
        // Each draw starts from the same baseline because the branches below only switch on what
        // they need; without it, a slider from a previously viewed progress-type role would stay
        // visible.
        chooseBtn.gameObject.SetActive(true);
        proceed.value = 0;
        curCostumeInfo.gameObject.SetActive(true);

        switch (rwdSave.state)
        {
            case RewardStates.locked:
                btnIcon.gameObject.SetActive(true);
                switch (choose.unlockWay.unlockType)
                {
                    case UnlockType.coin:
                        // Coin and gem prices show the cost beside the matching currency icon, and
                        // the button stays active so UnlockByType can charge it.
                        curCostumeInfo.text = string.Format("{0}", choose.cost);
                        btnIcon.sprite = coinIcon;
                        break;
                    case UnlockType.gem:
                        curCostumeInfo.text = string.Format("{0}", choose.cost);
                        btnIcon.sprite = gemIcon;
                        break;
                    case UnlockType.ad:
                        chooseBtn.gameObject.SetActive(false);
                        proceed.gameObject.SetActive(true);
                        // Progress types hide the button and show a slider. The float cast keeps
                        // the ratio fractional: 3 of 5 ads gives 0.6 and "3/5", where integer
                        // division would give 0.
                        proceed.value = (float)SaveData.playerData.watchedAdTimes / choose.cost;
                        proceedText.text = string.Format("{0}/{1}", SaveData.playerData.watchedAdTimes, choose.cost);
                        break;
                    case UnlockType.score:
                        chooseBtn.gameObject.SetActive(false);
                        proceed.gameObject.SetActive(true);
                        proceed.value = (float)SaveData.playerData.BestScore / choose.cost;
                        proceedText.text = string.Format("{0}/{1}", SaveData.playerData.BestScore, choose.cost);
                        break;
                    case UnlockType.gameTimes:
                        chooseBtn.gameObject.SetActive(false);
                        proceed.gameObject.SetActive(true);
                        proceed.value = (float)SaveData.playerData.GameTimes / choose.cost;
                        proceedText.text = string.Format("{0}/{1}", SaveData.playerData.GameTimes, choose.cost);
                        break;
                    case UnlockType.signInTimes:
                        chooseBtn.gameObject.SetActive(false);
                        proceed.gameObject.SetActive(true);
                        proceed.value = (float)SaveData.playerData.SignInGameTimes / choose.cost;
                        proceedText.text = string.Format("{0}/{1}", SaveData.playerData.SignInGameTimes, choose.cost);
                        break;                    
                    // Box roles are won from a box, so there is nothing to pay here.
                    case UnlockType.Box:
                        chooseBtn.gameObject.SetActive(false);
                        break;
                    default:
                        // Any other unlock type on a locked role is shown like an unlocked one,
                        // with no currency icon and the in-use or go-to-use label.
                        btnIcon.gameObject.SetActive(false);
                        if(usingRoleId == roleId)
                        {
                            curCostumeInfo.text = "使用中";
                        }
                        else
                        {
                            curCostumeInfo.text = "去使用";
                        }                      
                        break;
                }
                btnIcon.SetNativeSize();
                break;
            case RewardStates.waitingAd2Unlock:
                btnIcon.gameObject.SetActive(true);
                btnIcon.sprite = adIcon;
                // Roles waiting on a video show only the ad icon, and the info text is hidden.
                curCostumeInfo.gameObject.SetActive(false);
                break;
            case RewardStates.unlocked:
                btnIcon.gameObject.SetActive(false);
                if(usingRoleId == roleId)
                {
                    curCostumeInfo.text = "使用中";
                }
                else
                {
                    curCostumeInfo.text = "去使用";
                }
                break;
        }

        curIndex = index;

        // The previous handler is removed first because this method runs again on each selection
        // and redraw; without this, one click would fire a handler for every role drawn.
        chooseBtn.onClick.RemoveAllListeners();
        chooseBtn.onClick.AddListener(() =>
        {
            AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);

            RewardStates state = rwdSave.state;
            switch (state)
            {
                case RewardStates.locked:
                    var lockedConfig = RoleSets.Instance.GetRoleConfig(roleId);
                    // Locked roles are looked up again by id and charged through UnlockByType,
                    // which acts only on coin and gem prices.
                    UnlockByType(lockedConfig, roleId);
                    break;
                case RewardStates.waitingAd2Unlock:
                    if (Mediation.IsRewardVideoVisible(Mediation.ad_skin))
                    {
                        SaveData.playerData.UnlockRoleCostume(roleId);
                        // Each state change is followed by a redraw of the same index so the
                        // button and texts show the new state.
                        onSelectChanged(curIndex);
                    }
                    break;
                case RewardStates.unlocked:
                    RoleMgr.Instance.Switch2Role(roleId);
                    // Clearing the not-used mark stops this role from winning the starting pick in
                    // checkIfHasNotUsed again.
                    RedPointMgr.Instance.RemoveId(RedPointMgr.roleId, roleId);
                    RedPointMgr.Instance.UpdateRedPoints();

                    onSelectChanged(curIndex);
                    break;
            }
        });
    }

    /// <summary>
    /// 解锁方式为金币钻石时调用
    /// </summary>
    private void UnlockByType(RoleConfig choose, int roleId)
    {
        int cost = choose.cost;
        switch (choose.unlockWay.unlockType)
        {
            case UnlockType.coin:
                // The balance is checked before charging, so 300 coins against a price of 500 only
                // shows the tip and nothing is deducted. On success the cost is deducted, the role
                // is unlocked and the panel is redrawn.
                if (SaveData.playerData.Coin >= cost)
                {
                    SaveData.playerData.DeductCoin(cost);
                    SaveData.playerData.UnlockRoleCostume(roleId);
                    onSelectChanged(curIndex);
                }
                else
                {
                    PopupTips.Show("金币不足");
                }
                break;
            case UnlockType.gem:
                if (SaveData.playerData.Gem >= cost)
                {
                    SaveData.playerData.DeductGem(cost);
                    SaveData.playerData.UnlockRoleCostume(roleId);
                    onSelectChanged(curIndex);
                }
                else
                {
                    PopupTips.Show("钻石不足");
                }
                break;
        }
    }

    public void OnEnable()
    {

    }

    public override void Jump2RecentUse()
    {
        int selectIndex;
        // Same starting rule as Start: the first not-used role, or else RecentUsingCostumeId.
        if (checkIfHasNotUsed(out selectIndex))
        {
            scrollView.Jump2(selectIndex);
        }
        else
        {
            selectIndex = SaveData.playerData.RecentUsingCostumeId;
            scrollView.Jump2(selectIndex);
        }
        onSelectChanged(selectIndex);
    }
}

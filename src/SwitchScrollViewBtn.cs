/*
 * Tab button for one of the role, cup and pet scroll views. Init wires it to the Role_Cup_PetUI
 * controller, whose OnSwitchView event swaps the sprite and scale of each tab, and to a click
 * callback. The label shows unlocked versus total items and updates on each UnlockNewRole_Cup
 * broadcast. Init relies on btn, which is set in Awake, so it must run after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchScrollViewBtn : MonoBehaviour
{
    Sprite choosing;
    Sprite notChoosing;

    [SerializeField]
    Text proceed;
    [SerializeField]
    Image icon;

    bool initialized;

    Button btn;
    UnityEngine.Events.UnityAction onClick;
    IFancyScrollView.ViewType btnType;

    Role_Cup_PetUI ctr;
    public void Init(Role_Cup_PetUI ctr, Sprite choosing, Sprite notChoosing, IFancyScrollView.ViewType type, UnityEngine.Events.UnityAction _onClick) {
        this.ctr = ctr;
        this.choosing = choosing;
        this.notChoosing = notChoosing;
        initialized = true;
        onClick = _onClick;
        btnType = type;

        ctr.OnSwitchView += onChangeTag;
        // Starts with the Role tab shown as selected.
        onChangeTag(IFancyScrollView.ViewType.Role);

        // Each Init call adds another listener and subscription, so Init is meant to be called
        // once.
        btn.onClick.AddListener(()=> {
            AudioPlayer.instance.Play(ScriptableSingleton<AudioSources>.Instance.clickBtn);
            onClick();
        });

        OnUnlockNew();
    }

    private void OnEnable() {
        GameEventCenter.AddListener(Event_Type.UnlockNewRole_Cup, OnUnlockNew);
    }
    private void OnDisable() {
        GameEventCenter.RemoveListener(Event_Type.UnlockNewRole_Cup, OnUnlockNew);
    }

    private void Awake() {
        btn = GetComponent<Button>();

    }

    void onChangeTag(IFancyScrollView.ViewType type) {
        btn.image.sprite = type == btnType ? choosing : notChoosing;
        // The selected tab is full size and the others are shrunk to 0.8.
        btn.GetComponent<RectTransform>().localScale = type == btnType ? Vector3.one :Vector3.one *.8f;
    }

    void OnUnlockNew() {
        int unlocked = 0;
        int total = 0;
        switch (btnType) {
            case IFancyScrollView.ViewType.Role:
                unlocked = ScriptableSingleton<RoleSets>.Instance.GetUnlockedRoleCount();
                total = ScriptableSingleton<RoleSets>.Instance.data.Count;
                break;
            case IFancyScrollView.ViewType.Cup:
                unlocked = ScriptableSingleton<CupSets>.Instance.GetUnlockedCupCount();
                total = ScriptableSingleton<CupSets>.Instance.cupSets.Count;
                break;
            case IFancyScrollView.ViewType.Pet:
                unlocked = ScriptableSingleton<PetSets>.Instance.GetUnlockedPetCount();
                total = ScriptableSingleton<PetSets>.Instance.petSets.Count;
                break;
        }
        // Example: 3 of 10 roles unlocked shows "3/10".
        proceed.text = string.Format("{0}/{1}", unlocked,total);
    }

    private void OnDestroy() {
        if (ctr != null) {
            // Unsubscribes so the controller keeps no handler for a destroyed button.
            ctr.OnSwitchView -= onChangeTag;
        }
    }
}

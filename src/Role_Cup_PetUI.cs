/*
 * Wires three tab buttons for the role, cup and pet views to one switch routine. A switch shows
 * the role view only for the Role tab, where it also calls Jump2RecentUse, and hides it for the
 * others; every switch then raises OnSwitchView with the chosen type for other listeners.
 */
using System;
using UnityEngine;

public class Role_Cup_PetUI : MonoBehaviour
{
    public event Action<IFancyScrollView.ViewType> OnSwitchView;

    [SerializeField]
    private SwitchScrollViewBtn roleBtn;
    [SerializeField]
    private SwitchScrollViewBtn cupBtn;
    [SerializeField]
    private SwitchScrollViewBtn petBtn;
    [SerializeField]
    private Sprite choosing;
    [SerializeField]
    private Sprite notChoosing;
    [SerializeField]
    private IFancyScrollView roleView;

    private void Start()
    {
        roleBtn.Init(this, choosing, notChoosing, IFancyScrollView.ViewType.Role, () => SwitchView(IFancyScrollView.ViewType.Role));
        cupBtn.Init(this, choosing, notChoosing, IFancyScrollView.ViewType.Cup, () => SwitchView(IFancyScrollView.ViewType.Cup));
        petBtn.Init(this, choosing, notChoosing, IFancyScrollView.ViewType.Pet, () => SwitchView(IFancyScrollView.ViewType.Pet));
    }

    private void SwitchView(IFancyScrollView.ViewType type)
    {
        bool isRole = type == IFancyScrollView.ViewType.Role;
        roleView.gameObject.SetActive(isRole);
        if (isRole)
        {
            roleView.Jump2RecentUse();
        }
        OnSwitchView?.Invoke(type);
    }
}

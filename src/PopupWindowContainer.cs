/*
 * Popup window base: Hide closes it through the popup manager, which then invokes its close
 * callback.
 */
using System;
using UnityEngine;

public class PopupWindowContainer : MonoBehaviour
{
    internal Action closePopup;

    public void Hide()
    {
        PopupWindowUI.instance.Close(this);
    }

    public virtual void OnPopupClosed()
    {
        closePopup?.Invoke();
    }
}

/*
 * Static shortcuts to PopupWindowUI.instance. ShowEnQueue and Show return the popup's component of
 * type T, which Unity's GetComponent gives as null when the popup object lacks it. Hide calls
 * PopupCancelled.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    /// <summary>
    ///要弹出的面板，下一个弹出的面板
    /// </summary>
    /// <param name="_popupIDs"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T ShowEnQueue<T>(PopupIDs _popupIDs,System.Action closePopup =null) where T : PopupWindowContainer
    {
        return PopupWindowUI.instance.PopupEnQueue(_popupIDs, closePopup).GetComponent<T>();
    }
    public static T Show<T>(PopupIDs _popupIDs) where T : PopupWindowContainer
    {
        return PopupWindowUI.instance.PopUp(_popupIDs).GetComponent<T>();
    }

    public static void Hide()
    {
        PopupWindowUI.instance.PopupCancelled();
    }
}

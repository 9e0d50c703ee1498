/*
 * Builds popup windows from a prefab array indexed by PopupIDs and tracks which are showing. PopUp
 * shows one at once, even over others, while PopupEnQueue shows it only if none is showing and
 * otherwise queues it. Close drops a popup from the shown list, runs its callback and destroys it,
 * then shows the next queued popup once nothing else is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PopupIDs
{
    NewSkin,
    GetAsset,
    GameOver,
    ContinueGame,
    Pause,
    Setting,
    Query,
    Store,
    PropsWarn,
    AdForTool,
    BoxRwd,
    NewCup,
}

public class PopupWindowUI : MonoBehaviour
{
    public static PopupWindowUI instance;
    [SerializeField]
    private GameObject[] popups;

    private List<PopupWindowContainer> shown = new List<PopupWindowContainer>();
    private Queue<PopupWindowContainer> waiting = new Queue<PopupWindowContainer>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject PopUp(PopupIDs id)
    {
        var popup = Create(id, null);
        Show(popup);
        return popup.gameObject;
    }

    public GameObject PopupEnQueue(PopupIDs id, Action closePopup)
    {
        var popup = Create(id, closePopup);
        if (shown.Count == 0)
        {
            Show(popup);
        }
        else
        {
            waiting.Enqueue(popup);
        }
        return popup.gameObject;
    }

    public void PopupCancelled()
    {
        if (shown.Count > 0)
        {
            Close(shown[shown.Count - 1]);
        }
    }

    public void Close(PopupWindowContainer popup)
    {
        if (!shown.Remove(popup))
        {
            return;
        }
        popup.OnPopupClosed();
        Destroy(popup.gameObject);
        if (shown.Count == 0 && waiting.Count > 0)
        {
            Show(waiting.Dequeue());
        }
    }

    private PopupWindowContainer Create(PopupIDs id, Action closePopup)
    {
        // The enum value is the array index, so the popups array must follow PopupIDs order; for
        // example Store (7) takes popups[7].
        GameObject prefab = popups[(int)id];
        bool prefabActive = prefab.activeSelf;
        // The prefab is disabled while cloned so the copy starts inactive and wakes only when Show
        // activates it.
        prefab.SetActive(false);
        GameObject obj = Instantiate(prefab, transform);
        prefab.SetActive(prefabActive);
        var popup = obj.GetComponent<PopupWindowContainer>();
        popup.closePopup = closePopup;
        return popup;
    }

    private void Show(PopupWindowContainer popup)
    {
        shown.Add(popup);
        popup.gameObject.SetActive(true);
    }
}

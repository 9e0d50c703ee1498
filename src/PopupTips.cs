/*
 * Shows short tip messages. Show takes a tip prefab from ObjectPoolMgr under "GameTips/" plus the
 * prefab name, initialises it and adds it to a list that Update ticks each frame. Tips that report
 * IsHide are recycled and removed in the same pass. Show is static but uses Instance, so this
 * component's Awake must have run first.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupTips : MonoBehaviour {
    public static string poptips_0 = "Tip";  //常规提示，游戏内提示
    public static string poptips_1 = "poptips_1";
    public static string poptips_score = "poptips_score";
    public static string poptips_coin = "poptips_coin";

    public static string Tips_GoodJob_1 = "Tips_GoodJob_1";
    public static string Tips_GoodJob_2 = "Tips_GoodJob_2";
    public static string Tips_GoodJob_3 = "Tips_GoodJob_3";
    public static string Tips_GoodJob_4 = "Tips_GoodJob_4";

    public static string Tips_NextLevel = "Tips_NextLevel";
    public static string Tips_PassLevel = "Tips_PassLevel";
    public static string Tips_PlusStartScore = "Tips_PlusStartScore";
    public static string Tips_CoinAddtion = "Tips_CoinAddtion";


    public static PopupTips Instance;
    void Awake() {
        // The last instance to wake becomes the one that all static calls use.
        Instance = this;
    }

    //所有弹出提示，暂时维护的一个list
    List<PopUpTipsUI> popupTipsPool = new List<PopUpTipsUI>();
    void Update() {
        int count = popupTipsPool.Count;
        for (int i = 0; i < count; i++) {
            // Removing at i shifts the rest down, so i and count step back to revisit the same
            // slot.
            if (popupTipsPool[i].IsHide) {
                Kill(popupTipsPool[i], i);
                i--;
                count--;
                continue;
            }
            popupTipsPool[i].m_Update(Time.deltaTime);
        }
    }


    public static void Show(string _content) {
        // Uses the "Tip" prefab with the default one-second display time.
        Show(new PoptipsParam(poptips_0, _content));
    }

    public static void Show(PoptipsParam _param) {
        GameObject obj = ObjectPoolMgr.Instance.Alloc("GameTips/" + _param.poptipsName, Vector3.zero, Quaternion.identity, PopupWindowUI.instance.transform, false, 0);
        // The object is kept inactive until Init sets it up and activates it.
        obj.SetActive(false);
        PopUpTipsUI tips = obj.GetComponent<PopUpTipsUI>();
        tips.Init(_param);
        Instance.popupTipsPool.Add(tips);
    }

    /// <summary>
    /// 将屏幕坐标转换为在overlay画布下面UI的位置，使用位置使用localposition进行定位
    /// </summary>
    /// <param name="_screenPos"></param> 屏幕坐标
    /// <param name="rectOnOverlayCanvas"></param> overlay画布下的ui的rectTransform
    /// <returns></returns>
    public static Vector2 ScreenPos2OverlayCanvasLocalPos(Vector2 _screenPos, RectTransform rectOnOverlayCanvas) {
        Vector2 pos = Vector2.zero;
        // A null camera is what RectTransformUtility expects for a Screen Space Overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectOnOverlayCanvas, _screenPos, null, out pos);
        return pos;
    }

    //标记回收
    public void Kill(PopUpTipsUI tips, int index) {
        // index must be the tip's position in the list, as Update passes it.
        ObjectPoolMgr.Instance.Recycle(tips.gameObject);
        popupTipsPool.RemoveAt(index);
    }
    public void KillAll() {
        for (int i = 0, count = popupTipsPool.Count; i < count; i++) {
            ObjectPoolMgr.Instance.Recycle(popupTipsPool[i].gameObject);
        }
        // Recycles every tracked tip first, then empties the list in one step.
        popupTipsPool.Clear();
    }

    public static void ShowAdNotReady() {
        // Shows a fixed message through the default tip prefab.
        Show("广告未加载好");
    }
}

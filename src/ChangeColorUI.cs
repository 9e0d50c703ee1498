/*
 * Panel for choosing a new color for one block. UpdateBrushPos places the brush and the panel at a
 * world point and hides the choice that matches the block's current color. A color button then
 * calls PopstarLogic.ChangeColor and closes the panel. Disabling the panel, by picking or by
 * cancelling, hides the brush.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ChangeColorUI : Panel
{
    [SerializeField]
    private GameObject[] colorBlock;
    private Dictionary<BlockColor, GameObject> colorBlockDic;
    [SerializeField]
    private Brush brush;
    [SerializeField]
    private Transform colors;
    [SerializeField]
    private RectTransform container;
    private void Init()
    {
        // Each block's color is its sibling index, so the child order in the hierarchy decides
        // which block stands for which BlockColor. Start must run before UpdateBrushPos reads this
        // dictionary.
        colorBlockDic = colorBlock.ToDictionary(k => (BlockColor)k.transform.GetSiblingIndex(), v => v);
    }
    void Start()
    {
        Init();
    }

    public void OnClickColor(int colorId)
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        BlockColor color = (BlockColor)colorId;
        PopstarLogic.Instance.ChangeColor(color);
        UIController.Instance.DisableScene(Panel_ID.UI_ChangeColor);
    }

    public void UpdateBrushPos(Vector2 pos, BlockColor clicked, int column)
    {
        brush.Init(pos);
        //更改颜色面板，干掉已选中的颜色
        for (int i = 0; i < colorBlockDic.Count; i++)
        {           
            if (colorBlockDic.ElementAt(i).Key == clicked)
            {
                colorBlockDic.ElementAt(i).Value.SetActive(false);
            }
            else
            {
                colorBlockDic.ElementAt(i).Value.SetActive(true);
            }
        }

        //UI界面不要出格去遮住left图标
        if (column < 4)
        {
            // Columns 0 to 3 mirror both transforms on x; column 4 and above restore normal scale.
            container.localScale = new Vector3(-1, 1, 1);
            colors.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            container.localScale = Vector3.one;
            colors.localScale = Vector3.one;
        }
        Vector2 uiloc;
        // The world point is converted into the local space of the container's parent, because
        // localPosition is measured there.
        Helper.WorldPoint2RectLocalPoint(pos, Camera.main, container.parent.GetComponent<RectTransform>(), out uiloc);
        container.localPosition = uiloc;
    }

    public void OnClickCancel()
    {
        UIController.Instance.DisableScene(Panel_ID.UI_ChangeColor);
    }

    private void OnDisable()
    {
        if (brush != null)
        {
            brush.Hide();
        }
    }
}

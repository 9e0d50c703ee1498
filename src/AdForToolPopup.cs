/*
 * Offers one free use of a randomly picked prop for a reward video. Init picks the prop and shows
 * its icon. The reward button adds one use of that same prop, broadcasts PropsAmountChange and
 * hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class AdForToolPopup : PopupWindowContainer
{
    private int propType;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Sprite hammerSprite;
    [SerializeField]
    private Sprite changeColorSprite;
    [SerializeField]
    private Sprite shuffleSprite;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        // propType picks the icon below and is also the prop id passed to AddPropTimes, so the
        // icon shown and the prop granted match; a value other than 1, 2 or 3 leaves the icon
        // unchanged.
        propType = Helper.RandomRange(1, 4);
        if (propType == 1)
            icon.sprite = changeColorSprite;
        else if (propType == 2)
            icon.sprite = hammerSprite;
        else if (propType == 3)
            icon.sprite = shuffleSprite;
    }

    public void OnClickClose()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);
        Hide();
    }

    public void OnClickAdGetTool()
    {
        AudioPlayer.instance.Play(AudioSources.Instance.clickBtn);

        if (Mediation.IsRewardVideoVisible(Mediation.ad_gameProp))
        {
            SaveData.playerData.AddPropTimes(propType, 1);

            GameEventCenter.Broadcast(Event_Type.PropsAmountChange);
            Hide();
        }

    }
}

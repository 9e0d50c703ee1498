/*
 * Shows one non-skin box reward. Init hands over the reward, Start fills the icon, amount and name
 * once the reward is there, and a click shows the description briefly.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxRwdUIEntity : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text amount;
    [SerializeField]
    private Transform Desc;
    [SerializeField]
    private Text _name;
    [SerializeField]
    private Text _desc;

    private BoxRwd rwd;

    public void Init(BoxRwd _rwd)
    {
        rwd = _rwd;
    }

    IEnumerator Start()
    {
        // Start stays paused until Init supplies a reward, so Init may come before or after Start;
        // an amount of 20 shows as "+20".
        yield return new WaitUntil(() => rwd != null);
        icon.sprite = rwd.rwdIcon;
        icon.SetNativeSize();
        amount.text = string.Format("+{0}", rwd.amount);
        _name.text = rwd._name;
    }

    public void OnClick()
    {
        _desc.text = rwd.desc;
        Sequence sequence = DOTween.Sequence();
        // Grows the description panel to full size over 0.4 s with a back ease, holds it for 1 s,
        // then snaps it back to zero scale.
        sequence.Append(Desc.DOScale(1, 0.4f).SetEase(Ease.InOutBack)).AppendInterval(1f).AppendCallback(() =>
          {
              Desc.localScale = Vector3.zero;
          });
    }
}

/*
 * Counts a Text's number up or down to target over duration with a linear DOTween tween, then
 * calls onComplete; a duration of zero or less sets it at once.
 */
using System;
using DG.Tweening;
using UnityEngine.UI;

public static class MyExtension
{
    public static void Rolling2(this Text text, int target, float duration, Action onComplete = null)
    {
        if (duration <= 0)
        {
            text.text = target.ToString();
            onComplete?.Invoke();
            return;
        }
        // Text that isn't a number counts from 0.
        int.TryParse(text.text, out int current);
        DOTween.To(() => current, x =>
        {
            current = x;
            text.text = x.ToString();
        }, target, duration).SetEase(Ease.Linear).OnComplete(() => onComplete?.Invoke());
    }
}

using DG.Tweening;
using UnityEngine;

namespace GameCore
{
    public static class TweenExtensions
    {
        /// <summary>Tweens the group's alpha from its current value to endValue over duration seconds.</summary>
        public static Tween DOFadeAlpha(this CanvasGroup target, float endValue, float duration)
        {
            return target.DOFade(endValue, duration);
        }

        /// <summary>
        /// A popup's opening: the frame grows from half size to full size with a slight overshoot
        /// (0.3 s), then onComplete runs. Killing the frame's tweens stops it.
        /// </summary>
        public static Tween Popup(this Transform target, TweenCallback onComplete = null)
        {
            target.DOKill(false);
            target.localScale = Vector3.one * 0.5f;
            return target.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(onComplete);
        }
    }
}

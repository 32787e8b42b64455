// Stand-in for DOTween: the SpriteRenderer fade shortcut.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.color, x => target.color = x, new Color(0f, 0f, 0f, endValue), duration);
            t.plugOptions.alphaOnly = true;
            t.SetTarget(target);
            return t;
        }
    }
}

/*
 * Shows a stage-failure tip with an entrance animation, then closes itself. OnInited wraps the
 * prefab's Transform in the component and caches the container's CanvasGroup, and OnFixedLanguage
 * fills the two fixed texts. Each SwitchView writes the stage label, restores opacity and runs
 * PlayEffect, whose reusable sequence calls Close about 2.5 seconds later. OnCloseAnim then fades
 * the CanvasGroup out before the base close runs.
 */
using AOT;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class PassFailedEffectTipView : UIView
    {
        private PassFailedEffectTipComponent component;
        public PassFailedEffectTipView() : base()
        {
            LoadViewPrefab("Common/PassFailedEffectTip.prefab");
        }

        Sequence sequence;
        CanvasGroup canvasGroup;
        protected override void OnInited()
        {
            component = new PassFailedEffectTipComponent(Transform);
            canvasGroup = component.container.GetComponent<CanvasGroup>();


        }
        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        public override bool Destroy()
        {
            // Kill(false) stops the sequence without completing it, so its final Close callback
            // does not fire during destruction.
            sequence.Kill(false);
            sequence = null;
            return base.Destroy();
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text1.text = Singleton<Lang>.Ins.Get("闯关失败");
            component.text3.text = Singleton<Lang>.Ins.Get("仓皇而逃没有捡到任何战利品");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            Data obj = data as Data;
            // data must be a Data. With layer 3 and wave 5, the format's {0}-{1} becomes 3-5.
            component.text2.text = string.Format(Singleton<Lang>.Ins.Get("主线关卡{0}-{1}"), obj.layer, obj.wave);

            // The last close fade left alpha at 0, so opacity is restored before replaying.
            canvasGroup.alpha = 1;
            PlayEffect();
        }

        private void PlayEffect()
        {
            // The texts start transparent and text1 starts at scale 2.5; the first run of the
            // tweens below takes these as its start values.
            Color color = component.text1.color;
            color.a = 0;
            component.text1.color = color;

            color = component.text2.color;
            color.a = 0;
            component.text2.color = color;

            color = component.text3.color;
            color.a = 0;
            component.text3.color = color;

            component.text1.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            (component.image.transform as RectTransform).anchoredPosition = new Vector3(780, 400);

            if (sequence == null)
            {
                // The sequence is built once and kept by SetAutoKill(false) so later shows can
                // Restart it; SetUpdate(true) runs it on unscaled time, so it plays even when
                // Time.timeScale is 0. From 0 to 0.2s the image moves in while text1 shrinks and
                // fades in. From 0.2 to 0.3s text1 settles at 1, and text2 and text3 fade in until
                // 0.5s. Close fires at 2.5s.
                sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                sequence.Append(component.image.transform.DOLocalMove(new Vector3(0, 292), 0.2f).OnComplete(() =>
                {
                    EffectUtils.PlayEffect(2100083, component.effectPoint.transform, Vector3.zero);
                }));
                sequence.Join(component.text1.transform.DOScale(0.8f, 0.2f));
                sequence.Join(component.text1.DOFade(1, 0.2f));
                sequence.Append(component.text1.transform.DOScale(1f, 0.1f));
                sequence.Join(component.text2.DOFade(1, 0.3f));
                sequence.Join(component.text3.DOFade(1, 0.3f));
                sequence.AppendInterval(2);
                sequence.AppendCallback(Close);
            }
            else
            {
                sequence.Restart(true, -1);
            }
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            // The value goes from 1 to 0 over 0.2s on unscaled time, and the base close continues
            // only in onComplete.
            DOTween.To(() => 1, v =>
            {
                canvasGroup.alpha = v;
            }, 0, 0.2f).SetUpdate(true).onComplete = () =>
            {
                base.OnCloseAnim(onAnimEnd);
            };
        }
        public class Data
        {
            public int layer;
            public int wave;
        }
    }
}

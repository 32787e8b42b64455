/*
 * Shows a stage-success tip with an entrance animation, then closes itself. OnInited builds the
 * component and caches the container's CanvasGroup, and OnFixedLanguage sets the fixed title.
 * SwitchView writes the stage label from Data, restores opacity and runs PlayEffect. PlayEffect's
 * sequence is built on the first show and restarted afterwards, and it ends by calling Close.
 * OnCloseAnim fades the CanvasGroup to 0 over 0.2s before handing off to the base close.
 */
using AOT;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class PassedEffectTipView : UIView
    {
        private PassedEffectTipComponent component;
        public PassedEffectTipView() : base()
        {
            LoadViewPrefab("Common/PassedEffectTip.prefab");
        }

        Sequence sequence;

        CanvasGroup canvasGroup;
        protected override void OnInited()
        {
            component = new PassedEffectTipComponent(Transform);
            canvasGroup = component.container.GetComponent<CanvasGroup>();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void DoClose()
        {
            base.DoClose();
        }
        public override bool Destroy()
        {
            // Kill(false) stops without completing, so the appended Close callback is not invoked
            // here.
            sequence.Kill(false);
            sequence = null;
            return base.Destroy();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text1.text = Singleton<Lang>.Ins.Get("闯关成功");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            Data obj = data as Data;
            // data is expected to be a Data; layer 2 and wave 7 give 2-7 in the format.
            component.text2.text = string.Format(Singleton<Lang>.Ins.Get("主线关卡{0}-{1}"), obj.layer, obj.wave);

            // Opacity is reset because the previous close fade ended at 0.
            canvasGroup.alpha = 1;
            PlayEffect();
        }

        private void PlayEffect()
        {
            // Texts and image start transparent, with text1 at scale 2.5 and the image at 1.5, so
            // the first run of the tweens starts from here.
            Color color = component.text1.color;
            color.a = 0;
            component.text1.color = color;

            color = component.text2.color;
            color.a = 0;
            component.text2.color = color;

            color = component.image.color;
            color.a = 0;
            component.image.color = color;

            component.text1.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            component.image.transform.localScale = new Vector3(1.5f, 1.5f, 1);

            if (sequence == null)
            {
                // The sequence is kept alive for Restart and uses unscaled time. From 0 to 0.2s
                // the image squashes to (1, 0.8) and fades in, and text1 fades in. text1 shrinks
                // to 0.8 until 0.5s, where the effect plays. Then the image and text1 return to
                // scale 1 by 0.7s, text2 fades in until 0.8s, and Close fires at 2.8s.
                sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                sequence.Append(component.image.transform.DOScale(new Vector3(1f, 0.8f, 1), 0.2f));
                sequence.Join(component.image.DOFade(1, 0.2f));
                sequence.Join(component.text1.DOFade(1, 0.2f));
                sequence.Join(component.text1.transform.DOScale(0.8f, 0.5f).OnComplete(() =>
                {
                    EffectUtils.PlayEffect(2100082, component.effectPoint.transform, Vector3.zero);
                }));
                sequence.Append(component.image.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f));
                sequence.Join(component.text1.transform.DOScale(new Vector3(1f, 1f, 1), 0.2f));
                sequence.Join(component.text2.DOFade(1, 0.3f));
                sequence.AppendInterval(2);
                sequence.AppendCallback(Close);
            }
            else
            {
                // Restart replays from the beginning and keeps the existing delay.
                sequence.Restart(true, -1);
            }
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            // The getter always returns 1, so each close fades from full opacity to 0 over 0.2
            // unscaled seconds before the base close.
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

/*
 * Shows a short power-change tip: the new power value and a "+" gain pop in with scale and fade,
 * then the tip is squashed away and closed. SwitchView takes a Data pair, and Refresh clears
 * pending timers, completes both sequences and resets every animated value. ShowAnim then plays
 * the open sequence and schedules the effect at 0.1 s and the hide at 2 s. Both sequences are
 * built once with auto-kill off, restarted on later shows and killed in Destroy.
 */
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CommonPowerTipView : UIView
    {
        private CommonPowerTipComponent component;
        private CanvasGroup canvasGroup; 
        private RectTransform bgRect;

        private Sequence openSequence;
        private Sequence closeSequence;
        public CommonPowerTipView()
        {
            LoadViewPrefab("Common/CommonPowerTip.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var obj = data as Data;
                Refresh(obj.cur, obj.prev);
                ShowAnim();
            }
        }
        
        public class Data
        {
            /// <summary>
            /// The gain shown is cur minus prev.
            /// </summary>
            public BigInt cur;
            public BigInt prev;
        }

        public override bool Destroy()
        {
            if (openSequence != null)
            {
                openSequence.Kill();
                openSequence = null;
            }

            if (closeSequence != null)
            {
                closeSequence.Kill();
                closeSequence = null;
            }

            return base.Destroy();
        }


        protected override void OnInited()
        {
            component = new CommonPowerTipComponent(Transform);
            canvasGroup = component.txt.GetComponent<CanvasGroup>();

            bgRect = component.container.GetComponent<RectTransform>();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clears the scheduled callbacks so a hidden view does not run HideAnim or the effect
            // later.
            Timer.Clear(HideAnim);
            Timer.Clear(PlayEffect);
            DoTweenUtil.Complete(openSequence, false);
            DoTweenUtil.Complete(closeSequence, false);
        }

        private void Refresh(BigInt cur, BigInt last)
        {
            Timer.Clear(HideAnim);
            Timer.Clear(PlayEffect);
            DoTweenUtil.Complete(openSequence, false);
            DoTweenUtil.Complete(closeSequence, false);
            component.power_Txt.text = cur.ToString(2, false) ?? "";
            component.change_Txt.text = "+"+(cur - last).ToString(2, false);
            canvasGroup.alpha = 1f;
            component.bg1_Img.color = new Color(1f, 1f, 1f, 0);
            // This also undoes HideAnim's vertical squash: the container restarts at scale 2 and
            // the texts at scale 0, and the open sequence tweens both to 1.
            bgRect.localScale = Vector3.one * 2f;
            component.power_Txt.transform.localScale = Vector3.zero;
            component.change_Txt.transform.localScale= Vector3.zero;
        }

        private void ShowAnim()
        {
            if (openSequence == null)
            {

                openSequence = DOTween.Sequence().SetAutoKill(false);
                //背景
                openSequence.Append(component.bg1_Img.DOFade(1f, 0.2f));
                openSequence.Join(bgRect.DOScale(1f, 0.2f).SetEase(DG.Tweening.Ease.OutBack));
                openSequence.Join(component.power_Txt.transform.DOScale(1f, 0.2f).SetEase(DG.Tweening.Ease.OutBack));
                openSequence.Join(component.change_Txt.transform.DOScale(1f, 0.2f).SetEase(DG.Tweening.Ease.OutBack));
            }
            else
            {
                openSequence.Restart();
            }

            //延迟播放爆炸特效
            Timer.Once(0.1f, PlayEffect);
            Timer.Once(2f, HideAnim);
        }

        private void PlayEffect()
        {
            EffectUtils.PlayEffect(2100007, component.container.transform, component.container.transform.position);
        }

        private void HideAnim()
        {
            if (closeSequence == null)
            {
                closeSequence = DOTween.Sequence().SetAutoKill(false);
                closeSequence.Append(component.container.transform.DOScaleY(0, 0.2f).SetEase(DG.Tweening.Ease.InBack));
                closeSequence.OnComplete(Close);
            }
            else
            {
                // Assigning OnComplete replaces the previous callback rather than adding another,
                // so Close runs once when the 0.2 s squash ends.
                closeSequence.OnComplete(Close);
                closeSequence.Restart();
            }

        }
    }
}

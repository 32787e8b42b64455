/*
 * Runs the open and close animations of windows using DOTween, on areas that a subclass registers.
 * Each open clears the area map and lets the subclass refill it through OnInitArea. It then slides
 * the main area into place and scales the pop area up. Close reuses that same map to play the
 * reverse animations. The caller's completion action is stored and run once, by whichever area
 * tween finishes first, and then cleared. Opening and closing cancel each other's pending
 * completion, and Destroy kills every tween the window holds.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public abstract class DoWindow : Window
    {
        /// <summary>
        /// 使用的区域
        /// </summary>
        readonly Dictionary<AreaType, RectTransform> areas = new Dictionary<AreaType, RectTransform>();
        
        /// <summary>
        /// 延迟关闭时间
        /// </summary>
        public float delayCloseTime = 0.4f;

        /// <summary>
        /// Built once with auto-kill off, so later opens restart it instead of creating a new
        /// tween. It keeps targeting the RectTransform it was first created with.
        /// </summary>
        private Tweener mainAreaOpenTweener;

        private Tweener mainAreaCloseTweener;

        private Sequence popAreaSequence;

        /// <summary>
        /// The main area slides up from 2000 units below its rest position to zero on open, and
        /// back down on close.
        /// </summary>
        private Vector3 initialPosition = new Vector3(0, -2000, 0);

        private Vector3 endPosition = Vector3.zero;
        
        public abstract void OnInitArea(Dictionary<AreaType, RectTransform> areas);
        
        public virtual void OnOpenAnimExp() { }
        
        public virtual void OnCloseAnimExp() { }

        public override bool Destroy()
        {
            // Tweens are killed before the base teardown, so none keep animating or run callbacks
            // on a destroyed window.
            if (mainAreaOpenTweener != null)
            {
                mainAreaOpenTweener.Kill();
                mainAreaOpenTweener = null;
            }
            
            if (mainAreaCloseTweener != null)
            {
                mainAreaCloseTweener.Kill();
                mainAreaCloseTweener = null;
            }

            popAreaSequence?.Kill();
            popAreaSequence = null;

            return base.Destroy();
        }
        
        System.Action closeAnimEnd;
        private void CloseAnimEnd()
        {
            if (closeAnimEnd != null)
            {
                closeAnimEnd();
                closeAnimEnd = null;
            }
        }
        
        System.Action openAnimEnd;
        /// <summary>
        /// Runs the stored open callback and then clears it. When both areas animate, only the
        /// first tween to complete fires it.
        /// </summary>
        private void OpenAnimEnd()
        {
            if (openAnimEnd != null)
            {
                openAnimEnd();
                openAnimEnd = null;
            }
        }

        protected override void OnOpenAnim(System.Action onAnimEnd)
        {
            areas.Clear();
            OnInitArea(areas);
            OnOpenAnimExp();
            // A close that is still playing is abandoned: its callback is removed from Timer and
            // never invoked.
            if (closeAnimEnd != null)
            {
                Timer.Clear(CloseAnimEnd);
                closeAnimEnd = null;
            }
            this.openAnimEnd = onAnimEnd;
            
            foreach (var item in areas)
            {
                switch (item.Key)
                {
                    case AreaType.MainArea:
                        OnMainAreaOpen(item.Value);
                        break;
                    case AreaType.PopArea:
                        OnPopAreaOpen(item.Value);
                        break;
                }
            }
        }
        
        protected override void OnCloseAnim(System.Action onAnimEnd)
        {
            OnCloseAnimExp();
            // If the open animation never finished, its bookkeeping runs here instead. Full-screen
            // counting and the open callback still happen, and the pending open completion is
            // discarded.
            if (openAnimEnd != null)
            {
                if(this.IsFullScreen)
                {
                    UIController.Ins.FullScreenCount++;
                } 
                openCallback?.Invoke(this);
                Timer.Clear(OpenAnimEnd);
                openAnimEnd = null;
            }
            
            this.closeAnimEnd = onAnimEnd;
            
            foreach (var item in areas)
            {
                switch (item.Key)
                {
                    case AreaType.MainArea:
                        OnMainAreaClose(item.Value);
                        break;
                    case AreaType.PopArea:
                        OnPopAreaClose(item.Value);
                        break;
                }
            }
        }
        
        private void OnMainAreaOpen(RectTransform rect)
        {
            // Pauses any running close slide, so it cannot fight the open slide or later fire
            // CloseAnimEnd.
            mainAreaCloseTweener.Pause();
            rect.localPosition = initialPosition;
            if (mainAreaOpenTweener == null)
            {
                // SetUpdate(true) makes the tween ignore Time.timeScale, so the window still
                // animates while game time is paused.
                mainAreaOpenTweener = rect.DOLocalMove(endPosition, 0.3f).SetAutoKill(false).SetEase(AnimationCurveUtil.CustomAnimationCurve.windowPoppingCurve).SetUpdate(true).OnComplete(OpenAnimEnd);
            }
            else
            {
                mainAreaOpenTweener.Restart();
            }
        }
        
        readonly Vector3 v1 = new Vector3(0, 0, 1);
        
        private void OnPopAreaOpen(RectTransform rect)
        {
            // Starts at zero width and height. X grows over 0.1 s while Y overshoots with OutBack
            // over 0.2 s, so the pop finishes at 0.2 s.
            rect.localScale = v1;
            // Killing the previous sequence keeps its OnComplete from firing a callback that no
            // longer applies.
            popAreaSequence?.Kill();
            Sequence sequence=DOTween.Sequence().SetUpdate(true);
            popAreaSequence = sequence;
            sequence.Append(rect.DOScaleX(1, 0.1f));
            sequence.Join(rect.DOScaleY(1, 0.2f).SetEase(Ease.OutBack));
            sequence.OnComplete(OpenAnimEnd);
        }
        
        private void OnMainAreaClose(RectTransform rect)
        {
            mainAreaOpenTweener.Pause();
            rect.localPosition = endPosition;
            if (mainAreaCloseTweener == null)
            {
                mainAreaCloseTweener = rect.DOLocalMove(initialPosition, 0.3f).SetAutoKill(false).SetUpdate(true).OnComplete(CloseAnimEnd);
            }
            else
            {
                mainAreaCloseTweener.Restart();
            }
        }
        
        private void OnPopAreaClose(RectTransform rect)
        {
            popAreaSequence?.Kill();
            Sequence sequence=DOTween.Sequence().SetUpdate(true);
            popAreaSequence = sequence;
            // Y shrinks over 0.2 s from the start, while X shrinks from 0.125 s to 0.225 s. The
            // sequence therefore ends at 0.225 s.
            sequence.Append(rect.DOScaleY(0, 0.2f).SetEase(Ease.InBack));
            sequence.Insert(0.125f, rect.DOScaleX(0, 0.1f));
            sequence.OnComplete(CloseAnimEnd);
        }
    }
}

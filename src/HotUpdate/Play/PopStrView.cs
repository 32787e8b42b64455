/*
 * Shows a short text popup whose background grows in vertically, holds for two seconds and then
 * closes itself. SwitchView sets the text and starts the open sequence, whose completion calls
 * Close. When OnCloseAnim is invoked, the shrink tween runs, and only when it finishes is DoClose
 * passed on to the base close handling. Both tweens are built once with auto-kill off and replayed
 * with Restart, which is why Destroy must kill them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.Event;
using System;

namespace HotUpdate.Play
{
    public class PopStrView: UIView
    {
        private PopStrComponent component;
        /// <summary>
        /// Created on first open and then reused. It is kept alive between plays by
        /// SetAutoKill(false).
        /// </summary>
        private Sequence openSequence;
        private Tweener closeTweener;

        public PopStrView()
        {
            LoadViewPrefab("PopWindows/PopStr.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The text only shows when the data is a string; any other value leaves the text null.
            component.txttmp.text = data as string;
            OpenAnim();
        }

        public override bool Destroy()
        {
            if (openSequence != null)
            {
                openSequence.Kill();
                openSequence = null;
            }

            if (closeTweener != null)
            {
                closeTweener.Kill();
                closeTweener = null;
            }
           
            return base.Destroy();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new PopStrComponent(Transform);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            // The base close step is deferred to OnCloseAnimComplete, so it runs only after the
            // shrink finishes.
            CloseAnim();
        }

        private void OpenAnim()
        {
            // Finishes any running close tween first, so reopening during a close does not leave
            // two tweens driving the same scale.
            DoTweenUtil.Complete(closeTweener,false);
            
            if (openSequence == null)
            {
                // SetUpdate(true) runs the tween on independent update, so a changed
                // Time.timeScale does not slow or stop it.
                openSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                openSequence.Append(component.txtbg.transform.DOScaleY(1f, 0.15f).SetEase(Ease.OutBack));
                // The open tween takes 0.15s and the hold takes 2s, so Close fires about 2.15s
                // after the popup opens.
                openSequence.AppendInterval(2f);
                openSequence.OnComplete(Close);
            }
            else
            {
                DoTweenUtil.Complete(openSequence, false);
                
                // OnComplete is set again before Restart so that Close still fires at the end of
                // each replay.
                openSequence.OnComplete(Close);
                openSequence.Restart();
            }
        }
        
        private void CloseAnim()
        {
            DoTweenUtil.Complete(openSequence, false);

            if (closeTweener == null)
            {
                closeTweener = component.txtbg.transform.DOScaleY(0f, 0.15f).SetEase(Ease.InBack).SetAutoKill(false).SetUpdate(true);
                
                closeTweener.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeTweener, false);
                
                // The scale is set back to one before the shrink replays.
                component.txtbg.transform.localScale = Vector3.one;
                closeTweener.OnComplete(OnCloseAnimComplete);
                closeTweener.Restart();
            }
        }

        private void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
            
        }
    }
}

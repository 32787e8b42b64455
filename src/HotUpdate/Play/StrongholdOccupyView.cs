/*
 * Shows a two-line notice that pops in and then dismisses itself. SwitchView fills the texts and
 * starts an open sequence that grows the background's Y scale, holds, and then calls Close.
 * Closing is intercepted in OnCloseAnim, which plays a shrinking tween and only afterwards hands
 * DoClose to the base close path. Both tweens are built once, kept alive and replayed, and each
 * one completes the other before it starts. Destroy kills both.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

namespace HotUpdate.Play
{
    public class StrongholdOccupyView : UIView
    {
        public class Data
        {
            public string tips1;
            public string tips2;
        }
    
        private StrongholdOccupyComponent component;
        private Sequence openSequence;
        private Tweener closeTweener;

        public StrongholdOccupyView()
        {
            LoadViewPrefab("Stronghold/StrongholdOccupy.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Expects data to be a Data instance carrying both tip strings.
            Data d = data as Data;
            component.tips1.text = d.tips1;
            component.tips2.text = d.tips2;
            OpenAnim();
        }

        private void OpenAnim()
        {
            DoTweenUtil.Complete(closeTweener);
            if (openSequence == null)
            {
                // Built once and not auto-killed so it can be restarted. SetUpdate(true) runs it
                // on unscaled time, so it still plays when Time.timeScale is 0. The full run is
                // 0.15 s of scale-in plus a 2 s hold before Close.
                openSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                openSequence.Append(component.bg.transform.DOScaleY(1, 0.15f).SetEase(Ease.OutBack));
                openSequence.AppendInterval(2);
                openSequence.OnComplete(Close);
            }
            else
            {
                DoTweenUtil.Complete(openSequence);
                openSequence.OnComplete(Close);
                openSequence.Restart();
            }
        }
        
        private void CloseAnim()
        {
            DoTweenUtil.Complete(openSequence);
            if (closeTweener == null)
            {
                closeTweener = component.bg.transform.DOScaleY(0, 0.15f).SetEase(Ease.InBack).SetAutoKill(false).SetUpdate(true);
                closeTweener.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeTweener);
                // Puts the scale back at full height so the replayed shrink runs from 1 to 0.
                component.bg.transform.localScale = Vector3.one;
                closeTweener.OnComplete(OnCloseAnimComplete);
                closeTweener.Restart();
            } 
        }

        public override bool Destroy()
        {
            // The tweens are not auto-killed, so they must be killed here. Nulling them lets a
            // reused view rebuild them.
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
            component = new StrongholdOccupyComponent(Transform);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        private void OnCloseAnimComplete()
        {
            // Calls the base implementation directly, because the override below would only start
            // CloseAnim again.
            base.OnCloseAnim(DoClose);
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            CloseAnim();
        }
    }
}

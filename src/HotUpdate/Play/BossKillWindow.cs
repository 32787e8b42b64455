/*
 * Shows a short boss-kill banner: the background, the boss head and a flag animate in, an effect
 * plays on the flag, and the window closes itself. SwitchView gets a bool saying whether a scene
 * load is pending and starts a 2.3 s close timer. When a load is pending, closing waits for both
 * that timer and the scene-objects event, in either order. The open and close sequences are built
 * once, reused on later shows, and killed in Destroy. The base open and close steps run only when
 * these sequences complete.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.Event;
using AOT;

namespace HotUpdate.Play
{
    public class BossKillWindow : UIView
    {
        private BossKillComponent component;
        private Sequence openSequence = null;
        private Sequence closeSequence = null;
        private bool waitLoadScene;
        private bool timerClose;
        private bool sceneInitObjects;
        public BossKillWindow()
        {
            Disposable = true;
            LoadViewPrefab("Boss/BossKill.prefab");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed bool. A null or any other type throws at this cast.
            this.waitLoadScene = (bool)data;

            // Started on every switch, and cleared in OnHide so a hidden window is not closed
            // later.
            Timer.Once(2.3f, OnTimerClose);
        }
        public override bool Destroy()
        {
            // Both sequences are created with auto-kill off, so they stay alive until they are
            // killed here.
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
            base.OnInited();
            component = new BossKillComponent(Transform);
            CrossClose = false;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with the removal in OnUnRegister, so the handler is only live between
            // register and unregister.
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_InitedObjects, OnSceneInitedObjects);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(CoreEventCode.Scene_InitedObjects, OnSceneInitedObjects);
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Resets both close flags on each show, so values left from an earlier show cannot
            // close the window early.
            this.timerClose = false;
            this.sceneInitObjects = false;
            LoadTex();
        }
        protected override void OnHide()
        {
            base.OnHide();

            Timer.Clear(OnTimerClose);
            Timer.Clear(OnTimerPlayEffect);
        }
        /// <summary>
        /// onAnimEnd is ignored. OpenAnim's OnComplete calls base.OnOpenAnim(DoOpen), so the base
        /// open step runs after the tween ends.
        /// </summary>
        protected override void OnOpenAnim(System.Action onAnimEnd)
        {
            OpenAnim();
        }
        protected override void OnCloseAnim(System.Action onAnimEnd)
        {
            CloseAnim();
        }
        protected override void DoClose()
        {
            base.DoClose();
            // When a scene load is pending, LogicWait(false) is not called here.
            if (!waitLoadScene)
            {
                TaskModule.Ins.LogicWait(false);
            }
        }

        private void OpenSequenceBeforeInit()
        {
            // Restores the state the tweens don't set from fixed start values. The close sequence
            // shrinks the head and flag image to 0, and the flag group must start at 5× so its
            // first tween shrinks it.
            component.bg_Img.color = Color.white;
            component.head_Img.transform.localScale = Vector3.one;
            component.flag_Group.transform.localScale = Vector3.one * 5;
            component.flag_Img.transform.localScale = Vector3.one;
        }
        private void OpenAnim()
        {
            DoTweenUtil.Complete(closeSequence);
            if (openSequence == null)
            {
                OpenSequenceBeforeInit();
                RectTransform headRect = component.head_Img.GetComponent<RectTransform>();
                CanvasGroup headCanvasGroup = component.head_Img.GetComponent<CanvasGroup>();
                // Timeline, on an update that ignores Time.timeScale: from 0 to 0.3 s the
                // background grows vertically from 0. Joined tweens start where the last Append
                // started, so at 0.3 s the flag group shrinks from 5× to 0.8× over 0.25 s, the
                // head fades in over 0.4 s, and the head slides over 0.5 s. The delayed tween then
                // grows the flag group back to 1× from 0.55 to 0.8 s.
                openSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                openSequence.Append(DOTween.To(() => { return new Vector3(1, 0, 1); }, //开始赋值
                          (v) => { component.bg_Img.transform.localScale = v; }, //赋值
                          Vector3.one, //结束赋值
                          0.3f));
                openSequence.Append(component.flag_Group.transform.DOScale(Vector3.one * 0.8f, 0.25f));
                openSequence.Join(DOTween.To(() => { return 0; }, //开始赋值
                          (v) => { headCanvasGroup.alpha = v; }, //赋值
                          1, //结束赋值
                          0.4f));
                openSequence.Join(DOTween.To(() => { return new Vector2(-630, 278); }, //开始赋值
                          (v) => { headRect.anchoredPosition = v; }, //赋值
                          new Vector2(-320, 336), //结束赋值
                          0.5f).SetEase(Ease.OutCubic));
                openSequence.Join(component.flag_Group.transform.DOScale(Vector3.one, 0.25f).SetDelay(0.25f));
                openSequence.OnComplete(OnOpenAnimComplete);
            }
            else
            {
                // On replay the completion callback is set again and the sequence restarts,
                // including its delays.
                DoTweenUtil.Complete(openSequence);
                OpenSequenceBeforeInit();
                openSequence.OnComplete(OnOpenAnimComplete);
                openSequence.Restart(true);
            }

            // 0.55 s matches the point in the timeline where the flag group starts growing back to
            // 1×.
            Timer.Once(0.55f, OnTimerPlayEffect);
        }
        private void OnOpenAnimComplete()
        {
            base.OnOpenAnim(DoOpen);
        }

        private void CloseAnim()
        {
            DoTweenUtil.Complete(openSequence);
            if (closeSequence == null)
            {
                CanvasGroup headCanvasGroup = component.head_Img.GetComponent<CanvasGroup>();
                // All three tweens run together for 0.2 s: the background flattens, the head fades
                // out, and the head and flag image shrink to zero.
                float closeTime = 0.2f;
                closeSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                closeSequence.Append(DOTween.To(() => { return Vector3.one; }, //开始赋值
                            (v) => { component.bg_Img.transform.localScale = v; }, //赋值
                            new Vector3(1, 0, 1), //结束赋值
                            closeTime));
                closeSequence.Join(DOTween.To(() => { return 1; }, //开始赋值
                            (v) => { headCanvasGroup.alpha = v; }, //赋值
                            0, //结束赋值
                            closeTime));
                closeSequence.Join(DOTween.To(() => { return Vector3.one; }, //开始赋值
                           (v) =>
                           {
                               component.head_Img.transform.localScale = v;
                               component.flag_Img.transform.localScale = v;
                           }, //赋值
                           Vector3.zero, //结束赋值
                           closeTime));
                closeSequence.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeSequence);
                // Same reuse as the open path: the callback is set again, then the sequence
                // restarts.
                closeSequence.OnComplete(OnCloseAnimComplete);
                closeSequence.Restart(true);
            }
        }
        private void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
        }

        private void LoadTex()
        {
            // Rebuilt and loaded on every show from the main actor's current bossKillIcon.
            string path = UIAssetDefine.AtLoadBoss + ActorData.Ins.MainActor.db.bossKillIcon;
            LoadTex2d(path, component.head_Img, null, false);
        }
        // 播放光效
        private void OnTimerPlayEffect()
        {
            EffectUtils.PlayEffect(2100019, component.flag_Img.transform, Vector3.zero);
        }
        // 关闭界面
        private void OnTimerClose()
        {
            // Example with a load pending: if the timer fires first, timerClose is set and nothing
            // closes until the scene event arrives. If the event arrived first, the timer closes
            // at once. With no load pending, the timer alone closes the window.
            if (waitLoadScene)
            {
                timerClose = true;
                if (sceneInitObjects)
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
            
        }

        private void OnSceneInitedObjects()
        {
            // Set even when no load is pending. In that case timerClose is never true, so this
            // handler never closes the window.
            this.sceneInitObjects = true;
            if (timerClose)
            {
                Close();
            }
        }

    }
}

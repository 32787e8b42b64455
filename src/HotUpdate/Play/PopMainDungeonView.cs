/*
 * Plays a short banner for a cleared main-dungeon stage and then closes itself. SwitchView expects
 * the data to be a boxed task id and writes a localized prefix followed by the current layer and
 * the task's wave. Opening runs a tween that drops the background into place and widens it, and
 * only at its end passes DoOpen to the base open step. DoOpen then starts a 1.5 s close timer.
 * Closing plays the reverse tween before the base close step. Both sequences are built once, kept
 * alive with auto-kill off, restarted on later uses and killed in Destroy.
 */
using AOT;
using DG.Tweening;
using DG.Tweening.Core;
using HotUpdate.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class PopMainDungeonView : UIView
    {
        private PopMainDungeonComponent component;
        private RectTransform bgRect;
        private Sequence openSequence;
        private Sequence closeSequence;

        //动画参数
        private Vector2 initPos = new Vector2(0, 40f);
        private Vector2 showPos = new Vector2(0, -100f);
        private Vector2 initSize = new Vector2(60,60);
        private Vector2 showSize = new Vector2(400, 60);

        public PopMainDungeonView():base()
        {
            LoadViewPrefab("PopWindows/PopMainDungeon.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Data must be a boxed int task id. Example: layer 3 with wave 7 shows the prefix
            // followed by 3-7.
            int taskId = (int)data;
            CopyTaskDB copyTaskDB = DB.Get<CopyTaskDB>(taskId);
            if (copyTaskDB != null)
            {
                component.txt.text = string.Format("{0}{1}-{2}", Lang.Ins.Get("主线通关提示"), 
                    ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer, copyTaskDB.wave);
            } 
            else
            {
                LogUtil.LogError($"主线副本通关弹窗异常：根据主线任务id={taskId}无法获取到副本任务配置");
            }
           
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
            base.OnInited();
            component = new PopMainDungeonComponent(this.Transform);
            bgRect = component.bg_img.GetComponent<RectTransform>();
        }

        protected override void OnHide()
        {
            // Clears a pending auto-close so it does not run after the view has been hidden.
            Timer.Clear(Close);
            base.OnHide();
        }

        protected override void OnOpenAnim(Action onAnimEnd)
        {
            // The base open step is deferred to OnOpenAnimComplete, which runs when the tween ends
            // and passes DoOpen.
            OpenAnim();
        }

        protected override void OnCloseAnim(Action onAnimEnd)
        {
            CloseAnim();
        }

        protected override void DoOpen()
        {
            base.DoOpen();
            ViewCloseTimer();
        }

        private void OpenAnim()
        {
            // A running close tween is completed first so its size and position writes do not
            // overlap the opening ones.
            DoTweenUtil.Complete(closeSequence, false);
            bgRect.anchoredPosition = initPos;
            if(openSequence == null)
            {
                // Auto-kill off keeps the sequence reusable through Restart. The first part moves
                // y from 40 to -100 in 0.1 s, and the second widens from 60 to 400 in 0.2 s.
                openSequence = DOTween.Sequence().SetAutoKill(false);
                //位置
                openSequence.Append(DOTween.To(() => initPos, (v) => bgRect.anchoredPosition = v, showPos, 0.1f));
                //宽度
                openSequence.Append(DOTween.To(() => initSize, (v) => bgRect.sizeDelta = v, showSize, 0.2f));
                openSequence.OnComplete(OnOpenAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(openSequence, false);
                // Forces any previous run to finish, then sets the completion handler again before
                // Restart.
                openSequence.OnComplete(OnOpenAnimComplete);
                openSequence.Restart();
            }
        }

        private void OnOpenAnimComplete()
        {
            base.OnOpenAnim(DoOpen);
        }

        private void CloseAnim()
        {
            DoTweenUtil.Complete(openSequence, false);
            if (closeSequence == null)
            {
                // Reverse order of the opening: narrow from 400 to 60 in 0.2 s, then move back up
                // to y 40 in 0.1 s.
                closeSequence = DOTween.Sequence().SetAutoKill(false);
                //宽度
                closeSequence.Append(DOTween.To(() => showSize, (v) => bgRect.sizeDelta = v, initSize, 0.2f));
                //位置
                closeSequence.Append(DOTween.To(() => showPos, (v) => bgRect.anchoredPosition = v, initPos, 0.1f));
                closeSequence.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeSequence, false);
                closeSequence.OnComplete(OnCloseAnimComplete);
                closeSequence.Restart();
            }
        }

        private void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
        }
        /// <summary>
        /// 再次计时关闭窗口(防止窗口闪烁)
        /// </summary>
        private void ViewCloseTimer()
        {
            // Called from DoOpen, so the 1.5 s count starts after the opening tween. OnHide clears
            // it.
            Timer.Once(1.5F, Close);
        }
    }
}

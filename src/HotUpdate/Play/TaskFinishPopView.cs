/*
 * Pops up a task-completed notice for a task id and closes it on its own after 1.5 seconds.
 * SwitchView looks up the task's description and starts OpanAnim, which cancels any pending Close,
 * completes a running close tween and fades the container in after a 0.2s wait. Close leads to
 * OnCloseAnim, which squashes the container's Y scale to 0 and only then hands DoClose to the base
 * close. Both tweens are made once, kept with SetAutoKill(false), restarted on reuse and killed in
 * Destroy.
 */
using AOT;
using DG.Tweening;
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TaskFinishPopView : UIView
    {
        private TaskFinishPopComponent component;
        private CanvasGroup canvasGroup;
        public TaskFinishPopView() : base()
        {
            LoadViewPrefab("Common/TaskFinishPop.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // With null data the text is not updated and no animation starts; otherwise data must
            // be a boxed int task id.
            if (data != null)
            {
                int taskId = (int)data;
                TaskDB taskDB = DB.Get<TaskDB>(taskId);
                component.text1.text = Singleton<Lang>.Ins.DBGet(taskDB.des);
                OpanAnim();
            }
        }
        private Sequence openSequence;
        private Tweener closeTweener;
        public override bool Destroy()
        {
            if (openSequence != null)
            {
                openSequence.Kill(false);
                openSequence = null;
            }
            if (closeTweener != null)
            {
                closeTweener.Kill(false);
                closeTweener = null;
            }
            return base.Destroy();
        }


        protected override void OnInited()
        {
            component = new TaskFinishPopComponent(Transform);
            canvasGroup = component.container.GetComponent<CanvasGroup>();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text2.text = Singleton<Lang>.Ins.Get("完成任务");
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Cancels the pending auto-close so that a hidden popup is not closed later by the old
            // timer.
            Timer.Clear(Close);
        }
        protected override void OnCloseAnim(Action onAnimEnd)
        {
            CloseAnim();
        }

        private void OpanAnim()
        {
            // Clearing first gives a popup that is shown again a full 1.5s, rather than closing on
            // the earlier timer.
            Timer.Clear(Close);
            DoTweenUtil.Complete(closeTweener);
            // The close tween leaves Y scale at 0, so scale is reset before the fade-in.
            component.container.transform.localScale = Vector3.one;
            canvasGroup.alpha = 0f;
            if (openSequence == null)
            {
                openSequence = DOTween.Sequence().SetAutoKill(false);
                openSequence.AppendInterval(0.2f);
                openSequence.Append(canvasGroup.DOFade(1, 0.4f));
            }
            else
            {
                DoTweenUtil.Complete(openSequence);
                openSequence.Restart(true, -1);
            }
            EffectUtils.PlayEffect(2100033, component.effectPoint.transform, Vector3.zero);
            Timer.Once(1.5f, Close);
        }

        private void CloseAnim()
        {
            DoTweenUtil.Complete(openSequence);
            component.container.transform.localScale = Vector3.one;
            if (closeTweener == null)
            {
                // Ease.InBack pulls slightly outward before collapsing over 0.15s.
                closeTweener = component.container.transform.DOScaleY(0, 0.15f).SetEase(Ease.InBack).SetAutoKill(false);
                closeTweener.OnComplete(OnCloseAnimComplete);
            }
            else
            {
                DoTweenUtil.Complete(closeTweener);
                closeTweener.OnComplete(OnCloseAnimComplete);
                closeTweener.Restart(true, -1);
            }
        }

        private void OnCloseAnimComplete()
        {
            // Passes DoClose, not the onAnimEnd that OnCloseAnim received, as the base callback.
            base.OnCloseAnim(DoClose);
        }


    }
}

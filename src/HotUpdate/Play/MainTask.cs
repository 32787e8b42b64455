/*
 * Shows the current main task from TaskData on a permanent main-screen panel: its reward amount,
 * index, title, progress or finished state, and the prize icon with its quality frame. OnInited
 * builds the component and wires the button's click, press and release handlers. OnRegister
 * subscribes the refresh events, and OnUnRegister removes them and releases the finish effect. A
 * tap either submits a finished task or starts its guide through GuideMgr. The press tweens scale
 * mainArea, and PlayUpTween/PlayDownTween slide it between two heights; each tween pauses its
 * opposite so only one drives the transform at a time.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainTask : UIView
    {
        public MainTaskComponent component;
        /// <summary>
        /// Finish effect held while the task is finished, so that at most one instance plays; Clear
        /// releases it and nulls the field.
        /// </summary>
        private Effect effect;
        private RectTransform taskIconRect;
        /// <summary>
        /// Tweeners are built once with auto-kill off and kept, so later calls Restart the same
        /// tween instead of creating new ones.
        /// </summary>
        private Tweener clickUpTweener;
        private Tweener clickDownTweener;
        private Tweener upTweener;
        private Tweener downTweener;
        public float startScale = 1f;
        public float endScale = 2f;
        public float duration = 1f;
        public MainTask()
        {
            LoadViewPrefab("Main/MainTask.prefab");
        }
        protected override void OnInited()
        {
            Permanent = true;
            component = new MainTaskComponent(Transform);
            // Cached so OnTaskFinish can start the reward fly effect from the icon's world
            // position.
            taskIconRect = component.task_icon.GetComponent<RectTransform>();
            component.task_Btn.OnClickEvent = OnClickTaskBtn;
            component.task_Btn.OnClickDownEvent = OnClickDown;
            component.task_Btn.OnClickUpEvent = OnClickUp;
            base.OnInited();
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // Three of the five events share RefreshTask, which rebuilds the whole panel from
            // TaskData.
            EventModule.Ins.WatchEvent(EventId.Task_Refresh_Main_Task_Count, RefreshTask);
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Main_Task, RefreshTask);
            EventModule.Ins.WatchEvent(EventId.Task_Finished, OnTaskFinish);
            EventModule.Ins.WatchEvent(EventId.VIP_ChangeLevel, OnVIPChange);
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, RefreshTask);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Task_Refresh_Main_Task_Count, RefreshTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Main_Task, RefreshTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Finished, OnTaskFinish);
            EventModule.Ins.RemoveEvent(EventId.VIP_ChangeLevel, OnVIPChange);
            EventModule.Ins.RemoveEvent(EventId.Setting_LanguageSelected, RefreshTask);
            // Releasing the effect here keeps a finish effect from outliving the subscriptions.
            Clear();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Each show re-reads TaskData, because events fired while the view was unregistered
            // were never received.
            RefreshTask();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        private void RefreshTask()
        {
            // With no current task the labels keep whatever they showed last.
            if (TaskData.Ins.MainTask == null)
            {
                return;
            }

            component.task_reward.text = BigInt.ToString(GameMarkupUtils.GetMarkMainTask(TaskData.Ins.MainTask.PrizeCount), 0, 2);
            component.index_txt.text = string.Format("{0}", TaskData.Ins.MainTask.Db.index);
            component.task_title.text = Lang.Ins.DBGet(TaskData.Ins.MainTask.Db.des);
            if (TaskData.Ins.MainTask.IsFinish)
            {
                component.task_desc.text = Lang.Ins.Get("完成任务");
                // Repeated refreshes of a finished task reuse the held effect instead of stacking
                // new ones.
                if (effect == null)
                {
                    effect = EffectUtils.PlayEffecting(2100012, component.effect_point.transform);
                }
            }
            else
            {
                // Progress reads as current over target; for example, TargetCount 3 with
                // Db.targetCount 10 gives "3/10". Clear then drops any effect left from an earlier
                // finished state.
                component.task_desc.text = string.Format("{0}/{1}", TaskData.Ins.MainTask.TargetCount, TaskData.Ins.MainTask.Db.targetCount);
                Clear();
            }
            // A negative PrizeId skips both loads, so the previous icon and frame stay in place.
            if (TaskData.Ins.MainTask.PrizeId >= 0)
            {
                LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(TaskData.Ins.MainTask.PrizeId).icon, component.task_icon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(BagData.Ins.GetItemBaseDB(TaskData.Ins.MainTask.PrizeId).quality), component.icon);
            }
        }

        private void OnClickTaskBtn()
        {
            // With no current task the tap goes to OnGuideTask, which checks for null.
            if (TaskData.Ins.MainTask != null && TaskData.Ins.MainTask.IsFinish)
            {
                OnSubmitTask();
            }
            else
            {
                OnGuideTask();
            }
        }
        private void OnGuideTask()
        {
            if (TaskData.Ins.MainTask != null)
            {
                // During a forced guide a tap is ignored entirely.
                if (GuideMgr.Ins.IsForceGuideing)
                {
                    return;
                }
                // A task with tips that is not of the Guide type only shows the tips and stops any
                // running guide; every other task goes on to start its configured guide.
                if (!string.IsNullOrEmpty(TaskData.Ins.MainTask.Db.guideTips) && TaskData.Ins.MainTask.Db.type != TaskGuideTypeEnum.Guide)
                {
                    TipsUtils.OpenTips(Lang.Ins.DBGet(TaskData.Ins.MainTask.Db.guideTips));
                    if (GuideMgr.Ins.IsGuideing)
                    {
                        GuideMgr.Ins.StopGuide();
                    }
                }
                else
                {
                    //执行引导
                    GuideDB guideDB = GuideData.Ins.GetGuideDBById(TaskData.Ins.MainTask.Db.guideId);
                    // A guide id with no config is logged and the tap does nothing.
                    if (guideDB == null)
                    {
                        LogUtil.LogError($"主线任务配置的引导id不存在，taskId = {TaskData.Ins.MainTask.Db.id}");
                        return;
                    }
                    //只有第一步配置的guideID、才做引导
                    if (guideDB.guideID != 1)
                    {
                        LogUtil.LogError($"主线任务配置的引导id不是第一个，taskId = {TaskData.Ins.MainTask.Db.id}");
                        return;
                    }
                    // A running guide is left alone when it is this same guide, or when both
                    // guides have a nonzero specialType and the task is not of the Guide type;
                    // otherwise it is stopped before the new one starts.
                    if (GuideMgr.Ins.IsGuideing)
                    {
                        if (GuideMgr.Ins.CurCfg.id == guideDB.id)
                        {
                            return;
                        }

                        if ((GuideMgr.Ins.CurCfg.specialType != 0 && guideDB.specialType != 0)
                            && TaskData.Ins.MainTask.Db.type != TaskGuideTypeEnum.Guide)
                        {
                            return;
                        }

                        GuideMgr.Ins.StopGuide();
                    }
                    if (TaskData.Ins.MainTask.Db.type == TaskGuideTypeEnum.Guide)
                    {
                        // Only Guide-type tasks hand their tips text to GuideMgr before the guide
                        // starts.
                        GuideMgr.Ins.GuideTips = Lang.Ins.DBGet(TaskData.Ins.MainTask.Db.guideTips);
                    }

                    GuideMgr.Ins.DoGuide(guideDB);
                }
            }
        }

        private void OnSubmitTask()
        {
            // Only sends the request; nothing on this panel changes here.
            BaseRequester<TaskRequester>.Ins.SubmitTask(TaskData.Ins.MainTask.Id);
        }

        private void Clear()
        {
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }

        private void OnTaskFinish()
        {
            // On Task_Finished this triggers the first-charge popup for this task and flies the
            // prize, with its count, from the task icon.
            ChargeFirstData.Ins.PopChargeFirst(PopChargeFirstEnum.Task, TaskData.Ins.MainTask.Id);
            RewardFlyEffectMgr.Ins.PlayEffect(TaskData.Ins.MainTask.PrizeId, taskIconRect.transform.position, Vector2.zero, TaskData.Ins.MainTask.PrizeCount);
        }

        private void OnVIPChange(object data)
        {
            // The payload is cast to int; only values above zero recompute the reward text, and
            // the rest of the panel is left unchanged.
            if ((int)data > 0)
            {
                component.task_reward.text = BigInt.ToString(GameMarkupUtils.GetMarkMainTask(TaskData.Ins.MainTask.PrizeCount), 0, 2);
            }
        }

        #region 缩放
        private void OnClickDown()
        {
            // Pausing the release tween first keeps two scale tweens from fighting over mainArea.
            clickUpTweener?.Pause();

            if (clickDownTweener == null)
            {
                // The press squashes mainArea to 0.78 by 0.9 over 0.1 s; SetUpdate(true) makes it
                // run on unscaled time, so it still plays when Time.timeScale is 0.
                clickDownTweener = component.mainArea.transform.DOScale(new Vector3(0.78f, 0.9f, 1f), 0.1f).SetEase(Ease.OutQuad).SetUpdate(true).SetAutoKill(false);
            }
            else
            {
                clickDownTweener.Restart();
            }
        }

        private void OnClickUp()
        {
            clickDownTweener?.Pause();

            if (clickUpTweener == null)
            {
                // The release settles at a uniform 0.85, not back at 1.
                clickUpTweener = component.mainArea.transform.DOScale(Vector3.one * 0.85f, 0.1f).SetEase(Ease.InQuad).SetUpdate(true).SetAutoKill(false);

            }
            else
            {
                clickUpTweener.Restart();
            }
        }

        public void PlayUpTween()
        {
            downTweener?.Pause();

            if (upTweener == null)
            {
                var rect = component.mainArea.transform as RectTransform;
        
                // Slides mainArea's anchored position to y = 665 over 0.3 s on the custom popping
                // curve.
                upTweener = DOTween
                    .To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 665f), 0.3f)
                    .SetEase(AnimationCurveUtil.CustomAnimationCurve.windowPoppingCurve)
                    .SetUpdate(true)
                    .SetAutoKill(false);
            }
            else
            {
                upTweener.Restart();
            }
        }
        
        public void PlayDownTween()
        {
            upTweener?.Pause();

            if (downTweener == null)
            {
                var rect = component.mainArea.transform as RectTransform;
                
                // Returns mainArea to y = 330 over 0.3 s with OutQuad.
                downTweener = DOTween
                    .To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 330f), 0.3f)
                    .SetEase(Ease.OutQuad)
                    .SetUpdate(true)
                    .SetAutoKill(false);
            }
            else
            {
                downTweener.Restart();
            }
        }
        #endregion
         
    }
}

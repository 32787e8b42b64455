/*
 * Drives one row of the seven-day task list. SetData stores a SevenDayTaskInfo, and Refresh paints
 * the description, progress, lock state, claim masks and prize icon from it. While registered, the
 * row listens for task-prize status updates and repaints only when the event carries its own task
 * id; it then reloads the info and plays the reward fly effect. Clicking the prize either shows an
 * item tip or sends a claim request. The jump button closes SevenDayWindow and opens the task's
 * target system, with a callback that opens system 5.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using SuperScrollView;
using System.Text.RegularExpressions;

namespace HotUpdate.Play
{
    public class SevenTaskItem :LoopListViewItem2Delegate
    {
        private SevenTaskItemComponent component;
        private SevenDayTaskInfo info;
        private SevenDayWindow win;
        private int label = 0;

        public SevenTaskItem(SevenDayWindow window) : base()
        {
            win = window;
        }
        
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new SevenTaskItemComponent(transform);
            component.itemBg_Btn.OnClickEvent = OnClickRewardBtn;
            component.hasGet_Txt.text = Lang.Ins.Get("已完成");
            component.jumpTxt.text = Lang.Ins.Get("前往");
            component.jumpBtn.OnClickEvent = OnClickJump;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            //任务领取状态刷新监听
            EventModule.Ins.WatchEvent(EventId.SevenDay_Task_Prize_Status_Update, Refresh);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.SevenDay_Task_Prize_Status_Update, Refresh);
        }

        /// <summary>
        /// d is null for a full repaint from SetData, or a boxed int task id from the status event,
        /// and the cast requires that int. A matching id reloads info from SevenDayData and sets
        /// claimed; any other id returns early so other rows are not redrawn.
        /// </summary>
        void Refresh(object d)
        {
            bool claimed = false;
            // 只刷新指定ID任务信息
            if (d != null && (int)d == info.Id)
            {
                info = ManagedSingleton<SevenDayData>.Ins.GetDayTask((int)d);
                claimed = true;
            }
            else if (d != null && (int)d != info.Id)
            {
                return;
            }

            string ColorNumber(string text)
            {
                // Wraps every run of digits in an orange color tag, so "Kill 30 in 5 runs" becomes
                // "Kill <color=#ff8e32>30</color> in <color=#ff8e32>5</color> runs".
                string pattern = @"\d+"; // 匹配整数部分的数字
                return Regex.Replace(text, pattern, match => "<color=#ff8e32>" + match.Value + "</color>");
            }
            string desc = ColorNumber(Lang.Ins.DBGet(info.InfoDB.taskDesc));
            component.desc_Txt.text = desc;
            component.progress_Txt.text = string.Format("{0}/{1}", info.Progress, info.InfoDB.targetCount);
            // Float division gives the fill ratio: progress 3 of target 10 shows "3/10" and a fill
            // of 0.3, and progress past the target gives a ratio above 1.
            component.progressBar.fillAmount = (float)info.Progress / (float)info.InfoDB.targetCount;

            DateTime dateTime1 = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            DateTime d1 = dateTime1.Date;
            bool isOpen;
            // 成长目标任务是否在对应开放时间段
            ItemBaseDB itemDB;
            DateTime openDate = ManagedSingleton<SevenDayData>.Ins.OpenDate;
            // openDay is one-based: openDay 1 unlocks on OpenDate's own day, and openDay 3 unlocks
            // two days later. Only the date parts of server time and unlock day are compared, so
            // the task counts as open for the whole unlock day whatever the hour.
            openDate = openDate.AddDays(info.InfoDB.openDay - 1);
            isOpen = d1 >= openDate.Date;

            // 结束时间外不可领取
            GameObjectUtil.SetActive(component.blackMask, !isOpen);

            GameObjectUtil.SetActive(component.mask, info.HasGetPrize);
            GameObjectUtil.SetActive(component.maskProgress, info.HasGetPrize);
            GameObjectUtil.SetActive(component.hasGetIcon, info.HasGetPrize);
            GameObjectUtil.SetActive(component.arrow, info.HasGetPrize);
            // Once the prize is claimed, the mask, progress mask, claimed icon and arrow show; the
            // HD highlight shows only for a completed task that is not yet claimed.
            GameObjectUtil.SetActive(component.hD, !info.HasGetPrize && info.IsCompleted);
            

            // 价值数 一个进度的奖赏
            component.num_Txt.text = info.ShowPrizeCount.ToString(2, false);

            itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.ShowPrizeId);
            label = itemDB.label;
            // Both textures load through the window's LoadTex2d: the item icon, then the quality
            // frame onto the click button's own image.
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.icon_Ima);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), component.itemBg_Btn.image);

            // claimed is true only on the event path carrying this row's id, so the fly and button
            // effects play once per claim update and never from SetData.
            if (claimed)
            {
                // 播放奖励飞出效果
                AOT.Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(info.ShowPrizeId, GetRewardBtn().transform.position, Vector2.zero, info.ShowPrizeCount.ToInt(), Transform);
                EffectUtils.PlayEffect(2100003, GetRewardBtn().transform);
            }
            
            // The jump button shows only when the task names a target system (funcOpenId above 0)
            // and is not completed yet.
            GameObjectUtil.SetActive(component.jumpBtn, info.InfoDB.funcOpenId > 0 && !info.IsCompleted);
        }

        public override void SetData(object data)
        {
            info = data as SevenDayTaskInfo;
            Refresh(null);
        }

        void OnClickJump()
        {
            if (info == null || info.InfoDB.funcOpenId < 0)
            {
                return;
            }

            win.CloseAC = null;
            WindowManager.Ins.Close<SevenDayWindow>(true);

            // ac opens system 5, the id SevenDayModule registers, and is passed to the target
            // system's Open call as its callback.
            Action ac = () =>
            {
                SystemId.Open(5, null, null);
            };

            if (info.InfoDB.targetParam > 0)
            {
                SystemId.Open(info.InfoDB.funcOpenId, info.InfoDB.targetParam, ac);
            }
            else
            {
                // 只触发功能开放  
                SystemId.Open(info.InfoDB.funcOpenId, null, ac);
            }
        }

        void OnClickRewardBtn()
        {
            OnBtnGet(info.ShowPrizeId);
        }

        public void OnBtnGet(int id)
        {
            //已完成且已领取，或者未完成且未领目标取
            if ((info.IsCompleted && info.HasGetPrize) || (!info.HasGetPrize && !info.IsCompleted))
            {
                TipsUtils.OpenCommonItemPop(id);
                return;
            }
            //领取成长任务奖励
            BaseRequester<SevenDayRequester>.Ins.GetTaskPrize(info.Id);
        }

        /// <summary>
        /// Exposes the prize button so its world position can anchor the reward fly and claim
        /// effects in Refresh.
        /// </summary>
        public GameObject GetRewardBtn()
        {
            return component.itemBg_Btn.gameObject;
        }
    }
}

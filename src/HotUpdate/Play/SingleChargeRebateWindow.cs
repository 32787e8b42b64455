/*
 * Runs a single-charge rebate window. The constructor loads the prefab, and OnInited builds the
 * component wrapper and wires the two scroll lists, their item factories and both buttons. OnShow
 * and the data event each call Refresh, which reads the current info, closes the window when there
 * is none, and otherwise registers the HD marker, fills the lists and prize view, and starts a
 * looping countdown that OnHide clears. The shared state is info, which the countdown may replace
 * once the end time passes.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{

    // ///<summary>
    // /// 界面:SingleChargeRebate
    // /// </summary>
    public class SingleChargeRebateWindow : DoWindow
    {
        private SingleChargeRebateComponent component;

        private LoopScrollCellList container;

        /// <summary>
        /// info is null until Refresh runs and can be reassigned by StartDownTime, which is why the
        /// HD callbacks check it first.
        /// </summary>
        private SingleChargeRebateInfo info;

        //顶部导航组
        private LoopScrollCellList activityGroup;

        private int timeId = 0;

        public SingleChargeRebateWindow()
        {
            LoadViewPrefab("SingleChargeRebate/SingleChargeRebate.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.component = new SingleChargeRebateComponent(this.Transform);
            container = component.container.GetComponent<LoopScrollCellList>();
            // The list calls this factory for each cell it creates, so every cell gets its own
            // SingleChargeRebateItem bound to this window.
            container.SetItemLogicDelegate(() =>
            {
                return new SingleChargeRebateItem(this);
            });

            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            activityGroup.SetItemLogicDelegate(() =>
            {
                return new SingleChargeRebateTabItem(this);
            });

            component.quitBtn.OnClickEvent = Close;
            component.prizeItem.OnClickEvent = OnBtnGetPrize;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("单笔充值返利");
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(StartDownTime);
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.SingleChargeRebate_Get_Free_Prize, new Action<object>(OnFreePrizeGet));
            Singleton<EventModule>.Ins.WatchEvent(EventId.SingleChargeRebate_Get_Data, new Action(OnGetData));
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SingleChargeRebate_Get_Free_Prize, new Action<object>(OnFreePrizeGet));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SingleChargeRebate_Get_Data, new Action(OnGetData));
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            if(info != null)
            {
                // OnUnRegisterHD builds the key from the same arguments, so the release matches
                // this registration only while info keeps the same proto Id.
                HDManager.Ins.RegisterHD(HDManager.GetHDID(153, info.proto.Id, 999), component.hD.gameObject);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            if (info != null)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(153, info.proto.Id, 999));
            }
        }


        //刷新数据
        private void Refresh()
        {
            info = ManagedSingleton<SingleChargeRebateData>.Ins.GetCurInfo();
            if(info == null)
            {
                Close();
                return;
            }
            OnRegisterHD();
            LoadData();
            RefreshPresent();
            // Calling StartDownTime once before Timer.Loop fills the time text right away, not
            // only after the first tick.
            StartDownTime();
            Timer.Loop(1, StartDownTime);
        }

        private void LoadData()
        {
            List<SingleChargeRebateSubInfo> tempList = new List<SingleChargeRebateSubInfo>();
            tempList.AddRange(info.subInfos);
            // Sorts a copy by HasPrize descending, then Finish ascending; with booleans true ranks
            // above false, so (true,true), (false,false), (true,false) become (true,false),
            // (true,true), (false,false). List.Sort is unstable, so entries equal on both keys may
            // change places.
            tempList.Sort((a, b) =>
            {
                int result = b.HasPrize.CompareTo(a.HasPrize);
                if (result != 0)
                    return result;
                return a.Finish.CompareTo(b.Finish);
            });
            container.SetDataList(tempList);
            // tips is read from the unsorted info.subInfos, so it follows the source order, not
            // the sorted list, and it needs at least one sub info.
            component.tips_txt.text = info.subInfos[0].tips;
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.prizeData.ItemBaseDB.quality), component.prizeItem.image);
            LoadTex2d(UIAssetDefine.AtLoadItem + info.prizeData.ItemBaseDB.icon, component.prizeIcon);
            component.numTxt.text = info.prizeData.GetNumStr();
            GameObjectUtil.SetActive(component.mask, info.prizeStatue);
        }

        private void StartDownTime()
        {
            // After the end time the timer is cleared and the text stays as it was; the window
            // closes only if no new current info is found. For endTime 1000 and server time 940,
            // FormatTime3 gets 60.
            if (info.endTime <= ServerTime.Ins.Time)
            {
                info = ManagedSingleton<SingleChargeRebateData>.Ins.GetCurInfo();
                if (info == null)
                {
                    Close();
                }
                Timer.Clear(StartDownTime);
                return;
            }
            component.time_txt.text = "剩余时间：" + TimeUtil.FormatTime3(info.endTime - ServerTime.Ins.Time);
        }

        private void RefreshPresent()
        {
            // timeId is never changed from 0 in this class, so it is passed as 0 here.
            activityGroup.SetDataList(ManagedSingleton<EntranceData>.Ins.GetBottomData(152, timeId));
        }

        private void OnGetData()
        {
            Refresh();
        }

        private void OnBtnGetPrize()
        {
            BaseRequester<SingleChargeRebateRequester>.Ins.GetFreePrize(info.proto.Id);
        }

        private void OnFreePrizeGet(object data)
        {
            // The payload is ignored; the mask is shown just as LoadData shows it when prizeStatue
            // is true, and the next LoadData sets it from prizeStatue again.
            GameObjectUtil.SetActive(component.mask, true);
        }

    }
} 

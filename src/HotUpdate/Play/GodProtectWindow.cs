/*
 * The full-screen main window for god protects, with a horizontal looping list of ids across the
 * top and a detail panel for the centred one. OnInited builds the component, sets up the scroll
 * list and its snapping, caches the sizes it needs, and binds the buttons. SwitchView builds the
 * id list on the first call and only refreshes its cells after that. It then scrolls to the id
 * passed in, or to a preferred id, and refreshes the panel. OnRegister and OnUnRegister add and
 * remove the same handlers in pairs, including a LateUpdate handler that rescales the cells every
 * frame. The list, selection and button logic are in the other half of this partial class.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// 神佑主界面
    /// </summary>
    public partial class GodProtectWindow : DoWindow//界面
    {
        private GodProtectComponent component;
        private NormalLoopScrollCellList idScrollList;

        /// <summary>
        /// Set by LoadIdList. It keeps later SwitchView calls from rebuilding lstIds.
        /// </summary>
        private bool inited = false;

        public GodProtectWindow()
        {
            LoadViewPrefab("GodProtect/GodProtect.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            this.Inited = true;
            component = new GodProtectComponent(this.Transform);
            idScrollList = component.godProtectList.GetComponent<NormalLoopScrollCellList>();
            // Each list cell's logic is a GodProtectItem that calls back into
            // OnClickGodProtectItem when it is tapped.
            idScrollList.SetItemLogicDelegate(() =>
            {
                return new GodProtectItem(this, OnClickGodProtectItem);
            });

            // When a drag ends, the list stops its inertia and snaps to curIdIndex. ListenerScale
            // keeps that index on the centred cell while dragging, so the list settles on the cell
            // the user stopped near.
            idScrollList.ScrollRect2.OnDragEndCallback = () =>
            {
                idScrollList.StopScroll();
                idScrollList.SrollToCell(curIdIndex, 1000);
            };

            // The cell width and viewport width are read once here from the prefab cell and
            // viewport. ListenerScale turns the content offset into an index and scale from them,
            // and they are not read again.
            itemWidth = idScrollList.GetComponent<LoopHorizontalScrollRect>().prefabSource.prefabCell.GetComponent<RectTransform>().rect.width;
            viewportWidth = idScrollList.GetComponent<LoopHorizontalScrollRect>().ViewRect.rect.width;

            InitBtnEvent();
        }

        //初始化按钮事件
        private void InitBtnEvent()
        {
            component.close_Btn.OnClickEvent = Close;
            component.wake_Btn.OnClickEvent = OnClickWakeBtn;
            component.upgrade_Btn.OnClickEvent = OnClickUpgradeBtn;
            // The lambdas read costId1 and costId2 when clicked, so they open the item last shown
            // by RefreshCoin1 or RefreshCoin2.
            component.upgradeCost.OnClickEvent = () => TipsUtils.OpenCommonItemPop(costId1);
            component.tongZai_Btn.OnClickEvent = OnClickTogetherBtn;
            component.shenQi_Btn.OnClickEvent = OnClickShenQiBtn;
            component.remain_Btn.OnClickEvent = OnClickRelicBtn;
            component.tip_Btn.OnClickEvent = OnClickTipBtn;

            component.costItem1.OnClickEvent = () => TipsUtils.OpenCommonItemPop(costId1);
            component.costItem2.OnClickEvent = () => TipsUtils.OpenCommonItemPop(costId2);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // While registered, ListenerScale runs every LateUpdate to rescale the cells and
            // follow the centred one.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, ListenerScale);
            Singleton<EventModule>.Ins.WatchEvent(EventId.God_Protect_Level_Change, OnLevelChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.God_Protect_Together_Change, OnTogetherChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.God_Protect_Cultivate_LockState_Change, OnCultivateLockStateChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            // This is raised by GodProtectTipWindow's confirm button and retries cultivation past
            // the high-quality check.
            Singleton<EventModule>.Ins.WatchEvent(EventId.God_Protect_ConfirmCultivate, OnClickTipConfirmBtn);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Each RemoveEvent must match a WatchEvent in OnRegister with the same handler, or a
            // handler stays subscribed after the window is unregistered.
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, ListenerScale);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.God_Protect_Level_Change, OnLevelChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.God_Protect_Together_Change, OnTogetherChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.God_Protect_Cultivate_LockState_Change, OnCultivateLockStateChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.God_Protect_ConfirmCultivate, OnClickTipConfirmBtn);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The 3D model goes back to UnitFactory on hide. RefreshInfo takes a new one when the
            // window is shown again.
            ClearModel();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (inited)
            {
                RefreshIdList();
            }
            else
            {
                LoadIdList();
            }

            // When data is given, it is cast to an int god protect id and PriorSelectId is
            // skipped. ScrollToId refreshes only when the index changes, so RefreshInfo runs again
            // below to update the panel in every case.
            if (data != null)
            {
                ScrollToId((int)data, 3000);
            }
            else
            {
                PriorSelectId();
            }

            RefreshInfo();
        }

        public void SwitchGodProtect(int id)
        {
            // Public entry used to jump to a given id; it uses the same scroll speed as
            // SwitchView.
            ScrollToId(id, 3000);
            RefreshInfo();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window rectangle is registered as the MainArea.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.upgrade_Txt.text = Lang.Ins.Get("升级");
            component.shenQiBtn_Txt.text = Lang.Ins.Get("祈福");
            component.remainBtn_Txt.text = Lang.Ins.Get("遗物");
            component.wakeBtn_Txt.text = Lang.Ins.Get("唤醒");
            component.full_Txt.text = Lang.Ins.Get("已满级");
        }
    }
}

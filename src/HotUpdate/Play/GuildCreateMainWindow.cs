/*
 * Hosts a full-screen guild window with two tabs, which load GuildRecommendView (join) and
 * GuildCreateView (create) into a shared container. Tab changes arrive at OnChildSwitch from the
 * SliderToggleGroupEX. It tracks the active tab in curSubId and opens or closes the matching child
 * through ViewManager, also swapping the title text and the help rule. Showing the window selects
 * the first tab. Closing turns every tab off and resets the tab state so the next show starts
 * fresh. Successful guild entry or creation closes the window.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using DG.Tweening;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildCreateMainWindow:DoWindow
    {
        private GuildCreateMainComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        private HotUpdate.UI.BaseView currentChildView;
        private HotUpdate.UI.BaseView openedChildView;
        private int curSubId=-1;
        
        public GuildCreateMainWindow()
        {
            LoadViewPrefab("Guild/GuildCreate/GuildCreateMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
           
            IsFullScreen = true;
            // The component wraps the prefab's children. The quit button closes the window
            // directly.
            component = new GuildCreateMainComponent(Transform);
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
             component.quiBtn.OnClickEvent = Close;

            // Guild info is requested only when GuildInfoData has not received it yet.
            // GuildCreateView reads GuildDB from it, and the join checks read ID.
            if (!ManagedSingleton<GuildInfoData>.Ins.InfoGet)
            {
                BaseRequester<GuildRequester>.Ins.OnGuildGetInfo();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();

            // Selects tab 0 on every show, so the join page is the default.
            labelToggleGroup.childs[0].isOn = true;
        }
        
        
        protected override void DoClose()
        {
            // Toggles are switched off before curSubId is reset, so the resulting off events still
            // name the tab that was open.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            openedChildView = null;
            // Resetting to -1 matters. If it stayed 0, the next OnChildSwitch(0, true) would match
            // curSubId and return without opening the join page.
            curSubId = -1;
            base.DoClose();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            
             // Either success event closes the window. OnUnRegister removes the same two handlers.
             Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Enter_Ok, Close);
             Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Create_Ok, Close);
        }

        
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            
             Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Enter_Ok, Close);
             Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Create_Ok, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.toggleEX1.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("加入门派");
            component.toggleEX2.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("创建门派");
        }
        
        /// <summary>
        /// A repeated on event for the active tab is ignored. Only on events move curSubId, so an
        /// off event is routed by curSubId and closes the page of the last tab turned on. An index
        /// other than 0 or 1 opens nothing.
        /// </summary>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (index == curSubId && isOn)
            {
                return;
            }

            if (isOn)
            {
                curSubId = index;
            }

            switch (curSubId)
            {
                case 0:
                    OnOpenRecommendView(isOn);
                    break;
                case 1:
                    OnOpenCreateView(isOn);
                    break;
            }
        }
        
        /// <summary>
        /// On selection, sets the title, points the help button at rule 19, and opens
        /// GuildCreateView under the container. On deselection, closes that view.
        /// </summary>
        private void OnOpenCreateView(bool succ)
        {
             if (succ)
             {
                 component.group_Txt.text = Lang.Ins.Get("门派创建") ?? "";
                 component.help_Btn.OnClickEvent = ()=>TipsUtils.OpenCommonRulePop(19);
                 Singleton<ViewManager>.Ins.Open<GuildCreateView>(RootType, component.container.transform);
             }
             else
             {
                 Singleton<ViewManager>.Ins.Close<GuildCreateView>();
             }
        }
        
        /// <summary>
        /// Same pattern as OnOpenCreateView for the join page, with help rule 18 and
        /// GuildRecommendView.
        /// </summary>
        private void OnOpenRecommendView(bool succ)
        {
             if (succ)
             {
                  component.group_Txt.text = Lang.Ins.Get("门派") ?? "";
                  component.help_Btn.OnClickEvent = ()=>TipsUtils.OpenCommonRulePop(18);
                 Singleton<ViewManager>.Ins.Open<GuildRecommendView>(RootType, component.container.transform);
             }
             else
             {
                 Singleton<ViewManager>.Ins.Close<GuildRecommendView>();
             }
        }
        
        private void CloseOpenedChildView(HotUpdate.UI.BaseView view)
        {
            currentChildView = view;
            if (openedChildView != null)
            {
                 Singleton<UIController>.Ins.CloseView(openedChildView);
            }
            openedChildView = currentChildView;
        }
    }
}

/*
 * Hosts the summon screen: a horizontal looping strip of summon tabs at the bottom, a row of page
 * dots, and an area (tabInfo) where the panel for the chosen summon type is opened. LoadTabData
 * builds the tab list and two maps between strip position and call type. PriorSelectTab, item
 * clicks and hot data changes only scroll the strip, while SwitchView with a guide step or an
 * explicit type also switches at once. Each frame ListenerScale scales tabs by their distance from
 * the viewport centre and calls ChildSwitch when an open tab sits at the centre. ChildSwitch
 * closes the previous panel, opens the new one and lights its dot.
 */
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using DG.Tweening;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class CallMainWindow : DoWindow
    {
        /// <summary>
        /// The summon page to open on (the window's data), on the CallType scale.
        /// </summary>
        public enum TabType
        {
            ACTOR = CallType.CallActor,
            EQUIP = CallType.CallEquip,
            PET = CallType.CallPet,
            CARD = CallType.CallCard,
            RUNE = CallType.CallRune,
        }

        private CallMainComponent component;
        /// <summary>
        /// Page dot objects keyed by strip position; they are kept across reloads and reused, and
        /// any beyond the current tab count are only hidden.
        /// </summary>
        private Dictionary<int, GameObject> points = new Dictionary<int, GameObject>();
        /// <summary>
        /// Strip position to call type, rebuilt by LoadTabData.
        /// </summary>
        private Dictionary<int, int> types = new Dictionary<int, int>();
        /// <summary>
        /// Call type to strip position; every scroll call adds 1 to it because LoadTabData pads the
        /// cell list with a leading null cell.
        /// </summary>
        private Dictionary<int, int> indexs = new Dictionary<int, int>();
        private NormalLoopScrollCellList scrollView;
        private GameObject pointObj;
        /// <summary>
        /// Type whose panel is open, or -1 when none is; SrollToType and OnChildSwitch skip work
        /// when asked for this type again.
        /// </summary>
        private int curCallType = -1;

        private const float CURRENT_SCALE = 1.0f;
        /// <summary>
        /// ListenerScale blends from CURRENT_SCALE at the exact centre to OTHER_SCALE at one item
        /// width away and beyond.
        /// </summary>
        private const float OTHER_SCALE = 0.8f;
        private const int EMPTY_COUNT = 1;

        /// <summary>
        /// Width of one tab cell, read from the cell prefab in OnInited; ListenerScale uses it both
        /// as the scroll step and as the scaling radius.
        /// </summary>
        private float itemWidth;
        private float viewportWidth;

        public CallMainWindow()
        {
            LoadViewPrefab("Call/CallMain.prefab");
        }
        
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Must run before any scroll, since SrollToType and ChildSwitch look types up in
            // indexs.
            LoadTabData();

            if (GuideMgr.Ins.IsGuideing)
            {
                var curGuide = GuideMgr.Ins.CurCfg;
                // When the current guide step has id 1, the following step is examined instead of
                // the current one.
                if(GuideMgr.Ins.CurCfg.guideID == 1)
                {
                    curGuide = GuideMgr.Ins.GetNextStep();
                }
                if(curGuide != null )
                {
                    // Only guide steps that target a cell of this tab strip and carry a
                    // loopScrollOffset force a tab; the call type is the third '='-separated
                    // field, and int.Parse throws if that field is missing or not an integer.
                    if (curGuide.targetTF.Contains("UI/MainTopUI/CallMain(Clone)/BotContainer/Tabs/Viewport/Content/") && !string.IsNullOrEmpty(curGuide.loopScrollOffset))
                    {
                        int callType = int.Parse(curGuide.loopScrollOffset.Split('=')[2]);
                        // Jumps without animation and opens the panel at once instead of waiting
                        // for ListenerScale.
                        SrollToType(callType, 0);
                        ChildSwitch(callType);
                        return;
                    }
                }
            }
            if(data != null)
            {
                // data, when given, must be a boxed int call type; the cast throws otherwise.
                int callType = (int)data;
                SrollToType(callType, 0);
                ChildSwitch(callType);
            }
            else
            {
                // Without a guide step or data, PriorSelectTab picks a tab and jumps to it; its
                // panel is opened later by ListenerScale once the tab is found at the centre.
                PriorSelectTab(0);
            }
            
        }

        public void HideWindow()
        {
            // Toggles only the root object; curCallType and the open panel are left as they are.
            GameObjectUtil.SetActive(Transform.gameObject, false);
        }

        public void ShowWindow()
        {
            GameObjectUtil.SetActive(Transform.gameObject, true);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new CallMainComponent(Transform);
            scrollView = component.tabs.GetComponent<NormalLoopScrollCellList>();
            // Each strip cell is driven by a CallTabItem made by this factory.
            scrollView.SetItemLogicDelegate(() => { return new CallTabItem(); });
            // After a drag the strip snaps back at speed 1000 to the open tab's cell. A swipe
            // therefore changes the tab only if ListenerScale already switched curCallType to a
            // tab that reached the centre during the drag.
            scrollView.ScrollRect2.OnDragEndCallback = () =>
            {
                scrollView.StopScroll();
                scrollView.SrollToCell(indexs[curCallType] + 1, 1000);
            };
            // Template for the page dots that LoadTabData clones.
            pointObj = component.botContainer.transform.Find("PointItem").gameObject;
            itemWidth = scrollView.GetComponent<LoopHorizontalScrollRect>().prefabSource.prefabCell.GetComponent<RectTransform>().rect.width;
            // Half of this width is the centre line that ListenerScale measures against.
            viewportWidth = scrollView.GetComponent<LoopHorizontalScrollRect>().ViewRect.rect.width;
        }

        public override bool LoadedCheck()
        {
            // Returns true when the system entry with id 13 is missing or its object is inactive,
            // and false when it is shown.
            var systemItem = SystemOpener.Ins.GetSystemItemBySystemId(13);
            if(systemItem == null || systemItem.transform.gameObject.activeSelf == false)
            {
                return true;
            }
            return false;
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange, -1);
            EventModule.Ins.WatchEvent(EventId.Call_Hot_Change_Data, HotChangeTabData);
            // The Update event makes ListenerScale run every frame while the window is registered.
            EventModule.Ins.WatchEvent(EventUnityType.Update, ListenerScale);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
            EventModule.Ins.RemoveEvent(EventId.Call_Hot_Change_Data, HotChangeTabData);
            EventModule.Ins.RemoveEvent(EventUnityType.Update, ListenerScale);
        }

        protected override void DoClose()
        {
            // Closes the open panel and clears its dot before the reset, so the next SwitchView
            // starts with no type open.
            if(curCallType != -1)
            {
                OnChildSwitch(curCallType, false);
            }
            curCallType = -1;
            base.DoClose();
        }

        private bool inited = false;
        void LoadTabData()
        {
            inited = true;
            types.Clear();
            indexs.Clear();
            // Every existing dot is hidden first; dots for positions beyond the new tab count stay
            // hidden.
            for(int i = 0; i < points.Count; i++)
            {
                GameObjectUtil.SetActive(points[i], false);
            }
            var callDatas = ManagedSingleton<CallData>.Ins.GetCallClientData();
            for(int i = 0; i < callDatas.Count; i++)
            {
                // Dictionary.Add throws on a repeated key, so each call type may appear only once
                // in the client data.
                types.Add(i, callDatas[i].type);
                indexs.Add(callDatas[i].type, i);
                if (points.Count <= i)
                {
                    // A new dot is cloned only when there are more tabs than dots made so far.
                    var go = GameObject.Instantiate(pointObj, component.points.transform, false);
                    points.Add(i, go);
                }
                GameObjectUtil.SetActive(points[i], true);
                // All dots start unlit; OnChildSwitch lights the one for the open type.
                GameObjectUtil.SetActive(points[i].transform.Find("LightIma").gameObject, false);
            }
            // A null cell at each end makes a tab's cell index its position plus one: three tabs
            // A, B, C become null, A, B, C, null, and B sits in cell 2. OnItemClick ignores these
            // null cells.
            callDatas.Insert(0, null);
            callDatas.Insert(callDatas.Count, null);
            scrollView.SetDataList(callDatas);
        }

        void RefreshTabData()
        {
            scrollView.RefreshAllItem();
        }

        /// <summary>
        /// Walks types in the dictionary's enumeration order. It takes the first open system that
        /// can afford callCount1 calls, else any open system, else the tab at position 0, which
        /// needs at least one tab to exist. For example, costNum 10 and callCount1 10 need 100 of
        /// the cost item, so a holding of 90 skips that tab. speel is passed on as the scroll
        /// speed.
        /// </summary>
        void PriorSelectTab(int speel)
        {
            int selectType = -1;
            //read enable system
            foreach (var item in types)
            {
                var clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(item.Value);
                if (!SystemOpener.Ins.IsOpened(clientData.systemId))
                {
                    continue;
                }
                // Currencies are counted with GetValues, other items by their bag count.
                if (ManagedSingleton<BagData>.Ins.IsCurrency(clientData.costId))
                {
                    if (clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetValues(clientData.costId))
                    {
                        continue;
                    }
                }
                else
                {
                    if (clientData.costNum * clientData.callCount1 > ManagedSingleton<BagData>.Ins.GetBagItemCount(clientData.costId))
                    {
                        continue;
                    }
                }
                selectType = clientData.type;
                break;
            }
            //no enable select first system
            if(selectType == -1)
            {
                foreach (var item in types)
                {
                    var clientData = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(item.Value);
                    if (!SystemOpener.Ins.IsOpened(clientData.systemId))
                    {
                        continue;
                    }
                    selectType = clientData.type;
                    break;
                }
            }
            if(selectType == -1)
            {
                selectType = types[0];
            }
            SrollToType(selectType, speel);
        }

        void SrollToType(int type, int speed, bool isForce = false)
        {
            // Asking for the open type does nothing unless isForce is set; a type missing from
            // indexs throws.
            if (curCallType == type && !isForce)
            {
                return;
            }
            // A speed above zero animates to the cell; zero or less jumps there and centres it at
            // once.
            if (speed > 0)
            {
                scrollView.SrollToCell(indexs[type] + 1, speed);
            }
            else
            {
                scrollView.MoveToCell(indexs[type] + 1, Alignment.Center);
            }
        }

        void ChildSwitch(int type)
        {
            // The previous panel is closed only when a different type was open.
            if(curCallType != -1 && curCallType != type)
            {
                OnChildSwitch(curCallType, false);
            }
            OnChildSwitch(type, true);
        }

        void OnChildSwitch(int type, bool isOn)
        {
            // Asking to open the type that is already open returns early. Turning a type off
            // leaves curCallType unchanged; ChildSwitch, DoClose and HotChangeTabData set it.
            if (curCallType == type && isOn)
            {
                return;
            }
            int curIndex = indexs[type];
            if (isOn)
            {
                curCallType = type;
                GameObjectUtil.SetActive(points[curIndex].transform.Find("LightIma").gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(points[curIndex].transform.Find("LightIma").gameObject, false);
            }
            switch (type)
            {
                case 1:
                    OnEquipTabChanged(isOn);
                    break;
                case 0:
                    // Types 0 and 11 share CallActorView and pass their own type as its data.
                    // Types with no case here only change the dot and curCallType.
                    OnActorTabChanged(isOn, 0);
                    break;
                case 11:
                    OnActorTabChanged(isOn, 11);
                    break;
                case 4:
                    OnRuneTabChanged(isOn);
                    break;
                case 2:
                    OnPetTabChanged(isOn);
                    break;
                case 3:
                    OnCardTabChanged(isOn);
                    break;
                case 7:
                    OnNecklaceTabChanged(isOn);
                    break;
                case 5:
                    OnRingTabChanged(isOn);
                    break;
            }
        }

        public void OnItemClick(LoopScrollCellItem item)
        {
            var itemdatas = item.Data as CallClientData;
            // Null data means a padding cell and is ignored.
            if (itemdatas != null)
            {
                if (!SystemOpener.Ins.IsOpened(itemdatas.systemId))
                {
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(itemdatas.systemId));
                    return;
                }
                // The tab is only scrolled to here; its panel opens once ListenerScale finds it at
                // the centre.
                SrollToType(itemdatas.type, 1000);
            }
        }

        void ListenerScale()
        {
            float pos = scrollView.ScrollRect2.Content.anchoredPosition.x;
            // Counts scrolled item widths, rounded, plus one for the leading padding cell. With
            // itemWidth 200 and content x -400 it is 2 + 1 = 3, and only the item at that list
            // index may trigger a switch.
            int centerIndex = (int)System.Math.Round(Mathf.Abs(pos / itemWidth), 0) + 1;
            var items = scrollView.GetAllCellItemDelegate();
            float centerPos = viewportWidth / 2;
            for (int i = 0; i < items.Count; i++) {
                var item = items[i] as CallTabItem;
                // The item's x offset plus the content offset, compared with the viewport centre
                // below.
                var poss = item.Transform.GetComponent<RectTransform>().anchoredPosition.x + pos;
                // Items a full item width or more from the centre get the plain OTHER_SCALE.
                if (poss <= centerPos - itemWidth || poss >= centerPos + itemWidth)
                {
                    item.SetScale(Vector3.one * OTHER_SCALE);
                }
                else
                {

                    // Distance over item width gives the blend factor. With centre 360, itemWidth
                    // 200 and poss 410, the distance is 50, the factor is 0.25 and the scale is
                    // 1.0 - 0.2 * 0.25 = 0.95.
                    poss = Mathf.Abs(poss - centerPos);
                    float ds = poss / itemWidth;
                    Vector3 newScale = Vector3.Lerp(Vector3.one * CURRENT_SCALE, Vector3.one * OTHER_SCALE, ds);
                    item.SetScale(newScale);
                    // Switches only for a tab whose IsOpen is true and that is not already
                    // current, so locked tabs can pass the centre without opening anything.
                    if(i == centerIndex && item.IsOpen && curCallType != item.CallType)
                    {
                        ChildSwitch(item.CallType);
                    }
                }
            }
        }

        void OnEquipTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallEquipView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallEquipView>();
            }
        }

        void OnActorTabChanged(bool isOn, int type)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallActorView>(RootType, component.tabInfo.transform, type);
            }
            else
            {
                ViewManager.Ins.Close<CallActorView>();
            }
        }

        void OnPetTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallPetView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallPetView>();
            }
        }

        void OnCardTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallCardView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallCardView>();
            }
        }

        void OnRuneTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallRuneView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallRuneView>();
            }
        }

        void OnNecklaceTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallNecklaceView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallNecklaceView>();
            }
        }

        void OnRingTabChanged(bool isOn)
        {
            if (isOn)
            {
                ViewManager.Ins.Open<CallRingView>(RootType, component.tabInfo.transform, null);
            }
            else
            {
                ViewManager.Ins.Close<CallRingView>();
            }
        }

        void OnViewChange(object data)
        {
            int newSystemId = (int)data;
            // Any system id other than 13 closes the window; for ids other than -1 the CloseAC
            // callback is dropped first, so only -1 keeps it.
            if (newSystemId != 13)
            {
                if(newSystemId != -1)
                {
                    CloseAC = null;
                }
                Close();
            }
        }

        void HotChangeTabData()
        {
            var item = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(curCallType);
            // Closes the open panel while the old positions are still known, if its type lost its proto.
            if (curCallType != -1 && item.proto == null)
            {
                OnChildSwitch(curCallType, false);
            }
            // Rebuilds the maps and dots, which leaves every dot unlit.
            LoadTabData();
            if (item.proto == null)
            {
                // Clearing curCallType before PriorSelectTab keeps SrollToType from returning
                // early; the new tab is then scrolled to at speed 3000.
                curCallType = -1;
                PriorSelectTab(3000);
            }
            else
            {
                // The still-valid open type is re-centred at its new position. curCallType is then
                // cleared so ListenerScale's check passes again and OnChildSwitch relights the
                // dot.
                scrollView.MoveToCell(indexs[curCallType] + 1, Alignment.Center);
                curCallType = -1;
            }
        }
    }
}

/*
 * Drives a slot-machine lottery window: prize slots built from SlotMachineData, the cost item,
 * luck progress, draw counts and a once-per-second countdown that closes the window at the end
 * time. The draw buttons check the bag and ask SlotMachineRequester for 1 or 10 draws. The
 * SlotMachine_LottoryOk event then passes the winning slot index to Lottery, which places the
 * light at once or spins it frame by frame and then asks for LotteryPrize. The
 * SlotMachine_LottoryPrize event resets the light and refreshes progress and buttons. The
 * lotterying flag blocks new draws during a spin and lets OnHide claim an unfinished one.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class SlotMachineWindow : DoWindow
    {
        private SlotMachineComponent component;
        private List<SlotMachineItem> slotMachineItems = new List<SlotMachineItem>();
        private float Hight = 458f;
        private float DefineHight = 1334f;
        private LoopScrollCellList giftBagGroup;
        private LoopScrollCellList activityGroup;
        private bool jumpToggle;
        /// <summary>
        /// The slot the light currently sits in. -1 means none, so the next SetLightPos always
        /// reparents the light.
        /// </summary>
        public int lastIdx = -1;
        /// <summary>
        /// Spin speed in slots per frame: it starts at 0.8 and eases toward 0.05 in Turn.
        /// </summary>
        public float add;
        /// <summary>
        /// Running spin position in slots; its floor modulo the slot count is the lit slot.
        /// </summary>
        public float startPos;
        /// <summary>
        /// The position at which the spin stops, set by Lottery.
        /// </summary>
        public int endPos;
        /// <summary>
        /// True while a spin is running. While it is set, the draw buttons refuse to send, and
        /// OnHide sends the pending prize request.
        /// </summary>
        public bool lotterying;

        public SlotMachineWindow()
        {
            LoadViewPrefab("SlotMachine/SlotMachine.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The component must exist before any handler below is wired or any refresh reads it.
            component = new SlotMachineComponent(Transform);

            component.quitBtn.OnClickEvent = Close;
            component.anibtn.OnClickEvent = OnJumpBtn;
            component.lvUp_Btn.OnClickEvent = SendLottory;
            component.starUp_Btn.OnClickEvent = SendTenLottory;
            component.searchBtn.OnClickEvent = OnSearchBtn;

            giftBagGroup = component.cellgroup.GetComponent<LoopScrollCellList>();
            activityGroup = component.activityGroup.GetComponent<LoopScrollCellList>();
            // Each cell created by the scroll lists gets a reference back to this window.
            giftBagGroup.SetItemLogicDelegate(() => { return new SlotPrizeItem(this); });
            activityGroup.SetItemLogicDelegate(() => { return new LuckPresentItem(this); });

            InitEventClick();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            RefreshPresent();
        }

        /// <summary>
        /// Rebuilds slotMachineItems in a fixed order: every child of giftBagGroup paired by index
        /// with GetGroupsLs, then the shown children of specital paired with GetLuckLs. The index
        /// passed to Lottery and SetLightPos refers to this order. GetGroupsLs therefore needs at
        /// least as many entries as giftBagGroup has children.
        /// </summary>
        public void InitSlots()
        {
            slotMachineItems.Clear();
            List<SlotMachineInfo> prizeLs = ManagedSingleton<SlotMachineData>.Ins.GetGroupsLs();

            int groupsChildcount = component.giftBagGroup.transform.childCount;
            for (int i = 0; i < groupsChildcount; i++)
            {
                var child = component.giftBagGroup.transform.GetChild(i);
                var slot = new SlotMachineItem(this);
                slot.Initialize(child);
                slot.SetData(prizeLs[i]);
                slotMachineItems.Add(slot);
            }

            prizeLs = ManagedSingleton<SlotMachineData>.Ins.GetLuckLs();
            int luckChildcount = component.specital.transform.childCount;
            // Shut down excess prop display
            if (prizeLs.Count < luckChildcount)
            {
                // Walks down from the last child; for example, 6 children and 4 entries hide
                // children 5 and 4.
                for (int i = luckChildcount - 1; i >= prizeLs.Count; i--)
                {
                    GameObjectUtil.SetActive(component.specital.transform.GetChild(i), false);
                }
            }

            for (int i = 0; i < prizeLs.Count; i++)
            {
                var child = component.specital.transform.GetChild(i);
                // Re-shows any child that an earlier refresh with a shorter list may have hidden.
                GameObjectUtil.SetActive(child, true);
                var slot = new SlotMachineItem(this);
                slot.Initialize(child);
                slot.SetData(prizeLs[i]);
                slotMachineItems.Add(slot);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.SlotMachine_GetData, Refresh);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.SlotMachine_LottoryOk, Lottery);
            EventModule.Ins.WatchEvent(EventId.SlotMachine_LottoryPrize, GetPrizeRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.SlotMachine_GetData, Refresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.SlotMachine_LottoryOk, Lottery);
            EventModule.Ins.RemoveEvent(EventId.SlotMachine_LottoryPrize, GetPrizeRefresh);
        }

        protected override void OnShow()
        {
            base.OnShow();
            GetjumpToggleStatus();
            Refresh();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.hasName.text = Lang.Ins.Get("已抽奖次数");
            component.lvUptxt.text = Lang.Ins.Get("寻宝1次");
            component.starUpTxt.text = Lang.Ins.Get("寻宝10次");
            component.progressname.text = Lang.Ins.Get("幸运值");
            component.progressTip.text = Lang.Ins.Get("满值必中大奖");
            component.tip.text = Lang.Ins.Get("跳过动画");
            component.searchTxt.text = Lang.Ins.Get("寻宝记录");
        }

        public void GetjumpToggleStatus()
        {
            // The setting is stored as an int, and only 1 counts as skipping the spin; the icon
            // shows that state.
            jumpToggle = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.SlotMachineJumpAni) == 1;
            GameObjectUtil.SetActive(component.icon, jumpToggle);
        }

        public void Refresh()
        {
            // Clearing first keeps repeated refreshes, such as each SlotMachine_GetData event,
            // from stacking several countdown loops. The direct StartDownTime call fills the time
            // text without waiting a second and may close an expired window.
            Timer.Clear(StartDownTime);
            refreshview();
            SetBgImage();
            StartDownTime();
            SetButtons();
            Timer.Loop(1, StartDownTime);
        }

        public void SetBgImage()
        {
            // param is read by position: entries 0, 1, 2 and 5 name textures and entries 3 and 4
            // are language keys, so it needs at least 6 entries.
            List<string> param = ManagedSingleton<SlotMachineData>.Ins.GetParam();
            LoadTex2d(UIAssetDefine.AtLoadSlotMachine + param[0], component.bg);
            LoadTex2d(UIAssetDefine.AtLoadSlotMachine + param[1], component.container);
            LoadTex2d(UIAssetDefine.AtLoadSlotMachine + param[2], component.mid);
            LoadTex2d(UIAssetDefine.AtLoadSlotMachine + param[5], component.BottomContainerBgI);
            component.tittleTxt.text = Lang.Ins.DBGet(param[3]);
            component.timerRingTxt.text = Lang.Ins.DBGet(param[4]);
        }

        public void SetButtons()
        {
            GameObjectUtil.SetActive(component.lvMaxImg, false);
            GameObjectUtil.SetActive(component.starMaxImg, false);

            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<SlotMachineData>.Ins.costId).icon, component.goldIcon_Ima);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<SlotMachineData>.Ins.costId).icon, component.starIcon_Ima);
            component.matNeed_Txt.text = ManagedSingleton<SlotMachineData>.Ins.costCount.ToString();
            component.starNeed_Txt.text = (ManagedSingleton<SlotMachineData>.Ins.costCount * 10).ToString();

            // Three states come from the bag count of costId. Example with costCount 5: 60 items
            // cover ten draws, so both costs show white and both highlights are on. 30 items cover
            // only one draw, so the ten-draw cost takes the hex colour and only the single-draw
            // highlight is on. 3 items cover neither.
            var enough = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId) >= ManagedSingleton<SlotMachineData>.Ins.costCount;
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId) >= ManagedSingleton<SlotMachineData>.Ins.costCount * 10)
            {
                component.starNeed_Txt.color = component.matNeed_Txt.color = UnityEngine.Color.white;
                GameObjectUtil.SetActive(component.lvUp_HD, true);
                GameObjectUtil.SetActive(component.starUp_HD, true);
            }
            else if (enough)
            {
                component.matNeed_Txt.color = UnityEngine.Color.white;
                component.starNeed_Txt.color = ColorUtil.HexToColor("f13e2c");
                GameObjectUtil.SetActive(component.lvUp_HD, true);
                GameObjectUtil.SetActive(component.starUp_HD, false);
            }
            else
            {
                component.matNeed_Txt.color = ColorUtil.HexToColor("f13e2c");
                component.starNeed_Txt.color = ColorUtil.HexToColor("f13e2c");
                GameObjectUtil.SetActive(component.lvUp_HD, false);
                GameObjectUtil.SetActive(component.starUp_HD, false);
            }
        }

        public void Lottery(object Idx)
        {
            lotterying = true;
            GameObjectUtil.SetActive(component.light, true);

            // Idx arrives as a boxed int from the SlotMachine_LottoryOk event and indexes
            // slotMachineItems.
            int index = (int) Idx;
            // With skipping on, the light jumps straight to the winning slot and the prize is
            // requested in the same call.
            if (jumpToggle)
            {
                lotterying = false;
                SetLightPos(index);
                BaseRequester<SlotMachineRequester>.Ins.LotteryPrize(ManagedSingleton<SlotMachineData>.Ins.id);
                return;
            }

            add = 0.8f;
            startPos = 0;
            // The spin runs three full rings past the start, then stops at the winner: 12 slots
            // with index 5 give endPos 41, and 41 % 12 is 5.
            endPos = index + slotMachineItems.Count * 3;
            // Turn runs once per frame until it clears itself.
            Timer.FrameLoop(1, Turn);
        }

        private void Turn()
        {
            // Once past endPos, the frame loop is cleared and the prize requested. lotterying
            // drops so that draws are allowed again.
            if (startPos > endPos)
            {
                Timer.Clear(Turn);
                BaseRequester<SlotMachineRequester>.Ins.LotteryPrize(ManagedSingleton<SlotMachineData>.Ins.id);
                lotterying = false;
            }

            // After two full rings (24 for 12 slots), the step eases from 0.8 toward 0.05 at a
            // rate tied to frame time, so the light slows before stopping.
            if (startPos > slotMachineItems.Count * 2)
            {
                add = UnityEngine.Mathf.Lerp(add, 0.05f, UnityEngine.Time.deltaTime * 3);
            }

            startPos += add;
            SetLightPos(startPos);
        }

        private void SetLightPos(float idx)
        {
            // Maps the running position to a slot: 29.6 with 12 slots gives 29 % 12 = 5.
            var newIdx = UnityEngine.Mathf.FloorToInt(idx) % slotMachineItems.Count;
            // At low speed many frames stay in the same slot, and this skips reparenting for them.
            if (lastIdx == newIdx)
            {
                return;
            }

            lastIdx = newIdx;
            // Reparenting moves the light into the slot, and the zero local position puts it at
            // the slot's pivot. Making it the last sibling draws it above the slot's other
            // children.
            component.light.transform.SetParent(slotMachineItems[newIdx].mTransform);
            component.light.transform.localPosition = UnityEngine.Vector3.zero;
            component.light.transform.SetAsLastSibling();
        }

        protected override void Close()
        {
            base.Close();
        }

        #region Luck

        private void refreshview()
        {
            // InitSlots runs first so slotMachineItems matches the current prize lists before
            // anything else is redrawn.
            InitSlots();
            RefreshPresent();
            RefreshGroup();
            SetProgress();
            SetCost();
        }

        protected override void OnHide()
        {
            // Stops the spin and countdown timers so nothing keeps running on the hidden window.
            base.OnHide();
            giftBagGroup.Clear();
            Timer.Clear(Turn);
            Timer.Clear(RefreshGroup);
            Timer.Clear(StartDownTime);
            AOT.Singleton<QueueWindowModule>.Ins.Resume();
            giftBagGroup.Clear();
            ClearLs();
            // A spin cut short by hiding never reaches the request in Turn, so the prize request
            // is sent here instead.
            if (lotterying)
            {
                lotterying = false;
                BaseRequester<SlotMachineRequester>.Ins.LotteryPrize(ManagedSingleton<SlotMachineData>.Ins.id);
            }
        }

        private void ClearLs()
        {
            foreach (var slot in slotMachineItems)
            {
                slot.OnClear();
            }

            slotMachineItems.Clear();
        }

        /// <summary>
        /// 设置进度条
        /// </summary>
        private void SetProgress()
        {
            // The cast forces float division, so 30 of 100 gives a fill of 0.3.
            var value = (float) ManagedSingleton<SlotMachineData>.Ins.curLuck / ManagedSingleton<SlotMachineData>.Ins.maxLucky;
            component.lvProgress.fillAmount = value;
            component.hasCount.text = ManagedSingleton<SlotMachineData>.Ins.count.ToString();
            component.pro_Txt.text = $"{ManagedSingleton<SlotMachineData>.Ins.curLuck} / {ManagedSingleton<SlotMachineData>.Ins.maxLucky}";
        }

        public void Setlight()
        {
            // Resetting lastIdx to -1 makes the next SetLightPos reparent the light even if the
            // same slot wins again.
            lastIdx = -1;
            GameObjectUtil.SetActive(component.light, false);
            startPos = 0f;
        }

        /// <summary>
        /// Runs on the SlotMachine_LottoryPrize event and ends a draw: it hides the light and
        /// updates luck, draw count and button states.
        /// </summary>
        public void GetPrizeRefresh()
        {
            Setlight();
            SetProgress();
            SetButtons();
        }

        #endregion

        private void InitEventClick()
        {
            component.quitBtn.OnClickEvent = Close;
            component.cost_bg_img.OnClickEvent = OnCostTip;
            component.lvUpCost.OnClickEvent = OnCostTip;
            component.starValueGrp.OnClickEvent = OnCostTip;
        }

        private void RefreshPresent()
        {
            // The list is left as it was when GetBottomData returns null.
            if (ManagedSingleton<EntranceData>.Ins.GetBottomData(148) != null)
            {
                activityGroup.SetDataList<JumpInfo>(ManagedSingleton<EntranceData>.Ins.GetBottomData(148));
            }
        }

        private void RefreshGroup()
        {
            component.hasCount.text = ManagedSingleton<SlotMachineData>.Ins.count.ToString();
            giftBagGroup.SetDataList(ManagedSingleton<SlotMachineData>.Ins.GetCountPrizeLs());
            // Scrolls so that the cell at GetCountPrizeIdx is aligned to the top of the view.
            giftBagGroup.MoveToCell(ManagedSingleton<SlotMachineData>.Ins.GetCountPrizeIdx(), Alignment.Top);
        }

        private void StartDownTime()
        {
            // The difference is divided by 1000 before formatting, so EndTime and server time are
            // in milliseconds.
            var curTime = ManagedSingleton<SlotMachineData>.Ins.EndTime - AOT.Singleton<ServerTime>.Ins.Time;
            if (curTime <= 0)
            {
                // Refresh's loop runs this every second, so the window closes itself once the end
                // time is reached.
                Close();
                return;
            }

            component.timeTxt.text = TimeUtil.TransTimeSecondIntToStringHasDay(curTime / 1000);
        }

        private void SetCost()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<SlotMachineData>.Ins.costId).icon, component.cost_icon_img);
            component.cost_num_txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId).ToString();
            // Rebuilds the cost background's layout in this frame so it fits the new count text.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<UnityEngine.RectTransform>());
        }

        private void OnBagItemChange(object data)
        {
            // data is the list of changed item ids, and nothing happens unless the cost item is
            // one of them.
            var arr = data as List<int>;
            if (arr.Contains(ManagedSingleton<SlotMachineData>.Ins.costId))
            {
                SetCost();

                var curCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId);
                var enough1 = curCount >= ManagedSingleton<SlotMachineData>.Ins.costCount;
                var enough10 = curCount >= ManagedSingleton<SlotMachineData>.Ins.costCount * 10;
                // Uses the same thresholds as SetButtons: one draw needs costCount and ten draws
                // need costCount * 10.
                component.matNeed_Txt.color = enough1 ? UnityEngine.Color.white : ColorUtil.HexToColor("f13e2c");
                component.starNeed_Txt.color = enough10 ? UnityEngine.Color.white : ColorUtil.HexToColor("f13e2c");
            }
        }

        private void OnCostTip()
        {
            TipsUtils.OpenCommonItemPop(ManagedSingleton<SlotMachineData>.Ins.costId);
        }


        public void OnTipHelp()
        {
            TipsUtils.OpenCommonRulePop(77);
        }

        public void OnJumpBtn()
        {
            // The new value is saved, and GetjumpToggleStatus reads it back so that jumpToggle and
            // the icon follow the stored setting.
            jumpToggle = !jumpToggle;
            if (jumpToggle)
            {
                ManagedSingleton<SettingData>.Ins.Set(SettingType.SlotMachineJumpAni, 1);
            }
            else
            {
                ManagedSingleton<SettingData>.Ins.Set(SettingType.SlotMachineJumpAni, 0);
            }

            GetjumpToggleStatus();
        }

        public void SendLottory()
        {
            // A new draw is refused while a spin is running.
            if (lotterying)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("正在抽奖中"));
                return;
            }

            // Only asks for one draw when the bag holds at least costCount of the cost item.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId) >= ManagedSingleton<SlotMachineData>.Ins.costCount)
            {
                BaseRequester<SlotMachineRequester>.Ins.Lottery(ManagedSingleton<SlotMachineData>.Ins.id, 1);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("道具不足，无法抽奖"));
            }
        }

        public void SendTenLottory()
        {
            if (lotterying)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("正在抽奖中"));
                return;
            }

            // Ten draws need ten times costCount, for example 50 items for a cost of 5.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<SlotMachineData>.Ins.costId) >= ManagedSingleton<SlotMachineData>.Ins.costCount * 10)
            {
                BaseRequester<SlotMachineRequester>.Ins.Lottery(ManagedSingleton<SlotMachineData>.Ins.id, 10);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("道具不足，无法抽奖"));
            }
        }

        public void OnSearchBtn()
        {
            WindowManager.Ins.Open<SlotMachineRecordPopWindow>(UIRootType.PopUI);
        }
    }
}

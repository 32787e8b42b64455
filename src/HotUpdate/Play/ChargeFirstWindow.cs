/*
 * Runs a tabbed popup that shows one purchase offer per tab and lets the player buy it or claim
 * its rewards. OnInited builds the view component, wraps the reward slots and wires the tab group.
 * Each SwitchView rebuilds the tabs from which of three systems are open and then selects one tab.
 * Selecting a tab loads that offer's ChargeFirstInfo into info, and RefreshInfo fills in the
 * texts, icon, reward slots, buy button and running total. Event handlers redraw these parts when
 * the purchase, total, reward status, daily reset or system-open state changes. RefreshBuyBtn
 * caches the purchase fields that Buy and OnBuyContinue later read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ChargeFirstWindow : DoWindow
    {
        /// <summary>
        /// This is created in OnInited. Every member that touches component needs OnInited to have
        /// run first.
        /// </summary>
        private ChargeFirstComponent component;

        /// <summary>
        /// Holds the offer shown on the selected tab. It is null after OnShow until a tab is
        /// selected, which is why the handlers check it for null.
        /// </summary>
        private ChargeFirstInfo info;

        private SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// Entry i is the i-th visible tab. Entry 0 is the template from the prefab, and clones are
        /// appended after it.
        /// </summary>
        private List<ToggleEX> toggles = new List<ToggleEX>();

        private List<ChargeFirstRewardItem> oneDayReward = new List<ChargeFirstRewardItem>();
        /// <summary>
        /// The key is the child index under RewardPanel2. The same number is passed to GetPrizeInfo
        /// as the day index and to GetChild to show or hide that day's group.
        /// </summary>
        private Dictionary<int, List<ChargeFirstRewardItem>> manyDayReward = new Dictionary<int, List<ChargeFirstRewardItem>>();

        /// <summary>
        /// This is true only when the last RefreshBuyBtn set up a direct purchase, and Buy does
        /// nothing while it is false.
        /// </summary>
        private bool isCanBug;

        private Effect effect1;
        /// <summary>
        /// These two handles are kept so PlayEffect does not start the same looping effect twice.
        /// ReleaseEffect clears them.
        /// </summary>
        private Effect effect2;

        /// <summary>
        /// The order of this list matters. Position k pairs with the offer whose Id is k + 1 in
        /// PriorSelectTab.
        /// </summary>
        private List<int> systemIdList = new List<int>(3);

        /// <summary>
        /// Holds the selected offer's Id, not a tab index. GetReward reloads info by this value.
        /// </summary>
        private int curIndex = -1;
        /// <summary>
        /// These three fields are set together in RefreshBuyBtn for a type 0 offer that has not
        /// been bought. OnBuyContinue sends them to the payment and logging calls.
        /// </summary>
        private int RMB = -1;
        private int buyId = -1;
        private string costName = string.Empty;

        public ChargeFirstWindow()
        {
            LoadViewPrefab("ChargeFirst/ChargeFirst.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // The tabs are rebuilt first, so the childs list matches the systems that are open now
            // before any tab is turned on.
            RefreshSystemOpen();
            
            // Clears every tab, so the assignment below turns exactly one tab on from a clean
            // state.
            labelToggleGroup.SetAllTogglesOff(true);

            if(data == null)
            {
                PriorSelectTab();
            }
            else
            {
                // data must be a boxed int and is used as a zero-based index into childs. A value
                // past the last tab makes the indexer fail.
                int index = (int)data;
                labelToggleGroup.childs[index].isOn = true;
            }
            // Runs on every switch, but PlayEffect only creates the two kept effects when they are
            // missing.
            PlayEffect();
        }
        
        #region 生命周期
        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;

            component                          = new ChargeFirstComponent(Transform);
            component.closeBtn.OnClickEvent    = Close;
            component.blackMask.OnClickEvent   = Close;

            // Wraps one reward slot per child of RewardGroupContent. There is no fixed count.
            var rewardItems1                   = component.rewardGroupContent.GetAllChild();
            for (int i = 0; i < rewardItems1.Count; i++)
            {
                oneDayReward.Add(new ChargeFirstRewardItem(rewardItems1[i].transform, this));
            }

            var rewardPanel2               =  component.rewardPanel2.GetAllChild();
            for (int i = 0; i < rewardPanel2.Count; i++)
            {
                var itemList               =  new List<ChargeFirstRewardItem>();
                var rewardItems2           =  rewardPanel2[i].GetAllChild();
                // Exactly three slots are taken from each day group, so every child of
                // RewardPanel2 must have at least three children or the indexing fails.
                for(int j = 0; j < 3; j++)
                {
                    itemList.Add(new ChargeFirstRewardItem(rewardItems2[j].transform,this));
                }
                manyDayReward.Add(i,itemList);
            }

            // These three ids are checked, in this order, for tab visibility, for tab priority and
            // by OnSystemOpened.
            systemIdList.Add(88);
            systemIdList.Add(134);
            systemIdList.Add(135);

            // This must come after the component is built, because it reads the toggle nodes from
            // it.
            InitToggle();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Clearing info ensures the first tab selected after showing always reloads, even if
            // it is the same offer as last time.
            info = null;
            curIndex = -1;
            GameObjectUtil.SetActive(component.blackMask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.blackMask, false);
            // Leaves all tabs off, so the next SwitchView starts from no selection.
            labelToggleGroup.SetAllTogglesOff(true);

            ReleaseEffect();
            // Each hide informs the data singleton through SetCd and ChargeFirstIsClose.
            ManagedSingleton<ChargeFirstData>.Ins.SetCd();
            ManagedSingleton<ChargeFirstData>.Ins.ChargeFirstIsClose();

            ReleaseRewardEffect();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watched event has a matching RemoveEvent in OnUnRegister. Any new event must be
            // added to both methods.
            EventModule.Ins.WatchEvent(EventId.Charge_First_TotalRmb_Change, OnTotalRmbChange);
            EventModule.Ins.WatchEvent(EventId.Charge_First_BuyTime_Change, OnBuyTimeChange);
            EventModule.Ins.WatchEvent(EventId.Charge_First_Reward_Status_Change, OnRewardStatusChange);
            EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, OnSystemResetDaily);
            EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemOpened);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Charge_First_TotalRmb_Change, OnTotalRmbChange);
            EventModule.Ins.RemoveEvent(EventId.Charge_First_BuyTime_Change, OnBuyTimeChange);
            EventModule.Ins.RemoveEvent(EventId.Charge_First_Reward_Status_Change, OnRewardStatusChange);
            EventModule.Ins.RemoveEvent(EventId.DailyReset_Hero, OnSystemResetDaily);
            EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemOpened);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            
            // Tabs without data are skipped. The tab's data value is used as the second part of
            // the HD id, while RefreshSystemOpen registers with i + 1, so the two agree only while
            // tab i carries offer Id i + 1.
            for(int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                if (labelToggleGroup.childs[i].data == null) continue;
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(88, (int)labelToggleGroup.childs[i].data), false);
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // These fixed labels are looked up through Lang.Ins.Get using their source text as the
            // key.
            component.payTipTxt.text = Lang.Ins.Get("（需要在当前页面充值后激活）");
            component.closeTipTxt.text = Lang.Ins.Get("点击空白区域关闭界面");
            component.tip1Txt.text = Lang.Ins.Get("第一天");
            component.tip2Txt.text = Lang.Ins.Get("第二天");
            component.tip3Txt.text = Lang.Ins.Get("第三天");
        }

        #endregion

        #region 页签
        // 页签切换
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Ignores tabs that never received an offer id and ignores switch-off notifications,
            // so only the tab being turned on loads data.
            if (d == null) return;

            if (!isOn) return;

            int id = (int)d;
            // Selecting the offer already shown returns without redrawing anything.
            if (info != null && info.Id == id) return;

            curIndex = id;
            info = ManagedSingleton<ChargeFirstData>.Ins.GetInfo(id);
            RefreshInfo();
        }

        private void InitToggle()
        {
            toggles.Add(component.toggleEx.transform.GetComponent<ToggleEX>());
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            // Every tab change in the group now flows into OnChildSwitch.
            labelToggleGroup.onChildSwitch = OnChildSwitch;
        }

        private void RefreshSystemOpen()
        {
            //计数在插入列表之前，再计算左侧含有多少开启的系统，根据个数设置标签页
            List<int> systemList = new List<int>();
            SystemDB systemDB;
            for (int i = 0; i < systemIdList.Count; i++)
            {
                var systemId = systemIdList[i];
                systemDB = DB.Get<SystemDB>(systemId);
                // A system gets a tab if it is open, or if its SystemDB row asks for an icon to be
                // shown while it is unopened.
                if (SystemOpener.Ins.IsOpened(systemId,false) || systemDB.isShowUnOpenIcon)
                    systemList.Add(systemId);
            }
            // 设置标签大小及位置
            var toggleLayout               = component.toggleLayout.GetComponent<RectTransform>();
            var slider                     = component.slider.GetComponent<RectTransform>();
            // The bar is one tab wide and 58 high. For example, a 600-wide layout with 3 systems
            // gives a width of 200 and an x position of 100, centred on the first tab. With no
            // systems the float division gives infinity rather than throwing.
            slider.sizeDelta               = new Vector2(toggleLayout.rect.width / systemList.Count,58);
            slider.anchoredPosition        = new Vector2(slider.sizeDelta.x / 2,slider.anchoredPosition.y);

            // 隐藏
            foreach (var t in toggles)
            {
                // All tabs are hidden first, and only the first systemList.Count are shown again
                // below. Extra clones are never destroyed.
                GameObjectUtil.SetActive(t, false);
            }

            // Tab i takes its offer Id and name from entry i of this list. Tabs past the end of
            // the list keep whatever data they had before.
            var list = ManagedSingleton<ChargeFirstData>.Ins.GetAllInfo();
            for (int i = 0; i < systemList.Count; i++)
            {
                var systemId = systemList[i];
                // Toggle创建
                if (toggles.Count < i + 1)
                {
                    var toggle = UnityEngine.Object.Instantiate(component.toggleEx.gameObject, component.toggleLayout.transform).GetComponent<ToggleEX>();
                    toggles.Add(toggle);
                    labelToggleGroup.AddChild(toggle);
                }
                GameObjectUtil.SetActive(toggles[i], true);
                Text text         = toggles[i].transform.Find("ItemTitleTxt").GetComponent<Text>();
                Transform lockImg = toggles[i].transform.Find("Lock_Ima");
                GameObject hd     = toggles[i].transform.Find("HD").gameObject;
                // The HD id is built from 88 and the one-based tab position.
                HDManager.Ins.RegisterHD(HDManager.GetHDID(88, i + 1), hd);
                bool isOpen       = SystemOpener.Ins.IsOpened(systemId, false);
                GameObjectUtil.SetActive(lockImg, !isOpen);
                // systemId is declared inside the loop, so each lambda captures its own tab's
                // system and shows that system's unopened tip when a locked tab is pressed.
                toggles[i].ToggleStateChange(isOpen, true, () =>
                {
                    TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(systemId));
                });
                if (i < list.Count)
                {
                    toggles[i].data = list[i].Id;
                    text.text = Lang.Ins.DBGet(list[i].Name);
                }
            }
            // Forces the layout to recompute now, so the new tab sizes take effect right away.
            LayoutRebuilder.ForceRebuildLayoutImmediate(toggleLayout);
        }

        //优先页签选择
        private void PriorSelectTab()
        {
            // The tab is chosen in three passes: first the first offer with a claimable prize and
            // an open system, then the first offer not yet bought with an open system, and
            // otherwise tab 0. t.Id - 1 indexes both systemIdList and childs, so offer ids must
            // start at 1 and follow the tab order.
            var list = ManagedSingleton<ChargeFirstData>.Ins.GetAllInfo();
            foreach (var t in list)
            {
                if(t.HasPrizeCanGet && SystemOpener.Ins.IsOpened(systemIdList[t.Id -1],false))
                {
                    labelToggleGroup.childs[t.Id - 1].isOn = true;
                    return;
                }
            }
            
            foreach (var t in list)
            {
                if(!t.HasBuy && SystemOpener.Ins.IsOpened(systemIdList[t.Id -1],false))
                {
                    labelToggleGroup.childs[t.Id - 1].isOn = true;
                    return;
                }
            }
            
            labelToggleGroup.childs[0].isOn = true;
        }

        #endregion
        #region 界面刷新
        private void RefreshInfo()
        {
            // TitleStr needs at least four entries and ItemStr at least four, or the indexing
            // fails.
            component.titleTxt.text            = info.TitleStr[0];
            component.MainAreaTip1TxtT.text    = info.TitleStr[2];
            component.valueTxt.text            = info.TitleStr[3];
            component.MainAreaTip2TxtT.text    = info.ItemStr[0];
            component.MainAreaTip3TxtT.text    = info.ItemStr[1].GetVertical();
            component.tip4Txt.text             = info.ItemStr[2].GetVertical();
            component.attrTxt.text             = info.ItemStr[3];
            component.vip_Txt.text             = "+" + info.VipExp;
            
            LoadTex2d(UIAssetDefine.AtLoadChargeFirst + info.IconName, component.icon);

            // Effects on the reward slots are released before RefreshReward refills them.
            ReleaseRewardEffect();
            RefreshReward();
            RefreshBuyBtn();
            RefreshTotalRmb();

            // Logs with a final argument of 1 each time an offer is displayed. OnBuyContinue logs
            // the same offer with 2.
            BackstageModule.Ins.Goodslog(BackstageModule.GoodslogType.ChargeFirst,info.Id,info.Name, info.Rmb, 1);
        }

        // 刷新奖励
        private void RefreshReward()
        {
            // A DayCount of 1 shows RewardPanel1 and any larger value shows RewardPanel2. A value
            // of zero or less hides both and returns early, which also skips the quality
            // visibility updates at the end.
            int dayCount = info.DayCount;
            GameObjectUtil.SetActive(component.rewardPanel1, dayCount == 1);
            GameObjectUtil.SetActive(component.rewardPanel2, dayCount > 1);

            bool hasQuality = false;
            component.quaTxt.text = "";
            component.quaTxt1.text = "";

            if (dayCount <= 0) return;

            // 一天
            if (dayCount == 1)
            {
                var rewardData = info.GetPrizeInfo(0,false);

                bool hasOption = false;
                int j = 0;
                // The first slot gets the optional pick list if ChooseList is non-empty. The
                // following slots take RewardList entries in order through j, and any leftover
                // slots stay hidden. For example, with 4 slots, a pick list and 2 rewards, slot 0
                // gets the pick list, slots 1 and 2 get the rewards and slot 3 is hidden.
                for (int i = 0; i < oneDayReward.Count; i++)
                {
                    GameObjectUtil.SetActive(oneDayReward[i].Transform, false);

                    if (!hasOption && rewardData.ChooseList != null && rewardData.ChooseList.Count > 0)
                    {
                        // The first SetData links the slot to the offer and day 0. The second call
                        // sets what the slot displays: the chosen item if there is one, otherwise
                        // null, together with the choices.
                        oneDayReward[i].SetData(info, 0);
                        if (rewardData.ChooseItem != null)
                        {
                            oneDayReward[i].SetData(new RewardItemData(rewardData.ChooseItem), rewardData.ChooseList.Values.ToList());
                        }
                        else
                        {
                            oneDayReward[i].SetData(null, rewardData.ChooseList.Values.ToList());
                        }
                        hasOption = true;
                        GameObjectUtil.SetActive(oneDayReward[i].Transform, true);
                    }
                    else
                    {
                        if (j >= rewardData.RewardList.Count)
                        {
                            GameObjectUtil.SetActive(oneDayReward[i].Transform, false);
                            continue;
                        }

                        oneDayReward[i].SetData(info, 0);
                        oneDayReward[i].SetData(rewardData.RewardList[j++]);
                        GameObjectUtil.SetActive(oneDayReward[i].Transform, true);
                        // Only the first reward whose item type is one of these four sets quaTxt.
                        // This applies across every day in the multi-day branch as well.
                        if(!hasQuality)
                        {
                            ItemBaseDB itemBaseDB = rewardData.RewardList[j - 1].ItemBaseDB;
                            if (itemBaseDB.itemType == ItemType.AddActorItem || itemBaseDB.itemType == ItemType.Card || itemBaseDB.itemType == ItemType.MagicWeapon || itemBaseDB.itemType == ItemType.WeaponSpirit)
                            {
                                component.quaTxt.text = UIConfigure.GetSpriteByQua(itemBaseDB.quality);
                                hasQuality = true;
                            }
                            GameObjectUtil.SetActive(oneDayReward[i].Transform, true);
                        }
                    }
                }

            }
            // 多天
            else
            {
                
                foreach (var rewardDic in manyDayReward)
                {
                    var rewardData = info.GetPrizeInfo(rewardDic.Key, false);
                    // A day group is shown only when its prize info exists and NotEmpty is true.
                    // When the prize info is null, the group's slots are left untouched.
                    GameObjectUtil.SetActive(component.rewardPanel2.transform.GetChild(rewardDic.Key),rewardData != null && rewardData.NotEmpty);
                    if (rewardData != null)
                    {
                        bool hasOption = false;
                        int j = 0;
                        for (int i = 0; i < rewardDic.Value.Count; i++)
                        {
                            GameObjectUtil.SetActive(rewardDic.Value[i].Transform, false);

                            if (!hasOption && rewardData.ChooseList != null && rewardData.ChooseList.Count > 0)
                            {
                                rewardDic.Value[i].SetData(info, rewardDic.Key);
                                if (rewardData.ChooseItem != null)
                                {
                                    rewardDic.Value[i].SetData(new RewardItemData(rewardData.ChooseItem), rewardData.ChooseList.Values.ToList());
                                }
                                else
                                {
                                    rewardDic.Value[i].SetData(null, rewardData.ChooseList.Values.ToList());
                                }
                                hasOption = true;
                                GameObjectUtil.SetActive(rewardDic.Value[i].Transform, true);
                            }
                            else
                            {
                                if (j >= rewardData.RewardList.Count)
                                {
                                    GameObjectUtil.SetActive(rewardDic.Value[i].Transform, false);
                                    continue;
                                }
                                rewardDic.Value[i].SetData(info, rewardDic.Key);
                                rewardDic.Value[i].SetData(rewardData.RewardList[j++]);
                                GameObjectUtil.SetActive(rewardDic.Value[i].Transform, true);
                                if (!hasQuality)
                                {
                                    ItemBaseDB itemBaseDB = rewardData.RewardList[j - 1].ItemBaseDB;
                                    if (itemBaseDB.itemType == ItemType.AddActorItem || itemBaseDB.itemType == ItemType.Card|| itemBaseDB.itemType == ItemType.MagicWeapon || itemBaseDB.itemType == ItemType.WeaponSpirit)
                                    {
                                        hasQuality = true;
                                        component.quaTxt.text = UIConfigure.GetSpriteByQua(itemBaseDB.quality);
                                    }
                                }
                            }
                        }
                    }
                }
                
            }

            // quaTxt and quaTxt1 are visible together only when a quality was found. Otherwise
            // MainAreaTip2TxtT takes their place.
            GameObjectUtil.SetActive(component.quaTxt.gameObject,hasQuality);
            GameObjectUtil.SetActive(component.quaTxt1.gameObject,hasQuality);
            GameObjectUtil.SetActive(component.MainAreaTip2TxtT.gameObject,!hasQuality);

            // 设置下排布
            Timer.FrameOnce(2, () =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.rewardPanel2.GetComponent<RectTransform>());
            });
        }

        // 刷新累充金额
        private void RefreshTotalRmb()
        {
            // Type 0 offers show no running total. Other types show the accumulated amount against
            // info.Rmb.
            if (info == null || info.Type == 0)
            {
                component.tip5Txt.text = string.Empty;
                return;
            }
            component.tip5Txt.text = Lang.Ins.Get("已累计充值：{0}/{1}", ManagedSingleton<ChargeFirstData>.Ins.TotalRmb, info.Rmb);
        }

        private void RefreshBuyBtn()
        {
            if (info == null) return;

            // The button is hidden only once the offer has been bought and all its prizes have
            // been collected.
            GameObjectUtil.SetActive(component.buyBtn, !info.HasBuy || !info.HasGetAllPrize);
            GameObjectUtil.SetActive(component.vipGroup, info.Type == 0 && !info.HasBuy);
            GameObjectUtil.SetActive(component.payTipTxt,!info.HasBuy && info.Type == 0);

            // There are three modes. A type 0 offer that has not been bought shows its price and
            // calls Buy. An unbought offer of any other type sends the player to the shop. A
            // bought offer claims rewards.
            if (!info.HasBuy)
            {
                if (info.Type == 0)
                {
                    component.buyTxt.text = "￥" + info.Rmb;
                    component.buyBtn.OnClickEvent = Buy;
                    isCanBug = true;
                    buyId = info.Id;
                    RMB = info.Rmb;
                    costName = info.Name;
                }
                else
                {
                    component.buyTxt.text = Lang.Ins.Get("前往充值");
                    component.buyBtn.OnClickEvent = GotoShop;
                    isCanBug = false;
                }
            }
            else
            {
                component.buyTxt.text = Lang.Ins.Get("领取奖励");
                component.buyBtn.OnClickEvent = GetReward;
            }

            // A bought offer with nothing to claim now but prizes still remaining, such as a later
            // day not yet reached, is shown greyed out.
            if (info.HasBuy && !info.HasPrizeCanGet && !info.HasGetAllPrize)
            {
                component.buyBtn.SetGray(true);
            }
            else
            {
                component.buyBtn.SetDefault();
            }
            
            GameObjectUtil.SetActive(component.hD, info.HasPrizeCanGet);
        }
        #endregion

        private void PlayEffect()
        {
            // Creation is skipped while a handle exists, so repeated SwitchView calls do not stack
            // copies. The third effect keeps no handle and is started on every call.
            if (effect1 == null)
                effect1 = EffectUtils.PlayEffecting(2100113, component.effectParent1.transform);
            
            if (effect2 == null)
                effect2 = EffectUtils.PlayEffecting(2100114, component.effectParent2.transform);
            
            EffectUtils.PlayEffect(2100115,component.effectParent3.transform);
        }

        public override void ReleaseEffect()
        {
            // Each handle is set back to null after release, so the next PlayEffect creates the
            // effect again.
            if (effect1 != null)
            {
                effect1.Release();
                effect1 = null;
            }
            if (effect2 != null)
            {
                effect2.Release();
                effect2 = null;
            }
        }

        private void ReleaseRewardEffect()
        {
            foreach (var item in oneDayReward)
            {
                item.ReleaseEffect();
            }

            foreach (var item in manyDayReward.Values)
            {
                foreach (var obj in item)
                {
                    obj.ReleaseEffect();
                }
            }
        }

        private void GotoShop()
        {
            SystemId.Open(SystemId.SHOP,4);
        }

        private void Buy()
        {
            // This opens the voucher popup, which continues with OnBuyContinue, and only does so
            // when RefreshBuyBtn last enabled direct purchase.
            if (isCanBug)
                TipsUtils.OpenVoucherPopWindow(BuyType.CHARGE_FIRST, buyId, RMB,0, OnBuyContinue);
        }

        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the purchase goes through ChargeFirstRequester
            // using the current info.Id. Either way, the buy time is recorded and logged with the
            // final argument 2.
            bool isSdk = SDKHandler.Pay(RMB, BuyType.CHARGE_FIRST, buyId, "", costName);
            
            if(!isSdk)
            {
                ChargeFirstRequester.Ins.Buy(info.Id);
            }
            ManagedSingleton<DailyRechargeData>.Ins.ChargeFirstBuyTime = ServerTime.Ins.Time;
            BackstageModule.Ins.Goodslog(BackstageModule.GoodslogType.ChargeFirst,buyId,costName,RMB, 2);
        }

        private void GetReward()
        {
            // Reloads the offer by curIndex, so the checks below use its current state rather than
            // the copy taken when the tab was selected.
            info = ManagedSingleton<ChargeFirstData>.Ins.GetInfo(curIndex);
            if (info == null || !info.HasBuy)
                return;

            if (!info.HasPrizeCanGet)
            { 
                TipsUtils.OpenTips(Lang.Ins.Get("奖励已领取，请勿重复操作"));
                return;
            }

            // Walks the days in order and stops at the first day whose claim condition is not met.
            // Any earlier qualifying day with an unchosen optional gift blocks the claim and shows
            // a tip.
            for(int i = 0; i < info.DayCount; i++)
            {
                if (!info.CheckGetPrizeCondition(i))
                    break;
                if(!info.GetPrizeInfo(i).HasChoose)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("请先选择自选礼包的道具再领取"));
                    return;
                }
            }

            ManagedSingleton<ChargeFirstData>.Ins.GetReward(info.Id);
        }

        #region Event

        private void OnBuyTimeChange(object d)
        {
            // The payload is the offer id. The redraw happens only when the event is about the
            // offer currently shown.
            int id = (int) d;
            if (info == null || info.Id != id)
                return;
            RefreshReward();
            RefreshBuyBtn();
        }
        private void OnTotalRmbChange(object d)
        {
            int id = (int) d;
            // For type 0 offers the id must match. For any other type, a change in total triggers
            // a redraw whatever the id.
            if (info == null || (info.Type == 0 && info.Id != id))
                return;
            RefreshTotalRmb();
            RefreshReward();
            RefreshBuyBtn();
        }

        private void OnRewardStatusChange(object d)
        {
            int id = (int) d;
            if (info == null || info.Id != id)
                return;
            RefreshReward();
            RefreshBuyBtn();
        }

        /// <summary>
        /// Redraws the current offer's rewards and button after a daily reset without checking the
        /// payload.
        /// </summary>
        private void OnSystemResetDaily(object d)
        {
            RefreshReward();
            RefreshBuyBtn();
        }

        private void OnSystemOpened(object data)
        {
            int systemId = (int)data;

            // Only changes to the three tab systems cause the tabs to be rebuilt.
            if (systemIdList.Contains(systemId))
            {
                RefreshSystemOpen();
            }
        }
        #endregion
        
        /// <summary>
        /// Moves the mask to the last sibling when isShow is true, which under Unity UI sibling
        /// ordering draws it above its siblings. Otherwise it moves to the first sibling, behind
        /// them.
        /// </summary>
        public void ShowMask(bool isShow)
        {
            if(isShow)
            {
                component.blackMask.transform.SetAsLastSibling();
            }
            else
            {
                component.blackMask.transform.SetAsFirstSibling();
            }
        }
    }
}

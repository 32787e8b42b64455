/*
 * Drives a full-screen dungeon window that serves two dungeon types read from
 * BossDungeonInfoBase.Type, 17 and 21. SwitchView stores the dungeon info, and OnShowBossInfo
 * rebuilds the whole view from it: boss model and name, entry cost, type-specific buttons, timers
 * and backgrounds, best damage, stage and reward currencies. While registered, the window listens
 * for currency, bag item and sweep-success events. OnHide stops both countdowns and returns the
 * boss model to the unit factory. Entry and sweep handlers check the daily cap, then free times or
 * keys, then advert views, before sending a request or opening a popup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 魔渊界
    /// </summary>
    public class DungeonRingWindow : DoWindow
    {
        /// <summary>
        /// Widget references built once in OnInited from the window's Transform.
        /// </summary>
        private DungeonRingComponent component;
        /// <summary>
        /// Set by SwitchView; every button handler and event callback reads it.
        /// </summary>
        private BossDungeonInfoBase dungeonInfo;
        /// <summary>
        /// Boss model taken from UnitFactory on first display and reused for later bosses until
        /// UnloadModel returns it and clears the field.
        /// </summary>
        private UIUnit unit;
        /// <summary>
        /// Seconds left until the next day boundary from TimeSpanExtension; RingCountDown takes one
        /// off per tick.
        /// </summary>
        private double curTime;
        /// <summary>
        /// Milliseconds until the type 17 season ends; RingCountDown takes 1000 off per tick and
        /// may go below zero.
        /// </summary>
        private double ActTime;
        private Transform limitItemObj;
        /// <summary>
        /// Rewards for the current layer, rebuilt in each OnShowBossInfo. The bag-change handler
        /// uses its first two ids, and it stays null until the first display.
        /// </summary>
        private List<CommonItemData> prizeItemData;
        private Dictionary<int, Image> useJobImg;
        private List<Transform> limitItems = new List<Transform>();

        public DungeonRingWindow() { LoadViewPrefab("Dungeon/DungeonRing.prefab"); }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) { areas.Add(AreaType.MainArea, RectTransform); }

        protected override void OnInited()
        {
            base.OnInited();
            // Marks the window full-screen before the view is built.
            IsFullScreen = true;
            component = new DungeonRingComponent(Transform);

            // Handlers are bound once here but read dungeonInfo when clicked, so they follow
            // whatever SwitchView sets later.
            OnIntEvent();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("魔渊禁地");
            component.bossTxt.text = Singleton<Lang>.Ins.Get("首领刷新倒计时");
            component.sweepBtnTxt.text = Singleton<Lang>.Ins.Get("扫荡");
            component.hurtNameTxt.text = Singleton<Lang>.Ins.Get("伤害");
            component.rewardTxt.text = Singleton<Lang>.Ins.Get("奖励");
            component.jieDuanTxt.text = Singleton<Lang>.Ins.Get("阶段");
            component.titleTxt.text = Singleton<Lang>.Ins.Get("最高记录");
            component.rankTxt.text = Singleton<Lang>.Ins.Get("排名");
            component.shopTxt.text = Singleton<Lang>.Ins.Get("商店");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is expected to be a BossDungeonInfoBase, because OnShowBossInfo reads it at
            // once.
            dungeonInfo = data as BossDungeonInfoBase;
            OnShowBossInfo();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each WatchEvent here has a matching RemoveEvent in OnUnRegister with the same
            // delegate, so listeners live only while the window is registered.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnUpdataRingCurrency);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnUpdataGodProtectCurrency);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Sweep_Ok, this.OnDungeonSweepOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnUpdataRingCurrency);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnUpdataGodProtectCurrency);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Sweep_Ok, this.OnDungeonSweepOk);

        }

        protected override void OnHide()
        {
            base.OnHide();
            // Both timers are cleared whichever type was shown, so no countdown keeps writing to
            // the hidden view.
            Timer.Clear(RingCountDown);
            Timer.Clear(GodProtectCountDown);
            UnloadModel();
        }

        /// <summary>
        /// 通用事件绑定
        /// </summary>
        private void OnIntEvent()
        {
            component.quitBtn.OnClickEvent = () => { Close(); };
            component.shopBtn.OnClickEvent = OnOpenShopWin;
            component.rankBtn.OnClickEvent = OnOpenRankWin;
            component.help_Btn.OnClickEvent = OnOpenHelp;
            component.askBtn.OnClickEvent = OnOpenAsk;
            component.sweepBtn.OnClickEvent = OnDungeonSweep;

            component.entranceBtn.OnClickEvent = OnShowChallengeView;
        }

        private void OnUpdataRingCurrency(object d)
        {
            // d is cast straight to CurrencyType, so this event must carry that enum. Only the
            // RingItem counter of type 17 is refreshed.
            if ((CurrencyType)d == CurrencyType.RingItem && dungeonInfo.Type == 17)
            {
                component.currency1Num.text = CurrencyUtil.GetCurrencyNum(CurrencyType.RingItem).ToString(2, false);
            }
        }

        /// <summary>
        /// 更新通货
        /// </summary>
        private void OnUpdataGodProtectCurrency(object d)
        {
            // Runs only for type 21 after prizeItemData is filled. d is the list of changed item
            // ids, and each counter is recounted only if its id is in the list. The [1] access
            // needs at least two prizes.
            if (dungeonInfo.Type != 21||prizeItemData==null) return;
            if( (d as List<int>).Contains(prizeItemData[0].Id))
            {
                component.currency1Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData[0].Id).ToString();
            }
            if( (d as List<int>).Contains(prizeItemData[1].Id))
            {
                component.currency2Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData[1].Id).ToString();
            }
            
        }

        /// <summary>
        /// 魔渊禁地商店
        /// </summary>
        private void OnOpenShopWin()
        {
            if (Singleton<SystemOpener>.Ins.IsOpened(SystemId.SHOP, false))
            {
                Singleton<WindowManager>.Ins.Open<DungeonRingShopWindow>();
                return;
            }
            TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(SystemId.SHOP));
        }

        /// <summary>
        /// 魔渊禁地排行榜
        /// </summary>
        private void OnOpenRankWin()
        {
            Singleton<WindowManager>.Ins.Open<DungeonRingRankWindow>();
        }

        /// <summary>
        /// 规则帮助
        /// </summary>
        private void OnOpenHelp()
        {
            // Type 17 opens rule page 42, and every other type opens rule page 69.
            if(dungeonInfo.Type== 17)
            {
                TipsUtils.OpenCommonRulePop(42);
            }
            else
            {
                TipsUtils.OpenCommonRulePop(69);
            }
        }

        /// <summary>
        /// 伤害奖励
        /// </summary>
        private void OnOpenAsk()
        {
            // The popup receives the same dungeonInfo object this window shows.
            Singleton<WindowManager>.Ins.Open<DungeonRingHurtRewardWindow>(UIRootType.PopUI, dungeonInfo);
        }

        /// <summary>
        /// 获得
        /// </summary>
        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        /// <summary>
        /// 展示BOSS信息
        /// </summary>
        private void OnShowBossInfo()
        {
            // The title is set from the dungeon's BaseName, replacing the fixed text set in
            // OnFixedLanguage.
            component.group_Txt.text = Singleton<Lang>.Ins.DBGet(dungeonInfo.db.BaseName);

            // If the lookup returns null, the model, name and element icon from the previous
            // display stay as they were.
            var bossInfo = DB.Get<MonsterTemplateDB>(dungeonInfo.db.BaseMonsterID);
            // 显示BOSS
            if (bossInfo != null)
            {
                OnShowBossRes(bossInfo);
                component.bossNameTxt.text = Singleton<Lang>.Ins.DBGet(bossInfo.name);
                UIConfigure.SetWuXingIcon(bossInfo.wuxing, this, component.wxImg);
            }

            // All cost widgets are hidden first so that only the branch chosen below shows its
            // own, which matters when the view is redrawn after a sweep.
            GameObjectUtil.SetActive(component.cost, false);
            GameObjectUtil.SetActive(component.advert, false);
            GameObjectUtil.SetActive(component.freeTxt, false);
            GameObjectUtil.SetActive(component.enterADIma, false);
            GameObjectUtil.SetActive(component.sweepADIma, false);

            //通行令
            if (dungeonInfo.times != 0)
            {
                // Free entries left are shown against BaseFree, for example 2/3, and no cost is
                // shown.
                GameObjectUtil.SetActive(component.freeTxt, true);
                component.freeTxt.text = $"{Singleton<Lang>.Ins.Get("剩余免费次数")}<color=#FF7200>{dungeonInfo.times}/{dungeonInfo.db.BaseFree}</color>";
                component.freeTxt.color = Color.black;
            }
            else
            {
                // The key cost is shown for type 17, or when the player has enough keys, or there
                // is no advert entry, or no advert views are left. Only a non-17 dungeon with too
                // few keys and advert views remaining shows the advert count instead.
                AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeonInfo.db.BaseAdId);
                //魔渊禁地没钥匙用钥匙进图,神佑条件允许也可钥匙进图
                if (dungeonInfo.Type == 17 || ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeonInfo.costId) >= dungeonInfo.costNum || info == null || info.maxCount-info.useCount <= 0)
                {
                    GameObjectUtil.SetActive(component.cost, true);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(dungeonInfo.costId).icon, component.costIcon.image);
                    int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeonInfo.costId);
                    component.costTxt.text = $"{count} /{dungeonInfo.costNum}";
                    //神佑技能挑战消耗钥匙不足以及无广告次数
                    component.costIcon.OnClickEvent = () => { OpenCurr(dungeonInfo.costId); };
                    // The count is white when it covers costNum and red when short, so "1 /2"
                    // shows in red.
                    if (count >= dungeonInfo.costNum)
                    {
                        component.costTxt.color = Color.white;
                    }
                    else
                    {
                        component.costTxt.color = Color.red;
                    }
                  
                }
                else//广告
                {
                    GameObjectUtil.SetActive(component.advert, true);
                    GameObjectUtil.SetActive(component.enterADIma.gameObject, true); 
                    GameObjectUtil.SetActive(component.sweepADIma.gameObject, true);
                    component.advertNum.text = $"{info.surplusCount}/{info.maxCount}";
                }

            }


            // Type 17 shows its timer, rank and shop buttons; type 21 shows its own timer, next
            // prize, second currency and sweep button. bossTimeTxt shows for these two types only.
            GameObjectUtil.SetActive(component.ringTimer, dungeonInfo.Type == 17);
            GameObjectUtil.SetActive(component.godProtectTimer, dungeonInfo.Type == 21);
            GameObjectUtil.SetActive(component.rankBtn, dungeonInfo.Type == 17);
            GameObjectUtil.SetActive(component.shopBtn, dungeonInfo.Type == 17);
            GameObjectUtil.SetActive(component.bossTimeTxt, dungeonInfo.Type == 17 || dungeonInfo.Type == 21);
            GameObjectUtil.SetActive(component.nextPrize, dungeonInfo.Type == 21);
            GameObjectUtil.SetActive(component.currency2, dungeonInfo.Type == 21);
            GameObjectUtil.SetActive(component.sweepBtn, dungeonInfo.Type == 21);
            //刷新时间
            if (dungeonInfo.Type == 17)
            {
                // Any running loop is cleared first so a redraw does not register RingCountDown
                // twice.
                Timer.Clear(RingCountDown);
                //魔渊禁地
                long day = long.Parse(dungeonInfo.db.BaseSeasonTimes.Split("=")[2]);
                // BaseSeasonTimes needs at least three '='-separated fields, and the third is read
                // as a day count. For a value "a=b=7", ActTime = startTime + 7 × 86,400,000 ms −
                // server time.
                ActTime = dungeonInfo.startTime + day * 24 * 60 * 60 * 1000 - Singleton<ServerTime>.Ins.Time;
                curTime = TimeSpanExtension.GetCurNextDayZoreValue();
                // One immediate call fills the labels even when the season has already ended and
                // no loop starts. Because RingCountDown subtracts before drawing, a curTime of
                // 3600 is first shown as 00:59:59.
                RingCountDown();
                if (ActTime >= 0)
                {
                    Timer.Loop(1, RingCountDown);
                }


                LoadTex2d(UIAssetDefine.AtLoadDungeon + "bg_jzfb_ditu.jpg", component.bg);
                // The same window switches between layouts, so the help and entry buttons are
                // moved for each type. Type 21 puts them at (170, -69) and (150, -50).
                component.help_Btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(90, -69);
                component.entranceBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
                component.entranceBtnTxt.text = Singleton<Lang>.Ins.Get("挑战");
            }
            else
            {
                Timer.Clear(GodProtectCountDown);
                // GodProtectCountDown reads the clock on each tick and keeps no state. Its loop
                // has no stop condition and runs until OnHide or the next redraw clears it.
                GodProtectCountDown();
                Timer.Loop(1f, GodProtectCountDown);
                LoadTex2d(UIAssetDefine.AtLoadDungeon + "bg_shenyoufuben_beijing.jpg", component.bg);

                

                // dungeonInfo must be a GodProtectDungeonInfo here, because this branch runs for
                // every type other than 17.
                GodProtectDungeonInfo info=dungeonInfo as GodProtectDungeonInfo;
                // The next-round prize uses the following index modulo 5, so index 4 wraps to 0.
                // The list must hold at least two items for the two icons.
                List<CommonItemData> itemDatas=info.GetPrizeList(dungeonInfo.GetLayer(), (info.GetIndex()+1) % 5);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDatas[0].ItemBaseDB.icon, component.prizeIcon1);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDatas[1].ItemBaseDB.icon, component.prizeIcon2);
                component.help_Btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(170, -69);
                component.entranceBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, -50);
                component.entranceBtnTxt.text = Singleton<Lang>.Ins.Get("进入");
                component.bossTimeTxt.text=Singleton<Lang>.Ins.Get("下轮狩猎首领奖励：");
                // Sweep looks enabled only when some damage is recorded, the same test
                // OnDungeonSweep applies.
                if (dungeonInfo.GetMaxHurt() > 0)
                {
                    component.sweepBtn.SetDefault();
                }
                else
                {
                    component.sweepBtn.SetGray();
                }
            }

            //最高伤害层级及伤害
            component.hurtTxt.text = dungeonInfo.GetMaxHurt().ToString(2, false);
            // Best damage and stage come from the dungeon info, so a redraw after a sweep shows
            // whatever it holds then.
            component.jieNumTxt.text = dungeonInfo.GetLayer().ToString();

            //奖励通货
            prizeItemData = dungeonInfo.GetPrizeList(dungeonInfo.GetLayer());
            component.rewardNumTxt0.text = prizeItemData[0].GetNumStr();
            LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData[0].ItemBaseDB.icon, component.rewardImg0.image);
            component.rewardImg0.OnClickEvent = () => { OpenCurr(prizeItemData[0].Id); };
            // The second reward slot is filled only when there are at least two prizes; otherwise
            // rewardBox1 is hidden below.
            if (prizeItemData.Count>1)
            {
                component.rewardNumTxt1.text = prizeItemData[1].GetNumStr();
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData[1].ItemBaseDB.icon, component.rewardImg1.image);
                component.rewardImg1.OnClickEvent = () => { OpenCurr(prizeItemData[1].Id); };
            }
            GameObjectUtil.SetActive(component.rewardBox1, prizeItemData.Count>1);

            // Type 21 shows bag counts for both prize items. Other types show the RingItem
            // currency with item 15's icon, and OnUpdataRingCurrency keeps that number current.
            if (dungeonInfo.Type == 21)
            {
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData[0].ItemBaseDB.icon, component.currency1Icon);
                component.currency1.OnClickEvent = () => { OpenCurr(prizeItemData[0].Id); };
                component.currency1Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData[0].Id).ToString();
                LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData[1].ItemBaseDB.icon, component.currency2Icon);
                component.currency2.OnClickEvent = () => { OpenCurr(prizeItemData[1].Id); };
                component.currency2Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData[1].Id).ToString();
            }
            else
            {
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(15).icon, component.currency1Icon);
                component.currency1Num.text = CurrencyUtil.GetCurrencyNum(CurrencyType.RingItem).ToString(2, false);
                component.currency1.OnClickEvent = () => { OpenCurr(15); };
            }
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        private void RingCountDown()
        {
            // ActTime is in milliseconds and curTime in seconds, so each one-second tick subtracts
            // 1000 and 1.
            ActTime -= 1000;
            curTime--;

            // Clearing the timer here stops this whole callback, so the season-end label also
            // freezes at its last value.
            if (curTime <= 0)
            {
                Timer.Clear(RingCountDown);
                component.bossTimeTxt.text = Singleton<Lang>.Ins.Get("首领已刷新");
            }
            else
            {
                //刷新倒计时
                TimeSpan ts1 = TimeSpan.FromSeconds(curTime);
                // The Lang entry is used as a format string with the remaining time as hh:mm:ss in
                // slot 0.
                component.bossTimeTxt.text = string.Format(Singleton<Lang>.Ins.Get("首领刷新"), ts1.ToString(@"hh\:mm\:ss"));
            }
            //禁地结束倒计时
            TimeSpan ts = TimeSpan.FromMilliseconds(ActTime);
            // Absolute values keep the label readable after ActTime passes zero. For example,
            // 90,061,000 ms shows 1天 01:01:01.
            component.timeTxt.text = $"{Math.Abs(ts.Days)}天 {Math.Abs(ts.Hours):00}:{Math.Abs(ts.Minutes):00}:{Math.Abs(ts.Seconds):00}";
        }

        private void GodProtectCountDown()
        {
            // 获取当前时间  
            DateTime now = DateTime.Now;

            // 获取第二天凌晨  
            DateTime endOfDay = DateTime.Today.AddDays(1);

            // Uses the device's local clock, not ServerTime. At 22:30:15 it shows 01:29:45, and
            // days are dropped because the span is under one day.
            TimeSpan timeRemaining = endOfDay - now;

            component.timeTxt1.text = $"{Math.Abs(timeRemaining.Hours):00}:{Math.Abs(timeRemaining.Minutes):00}:{Math.Abs(timeRemaining.Seconds):00}";
        }

        /// <summary>
        /// 显示BOSS模型
        /// </summary>
        private void OnShowBossRes(MonsterTemplateDB db)
        {
            // An existing unit only swaps its model, so the parent and position set on first
            // creation are kept.
            if (unit != null)
            {
                unit.LoadUnitMode(db.asset);
                return;
            }

            // On first use, a unit is taken from the factory, placed under bossPane and its body
            // positioned and shown.
            unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(3);
            unit.SetParent(component.bossPane.transform);
            unit.LoadUnitMode(db.asset);
            unit.doShow = true;
            unit.Body.SetPostion(new Vector3(40, 240, 0));
            unit.Body.SetActive(true);
        }

        /// <summary>
        /// 卸载模型
        /// </summary>
        private void UnloadModel()
        {
            if (unit != null)
            {
                // The unit is released before being recovered, and the field is cleared so the
                // next OnShowBossRes takes a fresh unit.
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }
        #region 挑战
        /// <summary>
        /// 展示挑战界面
        /// </summary>
        private void OnShowChallengeView()
        {
            // A BaseChallengeMax of 0 or less means no daily cap is checked.
            if(dungeonInfo.db.BaseChallengeMax>0&&dungeonInfo.challengeTimes>= dungeonInfo.db.BaseChallengeMax)
            {
                TipsUtils.OpenLangTips("今日已达到挑战上限");
                return;
            }
            if (dungeonInfo.Type == 21)
            {
                // Free entries or enough keys go through the team check with RequestEnter.
                // Otherwise an advert with views left is offered, and failing that a missing-item
                // tip is shown.
                if (dungeonInfo.times > 0 || ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeonInfo.costId) >= dungeonInfo.costNum)
                {
                    ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(
                        BaseRequester<GodProtectDungeonRequester>.Ins.RequestEnter
                        );
                }
                else
                {
                    AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeonInfo.db.BaseAdId);
                    if(info!=null && info.maxCount - info.useCount > 0)
                    {
                        // The advert path also goes through EnterDungeonChestHasTeam, which
                        // receives the WatchAdvert call as its callback.
                        ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(() => { WatchAdvert(info); });
                    }
                    else
                    {
                       TipsUtils.OpenCommonItemLackTips(dungeonInfo.costId, Singleton<Lang>.Ins.Get("{0}不足，无法挑战"));
                    }
                }
            }
            else
            {
                if (dungeonInfo.times > 0 || ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeonInfo.costId) >= dungeonInfo.costNum)
                {
                    // For types other than 21, free entries or keys open the selection popup with
                    // this dungeonInfo rather than entering directly.
                    Singleton<WindowManager>.Ins.Open<DungeonRingSelectPopWindow>(UIRootType.PopUI, dungeonInfo);
                }
                else
                {
                    TipsUtils.OpenCommonItemLackTips(dungeonInfo.costId, Singleton<Lang>.Ins.Get("{0}不足，无法扫荡"));
                }

            }

        }

        #endregion
        #region 扫荡

   

        private void WatchAdvert(AdvertInfo info)
        {
            // Without either advert privilege the player first sees an advert popup that names the
            // key and its cost. With either privilege the advert plays at once.
            if (!GlobalModule.SelfData.AdvPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege)
            {
                TipsUtils.OpenCommonAdvertPop(Singleton<Lang>.Ins.Get("观看广告来获得门票吧"), dungeonInfo.costId, dungeonInfo.costNum, info, 1, -1);
            }
            else
            {
                ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id, 1, -1);
            }
        }

        /// <summary>
        /// Checks run in this order: a recorded damage, the daily cap, a sweep privilege, then free
        /// times or keys, then advert views. Without a privilege, the shop sweep popup opens
        /// instead.
        /// </summary>
        private void OnDungeonSweep()
        {
            if (dungeonInfo.GetMaxHurt() <= 0)
            {
                TipsUtils.OpenLangTips("未有通过记录，暂不可扫荡");
                return;
            }
            if (dungeonInfo.db.BaseChallengeMax > 0 && dungeonInfo.challengeTimes >= dungeonInfo.db.BaseChallengeMax)
            {
                TipsUtils.OpenLangTips("今日已达到挑战上限");
                return;
            }
            //扫荡需充值
            if (GlobalModule.SelfData.SweepPrivilege || GlobalModule.SelfData.MonthCardSweepPrivilege)
            {
                if (dungeonInfo.times>0||ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeonInfo.costId)>=dungeonInfo.costNum)
                {
                    // OnDungeonSweepOk runs when Dungeon_Sweep_Ok is raised.
                    BaseRequester<GodProtectDungeonRequester>.Ins.DungeonSweep();
                }
                else
                {
                    //扫荡钥匙消耗不足使用广告
                   AdvertInfo info=ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeonInfo.db.BaseAdId);
                    // With no free times or keys, an advert with views left is used for the sweep;
                    // otherwise a missing-item tip is shown.
                    if (info!=null && info.maxCount - info.useCount > 0)
                    {//可看广告
                        if (GlobalModule.SelfData.SweepPrivilege || GlobalModule.SelfData.MonthCardSweepPrivilege)
                        {
                            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id, 2, -1);
                        }
                        else
                        {
                            TipsUtils.OpenCommonAdvertPop(Singleton<Lang>.Ins.Get("观看广告进行扫荡吧"), dungeonInfo.costId, dungeonInfo.costNum, info, 2, -1);
                        }
                    }
                    else
                    {
                        TipsUtils.OpenCommonItemLackTips(dungeonInfo.costId, Singleton<Lang>.Ins.Get("{0}不足，无法扫荡"));
                    }
                }

            }
            else
            {
                Singleton<WindowManager>.Ins.Open<ShopSweepPopWindow>(UIRootType.PopUI);
            }
        }

        private void OnDungeonSweepOk()
        {
            // Counters are updated locally. challengeTimes always rises, and times falls only
            // while free entries remain, so times 1 becomes 0 and the next redraw shows the key
            // cost.
            dungeonInfo.challengeTimes++;
            if (dungeonInfo.times > 0)
            {
                dungeonInfo.times--;
            }

            // The window is redrawn before the events fire, so it shows the new counts. The two
            // events carry the dungeon type for other views, and the result popup gets
            // OnDungeonSweep to sweep again.
            OnShowBossInfo();
            //dungeon主界面刷新
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, dungeonInfo.Type);
            //灾厄活动刷新
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, dungeonInfo.Type),null, null);
            //打开弹窗
            TipsUtils.OpensDungeonSweepWindow(Singleton<Lang>.Ins.DBGet(dungeonInfo.db.BaseName) ?? "" , dungeonInfo.times, dungeonInfo.db.BaseFree, dungeonInfo.db.BaseAddMax,dungeonInfo.challengeTimes,dungeonInfo.db.BaseChallengeMax, dungeonInfo.costId, dungeonInfo.costNum, dungeonInfo.GetPrizeList(dungeonInfo.GetLayer()),OnDungeonSweep);
        }




        #endregion
    }
}

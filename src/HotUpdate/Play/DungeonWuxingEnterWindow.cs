/*
 * Runs the full-screen entry window for one wuxing dungeon type. SwitchView unboxes that type from
 * its data, fetches the dungeon info stored under id 13 and picks the matching WuxingInfo, then
 * OnLoadWuxingDungeon draws it: textures, best stage, best damage and the pool of
 * accumulated-prize slots. Sweep success, daily reset and the dynamic event keyed by 13 all rerun
 * that redraw, and OnShow asks the requester for fresh data. The sweep button walks an ordered
 * chain of checks before it sends a sweep, starts an advert or shows a tip.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class DungeonWuxingEnterWindow : DoWindow
    {
        private DungeonWuxingEnterComponent component;

        private WuxingDungeonInfo wuxingDungeon;
        private WuxingInfo wuxingInfo;
        private int wuxingType = -1;
        /// <summary>
        /// Pool of prize slots; slot 0 is the prefab's own prize object, and clones are appended
        /// only when a longer prize list appears, so the pool never shrinks.
        /// </summary>
        private List<GameObject> prizeItems = new List<GameObject>();

        public DungeonWuxingEnterWindow()
        {
            LoadViewPrefab("Dungeon/DungeonWuxingEnter.prefab");
        }
        //自适应
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            // The top panel grows from its anchored position to the upper edge: with a parent
            // height of 1600 and an anchored y of 300, it gets 800 - 300 = 500.
            var topRect = component.top.GetComponent<RectTransform>();
            float topH = RectTransform.rect.height / 2 - topRect.anchoredPosition.y;
            topRect.sizeDelta = new Vector2(topRect.sizeDelta.x, topH);

            // The bottom panel mirrors this: with an anchored y of -300, it gets 800 + (-300) =
            // 500.
            var botRect = component.bot.GetComponent<RectTransform>();
            float botH = RectTransform.rect.height / 2 + botRect.anchoredPosition.y;
            botRect.sizeDelta = new Vector2(botRect.sizeDelta.x, botH);
            ImageAdapter.AdaptScreen(component.topIma.GetComponent<RectTransform>());
            ImageAdapter.AdaptScreen(component.botIma.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            GameObjectUtil.SetActive(component.moppingUpBtn, false);
            // Unboxing cast, so data must be a boxed int; null or any other type throws here.
            wuxingType = (int)data;
            //进入监听对应五行子系统
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42, wuxingType), component.hD.gameObject);
            wuxingDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<WuxingDungeonInfo>(13);
            wuxingInfo = wuxingDungeon.GetWuxingInfo(wuxingType);
            // The chosen entry is handed back to the shared dungeon object before the first
            // redraw, which reads the wuxingInfo field set just above.
            wuxingDungeon.SetWuxingInfo(wuxingInfo);
            OnLoadWuxingDungeon();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        public void Refresh()
        {
            OnLoadWuxingDungeon();
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new DungeonWuxingEnterComponent(this.Transform);
            // Seeds the pool before any redraw, so the first prize reuses the prefab object
            // instead of a clone.
            prizeItems.Add(component.prize.gameObject);
            InitClickEvent();
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Sweep_Ok, OnSweepOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            // The key is built with the same 13 used in SwitchView. OnUnRegister rebuilds the
            // identical key and passes the same handler to remove it.
            Singleton<EventModule>.Ins.WatchEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, 13), OnLoadWuxingDungeon);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Sweep_Ok, OnSweepOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, 13), OnLoadWuxingDungeon);
        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD()
        {
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42, wuxingType), component.hD.gameObject);
            base.OnUnRegisterHD();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("最高记录");
            component.text.text = Singleton<Lang>.Ins.Get("扫荡");
            component.EntranceBtnTextT.text = Singleton<Lang>.Ins.Get("进入");
            component.stageTxt.text = Singleton<Lang>.Ins.Get("完成阶段");
            component.hurtTxt.text = Singleton<Lang>.Ins.Get("伤害");
            component.prizeTxt.text = Singleton<Lang>.Ins.Get("累计奖励");
            component.getPrizeBtnTxt.text = Singleton<Lang>.Ins.Get("领取奖励");
            component.prizeEmptyTxt.text = Singleton<Lang>.Ins.Get("暂无奖励");
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Runs on every show, not only the first; whenever the dynamic event for 13 fires, the
            // window redraws through OnLoadWuxingDungeon.
            BaseRequester<WuxingDungeonRequester>.Ins.GetDungeonInfo();
        }
        //按钮绑定
        private void InitClickEvent()
        {
            component.quitBtn.OnClickEvent = OnBtnClose;
            component.entranceBtn.OnClickEvent = OnEnterDungeon;
            component.getPrizeBtn.OnClickEvent = OpenPrizeInfoPop;
            component.moppingUpBtn.OnClickEvent = OnBtnSweep;
        }
        //刷新view
        private void OnLoadWuxingDungeon()
        {
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.mapBg, component.topIma, null, false);
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.frameEnterBg, component.enterBg, null, false);
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.frameEnterIma, component.enterIma, null, false);
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.bigWuxingIcon, component.wuxingIcon, null, false);
            // Every optional block is hidden first, and only the prize parts are switched back on
            // below, so no state from an earlier draw survives.
            GameObjectUtil.SetActive(component.adertIma.gameObject, false);
            component.stageLevel.text = string.Format("{0}", wuxingInfo.level);
            // Falls back to an empty string if the formatted damage comes back null.
            component.hurtNumTxt.text = wuxingInfo.maxHurt.ToString(2, false) ?? "";
            GameObjectUtil.SetActive(component.freeTxt.gameObject, false);
            GameObjectUtil.SetActive(component.cost.gameObject, false);
            GameObjectUtil.SetActive(component.advert.gameObject, false);
            GameObjectUtil.SetActive(component.buttons, true);
            GameObjectUtil.SetActive(component.limitBg.gameObject, false);
            GameObjectUtil.SetActive(component.prizeEmptyTxt, false);
            // With an empty prize list, the slots themselves are left as they are; hiding their
            // parent group hides them all at once.
            GameObjectUtil.SetActive(component.prizeGroup, false);
            GameObjectUtil.SetActive(component.prizeTxt, false);
            List<CommonItemData> list = wuxingInfo.GetTotalPrizes();
            int i = 0;
            if (list.Count > 0)
            {
                GameObjectUtil.SetActive(component.prizeTxt, true);
                GameObjectUtil.SetActive(component.prizeGroup, true);
                foreach (CommonItemData pair in list)
                {
                    // Grows the pool one clone per missing slot: with 1 pooled slot and 3 prizes,
                    // two clones are created under prizeGroup.
                    if (prizeItems.Count < (i + 1))
                    {
                        var item = GameObject.Instantiate(component.prize, component.prizeGroup.transform);
                        prizeItems.Add(item.gameObject);
                    }
                    prizeItems[i].SetActive(true);
                    LoadTex2d(UIAssetDefine.AtLoadItem + pair.ItemBaseDB.icon, prizeItems[i].transform.Find("PrizeIcon").GetComponent<Image>());
                    prizeItems[i].transform.Find("PrizeNumTxt").GetComponent<Text>().text = pair.GetNumStr();
                    // The foreach variable is fresh on each pass, so every icon's handler opens
                    // its own item id, not the last one.
                    prizeItems[i].transform.Find("PrizeIcon").GetComponent<S3Button>().OnClickEvent = () => { OpenItemPop(pair.Id); };
                    i++;
                }
                // Hides leftover slots: if a later list has 1 prize and the pool holds 3, slots 1
                // and 2 are turned off.
                for (int j = i; j < prizeItems.Count; j++)
                {
                    prizeItems[j].SetActive(false);
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.prizeEmptyTxt, true);
            }
            GameObjectUtil.SetActive(component.costGroup, false);
        }
        private void OnEnterDungeon()
        {
            Singleton<WindowManager>.Ins.Open<DungeonWuxingSelectWindow>(UIRootType.UI, this.wuxingInfo.type);
        }
        private void OnBtnSweep()
        {
            // The checks run in order and each one ends the method. First, with no recorded damage
            // there is nothing to sweep.
            if (wuxingInfo.maxHurt.ToLong() <= 0)
            {
                TipsUtils.OpenLangTips("未有通过记录，暂不可扫荡");
                return;
            }
            // Without either sweep privilege, the shop popup opens instead of a sweep.
            if (!GlobalModule.SelfData.SweepPrivilege && !GlobalModule.SelfData.MonthCardSweepPrivilege)
            {
                Singleton<WindowManager>.Ins.Open<ShopSweepPopWindow>(UIRootType.PopUI);
                return;
            }
            // Remaining free times are used before any cost item is spent.
            if (wuxingInfo.times > 0)
            {
                BaseRequester<WuxingDungeonRequester>.Ins.DungeonSweep(wuxingInfo.type);
                return;
            }
            // Otherwise the sweep goes ahead if the bag holds at least costNum of costId.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(this.wuxingInfo.costId) >= this.wuxingInfo.costNum)
            {
                BaseRequester<WuxingDungeonRequester>.Ins.DungeonSweep(wuxingInfo.type);
                return;
            }
            AdvertInfo advertInfoById = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(this.wuxingInfo.db.BaseAdId);
            if (advertInfoById != null)
            {
                // Advert uses left: maxCount 3 with useCount 3 gives 0, which falls through to the
                // item-lack tip.
                int count = advertInfoById.maxCount - advertInfoById.useCount;
                if (count > 0)
                {
                    // Without an advert privilege, a prompt is shown first. With one, the advert
                    // starts right away.
                    if (!GlobalModule.SelfData.AdvPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege)
                    {
                        TipsUtils.OpenCommonAdvertPop(Singleton<Lang>.Ins.Get("观看广告进行扫荡吧"), wuxingInfo.costId, wuxingInfo.costNum, advertInfoById, 2);
                        return;
                    }
                    ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertInfoById.id, 2);
                    return;
                }
            }
            // Reached when there is no advert info or no uses are left.
            TipsUtils.OpenCommonItemLackTips(wuxingInfo.costId, Singleton<Lang>.Ins.Get("{0}不足，无法扫荡"));
        }
        private void OnSweepOk()
        {
            // Updates the local counters without waiting for new data; times is decremented only
            // while positive, so it never drops below zero.
            wuxingInfo.challengeTimes++;
            if (wuxingInfo.times > 0)
            {
                wuxingInfo.times--;
            }
            // Announces the change under id 13 through both the fixed and the dynamic event before
            // redrawing this window.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, 13);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, 13));
            OnLoadWuxingDungeon();
            // OnBtnSweep is passed as the repeat action, so sweeping again from the result window
            // reruns the whole chain of checks.
            TipsUtils.OpensDungeonSweepWindow(string.Format("{0}{1}{2}", wuxingInfo.db.name, wuxingInfo.level, Singleton<Lang>.Ins.Get("阶段")), wuxingInfo.times, wuxingInfo.db.free, wuxingInfo.db.addMax, wuxingInfo.challengeTimes, wuxingInfo.db.challengeMax, wuxingInfo.costId, wuxingInfo.costNum, wuxingInfo.GetPrizes(wuxingInfo.level), OnBtnSweep);
        }
        private void OpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }
        private void OpenPrizeInfoPop()
        {
            Singleton<WindowManager>.Ins.Open<DungeonWuxingStagePrizePopWindow>(UIRootType.UI, this.wuxingInfo);
        }
        private void OnBtnClose()
        {
            // Refreshes the parent dungeon window, if one is showing, before this one closes.
            Singleton<WindowManager>.Ins.GetShowed<DungeonWuxingWindow>()?.Refresh();
            Close();
        }
        /// <summary>
        /// The parameter only matches the event's handler signature and is not read.
        /// </summary>
        private void DungeonDailyUpdate(object data)
        {
            Refresh();
        }
    }
}

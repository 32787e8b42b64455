/*
 * Shows the cultivation screen: a scrolling grid of cultivation entries grouped into rows by the
 * keys of CultivateData.CultivateMap, a detail panel for the selected entry, and header counters
 * for the cost item and the main currency. On show, the grid is built or refilled, the header is
 * updated and one entry is chosen automatically. Selecting an entry goes through OnSetCultivate
 * into RefreshCultivate, which redraws the panel for one of several states: maxed, locked, idle,
 * in progress, finished, or another type running. RefreshCultivate also restarts the countdown
 * timers and the looping dot tween. Server confirmations and bag or currency changes arrive as
 * events and each one triggers a redraw.
 */
using AOT;
using DG.Tweening;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class CultivateWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the window Transform; every other method except the constructor
        /// reads it, so nothing may run before OnInited.
        /// </summary>
        private CultivateComponent component;
        private ToggleGroupEX toggleGroup { get; set; }
        private ScrollRect scrollRect;
        private GameObject rowObj;
        private GameObject itemObj;
        /// <summary>
        /// Row wrappers, created once on the first show and reused after that. all[0] holds the
        /// highest row key, so list position and row key run in opposite directions.
        /// </summary>
        private List<CultivateRowItem> all;
        /// <summary>
        /// One normalized scroll stop per list position in all, rebuilt on each LoadCultivateList.
        /// </summary>
        private List<float> scrollPos = new List<float>();
        /// <summary>
        /// The entry shown in the detail panel, or null after OnHide. RefreshCultivate and the
        /// timer callbacks dereference it without a check, so they rely on it being set.
        /// </summary>
        private CultivateInfo CurCultivateInfo;
        /// <summary>
        /// A single looping tween that animates the dots after the in-progress label; it is paused
        /// and restarted rather than recreated, and killed only in Destroy.
        /// </summary>
        private Tweener pointTweener;
        /// <summary>
        /// Reused buffer so each dot update does not allocate a new builder.
        /// </summary>
        private StringBuilder dotSB = new StringBuilder();

        public CultivateWindow() 
        {
            LoadViewPrefab("Cultivate/Cultivate.prefab");
            // CreateCells and SetRowItemData instantiate from rowObj and itemObj, so they depend
            // on these callbacks having delivered the assets first.
            LoadItemPrefab<GameObject>("UI/Cultivate/Item/CultivateIRowItem.prefab", asset =>
            {
                rowObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Cultivate/Item/CultivateItem.prefab", asset =>
            {
                itemObj = asset;
            });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Only the main area is registered, and it maps to the window's own root
            // RectTransform.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;

            component = new CultivateComponent(Transform);
            // The toggle group and the scroll rect sit on the same object; the group is handed to
            // every CultivateItem created in SetRowItemData.
            toggleGroup = component.cultivatePack.GetComponent<ToggleGroupEX>();
            scrollRect = component.cultivatePack.GetComponent<ScrollRect>();
            InitButtonEvents();
        }

        public override bool Destroy()
        {
            if (pointTweener != null)
            {
                // Kill(false) stops the tween without jumping it to its end value, and nulling the
                // field stops later Pause or Restart calls from touching a dead tween.
                pointTweener.Kill(false);
                pointTweener = null;
            }

            return base.Destroy();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            // Labels are looked up with source-language keys, so this needs to run again whenever
            // the language changes.
            component.group_Txt.text = Lang.Ins.Get("修炼");
            component.fullTxt.text = Lang.Ins.Get("已满级");
            component.cultivateTxt.text = Lang.Ins.Get("开始修炼");
            component.completeTxt.text = Lang.Ins.Get("完成");
            component.directCompleteTxt.text = Lang.Ins.Get("立即完成");
            component.searchTxt.text = Lang.Ins.Get("属性总览");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // LoadCultivateList must come before PriorSelectItem, because the selection scan walks
            // the rows and items that it fills.
            LoadCultivateList();
            RefreCultivateCost();
            PriorSelectItem();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Normal completion and paid instant completion both end in the same redraw.
            EventModule.Ins.WatchEvent(EventId.CultivateCompleteOk, OnCultivateComplete);
            EventModule.Ins.WatchEvent(EventId.CultivateDirectCompleteOk, OnCultivateComplete);
            EventModule.Ins.WatchEvent(EventId.CultivateStartOk, OnCultivateStart);
            // Bag and currency changes can turn the start and instant-complete buttons between
            // affordable and gray, so both lead to a redraw.
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.CultivateSubTimeOk, OnCultivateSubTimeOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.CultivateCompleteOk, OnCultivateComplete);
            EventModule.Ins.RemoveEvent(EventId.CultivateDirectCompleteOk, OnCultivateComplete);
            EventModule.Ins.RemoveEvent(EventId.CultivateStartOk, OnCultivateStart);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.CultivateSubTimeOk, OnCultivateSubTimeOk);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops the countdown callbacks first, because OnCountDown and OnAdCountDown read
            // CurCultivateInfo, which is cleared on the next line.
            TimerClear();
            CurCultivateInfo = null;
            // Turning every toggle off and clearing CurCultivateInfo means the next OnShow
            // selection is never skipped by the equality check in OnSetCultivate.
            toggleGroup.SetAllToggleExOff();
            foreach (var model in all)
            {
                foreach (var item in model.items)
                {
                    item.OnClear();
                }
            }

            if (pointTweener != null)
            {
                pointTweener.Pause();
            }
        }

        private void TimerClear()
        {
            // Called at the start of every RefreshCultivate, so only the timers that the new state
            // registers again stay active.
            Timer.Clear(OnCountDown);
            Timer.Clear(OnAdCountDown);
            if (pointTweener != null)
            {
                pointTweener.Pause();
            }
        }

        //默认选中第一个未修炼并且可以修炼的
        private void PriorSelectItem()
        {
            // The entry of the type currently running wins first. The downward loops start at the
            // last list position, which holds the lowest row key, and within a row they check
            // items in list order.
            if (ManagedSingleton<CultivateData>.Ins.CurCultivateType != (int)EMCultivateType.None)
            {
                for (int i = all.Count - 1; i >= 0; i--)
                {
                    foreach (var item in all[i].items)
                    {
                        if (item.CultivateInfo != null && item.CultivateInfo.type == ManagedSingleton<CultivateData>.Ins.CurCultivateType)
                        {
                            item.SetSelect(true);
                            ScrollToRow(all[i].rowIndex);
                            return;
                        }
                    }
                }
            }

            //优先筛选有材料可以激活升级的
            for (int i = all.Count - 1; i >= 0; i--)
            {
                foreach (var item in all[i].items)
                {
                    // This needs prerequisites met, a level below bestLevel, and at least costNum
                    // of the cost item in the bag.
                    if (item.CultivateInfo != null && ManagedSingleton<CultivateData>.Ins.CanCultivate(item.CultivateInfo) && item.CultivateInfo.level < item.CultivateInfo.describe.bestLevel && ManagedSingleton<BagData>.Ins.GetBagItemCount(item.CultivateInfo.costId) >= item.CultivateInfo.costNum)
                    {
                        item.SetSelect(true);
                        ScrollToRow(all[i].rowIndex);
                        return;
                    }
                }
            }
            //没有材料可以激活升级的，筛选可激活或可升级的
            for (int i = all.Count - 1; i >= 0; i--)
            {
                foreach (var item in all[i].items)
                {
                    if (item.CultivateInfo != null && item.CultivateInfo.level < item.CultivateInfo.describe.bestLevel)
                    {
                        item.SetSelect(true);
                        ScrollToRow(all[i].rowIndex);
                        return;
                    }
                }
            }
            //都不可激活升级的，选最后
            for (int i = all.Count - 1; i >= 0; i--)
            {
                foreach (var item in all[i].items)
                {
                    if (item.CultivateInfo != null)
                    {
                        item.SetSelect(true);
                        ScrollToRow(all[i].rowIndex);
                        return;
                    }
                }
            }
        }

        private void InitButtonEvents()
        {
            // The cultivate button's handler is added with += while the other buttons assign
            // theirs with =.
            component.quiBtn.OnClickEvent = Close;
            component.completeBtn.OnClickEvent = OnClickComplete;
            component.cultivateBtn.OnClickEvent += OnClickCultivate;
            component.directCompleteBtn.OnClickEvent = OnClickDirectComplete;
            component.help_Btn.OnClickEvent = OpenCommonRuleTips;
            component.skipBtn.OnClickEvent = OnClickSkip;
            component.searchBtn.OnClickEvent = OnOpenAttributeOverview;

            // The header icons open item popups; 1 is the same currency id that RefreCultivateCost
            // reads for the currency counter.
            component.point.OnClickEvent = () => { OnOpenItemPop(ManagedSingleton<CultivateData>.Ins.COST_ID); };
            component.currency.OnClickEvent = () => { OnOpenItemPop(1); };
        }

        private void LoadCultivateList()
        {
            // Row keys are sorted ascending and the largest key sets the row count. For example,
            // keys {0, 2, 3} give maxRow 3 and four rows, and all[2], which stands for the missing
            // key 1, gets no items.
            List<int> rowIndexs = ManagedSingleton<CultivateData>.Ins.CultivateMap.Select(x => x.Key).ToList();
            rowIndexs.Sort();

            int maxRow = rowIndexs.Max();
            if (all == null)
            {
                // Rows are created only on the first show; later shows refill the existing rows.
                CreateCells(maxRow + 1);
            }

            for (int i = 0; i < rowIndexs.Count; i++)
            {
                if (ManagedSingleton<CultivateData>.Ins.CultivateMap.TryGetValue(rowIndexs[i], out var infos))
                {
                    // Row key k maps to position maxRow - k, so with keys 0 to 4, key 4 goes to
                    // all[0] (the top) and key 0 goes to all[4].
                    SetRowItemData(all[maxRow - rowIndexs[i]], infos);
                }
            }

            // Runs on every show, even when the rows already exist.
            InitScrollPos(maxRow + 1);
        }

        private void SetRowItemData(CultivateRowItem cellObj, List<CultivateInfo> data)
        {
            // All pooled items are hidden first, so items beyond data.Count stay hidden when a row
            // has fewer entries than before.
            foreach (var item in cellObj.items)
            {
                item.SetActive(false);
            }

            for (int i = 0; i < data.Count; i++)
            {
                // The item pool grows only when needed: a new item is instantiated under the row
                // when index i has no pooled item yet.
                if (cellObj.items.Count < i + 1)
                {
                    GameObject itemobj = GameObject.Instantiate(itemObj, cellObj.transform);
                    cellObj.items.Add(new CultivateItem(itemobj.transform, toggleGroup));
                }
                cellObj.items[i].SetActive(true);
                // The configured column is passed minus one, so a column value of 1 arrives as 0.
                cellObj.items[i].InitDb(data[i].describe.column - 1, data[i]);
            }
        }

        private void CreateCells(int count)
        {
            all = new List<CultivateRowItem>();
            for (int i = 0; i < count; i++)
            {
                GameObject obj = GameObject.Instantiate(rowObj);
                // SetParent without a second argument keeps the world transform, so the local
                // position and scale are reset afterwards to sit cleanly inside the content
                // layout.
                obj.transform.SetParent(component.content.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(obj, true);
                CultivateRowItem cell = new CultivateRowItem();
                cell.items = new List<CultivateItem>();
                // rowIndex stores the list position, not the map key, and this is what ScrollToRow
                // indexes scrollPos with.
                cell.rowIndex = i;
                cell.transform = obj.transform;
                all.Add(cell);
            }
        }

        private void InitScrollPos(int count)
        {
            scrollPos.Clear();
            for (int i = 0; i < count; i++)
            {
                // Spreads the rows evenly over 0..1 of verticalNormalizedPosition. With 5 rows the
                // stops are 1, 0.75, 0.5, 0.25 and 0; a single row gets 0 to avoid dividing by
                // zero.
                scrollPos.Add(count > 1 ? 1f - i * (1f / (count - 1)) : 0f);
            }
        }

        private void ScrollToRow(int row)
        {
            // verticalNormalizedPosition 1 is the top of the list, so all[0] (the highest row
            // key, the first child) is scrolled to the top.
            DOTween.To(() => scrollRect.verticalNormalizedPosition, v => scrollRect.verticalNormalizedPosition = v, scrollPos[row], 0.3f).SetEase(Ease.InOutQuad);
        }

        public void OnSetCultivate(CultivateInfo cultivateInfo)
        {
            // Comparison is by reference; re-selecting the same object does not redraw.
            if (CurCultivateInfo == cultivateInfo)
            {
                return;
            }
            CurCultivateInfo = cultivateInfo;
            RefreshCultivate();
        }

        private void RefreshCultivate()
        {
            // Stops the previous entry's countdown, ad timer and dots before deciding which of
            // them the new state needs.
            TimerClear();
            component.nameTxt.text = Lang.Ins.DBGet(CurCultivateInfo.describe.name);
            // Description parameters are stored as one string split on '_' and formatted into the
            // localized description text.
            component.currentTxt.text = TipsUtils.DescribeChange(CurCultivateInfo.db.describeParam.ToStringList('_'), Lang.Ins.DBGet(CurCultivateInfo.describe.describe), CurCultivateInfo.describe.id);
            LoadTex2d(UIAssetDefine.AtLoadSkill + CurCultivateInfo.describe.icon, component.icon);

            // The next-level preview is hidden when there is no next level data or the entry is
            // still at level 0.
            if (CurCultivateInfo.nextDb == null || CurCultivateInfo.level == 0)
            {
                GameObjectUtil.SetActive(component.next, false);
                GameObjectUtil.SetActive(component.arrow, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.next, true);
                GameObjectUtil.SetActive(component.arrow, true);
                component.nextTxt.text = TipsUtils.DescribeChange(CurCultivateInfo.nextDb.describeParam.ToStringList('_'), Lang.Ins.DBGet(CurCultivateInfo.describe.describe), CurCultivateInfo.describe.id);
            }

            // Resets every state-dependent widget; each branch below switches on only what its
            // state needs.
            GameObjectUtil.SetActive(component.fullIma, false);
            GameObjectUtil.SetActive(component.time, false);
            GameObjectUtil.SetActive(component.cultivateBtn, false);
            GameObjectUtil.SetActive(component.cultivatIng, false);
            GameObjectUtil.SetActive(component.tips, false);
            
            if (CurCultivateInfo.level >= CurCultivateInfo.describe.bestLevel)
            {
                GameObjectUtil.SetActive(component.fullIma, true);
                component.level_Txt.text = "<color=#FCF301>MAX</color>";
            }
            else
            {
                component.level_Txt.text = string.Format("{0}/{1}", CurCultivateInfo.level, CurCultivateInfo.describe.bestLevel);
                // The prerequisites are not met, so only a tip is shown and no action button.
                if (!ManagedSingleton<CultivateData>.Ins.CanCultivate(CurCultivateInfo))
                {
                    GameObjectUtil.SetActive(component.tips, true);
                    component.tips.text = Lang.Ins.Get("请先完成前置修炼");
                }
                else
                {
                    if (ManagedSingleton<CultivateData>.Ins.CurCultivateType != (int)EMCultivateType.None)
                    {
                        if (ManagedSingleton<CultivateData>.Ins.CurCultivateType == CurCultivateInfo.type)
                        {
                            GameObjectUtil.SetActive(component.cultivatIng, true);

                            // The first key of COST_DIRECT_CurrencyStruct1 is the instant-complete
                            // currency, used here for the icon and the affordability check.
                            int currencyType = CurCultivateInfo.db.COST_DIRECT_CurrencyStruct1.First().Key;
                            ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(currencyType);
                            if (ManagedSingleton<CultivateData>.Ins.EndTime > ServerTime.Ins.Time)
                            {
                                // EndTime and server time are in milliseconds, while nextDb.time
                                // is in seconds. For example, 150000 ms left of a 600 s level
                                // gives subSec 150 and a fill of 1 - 150/600 = 0.75.
                                float subSec = (ManagedSingleton<CultivateData>.Ins.EndTime - ServerTime.Ins.Time) * 0.001f;
                                component.timeTxt.text = TimeUtil.FormatTime3((int)(subSec));
                                component.lightBar.fillAmount = 1f - (subSec / CurCultivateInfo.nextDb.time);
                                // OnCountDown keeps the time, bar and instant cost live; it is
                                // removed again by TimerClear on the next refresh.
                                Timer.FrameLoop(2, OnCountDown);
                                if (pointTweener == null)
                                {
                                    // Tweens an int from 0 to 3 over one second, looping forever,
                                    // so UpdateCultivatingText shows zero to three dots.
                                    pointTweener = DOTween.To(() => 0, UpdateCultivatingText, 3, 1.0f).SetLoops(-1, LoopType.Restart);
                                }
                                else
                                {
                                    pointTweener.Restart(true);
                                }

                                var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(CurCultivateInfo.db.adId);
                                // With no ad record the skip button is grayed with a plain label.
                                // During an ad cooldown the label becomes a countdown. Once the
                                // cooldown is over, the button is grayed only when maxCount is
                                // non-zero and the daily uses are spent.
                                if (advertInfo == null)
                                {
                                    component.skipTxt.text = Lang.Ins.Get("跳过");
                                    component.skipBtn.SetGray(true);
                                }
                                else if (advertInfo.time > ServerTime.Ins.Time)
                                {
                                    component.skipBtn.SetGray(false);
                                    // Called once right away so the label shows a remaining time
                                    // before the first one-second tick.
                                    OnAdCountDown();
                                    Timer.Loop(1f, OnAdCountDown);
                                }
                                else
                                {
                                    if (advertInfo.maxCount != 0 && advertInfo.useCount >= advertInfo.maxCount)
                                    {
                                        component.skipBtn.SetGray(false);
                                        SetSkipTxt();
                                    }
                                    else
                                    {
                                        component.skipBtn.SetDefault();
                                        SetSkipTxt();
                                    }
                                }

                                GameObjectUtil.SetActive(component.directCompleteBtn, true);
                                GameObjectUtil.SetActive(component.directCost, true);
                                GameObjectUtil.SetActive(component.skipBtn, true);
                                GameObjectUtil.SetActive(component.completeBtn, false);

                                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.directCostIma);
                                // The instant cost is computed here and again on every OnCountDown
                                // tick.
                                int directCostNum = ManagedSingleton<CultivateData>.Ins.GetDirectCostNum(CurCultivateInfo);
                                component.directCostNum.text = BigInt.ToNumberStr((long)directCostNum);
                                // The closure reads CurCultivateInfo when clicked, so it always
                                // opens the currency of the entry shown at that moment.
                                component.directCost.OnClickEvent = () => { OnOpenItemPop(CurCultivateInfo.db.COST_DIRECT_CurrencyStruct1.First().Key); };
                                // Affordability only recolors the cost and changes the button's
                                // look; OnClickDirectComplete checks the balance again on click.
                                if (ManagedSingleton<BagData>.Ins.GetValues(currencyType) >= directCostNum)
                                {
                                    component.directCostNum.color = Color.white;
                                    component.directCompleteBtn.SetDefault();
                                }
                                else
                                {
                                    component.directCostNum.color = Color.red;
                                    component.directCompleteBtn.SetGray(false);
                                }
                            }
                            else
                            {
                                // Time is up: the dots stop, the bar is full, and only the
                                // complete button stays available.
                                pointTweener?.Pause();
                                component.cultivatIngTxt.text = Lang.Ins.Get("修炼完成");
                                component.lightBar.fillAmount = 1f;
                                component.timeTxt.text = "00:00:00";
                                GameObjectUtil.SetActive(component.directCost, false);
                                GameObjectUtil.SetActive(component.directCompleteBtn, false);
                                GameObjectUtil.SetActive(component.skipBtn, false);
                                GameObjectUtil.SetActive(component.completeBtn, true);
                            }
                        }
                        else
                        {
                            // Another type is running, so this entry gets only a tip.
                            GameObjectUtil.SetActive(component.tips, true);
                            component.tips.text = Lang.Ins.Get("正在进行其他修炼");
                        }
                    }
                    else
                    {
                        // Nothing is running: the cost and full duration are shown with the start
                        // button, which is grayed when the bag holds fewer than costNum.
                        GameObjectUtil.SetActive(component.time, true);
                        GameObjectUtil.SetActive(component.cultivateBtn, true);

                        var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(CurCultivateInfo.costId);
                        LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.costIcon);
                        component.time.OnClickEvent = () => { OnOpenItemPop(CurCultivateInfo.costId); };
                        component.costNum.text = CurCultivateInfo.costNum.ToString();
                        // Shows the full duration of the next level, not a remaining time.
                        component.countDown.text = TimeUtil.FormatTime3(CurCultivateInfo.nextDb.time);

                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(CurCultivateInfo.costId) >= CurCultivateInfo.costNum)
                        {
                            component.costNum.color = Color.white;
                            component.cultivateBtn.SetDefault();
                        }
                        else
                        {
                            component.costNum.color = Color.red;
                            component.cultivateBtn.SetGray(false);
                        }
                    }
                }
            }
        }

        private void SetSkipTxt()
        {
            // Without next level data the label keeps whatever text it had before.
            if (CurCultivateInfo.nextDb == null)
            {
                return;
            }

            // Under a minute the label shows whole seconds. Otherwise it shows minutes with two
            // decimals; for example, subTime 90 gives 1.50.
            if (CurCultivateInfo.nextDb.subTime < 60)
            {
                component.skipTxt.text = string.Format(Lang.Ins.Get("跳过{0}秒"), CurCultivateInfo.nextDb.subTime);
            }
            else
            {
                component.skipTxt.text = string.Format(Lang.Ins.Get("跳过{0}分钟"), (CurCultivateInfo.nextDb.subTime / 60f).ToString("0.00"));
            }
        }

        private void RefreCultivateCost()
        {
            var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<CultivateData>.Ins.COST_ID);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.point_Ima);
            component.num_Txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<CultivateData>.Ins.COST_ID).ToString();
            // A storeCount of 0 hides both the bar and the full marker. A count at or above
            // storeCount shows the full marker. Otherwise the bar fills proportionally; for
            // example, 30 of 120 gives 0.25.
            if (itemDB.storeCount == 0)
            {
                GameObjectUtil.SetActive(component.progressBarlv, false);
                GameObjectUtil.SetActive(component.progressFinish, false);
            }
            else if (itemDB.storeCount <= ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<CultivateData>.Ins.COST_ID))
            {
                GameObjectUtil.SetActive(component.progressBarlv, false);
                GameObjectUtil.SetActive(component.progressFinish, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.progressBarlv, true);
                GameObjectUtil.SetActive(component.progressFinish, false);
                // The count is cast to float before the division so the fill is not cut to 0 by
                // integer division.
                component.progressBarlv.fillAmount = (float)ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<CultivateData>.Ins.COST_ID) / itemDB.storeCount;
            }

            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.currency_Ima);
            component.currency_Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
        }

        private void UpdateCultivatingText(int value)
        {
            dotSB.Clear();
            // Appends value dots; for example, value 2 gives the label followed by two dots.
            dotSB.Append('.', value);
            component.cultivatIngTxt.text = string.Format("{0} {1}", Lang.Ins.Get("修炼中"), dotSB.ToString());
        }

        private void OnClickCultivate()
        {
            if (CurCultivateInfo == null)
                return;

            // The start request is sent only when the bag holds costNum of the cost item; the
            // panel redraws only when the CultivateStartOk event arrives.
            if (!TipsUtils.CheckItemEnough(CurCultivateInfo.costId, CurCultivateInfo.costNum, true, Lang.Ins.Get("{0}不足，无法修炼")))
            {
                return;
            }

            BaseRequester<CultivateRequester>.Ins.OnCultivateStart(CurCultivateInfo.type);
            // The subscription prompt is shown only if the wxsub1 key is configured. A granted
            // result enables reminder 1, while a refusal and the second callback both log the same
            // error.
            if (GameDefine.wxSubIds.TryGetValue("wxsub1", out var val))
            {
                PlatformAPI.SubscribeMessage(val, (result) =>
                {
                    if (result.ContainsKey(val))
                    {
                        if (result[val])
                        {
                            BaseRequester<RemindRequester>.Ins.RemindSet(1);
                        }
                        else
                        {
                            LogUtil.LogError("修炼订阅消息失败：用户未同意");
                        }
                    }
                }, () =>
                {
                    LogUtil.LogError("修炼订阅消息失败：用户未同意");
                });
            }
        }

        private void OnClickDirectComplete()
        {
            if (CurCultivateInfo == null)
                return;

            // The balance is checked against the same currency and GetDirectCostNum used for the
            // displayed price; the redraw follows from CultivateDirectCompleteOk.
            if (!TipsUtils.CheckItemEnough(CurCultivateInfo.db.COST_DIRECT_CurrencyStruct1.First().Key, ManagedSingleton<CultivateData>.Ins.GetDirectCostNum(CurCultivateInfo), true, Lang.Ins.Get("当前{0}不足，无法修炼")))
            {
                return;
            }
            BaseRequester<CultivateRequester>.Ins.OnCultivateDirectComplete(CurCultivateInfo.type);
        }

        private void OnClickComplete()
        {
            if (CurCultivateInfo == null)
                return;

            // Nothing is running, so there is nothing to complete. The request uses the selected
            // type, which matches the running one whenever the complete button is visible.
            if (ManagedSingleton<CultivateData>.Ins.CurCultivateType == (int)EMCultivateType.None)
            {
                return;
            }

            BaseRequester<CultivateRequester>.Ins.OnCultivateComplete(CurCultivateInfo.type);
        }

        private void OnCultivateComplete()
        {
            RefreshCultivate();
        }

        private void OnCultivateStart()
        {
            RefreshCultivate();
        }

        private void OnOpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

        private void OnCountDown()
        {
            // Once time runs out, RefreshCultivate clears this timer and switches to the finished
            // state, which does not register it again.
            if (ManagedSingleton<CultivateData>.Ins.EndTime <= ServerTime.Ins.Time)
            {
                RefreshCultivate();
                return;
            }

            // Without next level data there is no duration to divide by, so the loop removes
            // itself.
            if (CurCultivateInfo.nextDb == null)
            {
                Timer.Clear(OnCountDown);
                return;
            }
            float subSec = (ManagedSingleton<CultivateData>.Ins.EndTime - ServerTime.Ins.Time) * 0.001f;
            float lightVal = 1f - (subSec / CurCultivateInfo.nextDb.time);
            component.timeTxt.text = TimeUtil.FormatTime3((int)subSec);
            component.directCostNum.text = BigInt.ToNumberStr((long)ManagedSingleton<CultivateData>.Ins.GetDirectCostNum(CurCultivateInfo));
            component.lightBar.fillAmount = lightVal;
        }

        private void OnAdCountDown()
        {
            var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(CurCultivateInfo.db.adId);
            // When the ad cooldown ends, this timer removes itself and restores the button and the
            // skip label.
            if (advertInfo.time <= ServerTime.Ins.Time)
            {
                Timer.Clear(OnAdCountDown);
                component.skipBtn.SetDefault();
                SetSkipTxt();
                return;
            }

            // Both millisecond stamps are turned into dates so their difference can be formatted
            // as a remaining time.
            DateTime t1 = TimeUtil.GetDateMs(advertInfo.time);
            DateTime t2 = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            TimeSpan t3 = t1 - t2;
            component.skipTxt.text = TimeUtil.GetDayString(t3);
        }

        private void OnBagItemChange(object data)
        {
            // The payload is read as the list of changed item ids; only a change to the cost item
            // causes a redraw.
            if ((data as List<int>).Contains(ManagedSingleton<CultivateData>.Ins.COST_ID))
            {
                component.num_Txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<CultivateData>.Ins.COST_ID).ToString();
                RefreshCultivate();
                RefreCultivateCost();
            }
        }

        private void OnCurrencyChange(object data)
        {
            // The payload is read as an award type; only the Currency type is handled.
            if ((int)data == (int)AwardType.Currency)
            {
                component.currency_Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
                RefreshCultivate();
                RefreCultivateCost();
            }
        }

        private void OnCultivateSubTimeOk(object data)
        {
            // The payload is read as a type and compared with the selected entry's db.type, so
            // confirmations for other types are ignored.
            if (CurCultivateInfo.db.type == (int)data)
            {
                RefreshCultivate();
            }
        }

        private void OpenCommonRuleTips()
        {
            // Passes this window's fixed id to the common rule popup.
            TipsUtils.OpenCommonRulePop(59);
        }

        private void OnOpenAttributeOverview()
        {
            // The overview popup gets the window's title key and the combined attributes from
            // CultivateData.
            TipsUtils.OpenCommonAttributeOverviewPopWindow("修炼", ManagedSingleton<CultivateData>.Ins.GetAttribute());
        }

        //修炼跳过
        public void OnClickSkip()
        {
            var advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(CurCultivateInfo.db.adId);
            // The checks follow the same order as the skip button states in RefreshCultivate:
            // first the daily limit (0 means unlimited), then the cooldown.
            if (advertInfo.maxCount != 0 && advertInfo.useCount >= advertInfo.maxCount)
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }
            if (advertInfo.time > ServerTime.Ins.Time)
            {
                TipsUtils.OpenLangTips("广告CD中");
                return;
            }
            // Nothing is redrawn here; the panel updates when a CultivateSubTimeOk event names the
            // selected type.
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(CurCultivateInfo.db.adId);
        }
    }
}

/*
 * Shows one material dungeon's page: a horizontal strip of difficulty levels, the prize for the
 * focused level, and enter and sweep buttons whose state depends on free tries, ticket items and
 * ad quota. SwitchView takes a mapType code, picks the matching dungeon info, then builds the page
 * and the level strip. Each time the strip scrolls, ListenerScale finds the cell nearest the
 * centre, makes its level the shared curLevel and redraws the page. The enter and sweep buttons
 * read curLevel and the same dungeon info, and finish with the requester class that matches
 * mapType.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Full-screen window; most handlers use dungeon and mapType, so SwitchView must run before the
    /// buttons or scroll events are used.
    /// </summary>
    public class DungeonPageWindow : DoWindow
    {
        /// <summary>
        /// Wrapper around the prefab's child objects, created in OnInited.
        /// </summary>
        private DungeonPageComponent component;
        /// <summary>
        /// Looping list of level cells; it also raises the scroll events that drive focus changes.
        /// </summary>
        private NormalLoopScrollCellList scrollView;
        /// <summary>
        /// Template row for the drop-rate list, cloned into oddsList as needed.
        /// </summary>
        private GameObject oddsObj;
        /// <summary>
        /// Pool of cloned odds rows, reused across redraws and grown only when a level has more
        /// entries than before.
        /// </summary>
        private List<GameObject> oddsList = new List<GameObject>();
        /// <summary>
        /// Dungeon state for the current mapType: levels cleared (Layer), free tries, daily
        /// challenges used, cost and prize ids.
        /// </summary>
        private MaterialDungeonInfo dungeon;
        private CommonItemData prizeItem;
        /// <summary>
        /// Level in focus in the strip; -1 until the strip's scroll handler first picks a cell, so
        /// the lock check in OnLoadDungeonPage is skipped on the first draw.
        /// </summary>
        private int curLevel = -1;

        #region 亮度调节

        /// <summary>
        /// Text colour of a level at or below the cleared layer when it is not in focus.
        /// </summary>
        private Color color1 = new Color(0.18f, 0.17f, 0.19f);
        /// <summary>
        /// Highlight colour of the focused level cell.
        /// </summary>
        private Color color2 = new Color(1, 0.96f, 0f);
        /// <summary>
        /// Text colour of a level above the cleared layer.
        /// </summary>
        private Color color3 = new Color(0.64f, 0.64f, 0.64f);

        /// <summary>
        /// Dungeon type code passed to SwitchView; the same codes choose the info type, requester,
        /// page art and rule id.
        /// </summary>
        private int mapType;

        /// <summary>
        /// Scale of the cell exactly at the centre; ListenerScale blends it down towards
        /// OTHER_SCALE.
        /// </summary>
        private const float CURRENT_SCALE = 1.5f;
        private const float OTHER_SCALE = 1.0f;
        /// <summary>
        /// Blank cells padded at both ends of the strip, so the first and last real levels can
        /// still scroll to the centre.
        /// </summary>
        private const int EMPTY_COUNT = 4;
        #endregion

        public DungeonPageWindow()
        {
            LoadViewPrefab("Dungeon/DungeonPage.prefab");
        }
        /// <summary>
        /// Expects data to be a boxed int; unmatched codes leave dungeon as it was. The page is
        /// drawn before the strip is filled, so the first draw uses curLevel as it stood then.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            mapType = (int)data;
            switch (mapType)
            {
                case 10:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<SilverDungeonInfo>((int)DungeonEnum.SilverDungeon);
                    break;
                case 11:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<DiamondDungeonInfo>((int)DungeonEnum.DiamondDungeon);
                    break;
                case 12:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<SpellDungeonInfo>((int)DungeonEnum.SpellDungeon);
                    break;
                case 20:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<PetDungeonInfo>((int)DungeonEnum.PetDungeon);
                    break;
                case 14:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RuneDungeonInfo>((int)DungeonEnum.RuneDungeon);
                    break;
                case 16:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<NecklaceDungeonInfo>((int)DungeonEnum.NecklaceDungeon);
                    break;
                case 18:
                    dungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>((int)DungeonEnum.CardDungeon);
                    break;
            }

            OnLoadDungeonPage();
            OnLoadLevelScroll();
        }

        /// <summary>
        /// 副本切换难度
        /// </summary>
        public void OnChangeLevel(int level)
        {
            // Returns early only when the level is unchanged and below 1; any other call saves the
            // level and scrolls.
            if (level == curLevel && level < 1)
            {
                return;
            }
            curLevel = level;
            // Level L sits at cell index L + EMPTY_COUNT - 1, after the blank cells, so level 1 is
            // index 4. The scroll then makes ListenerScale refresh the page.
            scrollView.SrollToCell(curLevel + EMPTY_COUNT - 1, 1000);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window's own root is registered as its main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Treated as a full-screen window by the base class.
            IsFullScreen = true;
            component = new DungeonPageComponent(Transform);
            oddsObj = component.oddsGroup.transform.Find("Odds").gameObject;
            scrollView = component.scrollView.GetComponent<NormalLoopScrollCellList>();

            // Each cell the looping list creates gets a new DungeonLevelItem as its logic object.
            scrollView.SetItemLogicDelegate(() =>
            {
                DungeonLevelItem item = new DungeonLevelItem();
                return item;
            });
            // When a drag ends, the motion stops and the strip snaps back so the cell for curLevel
            // sits centred. curLevel has already moved to whichever cell passed the centre during
            // the drag.
            scrollView.ScrollRect2.OnDragEndCallback = () => {
                scrollView.StopScroll();
                scrollView.SrollToCell(curLevel + EMPTY_COUNT - 1, 1000);
            };

            InitClickEvent();
        }

        /// <summary>
        /// Adds vertical space on screens taller than the 1124 design height: one third of the
        /// extra goes to the background and two thirds to the panel. For example, a root 1424 high
        /// gives 300 extra, so bg grows by 100 and panel by 200.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform root = component.container.GetComponent<RectTransform>();
            int standardHeight = 1124;
            //背景适配
            if (root.rect.height > standardHeight)
            {
                Vector2 sizeDelta = component.bg.GetComponent<RectTransform>().sizeDelta;
                sizeDelta.y += (root.rect.height - standardHeight) * 1f / 3f;
                component.bg.GetComponent<RectTransform>().sizeDelta = sizeDelta;
                sizeDelta = component.panel.GetComponent<RectTransform>().sizeDelta;
                sizeDelta.y += (root.rect.height - standardHeight) * 2f / 3f;
                component.panel.GetComponent<RectTransform>().sizeDelta = sizeDelta;
            }

            // Runs on every screen, not only on tall ones.
            ImageAdapter.AdaptScreen(component.bgIma);
        }

        /// <summary>
        /// Each listener here is removed again in OnUnRegister; the two lists must stay in step, or
        /// handlers outlive the window.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            // Every scroll movement reruns ListenerScale; this is what changes curLevel while
            // dragging.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.ScrollRectScrollChanged, ListenerScale);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Sweep_Ok, OnMoppingUpOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.ScrollRectScrollChanged, ListenerScale);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Sweep_Ok, OnMoppingUpOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Static labels are localized once here. The ad count starts as 0/0 and is filled by
            // OnLoadDungeonPage when the ad panel shows.
            component.name.text = Lang.Ins.Get("通关奖励");
            component.difficultTxt.text = Lang.Ins.Get("难度");
            component.text.text = Lang.Ins.Get("扫荡");
            component.EntranceBtnTextT.text = Lang.Ins.Get("进入");
            component.advertNum.text = "0/0";
        }
        /// <summary>
        /// The lambdas read dungeon when clicked, so they follow whichever dungeon SwitchView set
        /// last.
        /// </summary>
        private void InitClickEvent()
        {
            component.quiBtn.OnClickEvent = Close;
            component.entranceBtn.OnClickEvent = OnEntranceBtn;
            component.prize.OnClickEvent = () => OnCurrency(dungeon.prizeId);
            component.moppingUpBtn.OnClickEvent = OnPreinstallBtn;
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.costIcon.GetComponent<S3Button>().OnClickEvent = () => OnCurrency(dungeon.costId);
        }

        private void OnLoadLevelScroll()
        {
            // Builds the strip data: EMPTY_COUNT zeros, then levels 1 to BaseMaxLevel, then
            // EMPTY_COUNT zeros. Zero marks a blank cell, which ListenerScale skips.
            List<int> data = Enumerable.Range(1, dungeon.db.BaseMaxLevel).ToList();
            data.InsertRange(0, Enumerable.Repeat(0, EMPTY_COUNT).ToList());
            data.InsertRange(data.Count, Enumerable.Repeat(0, EMPTY_COUNT).ToList());
            // Index of the highest cleared level's cell. For example, Layer 3 gives index 6, and
            // start is max(6 - 5, 4) = 4, the first real level, so the list starts a few cells
            // earlier and then scrolls to centre the cleared level.
            int chooese = dungeon.Layer + EMPTY_COUNT - 1;
            int start = Mathf.Max(chooese - 5, EMPTY_COUNT);
            scrollView.OnlySetData(data, start);
            scrollView.SrollToCell(chooese, 1000);
        }

        /// <summary>
        /// Redraws the prize and status panels for curLevel. Every optional panel is hidden first,
        /// and at most one branch below turns its own panel back on, so no leftover state from the
        /// previous level stays visible.
        /// </summary>
        private void OnLoadDungeonPage()
        {
            LoadPrize();
            component.group_Txt.text = Lang.Ins.DBGet(dungeon.db.BaseName);
            LoadTex2d(UIAssetDefine.AtLoadDungeon + UIConfigure.GetDungeonPageBg(mapType), component.bgIma);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadDungeon + UIConfigure.GetDungeonPageBgIcon(mapType), component.bgIcon);
            GameObjectUtil.SetActive(component.freeCount.gameObject, false);
            GameObjectUtil.SetActive(component.cost.gameObject, false);
            GameObjectUtil.SetActive(component.advert.gameObject, false);
            GameObjectUtil.SetActive(component.limitBg.gameObject, false);
            GameObjectUtil.SetActive(component.buttons.gameObject, false);
            GameObjectUtil.SetActive(component.advertImas.gameObject, false);
            // A level above the cleared layer shows the "clear earlier difficulty first" notice
            // and stops before any buttons show. curLevel > 0 skips this check before a level is
            // chosen.
            if (dungeon.Layer < curLevel && curLevel > 0)
            {
                GameObjectUtil.SetActive(component.limitBg.gameObject, true);
                component.limitTxt.text = Lang.Ins.Get("请通关先前难度") ?? "";
                return;
            }
            // A BaseChallengeMax of 0 means no daily cap here; otherwise reaching it shows the
            // limit notice and hides the buttons.
            if (dungeon.db.BaseChallengeMax != 0 && dungeon.challengeTimes >= dungeon.db.BaseChallengeMax)
            {
                GameObjectUtil.SetActive(component.limitBg.gameObject, true);
                component.limitTxt.text = Lang.Ins.Get("今日已达上限") ?? "";
                return;
            }
            // Sweep button styling depends on whether the focused level is the cleared layer and
            // below the top level. OnPreinstallBtn refuses to sweep in that same case.
            if (dungeon.Layer == curLevel && curLevel < dungeon.db.BaseMaxLevel)
            {
                component.moppingUpBtn.SetGray(false);
            }
            else
            {
                component.moppingUpBtn.SetDefault();
            }
            // Free tries take priority: their remaining count out of BaseFree is shown and no item
            // or ad cost appears.
            if (dungeon.times > 0)
            {
                GameObjectUtil.SetActive(component.freeCount.gameObject, true);
                GameObjectUtil.SetActive(component.buttons.gameObject, true);
                component.freeTxt.text = string.Format("{0}<color=#FF7200>{1}/{2}</color>", Lang.Ins.Get("剩余免费次数"), dungeon.times, dungeon.db.BaseFree);
            }
            else
            {
                AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeon.db.BaseAdId);
                // The item cost panel shows when the player holds enough cost items, or when no ad
                // can help: no ad info, or no uses left. Only when items are short and an ad use
                // remains does the ad panel show.
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeon.costId) >= dungeon.costNum || info == null || info.maxCount - info.useCount <= 0)
                {
                    GameObjectUtil.SetActive(component.cost.gameObject, true);
                    GameObjectUtil.SetActive(component.buttons.gameObject, true);
                    component.costTxt.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeon.costId)}/{dungeon.costNum}";
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(dungeon.costId).icon, component.costIcon.GetComponent<Image>());
                }
                else
                {
                    GameObjectUtil.SetActive(component.advert.gameObject, true);
                    // The ad panel shows surplusCount over maxCount, while the check above used
                    // maxCount - useCount.
                    component.advertNum.text = $"{info.surplusCount}/{info.maxCount}";
                    GameObjectUtil.SetActive(component.advertImas.gameObject, true);
                    GameObjectUtil.SetActive(component.buttons.gameObject, true);
                }
            }
        }

        /// <summary>
        /// 加载奖励
        /// </summary>
        private void LoadPrize()
        {
            // Shows the normal prize box and hides the necklace layout; the amount comes from the
            // dungeon info for curLevel.
            GameObjectUtil.SetActive(component.prize.gameObject, true);
            GameObjectUtil.SetActive(component.necklace.gameObject, false);
            component.prizeCount.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(dungeon.prizeId, dungeon.GetPrizeNum(curLevel)) ?? "";
            Image button = component.prize.GetComponent<Image>();
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(dungeon.prizeId).icon, component.prizeIcon);
            // The prize box frame is chosen by the prize item's quality.
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(dungeon.prizeId).quality), button);
        }

        /// <summary>
        /// 项链奖励
        /// </summary>
        private void LoadNecklacePrize()
        {
            if (curLevel <= 0)
            {
                return;
            }
            GameObjectUtil.SetActive(component.necklace.gameObject, true);
            GameObjectUtil.SetActive(component.prize.gameObject, false);
            string[] strs = DB.Get<NecklacePrizeDB>(curLevel).poolGroup;
            // Hides every pooled row first, so rows left from a level with more entries do not
            // stay visible.
            foreach (GameObject item in oddsList)
            {
                GameObjectUtil.SetActive(item.gameObject, false);
            }

            int max = 0;
            int index = 0;
            // Each non-empty pool entry is read as two '='-separated ints, a rate and a quality. A
            // rate is shown divided by 100 as a percent, so "1500=3" shows 15% in quality 3's
            // colour. Empty entries take no row, so index counts only the rows shown.
            foreach (string collect in strs)
            {
                if (!string.IsNullOrEmpty(collect))
                {
                    // Adds one cloned row when the pool is one short; index grows by one at most
                    // per entry, so one clone is always enough.
                    if (oddsList.Count < index + 1)
                    {
                        GameObject temp = Object.Instantiate(oddsObj, component.oddsGroup.transform);
                        oddsList.Add(temp);
                    }
                    GameObjectUtil.SetActive(oddsList[index], true);
                    float cnt =  collect.ToIntArr('=')[0];
                    int qua = collect.ToIntArr('=')[1];
                    // Keeps the highest quality seen; its square frame is used for the necklace
                    // prize image below.
                    if (qua > max)
                    {
                        max = qua;
                    }
                    Transform item = oddsList[index].transform;
                    //掉率
                    item.Find("OddsTxt").GetComponent<Text>().text = $"<color=#{UIConfigure.GetQualityColor(qua)}>{cnt / 100}%</color>";
                    //方形品质框
                    LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(qua), item.GetComponent<Image>());
                    //品质文字
                    item.Find("QualityTxt").GetComponent<Text>().text = UIConfigure.GetSpriteByQua(qua);
                    index++;
                }
            }
            //项链奖励图片
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(max), component.necklacePrize);
            LoadTex2d(UIAssetDefine.AtLoadDungeon + "icon_xlfb_xiangztub.png", component.necklaceIcon);
            // The count text is fixed rather than read from the pool data.
            component.necklaceCount.text = "x5";
        }

        /// <summary>
        /// The daily reset only redraws; the updated counts are read from the shared dungeon info.
        /// </summary>
        private void DungeonDailyUpdate(object data)
        {
            OnLoadDungeonPage();
        }

        private void OnBagItemChange(object data)
        {
            // The event data is read as a list of changed item ids; the page redraws only when the
            // cost item is among them.
            if (dungeon != null && (data as List<int>).Contains(dungeon.costId))
            {
                OnLoadDungeonPage();
            }
        }

        /// <summary>
        /// Runs on every scroll change: highlights and enlarges the cell nearest the strip's centre
        /// and makes its level the current one.
        /// </summary>
        private void ListenerScale()
        {
            List<LoopScrollCellItemDelegate> allItems = scrollView.GetAllCellItemDelegate();
            float itemSizeX = scrollView.GetPrefabCellSize().x;
            // count is the left edge of a band two cells wide centred in the viewport; minX is its
            // middle and maxX its right edge. With a 700 wide view and 100 wide cells: count 250,
            // minX 350, maxX 450.
            float count = (scrollView.GetComponent<RectTransform>().sizeDelta.x - itemSizeX * 2) / 2;
            float maxX = count + itemSizeX * 2;
            float minX = count + itemSizeX;
            float scrollRectX = scrollView.ScrollRect2.Content.anchoredPosition.x;
            for (int i = 0; i < allItems.Count; i++)
            {
                DungeonLevelItem temp = allItems[i] as DungeonLevelItem;
                // Level 0 marks padding cells, which keep their look.
                if (temp.Level != 0)
                {
                    Vector2 infPos = temp.Transform.GetComponent<RectTransform>().anchoredPosition;

                    // Positions are shifted by the content offset, so the band stays fixed on
                    // screen while the content moves.
                    if (infPos.x > (count - scrollRectX) && infPos.x < (maxX - scrollRectX))
                    {
                        // num is the cell's distance from the centre as a fraction of a cell,
                        // flipped past the centre so both sides count up from 0. With scroll
                        // offset 0, a cell at x 350 gives |(350 - 50) % 100| / 100 = 0, so it is
                        // fully in focus and scaled to 1.5.
                        float num = Mathf.Abs((infPos.x - scrollRectX - itemSizeX / 2) % itemSizeX) / itemSizeX;
                        if (infPos.x > minX - scrollRectX)
                        {
                            num = 1 - num;
                        }
                        // At most half a cell away counts as in focus. A new level here changes
                        // curLevel and redraws the page, so dragging updates the page as cells
                        // pass the centre.
                        if (num <= 0.5f)
                        {
                            temp.SetColor(color2, true);
                            if (curLevel != temp.Level)
                            {
                                curLevel = temp.Level;
                                OnLoadDungeonPage();
                            }
                        }
                        else
                        {
                            // Cells not in focus are coloured by progress: cleared levels use
                            // color1 and higher ones use color3.
                            if (temp.Level <= dungeon.Layer)
                            {
                                temp.SetColor(color1, false);
                            }
                            else
                            {
                                temp.SetColor(color3, false);
                            }
                        }
                        // Scale goes linearly from CURRENT_SCALE at num 0 to OTHER_SCALE at num 1,
                        // so num 0.5 gives 1.25.
                        temp.SetScale(Vector3.Lerp(Vector3.one * CURRENT_SCALE, Vector3.one * OTHER_SCALE, num));
                    }
                    else
                    {
                        // Cells outside the centre band return to normal scale and progress
                        // colour, undoing any earlier highlight.
                        temp.SetScale(Vector3.one * OTHER_SCALE);
                        if (temp.Level <= dungeon.Layer)
                        {
                            temp.SetColor(color1, false);
                        }
                        else
                        {
                            temp.SetColor(color3, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sweep button. Checks run in order: daily cap, level not yet passed, sweep privilege,
        /// then payment by free try, items or ad, with the first that applies deciding the result.
        /// </summary>
        private void OnPreinstallBtn()
        {
            if (dungeon.db.BaseChallengeMax > 0 && dungeon.challengeTimes >= dungeon.db.BaseChallengeMax)
            {
                TipsUtils.OpenLangTips("今日已达到挑战上限", null);
            }
            else if (dungeon.Layer == curLevel && curLevel < dungeon.db.BaseMaxLevel)
            {
                TipsUtils.OpenLangTips("请先通关当前关卡", null);
            }
            else
            {
                // Without either sweep privilege no sweep is sent; the privilege shop opens if
                // that system is unlocked, otherwise the unlock hint shows.
                if (!GlobalModule.SelfData.SweepPrivilege && !GlobalModule.SelfData.MonthCardSweepPrivilege)
                {
                    if (Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.SweepPrivilege, false))
                    {
                        Singleton<WindowManager>.Ins.Open<ShopSweepPopWindow>(UIRootType.PopUI);
                    }
                    else
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip((int)SystemId.SweepPrivilege));
                    }
                    return;
                }
                if (dungeon.times > 0)
                {
                    OnMoppingUp();
                }
                else
                {
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeon.costId) >= dungeon.costNum)
                    {
                        OnMoppingUp();
                    }
                    else
                    {
                        AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeon.db.BaseAdId);
                        // Items are short: an ad use that remains pays for the sweep. Without an
                        // ad privilege the player confirms in a popup first; with one the ad
                        // starts at once. Both pass curLevel along.
                        if (info != null && info.maxCount - info.useCount > 0)
                        {
                            if (!GlobalModule.SelfData.AdvPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege)
                            {
                                TipsUtils.OpenCommonAdvertPop(Lang.Ins.Get("观看广告进行扫荡吧"), dungeon.costId, dungeon.costNum, info, (int)AdvertCityType.Dungeon, curLevel);
                                return;
                            }
                            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id, (int)AdvertCityType.Dungeon, curLevel);
                        }
                        else
                        {
                            TipsUtils.OpenCommonItemLackTips(dungeon.costId, Lang.Ins.Get("{0}不足，无法扫荡"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 副本扫荡
        /// </summary>
        private void OnMoppingUp()
        {
            switch (mapType)
            {
                case 10:
                    BaseRequester<SilverDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 11:
                    BaseRequester<DiamondDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 12:
                    BaseRequester<SpellDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 20:
                    BaseRequester<PetDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 14:
                    BaseRequester<RuneDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 16:
                    BaseRequester<NecklaceDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
                case 18:
                    BaseRequester<CardDungeonRequester>.Ins.MoppingUp(curLevel);
                    break;
            }
        }

        /// <summary>
        /// Handler for a confirmed sweep. Its local counters are updated here, one challenge used
        /// and one free try spent if any were left, before the page redraws and other views are
        /// notified.
        /// </summary>
        private void OnMoppingUpOk()
        {
            dungeon.challengeTimes++;
            if (dungeon.times > 0)
            {
                dungeon.times--;
            }

            OnLoadDungeonPage();
            // Two refresh events go out, a general one carrying mapType and a per-type dynamic
            // one, so listeners of either kind update.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungenon_Freshed, null, mapType);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungenonFreshedEventKey, mapType));
            // The result window gets the updated counters and the cost item, given as the two
            // '='-separated fields of BaseCOST_item, and calls OnMoppingUp again to sweep once
            // more.
            TipsUtils.OpensDungeonSweepWindow($"{Lang.Ins.DBGet(dungeon.db.BaseName)} - {curLevel}",
                                           dungeon.times,
                                           dungeon.db.BaseFree,
                                           dungeon.db.BaseAddMax,
                                           dungeon.challengeTimes,
                                           dungeon.db.BaseChallengeMax,
                                           dungeon.db.BaseCOST_item.ToIntArr('=')[0],
                                           dungeon.db.BaseCOST_item.ToIntArr('=')[1],
                                           dungeon.GetPrize(curLevel),
                                           OnMoppingUp
                );
        }

        /// <summary>
        /// Enter button. Blocked while already in a dungeon, at the daily cap, or during a
        /// main-line scene change; otherwise it pays by free try, items or ad, like the sweep
        /// button.
        /// </summary>
        private void OnEntranceBtn()
        {
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中", null);
            }
            else if (dungeon.db.BaseChallengeMax > 0 && dungeon.challengeTimes >= dungeon.db.BaseChallengeMax)
            {
                TipsUtils.OpenLangTips("今日已达到挑战上限", null);
            }
            else if(LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试", null);
            }
            else
            {
                if (dungeon.times > 0 || ManagedSingleton<BagData>.Ins.GetBagItemCount(dungeon.costId) >= dungeon.costNum)
                {
                    // When the entry is paid for, the team step runs first and OnEnterDungeon is
                    // passed as its callback.
                    ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(OnEnterDungeon);
                }
                else
                {
                    AdvertInfo info = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(dungeon.db.BaseAdId);
                    if (info != null && info.maxCount - info.useCount > 0)
                    {
                        // enterLevel is saved before the ad path as well, so the level is already
                        // recorded whichever ad route is taken.
                        dungeon.enterLevel = curLevel;
                        if (!GlobalModule.SelfData.AdvPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege)
                        {
                            TipsUtils.OpenCommonAdvertPop(Lang.Ins.Get("观看广告来获得门票吧"), dungeon.costId, dungeon.costNum, info, (int)AdvertCityType.DungeonEnter, curLevel);
                            return;
                        }
                        ManagedSingleton<AdvertModule>.Ins.WatchAdvert(info.id, (int)AdvertCityType.DungeonEnter, curLevel);
                    }
                    else
                    {
                        TipsUtils.OpenCommonItemLackTips(dungeon.costId, Lang.Ins.Get("{0}不足，无法挑战"));
                    }
                }
            }
        }

        /// <summary>
        /// Records the entered level on the shared dungeon info, then sends the entry request
        /// through the requester for mapType.
        /// </summary>
        private void OnEnterDungeon()
        {
            dungeon.enterLevel = curLevel;
            switch (mapType)
            {
                case 10:
                    BaseRequester<SilverDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 11:
                    BaseRequester<DiamondDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 12:
                    BaseRequester<SpellDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 20:
                    BaseRequester<PetDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 14:
                    BaseRequester<RuneDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 16:
                    BaseRequester<NecklaceDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
                case 18:
                    (dungeon as CardDungeonInfo).refreshCount = 0;
                    BaseRequester<CardDungeonRequester>.Ins.RequestEnter(curLevel);
                    break;
            }
        }

        private void OnOpenRulePop()
        {
            // Codes outside the switch leave ruleId at 0.
            int ruleId = 0;
            switch (mapType)
            {
                case 10:
                    ruleId = 36;
                    break;
                case 11:
                    ruleId = 35;
                    break;
                case 12:
                    ruleId = 38;
                    break;
                case 20:
                    ruleId = 67;
                    break;
                case 14:
                    ruleId = 43;
                    break;
                case 16:
                    ruleId = 41;
                    break;
                case 18:
                    ruleId = 40;
                    break;
            }
            TipsUtils.OpenCommonRulePop(ruleId);
        }

        /// <summary>
        /// Opens the item info popup for the given id; it serves both the prize box and the cost
        /// icon.
        /// </summary>
        private void OnCurrency(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }
    }
}

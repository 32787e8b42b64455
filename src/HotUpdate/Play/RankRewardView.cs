/*
 * Shows a horizontally scrolling carousel of ranking reward entries, padded with placeholder ids
 * on both ends, above a panel with yesterday's reward and an icon for the current progress.
 * SwitchView builds the id list on first use and only refreshes the cells afterwards. It then
 * centres the carousel on the reward index reported by RankingData and loads a unit model, which
 * OnHide unloads while also resetting the selection. Every Update, ListenerScale scales and orders
 * the cells by their distance from the viewport centre and moves the selection when a new real
 * entry reaches the centre. RefreshInfo grays the previous entry and restores the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RankRewardView : UIView
    {
        private RankRewardViewComponent component;
        private NormalLoopScrollCellList scrollView;
        /// <summary>
        /// Neither field is read anywhere in the class.
        /// </summary>
        private float rightPosX = 132;
        private float leftPosX = -550;
        /// <summary>
        /// These two constants are not referenced; ListenerScale uses the literals 1f and 0.3f for
        /// the same scale range.
        /// </summary>
        private const float CURRENT_SCALE = 1f;
        private const float OTHER_SCALE = 0.3f;
        /// <summary>
        /// Count of -1 placeholder ids added at each end of listIds, so the first and last real
        /// entries can still scroll to the viewport centre.
        /// </summary>
        private const int EMPTY_COUNT = 2;
        /// <summary>
        /// Sort-order range for the cells: the centred cell gets 440 and any cell a full item width
        /// or more from the centre gets 410.
        /// </summary>
        private const int MAX_SORT_ORDER = 440;
        private const int MIN_SORT_ORDER = 410;
        /// <summary>
        /// Width of the prefab cell and of the viewport, measured once in OnInited; ListenerScale
        /// divides by itemWidth, so OnInited must run first.
        /// </summary>
        private float itemWidth;
        private float viewportWidth;
        private List<int> listIds = new List<int>();
        /// <summary>
        /// Index into listIds, padding included, of the selected cell; -1 means nothing is
        /// selected.
        /// </summary>
        private int curIdIndex = -1;
        private int selectedId => GetIdByIndex(curIdIndex);
        /// <summary>
        /// Previously selected index; RefreshInfo grays this cell when the selection moves.
        /// </summary>
        private int LastIdIndex = -1;
        /// <summary>
        /// Reward info at index 0 of RankingData, used for yesterday's prize panel and its item
        /// popup.
        /// </summary>
        private RankingRewardInfo lastInfo;
        private bool inited;

        public RankRewardView()
        {
            LoadViewPrefab("Ranking/RankRewardView.prefab");
        }
        /// <summary>
        /// On first use LoadIdList fills the scroll view; later calls only redraw existing cells.
        /// RefreshList runs after that because it looks ids up in listIds.
        /// </summary>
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
            RefreshList();
            LoadModel();
        }

        //外部调用
        public void SortCanvas(Canvas canvas)
        {
            // Appends an external canvas to the CanvasSort on this view's root transform.
            component.mTransform.GetComponent<CanvasSort>().canvas.Append(canvas);
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new RankRewardViewComponent(Transform);
            scrollView = component.levelGroup.GetComponent<NormalLoopScrollCellList>();
            scrollView.SetItemLogicDelegate(() =>
            {
                return new RankDungeonRewardItem(this, OnClickItem);
            });
            // When a drag ends, inertia is stopped and the view scrolls back to curIdIndex, which
            // ListenerScale keeps on the centred cell, so the carousel snaps to a whole cell.
            scrollView.ScrollRect2.OnDragEndCallback = () =>
            {
                scrollView.StopScroll();
                scrollView.SrollToCell(curIdIndex, 1000);
            };
            itemWidth = scrollView.GetComponent<LoopHorizontalScrollRect>().prefabSource.prefabCell.GetComponent<RectTransform>().rect.width;
            viewportWidth = scrollView.GetComponent<LoopHorizontalScrollRect>().ViewRect.rect.width;
            lastInfo = ManagedSingleton<RankingData>.Ins.GetRewardInfoByIndex(0);
            BindBtn();
        }
        //本地化
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.curPlanTitleTxt.text = Lang.Ins.Get("当前进度");
            component.lastPlanTitleTxt.text = Lang.Ins.Get("昨日进度");
            component.rewardTipTxt.text = Lang.Ins.Get("今日可领昨日的进度奖励");
            component.getBtnTxt.text = Lang.Ins.Get("领取奖励");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // ListenerScale runs every frame while the view is registered.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, ListenerScale);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Daily_Prize_Get_Ok, RefreshPrizeStatus);
            // A main-layer update makes the view re-centre on the current reward and reload the
            // bottom panel.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_MainLayer_Ok, RefreshList);
        }

        protected override void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, ListenerScale);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Daily_Prize_Get_Ok, RefreshPrizeStatus);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_MainLayer_Ok, RefreshList);
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Fixed vertical offsets for the view; botGroup's bottom offset is then set to half of
            // the resulting view height, so the offsets must be applied first.
            RectTransform.offsetMin = new Vector2(0, -206.9981f);
            RectTransform.offsetMax = new Vector2(0, 133.5019f);
            var component1 = component.botGroup.GetComponent<RectTransform>();
            float num = RectTransform.rect.height / 2f;
            component1.offsetMin = new Vector2(0, -num);
        }
        protected override void OnHide()
        {
            UnLoadModel();
            // Both indices are reset so the next show does not gray or restore a cell left over
            // from the last session.
            curIdIndex = -1;
            LastIdIndex = -1;
            base.OnHide();
        }

        #region 监听和动画

        /// <summary>
        /// Scales and orders the cells, and detects a change of the centred cell.
        /// </summary>
        private void ListenerScale()
        {
            float offsetX = scrollView.ScrollRect2.Content.anchoredPosition.x;

            // Content dragged past its start by half a cell or more (a positive offset) leaves the
            // scales as they are.
            if (offsetX >= itemWidth / 2f) return;

            // Scrolled cell count rounded to even, shifted past the leading padding. Example:
            // offsetX -250 with itemWidth 100 gives 2.5, which rounds to 2, plus 2 gives 4.
            var centerIndex =
                (int)System.Math.Round(Mathf.Abs(offsetX / itemWidth), 0, MidpointRounding.ToEven) + EMPTY_COUNT;
            List<LoopScrollCellItemDelegate> items = scrollView.GetAllCellItemDelegate();
            float center = viewportWidth / 2f;

            for (int i = 0; i < items.Count; i++)
            {
                RankDungeonRewardItem item = items[i] as RankDungeonRewardItem;
                // Cell position relative to the viewport, combining the cell's place in the
                // content with the content offset.
                float posX = item.Transform.GetComponent<RectTransform>().anchoredPosition.x + offsetX;
                // Cells one item width or more from the centre get the minimum scale and sort
                // order.
                if (posX <= center - itemWidth || posX >= center + itemWidth)
                {
                    item.SetScale(Vector3.one * 0.3f);
                    item.SetOrder(MIN_SORT_ORDER);
                    continue;
                }

                // rate runs from 0 at the centre up to 1. Example: itemWidth 200 and a cell 50
                // from the centre give rate 0.25, scale 0.825 and order 440 - 7 = 433.
                posX = Mathf.Abs(posX - center);
                float rate = posX / itemWidth;
                item.SetScale(Vector3.Lerp(Vector3.one * 1f, Vector3.one * 0.3f, rate));
                int order = MAX_SORT_ORDER - (int)(30 * rate);
                item.SetOrder(order);
                // Only a real entry (id 0 or more) at the centre slot that is not already selected
                // moves the selection.
                if (i == centerIndex && item.Id >= 0 && curIdIndex != item.CellIdx)
                {
                    LastIdIndex = curIdIndex;
                    curIdIndex = item.CellIdx;
                    RefreshInfo();
                }
            }
        }

        #endregion
        private void BindBtn()
        {
            component.get_btn.OnClickEvent = OnClickGetReward;
            component.prizeItem.OnClickEvent = OnOpenItemPop;
        }
        /// <summary>
        /// Builds listIds once and hands it to the scroll view; inited makes later SwitchView calls
        /// take the refresh path.
        /// </summary>
        private void LoadIdList()
        {
            inited = true;
            if (listIds != null)
            {
                listIds.Clear();
                listIds = null;
            }

            listIds = ManagedSingleton<RankingData>.Ins.GetAllRewardId();
            // Pads both ends with -1. Example: ids [5,6,7] become [-1,-1,5,6,7,-1,-1].
            listIds.InsertRange(0,Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            listIds.InsertRange(listIds.Count,Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            scrollView.OnlySetData(listIds, 0, Alignment.Top);
        }
        private void RefreshIdList()
        {
            scrollView.RefreshAllItem();
        }
        /// <summary>
        /// Centres the carousel on the reward id that RankingData marks as current. A negative id
        /// or an id missing from listIds leaves the view unchanged.
        /// </summary>
        private void RefreshList()
        {
            var id = ManagedSingleton<RankingData>.Ins.GetCurRewardIndex();
            if (id < 0) return;
            var index=listIds.FindIndex(i => i == id);
            if (index < 0) return;
            // Jumps the cell to the centre first, then starts a scroll to the same cell.
            scrollView.MoveToCell(index, Alignment.Center);
            // curIdIndex must be set before LoadCurLevelIcon, which reads it through selectedId.
            curIdIndex = index;
            scrollView.SrollToCell(curIdIndex);
            RefreshInfo();
            LoadLastDayPrize();
            LoadCurLevelIcon();
        }
        private void RefreshInfo()
        {
            // Indices below the leading padding have no real entry and are skipped.
            if(LastIdIndex>=2)(scrollView.GetCellItemDelegate(LastIdIndex) as RankDungeonRewardItem)?.SetGray();
            if(curIdIndex>=EMPTY_COUNT) (scrollView.GetCellItemDelegate(curIdIndex) as RankDungeonRewardItem)?.SetDefault();
        }
        //加载底部UI
        private void LoadCurLevelIcon()
        {
            // The selected id is passed as the index; padding ids give -1.
            RankingRewardInfo levelInfo=ManagedSingleton<RankingData>.Ins.GetRewardInfoByIndex(selectedId);
            if (levelInfo == null) return;
            // The reward's layer selects the dungeon config, whose name picks the background in
            // GetQuaImg.
            MainDungeonDB dungeonConfig = ManagedSingleton<DungeonModule>.Ins.Data.GetLoopMainDungeon(levelInfo.layer);
            if (dungeonConfig == null) return;
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadRank + GetQuaImg(dungeonConfig.name), component.curPlanIcon);
        }
        private void LoadLastDayPrize()
        {
            // Reloaded on each refresh so the panel shows RankingData's current entry 0.
            lastInfo= ManagedSingleton<RankingData>.Ins.GetRewardInfoByIndex(0);
            // The prize item stays hidden unless yesterday's layer is positive.
            GameObjectUtil.SetActive(component.prizeItem, false);
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer <= 0)
            {
                component.lastPlanTxt.text = Lang.Ins.Get("暂无昨日进度");
                return;
            }
            // Shows the range from stage 1 to stage 10 of the reward's layer.
            component.lastPlanTxt.text = $"{lastInfo.layer}-1~{lastInfo.layer}-10";
            GameObjectUtil.SetActive(component.prizeItem,true);
            ItemBaseDB itemBaseDb= ManagedSingleton<BagData>.Ins.GetItemBaseDB(lastInfo.RewardItemId);
            //底板
            LoadTex2d(UIAssetDefine.AtLoadCommon+ UIConfigure.GetQuaSquareImg(itemBaseDb.quality), component.prizeItem.image);
            //奖励物品
            LoadTex2d(UIAssetDefine.AtLoadItem+ itemBaseDb.icon, component.prizeIcon);
            //数量
            component.numTxt.text = lastInfo.RewardCount.ToString();
            // Button and mask state are set last, after the prize content is filled.
            RefreshPrizeStatus();
        }
        private const int asset = 888889;
        private UIUnit unit;
        /// <summary>
        /// Reuses an existing unit and only reloads its model; otherwise a unit is taken from
        /// UnitFactory, parented under modelParent and shown at the origin.
        /// </summary>
        private void LoadModel()
        {
            if (unit != null)
            {
                unit.LoadUnitMode(asset);
            }
            else
            {
                unit = UnitFactory.Ins.Take<UIUnit>(1000);
                unit.SetParent(component.modelParent.transform);
                unit.LoadUnitMode(asset);
                unit.doShow = true;
                unit.Body.SetPostion(Vector2.zero);
                unit.Body.SetActive(true);
            }
        }

        /// <summary>
        /// Releases the unit and returns it to the factory; clearing the field makes the next
        /// LoadModel take a new one.
        /// </summary>
        private void UnLoadModel()
        {
            if (unit != null)
            {
                unit.Release();
                UnitFactory.Ins.Recover(unit);
                unit = null;
            }
        }
        private bool isPressed;
        private void RefreshPrizeStatus()
        {
            // When status is false the button is grayed and the mask and get marks are shown; when
            // true the hd mark is shown and the button restored.
            bool status = ManagedSingleton<RankingData>.Ins.DayPrizeStatus();
            GameObjectUtil.SetActive(component.mask.gameObject, !status);
            GameObjectUtil.SetActive(component.get.gameObject, !status);
            GameObjectUtil.SetActive(component.hd.gameObject, status);
            if (!status)
            {
                component.get_btn.SetGray();
                component.getBtnTxt.text = Lang.Ins.Get("已领奖");
            }
            else
            {
                component.get_btn.SetDefault();
                component.getBtnTxt.text = Lang.Ins.Get("领取奖励");
            }
            // With no layer recorded for yesterday, the button is grayed whatever the status is.
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer <= 0) component.get_btn.SetGray();
        }
        /// <summary>
        /// Maps a dungeon name to a background file; any name not listed returns the empty initial
        /// value.
        /// </summary>
        private string GetQuaImg(string mapName)
        {
            string txt = "";
            switch (mapName)
            {
                case "草地":
                    txt = "bg_gkjl_1.png";
                    break;
                case "沙漠":
                    txt = "bg_gkjl_2.png";
                    break;
                case "荷塘":
                    txt = "bg_gkjl_0.png";
                    break;
                case "火山":
                    txt = "bg_gkjl_4.png";
                    break;
                case "雪山":
                    txt = "bg_gkjl_3.png";
                    break;
            }
            return txt;

        }
        /// <summary>
        /// Returns -1, the same value as a padding entry, for an empty list or an out-of-range
        /// index.
        /// </summary>
        private int GetIdByIndex(int index)
        {
            if (listIds == null || 0 == listIds.Count || index < 0 || index >= listIds.Count)
                return -1;
            return listIds[index];
        }

        /// <summary>
        /// 滚动到指定按钮
        /// </summary>
        /// <param name="id"></param>
        /// <param name="speed"></param>
        /// <param name="isForce">默认滚动到当前UI位置，会不执行刷新回调，isForce为true表示强制刷新</param>
        private void ScrollToId(int id, int speed = 1000, bool isForce = false)
        {
            // Padding cells (id -1) are ignored; without isForce, clicking the selected cell does
            // nothing.
            if (id < 0) return;
            var index = listIds.FindIndex(i => i == id);
            if (index < 0) return;
            if (curIdIndex == index && !isForce) return;
            scrollView.SrollToCell(index, speed);
            // The indices are updated after a short delay, once the scroll has started;
            // ListenerScale may also move the selection while the scroll runs.
            Timer.Once(0.01f, () =>
            {
                LastIdIndex = curIdIndex;
                curIdIndex = index;
                RefreshInfo();
            });
        }
        #region 服务器请求
        /// <summary>
        /// 领取奖励
        /// </summary>
        private void OnClickGetReward()
        {
            if(ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已领取奖励"));
                return;
            }
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer <= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("暂无昨日进度"));
                return;
            }
            BaseRequester<DungeonRequester>.Ins.MainDungeonDailyPrizeGet();
        }
        #endregion
        private void OnClickItem(RankDungeonRewardItem item)
        {
           ScrollToId(item.Id);
        }
        /// <summary>
        /// Opens the popup for yesterday's reward item from lastInfo.
        /// </summary>
        private void OnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(lastInfo.RewardItemId);
        }
    }
}

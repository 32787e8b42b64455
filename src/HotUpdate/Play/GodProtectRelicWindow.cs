/*
 * Relic window with a horizontally scrolling carousel of god cards and a relic list for the card
 * nearest the centre. The card ids are padded with -1 at both ends. On every Update, ListenerScale
 * scales the cards by their distance from the viewport centre and updates curIdIndex, and
 * selectedId is read from that index. Ending a drag snaps to curIdIndex and rebuilds the relic
 * list if the selection changed; clicking a card scrolls to it. On hide, the chosen god is passed
 * back to GodProtectWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodProtectRelicWindow : DoWindow
    {
        private GodProtectRelicComponent component;
        private bool inited;
        /// <summary>
        /// Resolves to -1 when curIdIndex is out of range or points at a padding cell.
        /// </summary>
        private int selectedId
        {
            get { return GetIdByIndex(curIdIndex); }
        }

        private int costId1;
        NormalLoopScrollCellList itemList;
        private LoopListView2 loopList;

        private const float CURRENT_SCALE = 1f;
        private const float OTHER_SCALE = 0.8f;
        private const int EMPTY_COUNT = 1;
        private float itemWidth;
        private float viewportWidth;
        private List<int> lstId;
        private List<int> relicData = new List<int>();
        private int lastIdIndex = -1;
        private int curIdIndex = -1;

        public GodProtectRelicWindow()
        {
            LoadViewPrefab($"GodProtect/GodProtectRelic.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            component = new GodProtectRelicComponent(Transform);
            component.close_Btn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = () =>
            {
                RuleDescribeDB rdDb = DB.Get<RuleDescribeDB>(56); //玩法说明
                WindowManager.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data()
                {
                    title = Lang.Ins.DBGet(rdDb.name),
                    content = Lang.Ins.DBGet(rdDb.describe)
                });
            };
            component.costItem.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(costId1);
            };

            loopList = component.scrollView.GetComponent<LoopListView2>();
            // Starts with zero relics; RefreshRelicList sets the real count.
            loopList.InitListView(0, OnGetRewardItemByIndex);

            itemList = component.godProtectList.GetComponent<NormalLoopScrollCellList>();
            itemList.SetItemLogicDelegate(() => { return new GodProtectItem(this, OnClickGodProtectItem); });
            // Remembers the index at drag start, so drag end can tell whether the centred card
            // changed.
            itemList.ScrollRect2.OnDragStartCallback = () => { lastIdIndex = curIdIndex; };
            itemList.ScrollRect2.OnDragEndCallback = () =>
            {
                itemList.StopScroll();
                // Snaps to the card that ListenerScale marked as centred while dragging.
                itemList.SrollToCell(curIdIndex);
                if (lastIdIndex != curIdIndex)
                {
                    RefreshRelicList();
                }
            };
            // Cell width and viewport width are cached once here and used by ListenerScale for
            // every scaling pass.
            itemWidth = itemList.GetComponent<LoopHorizontalScrollRect>().prefabSource.prefabCell.GetComponent<RectTransform>().rect.width;
            viewportWidth = itemList.GetComponent<LoopHorizontalScrollRect>().ViewRect.rect.width;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be the god id; without it the window logs an error and shows nothing new.
            if (data == null)
            {
                LogUtil.LogError("GodProtectRelicWindow 需要传入数据啊");
                return;
            }

            // When inited is set, only the existing cells are redrawn; otherwise lstId is rebuilt
            // from GodProtectAbsData.
            if (inited)
            {
                RefreshItemList();
            }
            else
            {
                LoadItemList();
            }

            // Forced, so the relic list is rebuilt even when the target card is already the
            // current one.
            ScrollToId((int)data, 3000, true);
            RefreshCoin1();
        }

        protected override void OnHide()
        {
            base.OnHide();
            var view = WindowManager.Ins.Get<GodProtectWindow>();
            if (view != null)
            {
                view.SwitchGodProtect(selectedId);
            }
        }


        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventUnityType.Update, ListenerScale);
            EventModule.Ins.WatchEvent(EventId.God_Protect_Relic_Level_Change, OnRelicLevelChange);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventUnityType.Update, ListenerScale);
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Relic_Level_Change, OnRelicLevelChange);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("遗物");
        }

        /// <summary>
        /// 加载卡片列表
        /// </summary>
        private void LoadItemList()
        {
            if (lstId != null)
            {
                lstId.Clear();
                lstId = null;
            }

            lstId = ManagedSingleton<GodProtectAbsData>.Ins.GetAllId();
            // With ids 5, 7, 9 the list becomes -1, 5, 7, 9, -1, so list index 1 is the first real
            // god.
            lstId.InsertRange(0, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            lstId.InsertRange(lstId.Count, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());

            itemList.OnlySetData(lstId, 0);
        }

        private void RefreshItemList()
        {
            itemList.RefreshAllItem();
        }

        private void ScrollToId(int id, int speed = 1000, bool isForce = false)
        {
            if (id < 0)
                return;
            // Negative or unknown ids are ignored. The same index is skipped unless forced, so
            // plain clicks on the current card do nothing.
            int index = lstId.FindIndex(i => i == id);
            if (index < 0)
                return;
            if (curIdIndex == index && isForce == false)
                return;
            itemList.SrollToCell(index, speed);
            curIdIndex = index;
            RefreshRelicList();
        }

        /// <summary>
        /// 位置变化 大小变化
        /// </summary>
        private void ListenerScale()
        {
            float x = itemList.ScrollRect2.Content.anchoredPosition.x;
            if (x >= itemWidth/2f)  //水平布局 组件两个子物体宽度一致 除以2就是另外一个子物体锚点的位置
                return;
            float width = itemWidth;
            // Estimates the centred cell from the content offset, e.g. x = -250 with width 200
            // gives round(1.25) + 1 = 2.
            int cCell = (int)Math.Round(Mathf.Abs(x / width), 0) + 1;
            var items = itemList.GetAllCellItemDelegate();
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i] as GodProtectItem;
                x = item.Transform.GetComponent<RectTransform>().anchoredPosition.x;
                x += itemList.ScrollRect2.Content.anchoredPosition.x;
                float center = viewportWidth / 2.0f;
                // Cards a full width or more from the centre sit at 0.8. Closer cards are lerped
                // by distance / width, e.g. half a width away gives 0.9.
                if (x <= center - width || x >= center + width)
                {
                    item.SetScale(Vector3.one * OTHER_SCALE);
                    continue;
                }

                x = Mathf.Abs(x - center);
                float newScale = x / width;
                item.SetScale(Vector3.Lerp(Vector3.one * CURRENT_SCALE, Vector3.one * OTHER_SCALE, newScale));
                // i is the position in the returned cell list, not CellIdx, and padding cells with
                // negative ids are never selected.
                if (i == cCell && item.Id >= 0)
                {
                    //选中的神灵
                    curIdIndex = item.CellIdx;
                }
            }
        }

        private GodProtectInfo GetInfo()
        {
            return ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(selectedId);
        }

        private void RefreshCoin1()
        {
            // The icon reloads only when the cost id differs from the cached one; the owned count
            // is redrawn every time.
            if (costId1 != GetInfo().RelicCostId)
            {
                costId1 = GetInfo().RelicCostId;
                var iconDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId1);
                LoadTex2d($"{UIAssetDefine.AtLoadItem}{iconDb.icon}", component.costItem1_Img);
            }

            component.costItem1_Txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId1).ToString();
        }

        private void RefreshRelicList()
        {
            RefreshCoin1();
            relicData = GetInfo().GetRelic();
            // The same relic count redraws the visible items; a different count resets the list
            // size.
            if (loopList.ItemTotalCount == relicData.Count)
            {
                loopList.RefreshAllShownItem();
            }
            else
            {
                loopList.SetListItemCount(relicData.Count);
            }
        }

        private LoopListViewItem2 OnGetRewardItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= relicData.Count)
            {
                return null;
            }

            int reliceId = relicData[index];
            // Relics with a negative level get no item.
            if (GetInfo().GetRelicLevel(reliceId) < 0)
            {
                return null;
            }

            LoopListViewItem2 item = listView.NewListViewItem("GodProtectRelicItem");
            // Recycled items keep their delegate, and only SetData is reapplied.
            if (item.Delegater == null)
            {
                item.Delegater = new GodProtectRelicItem(this);
            }

            (item.Delegater as GodProtectRelicItem).SetData(selectedId, reliceId);
            return item;
        }

        private void OnRelicLevelChange(object d)
        {
            // Same packing as the cultivate window: god id × 10 + relic position.
            int data = (int)d;
            //需刷新的神的id
            int id = data / 10;
            //神改变的遗物的位置
            int pos = data % 10;
            //因为遗物位置是1 开始的 全部遗物的index是从0开始的
            if (id == selectedId)
            {
                // Relic positions start at 1 and list indices at 0, so position 3 refreshes item
                // 2.
                loopList.RefreshItemByItemIndex(pos - 1);
            }
        }

        private void OnBagItemChange(object d)
        {
            List<int> list = d as List<int>;
            if (list.Contains(costId1))
            {
                RefreshCoin1();
            }
        }

        public void OnClickGodProtectItem(GodProtectItem item)
        {
            ScrollToId(item.Id);
        }

        public int GetIdByIndex(int index)
        {
            // Out-of-range indices return -1, the same value as the padding cells.
            if (lstId == null || lstId.Count == 0 || index < 0 || index >= lstId.Count)
                return -1;
            return lstId[index];
        }
    }
}

/*
 * Bag window that lays out bag items in two sections, consumable props and other props, both
 * cloned from one template cell. On show it sends a bag sort request and builds the sections when
 * the View_BagSort event fires. Each section sorts its list by quality and then id, pads it with
 * placeholder entries whose itemId is -1 to whole rows of five, and reuses or creates BagPropItem
 * cells. Item-use events re-flush every section, while item-change events patch only the cells of
 * the changed item ids. Each change is followed by a layout rebuild deferred by two frames.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static HotUpdate.Play.BagData;

namespace HotUpdate.Play
{
    public class BagMainWindow : DoWindow
    {
        /// <summary>
        /// One bag section: a title and a content area holding BagPropItem cells cloned from the
        /// section's first BagPropItem child; the cells are kept in cellItemList and reused across
        /// flushes.
        /// </summary>
        class PetPoolCell
        {
            Transform transform;
            Text poolTxt;
            Text quaTxt;
            Text text;
            Image quaIma;
            public GameObject content;
            public GameObject cellItemPre;
            public List<BagPropItem> cellItemList = new List<BagPropItem>();
            RectTransform rect;
            public BaseView win;
            public PetPoolCell(Transform tf, BaseView win)
            {
                transform = tf;
                text = tf.Find("OtherTitle").GetComponent<Text>();
                content = transform.Find("Content").gameObject;
                cellItemPre = transform.Find("Content/BagPropItem").gameObject;
                rect = tf.GetComponent<RectTransform>();
                this.win = win;
            }

            public void SetActive(bool active)
            {
                GameObjectUtil.SetActive(transform.gameObject, active);
            }

            /// <summary>
            /// Comparison for List.Sort: higher quality comes first, then ascending itemId, e.g.
            /// two items of equal quality with ids 300 and 120 put 120 first.
            /// </summary>
            public int Sort(ItemEntity a, ItemEntity b)
            {
                if (a.quality > b.quality)
                {
                    return -1;
                }
                else if (b.quality > a.quality)
                {
                    return 1;
                }

                return a.itemId - b.itemId;
            }

            /// <summary>
            /// idx picks the section: 0 for consumables and 1 for the rest; any other value leaves
            /// the list empty, so every cell ends up hidden.
            /// </summary>
            public void Flush(int idx)
            {
                List<ItemEntity> bag = new List<ItemEntity>();
                switch (idx)
                {
                    case 0:
                        text.text = Lang.Ins.Get("[消耗型]道具");
                        bag = ManagedSingleton<BagData>.Ins.GetCostPropList();
                        bag.Sort(Sort);
                        // Pads the list to a full row of five, e.g. 7 items gain 3 to reach 10;
                        // the Count == 0 check gives an empty list one row of five placeholders.
                        if (bag.Count % 5 != 0 || bag.Count == 0)
                        {
                            for (int i = bag.Count % 5; i < 5; i++)
                            {
                                ItemEntity otherItem = new ItemEntity();
                                otherItem.itemId = -1;
                                bag.Add(otherItem);
                            }
                        }
                        break;
                    case 1:
                        text.text = Lang.Ins.Get("其他道具");
                        bag = ManagedSingleton<BagData>.Ins.GetOtherPropList();
                        bag.Sort(Sort);
                        // This section always shows at least 20 slots and then rounds up to a
                        // multiple of five, e.g. 22 items become 25.
                        while (bag.Count < 20)
                        {
                            ItemEntity otherItem = new ItemEntity();
                            otherItem.itemId = -1;
                            bag.Add(otherItem);
                        }
                        if (bag.Count % 5 != 0)
                        {
                            for (int i = bag.Count % 5; i < 5; i++)
                            {
                                ItemEntity otherItem = new ItemEntity();
                                otherItem.itemId = -1;
                                bag.Add(otherItem);
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Every cell is hidden first, so cells left over from a longer previous list stay
                // hidden.
                for (int i = 0; i < cellItemList.Count; i++)
                {
                    GameObjectUtil.SetActive(cellItemList[i].component.mTransform.gameObject, false);
                }

                for (int i = 0; i < bag.Count; i++)
                {
                    // Cells are created only when the list outgrows the pool; existing cells are
                    // shown again and given new data.
                    if (cellItemList.Count <= i)
                    {
                        GameObject pre = GameObject.Instantiate<GameObject>(cellItemPre, content.transform);
                        BagPropItem item = new BagPropItem(win);
                        item.Initialize(pre.transform);
                        pre.gameObject.name = "BagPropItem" + (i + 1);
                        cellItemList.Add(item);
                    }
                    GameObjectUtil.SetActive(cellItemList[i].component.mTransform.gameObject, true);
                    cellItemList[i].SetData(bag[i]);
                }
            }
        }

        private BagMainComponent component;
        private GameObject poolCell;
        private RectTransform poolContent;
        private List<PetPoolCell> pools = new List<PetPoolCell>();

        private Vector2 Def = new Vector2(650, 639);
        private Vector2 Hight = new Vector2(650, 731);
        public BagMainWindow()
        {
            LoadViewPrefab("Bag/BagMain.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new BagMainComponent(Transform);
            component.title_txt.text = Lang.Ins.Get("背包");
            // The first child named cell serves as the template for the sections; the mask button
            // and the close button both close the window.
            poolCell = component.content.transform.Find("cell").gameObject;
            poolContent = component.content.GetComponent<RectTransform>();
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
        }


        protected override void OnShow()
        {
            base.OnShow();
            // InitView is hooked to View_BagSort before the sort request is sent, so the sections
            // are built from the sorted bag once that event fires.
            EventModule.Ins.WatchEvent(EventId.View_BagSort, InitView, 1);
            BaseRequester<ItemRequester>.Ins.BagSortItem(BagType.bag, true);
        }

        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // These listeners are added on register and removed in OnUnRegister with the same
            // handlers.
            EventModule.Ins.WatchEvent(EventId.View_BagItemUse, OnGetRefresh, -1);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, BagDataChange, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_BagItemUse, OnGetRefresh);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, BagDataChange);
        }

        /// <summary>
        /// 初始化格子池
        /// </summary>
        private void InitView()
        {
            // Section indices; each one is passed to Flush, so 0 is consumables and 1 is the other
            // props.
            List<int> _poolList;
            _poolList = new List<int>();
            _poolList.Add(0);
            _poolList.Add(1);

            for (int i = 0; i < pools.Count; i++)
            {
                pools[i].SetActive(false);
            }

            for (int i = 0; i < _poolList.Count; i++)
            {
                // Sections are cloned from the template only on the first build; later calls reuse
                // and re-flush them.
                if (i > pools.Count - 1)
                {
                    GameObject go = GameObject.Instantiate(poolCell, poolContent);
                    go.gameObject.name = "Cell" + (i + 1);
                    PetPoolCell pool = new PetPoolCell(go.transform, this);
                    pools.Add(pool);
                }
                pools[i].SetActive(true);
                pools[i].Flush(i);
            }

            // The layout rebuild waits two frames for the new cells, and the scroll reset runs a
            // frame later so it comes after the rebuild.
            Timer.FrameOnce(2, () =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
            });
            Timer.FrameOnce(3, () =>
            {
                component.mask.GetComponent<ScrollRect>().content.anchoredPosition = new Vector2(0, 0);
            });
        }

        private void OnClickClose()
        {
            Close();
        }

        /// <summary>
        /// An item use can change any count, so every section is flushed again rather than patched.
        /// </summary>
        private void OnGetRefresh()
        {
            for (int i = 0; i < pools.Count; i++)
            {
                pools[i].Flush(i);
            }
            Timer.FrameOnce(2, () =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
            });
        }

        /// <summary>
        /// Data is a list of changed item ids; a null payload is ignored.
        /// </summary>
        private void BagDataChange(object data)
        {
            List<int> list = null;
            if (data == null)
            {
                return;
            }

            list = data as List<int>;
            foreach (var item in list)
            {
                ItemBaseDB d = ManagedSingleton<BagData>.Ins.GetItemBaseDB(item);
                // Only items with isShowToBag equal to 1 are patched; when GetIsTrueHD is true for
                // the item type the item goes to section 0, otherwise to section 1.
                if (d.isShowToBag != 1)
                {
                    continue;
                }
                if (ManagedSingleton<BagData>.Ins.GetIsTrueHD(d.itemType))
                {
                    RefreshPool(0, item);
                }
                else
                {
                    RefreshPool(1, item);
                }
            }

            Timer.FrameOnce(2, () =>
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());
            });
        }

        /// <summary>
        /// Patches one section for one item id in three steps: update the cell already showing the
        /// item, else fill the first placeholder cell, else append a new cell.
        /// </summary>
        private void RefreshPool(int i, int itemID)
        {
            List<BagPropItem> list = pools[i].cellItemList;
            for (int j = 0; j < list.Count; j++)
            {
                // Matches the cell by itemId when the item is gone from the bag and by idx when it
                // is present; a gone item leaves a new ItemEntity(-1, 0, false) in its cell.
                ItemEntity data = ManagedSingleton<BagData>.Ins.GetBagItemData(itemID);
                if (data == null && list[j].Item.itemId == itemID || data != null && list[j].Item.idx == data.idx)
                {
                    if (data == null)
                    {
                        data = new ItemEntity(-1, 0, false);
                    }
                    list[j].SetData(data);
                    return;
                }
            }
            for (int j = 0; j < list.Count; j++)
            {
                ItemEntity data = ManagedSingleton<BagData>.Ins.GetBagItemData(itemID);
                // A placeholder cell (itemId -1) is reused for a newly added item, which keeps the
                // padded grid the same size.
                if (list[j].Item.itemId == -1)
                {
                    GameObjectUtil.SetActive(list[j].component.mTransform.gameObject, true);
                    list[j].SetData(data);
                    return;
                }
            }
            // With no placeholder left, a new cell is cloned from the section's template and
            // appended after the existing ones.
            ItemEntity itemdata = ManagedSingleton<BagData>.Ins.GetBagItemData(itemID);
            GameObject pre = GameObject.Instantiate<GameObject>(pools[i].cellItemPre, pools[i].content.transform);
            BagPropItem item = new BagPropItem(pools[i].win);
            item.Initialize(pre.transform);
            list.Add(item);
            GameObjectUtil.SetActive(item.component.mTransform.gameObject, true);
            item.SetData(itemdata);
        }
    }
}

/*
 * Shows one collapsible group of magic weapons. SetData looks up the group's MagicWeaponInfo list.
 * RefreshActiveCount sorts that list, fills a pool of MagicWeaponItem children instantiated from
 * itemPrefab, and writes the header as name(active/total). Clicking the header toggles the
 * children's visibility, and every change forces layout rebuilds so the cell and its parent resize
 * in the same frame. While registered, activation and bag-change events re-run RefreshActiveCount.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponGroupItem : LoopScrollCellItemDelegate
    {
        private MagicWeaponGroupItemComponent component;
        private BaseView view;
        private int group;
        private List<MagicWeaponInfo> groupList;

        /// <summary>
        /// Pooled child items, grown as needed and reused. Surplus entries are hidden instead of
        /// destroyed.
        /// </summary>
        private List<MagicWeaponItem> magicList;

        private GameObject itemPrefab;
        private int activeCount;

        /// <summary>
        /// Whether the child grid is expanded. OnShowScroll flips it before applying it.
        /// </summary>
        private bool isShowScroll = true;

        public MagicWeaponGroupItem(BaseView view, GameObject itemPrefab)
        {
            this.view = view;
            this.itemPrefab = itemPrefab;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new(transform);
            magicList = new();
            component.top_bg_img.OnClickEvent = OnShowScroll;
        }

        public override void OnClear()
        {
            for (int i = magicList.Count - 1; i >= 0; i--)
            {
                magicList[i].OnClear();
            }
            // groupList here is the new list made by ToList in RefreshActiveCount, so clearing it
            // leaves the list from MagicWeaponData unaltered.
            groupList.Clear();
            base.OnClear();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ActiveOk, RefreshActiveCount);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostItemChange);
        }

        public override void OnUnRegister()
        {
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ActiveOk, RefreshActiveCount);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostItemChange);
            base.OnUnRegister();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            group = (int)data;
            groupList = ManagedSingleton<MagicWeaponData>.Ins.GetInfoByGroup(group);

            RefreshActiveCount();
            // Setting false and then toggling leaves each newly bound group expanded.
            isShowScroll = false;
            OnShowScroll();
        }

        private void RefreshActiveCount()
        {
            // Same order as the fetter list: composable first, then active, then ascending Id.
            groupList = groupList.OrderByDescending(x => x.IsCanComposeItem).ThenByDescending(x => x.IsActive).ThenBy(x => x.Id).ToList();
            activeCount = 0;

            // All pooled children are hidden first so a smaller group shows no stale items. The
            // loop then re-shows only the first groupList.Count.
            foreach (var item in magicList)
            {
                item.SetActive(false);
            }

            for (int i = 0; i < groupList.Count; i++)
            {
                if (magicList.Count < i + 1)
                {
                    var go = GameObject.Instantiate(itemPrefab, component.magic_weapon_group.transform);
                    magicList.Add(new MagicWeaponItem(view));
                    magicList[i].Initialize(null, go.transform);
                }
                magicList[i].SetData(groupList[i]);
                magicList[i].SetActive(true);
                if (groupList[i].IsActive)
                    activeCount++;
            }

            // The name comes from the first sorted entry, so the group must be non-empty. For
            // example, 5 weapons with 3 active reads "Name(3/5)".
            component.group_name_txt.text = $"{Singleton<Lang>.Ins.DBGet(groupList[0].Db.name1)}({activeCount}/{groupList.Count})";

            // The inner grid is rebuilt before the cell, because the cell's size depends on the
            // grid's.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.magic_weapon_group.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.mTransform.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Every id in each CostIdList is checked. The first match triggers one full refresh and
        /// returns.
        /// </summary>
        private void OnCostItemChange(object data)
        {
            List<int> dataNew = data as List<int>;
            if (groupList == null)
                return;
            foreach (var magicInfo in groupList)
            {
                foreach (var item in magicInfo.CostIdList)
                {
                    if (dataNew.Contains(item))
                    {
                        RefreshActiveCount();
                        return;
                    }
                }
            }
        }

        private void OnShowScroll()
        {
            isShowScroll = !isShowScroll;
            GameObjectUtil.SetActive(component.magic_weapon_group, isShowScroll);
            GameObjectUtil.SetActive(component.show_btn, !isShowScroll);
            GameObjectUtil.SetActive(component.hide_btn, isShowScroll);
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.mTransform.GetComponent<RectTransform>());
            // The parent is rebuilt too, so sibling cells reposition after a collapse or expand.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.mTransform.parent.transform.GetComponent<RectTransform>());
        }
    }
}

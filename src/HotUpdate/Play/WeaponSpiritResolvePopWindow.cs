/*
 * Lists every weapon spirit the bag reports as resolvable in a looping scroll list, lets the
 * player pick entries one by one or all at once, and sends the picked entries in one resolve
 * request. OnInited builds the view and wires the buttons. OnShow and each bag-change event call
 * Refresh, which rebuilds the list and clears the selection. selectedList is the shared selection
 * state: cells toggle it through SelectOrNotItem, the select-all button replaces it, and every
 * change ends in UpdateBtnStatus so the resolve button follows the selection.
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
    public class WeaponSpiritResolvePopWindow:DoWindow
    {
        private WeaponSpiritResolvePopComponent component;
        private NormalLoopScrollCellList resolve_scroll;
        /// <summary>
        /// Holds the idx values of the chosen entries, the same values OnSelectAllBtn copies from
        /// sourceList and that the resolve request sends.
        /// </summary>
        private List<int> selectedList;
        private List<ItemEntity> sourceList;

        public WeaponSpiritResolvePopWindow()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpiritResolvePop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // component is only created in OnInited, so this registration depends on OnInited
            // having run first.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Toggles one entry and returns its new state. An index already present is removed and
        /// false is returned; otherwise it is appended and true is returned. Because presence is
        /// checked first, the same index is never added twice.
        /// </summary>
        public bool SelectOrNotItem(int index)
        {
            bool result = false;
            if (selectedList.Contains(index))
            {
                selectedList.Remove(index);
                result = false;
            }
            else
            {
                selectedList.Add(index);
                result = true;
            }
            UpdateBtnStatus();
            return result;
        }

        protected override void OnInited()
        {
            base.OnInited();
            
            component = new WeaponSpiritResolvePopComponent(this.Transform);
            resolve_scroll = component.resolve_scroll.GetComponent<NormalLoopScrollCellList>();
            // Each cell the scroll list creates gets a WeaponSpiritItem bound to this window,
            // which lets cells reach SelectOrNotItem.
            resolve_scroll.SetItemLogicDelegate(() =>
            {
                return new WeaponSpiritItem(this);
            });
            selectedList = new List<int>();
            sourceList = new List<ItemEntity>();
            
            component.resolve_btn.OnClickEvent = OnResolveBtn;
            component.select_all_btn.OnClickEvent = OnSelectAllBtn;
            component.close_btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask,true);
            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask,false);
            resolve_scroll.Clear(true);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("分解武魂");
            component.select_all_btn_txt.text = Lang.Ins.Get("一键选择");
            component.resolve_btn_txt.text = Lang.Ins.Get("分解");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // The same Refresh method goes to WatchEvent here and to RemoveEvent in OnUnRegister,
            // so the watcher added here can be removed there.
            EventModule.Ins.WatchEvent(EventId.View_WeaponSpiritBagItemChange, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_WeaponSpiritBagItemChange, Refresh);
        }

        private void Refresh()
        {
            sourceList = ManagedSingleton<WeaponSpiritData>.Ins.GetAllCanResolveInfo();
            // Sorts by quality, then star, then level, each highest first. For example, two
            // entries of equal quality with stars 5 and 3 put the 5-star entry first.
            sourceList = sourceList.OrderByDescending(x => (x.itemBaseDB as WeaponSpiritDB).actorQuality).ThenByDescending(x => x.weaponSpiritProto.Star).ThenByDescending(x => x.weaponSpiritProto.Level).ToList();
            resolve_scroll.SetDataList(sourceList);

            // The selection is dropped after the data is replaced so that no idx from the previous
            // list stays picked, and each live cell is then told to show itself unselected.
            resolve_scroll.SetUnSelected();
            selectedList.Clear();
            UpdateBtnStatus();
            foreach (var item in resolve_scroll.GetAllCellItemDelegate())
            {
                (item as WeaponSpiritItem).SelectAllOrNot(false);
            }
        }

        private void UpdateBtnStatus()
        {
            if(selectedList == null || selectedList.Count <= 0)
                component.resolve_btn.SetGray(false);
            else
                component.resolve_btn.SetDefault();
        }

        private void OnResolveBtn()
        {
            if (selectedList.Count == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("目前无可分解武魂"));
                return;
            }

            BaseRequester<ItemRequester>.Ins.ResolveItem(selectedList,BagType.weaponSpirit);
        }

        private void OnSelectAllBtn()
        {
            bool allSelected = true;

            // Works as a toggle judged by count alone. When the selection is as long as the list,
            // it is emptied; otherwise it is replaced by every entry's idx. For example, 2 of 3
            // picked becomes all 3, and a second press clears them.
            if (selectedList.Count == sourceList.Count)
            {
                allSelected = false;
                selectedList.Clear();
            }
            else
            {
                allSelected = true;
                selectedList.Clear();
                selectedList.AddRange(sourceList.Select(x => x.idx));
            }

            // Cells are updated after the list so their look matches the new selection.
            foreach (var item in resolve_scroll.GetAllCellItemDelegate())
            {
                (item as WeaponSpiritItem).SelectAllOrNot(allSelected);
            }

            UpdateBtnStatus();
        }
    }
}

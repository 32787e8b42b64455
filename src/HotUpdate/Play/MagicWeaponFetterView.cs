/*
 * Shows the magic weapon fetter list in a recycling scroll list. The constructor loads the view
 * prefab and the item prefab, and the load callback stores the item asset for the factory that
 * OnInited hands to the list. Each time the view is shown, it stretches to its parent, then
 * PriorSelect sorts the fetter entries by Group and places the first entry whose HD state is true
 * at the top. OnHide clears the list.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponFetterView : UIView
    {
        private MagicWeaponFetterComponent component;
        private GameObject itemObj;
        private UIExtern.LoopScrollCellList fetterScroll;
        
        public MagicWeaponFetterView()
        {
            LoadViewPrefab("MagicWeapon/MagicWeaponFetter.prefab");
            LoadItemPrefab("UI/MagicWeapon/Item/MagicWeaponItem.prefab", (GameObject asset) =>
            {
                itemObj = asset;
            });
        }
        
        protected override void OnInited()
        {
            base.OnInited();

            component = new MagicWeaponFetterComponent(Transform);
            fetterScroll = component.fetter_group_scroll.GetComponent<UIExtern.LoopScrollCellList>();
            fetterScroll.SetItemLogicDelegate(() =>
            {
                // The factory reads itemObj only when a cell is created, so each cell gets
                // whatever prefab the load callback has stored by then.
                return new MagicWeaponFetterGroupItem(this, itemObj);
            });
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the rect fill the area between its anchors in the parent it was
            // opened under.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            PriorSelect();
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
        }
        
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            fetterScroll.Clear(true);
            base.OnHide();
        }
        
        /// <summary>
        /// Example: if entries 0 and 1 return a false HD state and entry 2 returns true, index is
        /// 2. If no entry returns true, index stays 0 and the list starts at its first entry.
        /// </summary>
        private void PriorSelect()
        {
            // Any scroll motion still running is stopped before the data is replaced.
            fetterScroll.StopScroll();
            List<MagicWeaponFetterInfo> list = ManagedSingleton<MagicWeaponData>.Ins.GetAllFetterInfo();
            // OrderBy is a stable sort, so entries with the same Group keep the order that
            // GetAllFetterInfo returned.
            list = list.OrderBy(x => x.Group).ToList();
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                var state = Singleton<HDManager>.Ins.GetState(list[i].HDID);
                if (state)
                {
                    index = i;
                    break;
                }
            }
            fetterScroll.OnlySetData(list, index, UIExtern.Alignment.Top);
        }
    }
}

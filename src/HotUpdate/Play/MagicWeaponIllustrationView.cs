/*
 * Lists magic weapon groups in a recycling scroll list, with one MagicWeaponGroupItem per group
 * id, built from the item prefab loaded in the constructor. On show, the group ids are sorted
 * ascending and then reversed, so the highest id comes first; for example [3, 1, 2] becomes [3, 2,
 * 1]. Hiding the view clears the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponIllustrationView : UIView
    {
        private MagicWeaponIllustrationComponent component;
        private UIExtern.LoopScrollCellList groupScroll;
        private GameObject itemObj;

        public MagicWeaponIllustrationView()
        {
            LoadViewPrefab("MagicWeapon/MagicWeaponIllustration.prefab");
            LoadItemPrefab("UI/MagicWeapon/Item/MagicWeaponItem.prefab", (GameObject asset) =>
            {
                itemObj = asset;
            });
        }
        
        protected override void OnInited()
        {
            base.OnInited();

            component = new MagicWeaponIllustrationComponent(Transform);
            groupScroll = component.magic_weapon_scroll.GetComponent<UIExtern.LoopScrollCellList>();
            groupScroll.SetItemLogicDelegate(() =>
            {
                return new MagicWeaponGroupItem(this, itemObj);
            });
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            List<int> groupList = ManagedSingleton<MagicWeaponData>.Ins.GroupList;
            // Sort and Reverse reorder the list that GroupList returned in place, before it is
            // handed to the scroll.
            groupList.Sort();
            groupList.Reverse();
            groupScroll.SetDataList(groupList);
        }

        protected override void OnHide()
        {
            base.OnHide();
            groupScroll.Clear(true);
        }
    }
}

/*
 * Popup that lists the ways to obtain an item. SwitchView takes the ItemBaseDB sent by
 * ItemElement, and Refresh turns its sourceDescribe into JumpPathDB ids. A looping list then shows
 * one ItemWayElement per id. The mask button closes the window, and SetMaskState can hide the mask
 * image.
 */
using AOT;
using System.Collections.Generic;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using Object = System.Object;

namespace HotUpdate.Play
{
    public class ItemWaysPopWindow : DoWindow
    {
        private ItemWaysPopComponent component;
        /// <summary>
        /// Holds int path ids, not DB rows; each ItemWayElement fetches its own JumpPathDB.
        /// </summary>
        public NormalLoopScrollCellList pathPack;
        
        private LoopVerticalScrollRect scrollRect;
        public ItemWaysPopWindow()
        {
            LoadViewPrefab("ItemPop/ItemWaysPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            
            component = new ItemWaysPopComponent(Transform);
            scrollRect = component.itemWayScroller.transform.GetComponent<LoopVerticalScrollRect>();
            pathPack = component.itemWayScroller.GetComponent<NormalLoopScrollCellList>();
            pathPack.SetItemLogicDelegate(() => { return new ItemWayElement();});
            component.mask_Btn.OnClickEvent = Close;
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.itemWayDes_Txt.text = Lang.Ins.Get("获取途径");
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea , component.container.GetComponent<RectTransform>());
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask_Btn , true);
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask_Btn , false);
        }

        public override void SwitchView(int systemId, Object data = null)
        {
            base.SwitchView(systemId , data);
            // Null data keeps the current list. Data that is not an ItemBaseDB becomes null, and
            // Refresh ignores it.
            if (data != null)
            {
                ItemBaseDB itemDB = data as ItemBaseDB;
                Refresh(itemDB);
            }
        }
        
        /// <summary>
        /// Only changes the Image's enabled flag; the mask object's active state is still set by
        /// OnShow and OnHide.
        /// </summary>
        public void SetMaskState(bool state)
        {
            component.mask_Btn.GetComponent<Image>().enabled = state;
        }

        private void Refresh(ItemBaseDB itemDB)
        {
            if(itemDB == null) return;
            // ToIntList('=') turns the string into path ids.
            List<int> sourceIds = itemDB.sourceDescribe.ToIntList('=');
            List<JumpPathDB> ways = new List<JumpPathDB>();
            for (int i = 0, count = sourceIds.Count; i < count; i++) 
            {
                // Ids without a JumpPathDB row are dropped. Example: for ids 3, 7 and 12 where 7
                // has no row, only the rows found for 3 and 12 remain.
                JumpPathDB jumpPath = DB.Get<JumpPathDB>(sourceIds[i]);
                if (jumpPath != null)
                {
                    ways.Add(jumpPath);                    
                }
            }

            // Only ids are passed on, because ItemWayElement.SetData casts its data to int.
            List<int> ids = new List<int>();
            for (int i = 0 , count = ways.Count; i < count; i++)
            {
                ids.Add(ways[i].id);
            }
            pathPack.SetDataList(ids);            
        }
    }
}

/*
 * Item catalogue popup with three tabs. Selecting a tab loads that tab's item list from
 * BagData.ItemShowDic into a looping list of ItemElement rows. SwitchView can be given an item id;
 * it picks the tab matching the item's label and makes the next refresh scroll to that item. The
 * rows also highlight the item through ItemId. OnRegister clears the tab and item state each time
 * the window is registered.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ItemPopWindow : DoWindow
    {
        private ItemPopComponent component;
        private ToggleGroupEX labelToggleGroup;
        private NormalLoopScrollCellList item_Grp;
        /// <summary>
        /// Index of the selected tab. -1 means none, so the next tab turned on always refreshes.
        /// </summary>
        private int curSubId = -1;
        public int ItemId {get; private set;}
        /// <summary>
        /// Set by SwitchView and cleared by the first RefreshItem that finds a list, so the scroll
        /// to ItemId happens only once.
        /// </summary>
        private bool move;
        
        public ItemPopWindow()
        {
            LoadViewPrefab("ItemPop/ItemPop.prefab");
        }

        protected override void OnInited()
        {
            component = new ItemPopComponent(Transform);
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<ToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            item_Grp = component.item_Grp.GetComponent<NormalLoopScrollCellList>();
            // Each row gets this window so it can load textures and compare its id with ItemId.
            item_Grp.SetItemLogicDelegate(() => { return new ItemElement(this); });
            base.OnInited();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea , component.container.GetComponent<RectTransform>());
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("道具");
            // Expects at least three tab children; the label range 0..2 used in SwitchView matches
            // these indices.
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("常规");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("副本");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("培养");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            item_Grp.Clear(true);
            GameObjectUtil.SetActive(component.mark, false);
        }

        protected override void OnRegister()
        {
            InitBtnEvents();
            ItemId = -1;
            curSubId = -1;
            // With curSubId at -1 and all toggles off, no list is filled until a tab is switched
            // on.
            labelToggleGroup.SetAllTogglesOff(true);
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        //页签按钮
        private void OnChildSwitch(int index , bool isOn, object obj)
        {
            // Off events, and re-selecting the tab that is already current, do nothing.
            if (index == curSubId && isOn) return;

            if (isOn)
            {
                curSubId = index;
                RefreshItem();
            }
        }
        
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Without data, the current tab and list are kept.
            if(data == null) return;

            // data must be a boxed int item id.
            ItemId = (int) data;
            move = true;
            var db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ItemId);
            // Labels outside 0..2 fall back to the first tab; for example, label 5 selects tab 0.
            var type = db.label > -1 && db.label < 3 ? db.label : 0;
            labelToggleGroup.childs[type].isOn = true;
        }
        
        private void RefreshItem()
        {
            // A tab with no entry in ItemShowDic leaves the list as it was.
            if (ManagedSingleton<BagData>.Ins.ItemShowDic.TryGetValue(curSubId, out List<ItemBaseDB> list))
            {
                item_Grp.SetDataList(list);
                if (move && ItemId != -1)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i].id == ItemId)
                        {
                            // Scrolls so the matching row sits at the top. If no row matches,
                            // nothing scrolls, but move is still cleared.
                            item_Grp.MoveToCell(i, Alignment.Top);
                            break;
                        }
                    }
                    move = false;
                }
            }
        }

        private void InitBtnEvents()
        {
            // Clicking the background mark also closes the window.
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
        }
    }
}

/*
 * Reward popup window that shows a title, tip, description and a scrolling list of prize items.
 * OnInited wraps the prefab in its component and gives the prize list a factory that creates a
 * PrizeItem for each cell. SwitchView fills the texts from a Data object, merges item entries that
 * share an Id before handing them to the list, and starts an effect on the effect anchor. Clicking
 * the mask closes the window. Hiding the window releases that effect and clears the list, so the
 * next SwitchView starts fresh.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class FastKillPrizeWindow : Window
    {
        FastKillPrizePopComponent component;
        /// <summary>
        /// Payload SwitchView expects. itemData may hold several entries for the same item Id,
        /// which MergeData collapses into one.
        /// </summary>
        public class Data
        {
            public string title;
            public string tip;
            public string des;
            public List<CommonItemData> itemData;
        }
        LoopScrollCellList scrollView;

        Effect effect;

        public FastKillPrizeWindow() : base() { LoadViewPrefab("Common/FastKillPrizePop.prefab"); }

        protected override void OnInited()
        {
            base.OnInited();
            component = new FastKillPrizePopComponent(Transform);
            scrollView = component.prizeGroup.GetComponent<LoopScrollCellList>();
            // Each cell gets its own PrizeItem holding this window, so the cell can load textures
            // through the window.
            scrollView.SetItemLogicDelegate(delegate() { return new PrizeItem(this); });
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            component.mark.OnClickEvent = Close;
        }
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform scanRt = component.light.GetComponent<RectTransform>();
            // Height becomes half the window height plus the light's anchored y plus the bottom
            // inset. For example, a 1600-tall window, a y of -200 and an inset of 50 give 800 -
            // 200 + 50 = 650, while the width is kept.
            float offset = RectTransform.rect.height / 2 + scanRt.anchoredPosition.y + botHeight;
            scanRt.sizeDelta = new Vector2(scanRt.sizeDelta.x, offset);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // effect is only set by a SwitchView that has data, so it may still be null here.
            effect?.Release();
            scrollView.Clear(true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // With null data no text is filled, the list stays as it was and no effect is started.
            if (data != null)
            {
                // data must be a Data instance, since the as cast yields null for any other type.
                Data inst = data as Data;
                component.titleTxt.text = inst.title;
                component.tip.text = inst.tip;
                component.des.text = inst.des;
                scrollView.SetDataList(MergeData(inst.itemData));
                // The returned handle is kept so OnHide can release it.
                effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
            }
        }

        /// <summary>
        /// 合并物品表
        /// </summary>
        public List<CommonItemData> MergeData(List<CommonItemData> lst)
        {
            // A null or empty list is returned as it is, not replaced by a new list.
            if (lst == null || lst.Count == 0)
            {
                return lst;
            }
            List<CommonItemData> newLst = new List<CommonItemData>();
            // Id2Index maps an item Id to its slot in newLst, so later duplicates are added into
            // that entry and first-seen order is kept.
            Dictionary<int, int> Id2Index = new Dictionary<int, int>();
            for (int i = 0; i < lst.Count; i++)
            {
                CommonItemData data = lst[i];
                int id = data.Id;
                if (Id2Index.ContainsKey(id))
                {
                    // Folds the duplicate into the stored entry with CommonItemData's + operator.
                    // For example, entries [A, B, A] give [A+A, B].
                    newLst[Id2Index[id]] += data;
                }
                else
                {
                    Id2Index.Add(id, newLst.Count);
                    // Stores a CommonItemData constructed from data, not data itself, and records
                    // its index before adding.
                    newLst.Add(new CommonItemData(data));
                }
            }
            return newLst;
        }



        /// <summary>
        /// Cell for one merged prize item. It shows the icon, a quality frame, either a quality
        /// sprite (for actor and card items) or a rank number (for other items), and the count.
        /// </summary>
        class PrizeItem : LoopScrollCellItemDelegate
        {
            private PrizeItemComponent component;
            private BaseView view;

            public PrizeItem(BaseView view)
            {
                this.view = view;
            }

            public override void Initialize(LoopScrollCellItem item, Transform transform)
            {
                base.Initialize(item, transform);
                component = new PrizeItemComponent(transform);
                // This effect plays once, when the cell is created, not on every SetData.
                EffectUtils.PlayEffect(2100009, component.prizeIcon.transform, Vector3.zero);
            }

            public override void SetData(object data)
            {
                base.SetData(data);
                if (data != null)
                {
                    CommonItemData inst = data as CommonItemData;

                    // 物品icon
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + inst.ItemBaseDB.icon, component.prizeIcon);

                    // 品质
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(inst.ItemBaseDB.quality), component.mTransform.GetComponent<Image>());

                    // actor_Qua is shown only for AddActorItem and Card items, the same test the
                    // branch below uses.
                    GameObjectUtil.SetActive(component.actor_Qua.gameObject, inst.ItemBaseDB.itemType == ItemType.AddActorItem || inst.ItemBaseDB.itemType == ItemType.Card);

                    if(inst.ItemBaseDB.itemType == ItemType.AddActorItem || inst.ItemBaseDB.itemType == ItemType.Card)
                    {
                        // These types show their quality through actor_Qua, so the rank text is
                        // hidden.
                        GameObjectUtil.SetActive(component.quaTxt, false);
                        component.actor_Qua.text = UIConfigure.GetSpriteByQua(inst.ItemBaseDB.quality);
                    }
                    else
                    {
                        // 角色|技能  显示阶级数字
                        if (!string.IsNullOrEmpty(inst.JieLevel))
                        {
                            GameObjectUtil.SetActive(component.quaTxt, true);
                            component.quaTxt.text = UIConfigure.NumToSprite(inst.JieLevel, inst.ItemBaseDB.quality);
                        }
                        else
                        {
                            // Items with an empty JieLevel show no rank text.
                            GameObjectUtil.SetActive(component.quaTxt, false);
                        }
                    }
                    // The count text comes from the item's own GetNumStr.
                    component.prizeNum.text = inst.GetNumStr();
                }
            }
        }
    }
}

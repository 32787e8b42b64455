/*
 * Shows one named group of pack items as a grid of pooled ShopPackLayoutItem cells, sized to its
 * content. SetData reads the items from prize.Item between shopGroup.startIdx and endIdx, reuses
 * or creates cells in order, and hides any it does not need. It then rebuilds the grid and widens
 * the group to fit. SetActive and OnClear pass through to the cells, so every cell releases its
 * quality effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using SuperScrollView;

namespace HotUpdate.Play
{
	public class ShopPackGoodsItem
	{
		private ShopPackGoodsItemComponent component;
		private GameObject itemObj;
		private BaseView view;

        /// <summary>
        /// Cell pool that only grows; entry k shows the k-th valid item of the current group, and
        /// entries past the valid count stay hidden.
        /// </summary>
        private List<ShopPackLayoutItem> layoutItems = new List<ShopPackLayoutItem>();

        public ShopPackGoodsItem(BaseView view, Transform transform, GameObject itemObj)
        {
            this.view = view;
            component = new ShopPackGoodsItemComponent(transform);
            GameObjectUtil.SetActive(component.lightIma, false);
            this.itemObj = itemObj;
        }

        /// <summary>
        /// OnClear runs on both show and hide, so cell effects are released each time, and SetData
        /// must follow to bring them back.
        /// </summary>
        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
            this.OnClear();
        }

        public void OnClear()
        {
            foreach (var item in this.layoutItems)
            {
                item.OnClear();
            }
        }

        public void SetAsLastSibling()
        {
            component.mTransform.SetAsLastSibling();
        }


        public void SetData(ShopGroup shopGroup, PrizeProto prize)
        {
            GridLayoutGroup layoutGroup = component.itemLayout.GetComponent<GridLayoutGroup>();
            // Both indices are inclusive, e.g. startIdx 2 and endIdx 6 give 5 items.
            int groupCount = shopGroup.endIdx - shopGroup.startIdx + 1;
            if (groupCount > 3)
            {
                // For more than three items the grid splits into two lines, e.g. 5 items gives
                // Ceiling(2.5) = 3 per constraint line; a named group is also moved up by 25.
                layoutGroup.constraintCount = (int) Math.Ceiling((double) groupCount / 2);
                Vector2 vector2 = String.IsNullOrEmpty(shopGroup.name) ? Vector2.zero : new Vector2(0, 25);
                layoutGroup.GetComponent<RectTransform>().anchoredPosition = vector2;
            }
            else
            {
                layoutGroup.constraintCount = groupCount;
                layoutGroup.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            //将现有物品界面全部设置不可见
            foreach (var item in this.layoutItems)
            {
                item.SetActive(false);
            }
            int index = 0;
            for (int i = shopGroup.startIdx; i <= shopGroup.endIdx; i++)
            {
                // A new cell is created whenever the slot for the next valid item does not exist
                // yet, and it is scaled to one.
                if (layoutItems.Count < index + 1)
                {
                    GameObject go = GameObject.Instantiate(itemObj, layoutGroup.transform);
                    go.transform.localScale = Vector3.one;
                    layoutItems.Add(new ShopPackLayoutItem(this.view, go.transform));
                }
                // An index past prize.Item is logged and skipped without advancing index, so later
                // valid items still fill the slots in order.
                if (i >= prize.Item.Count)
                {
                    AOT.LogUtil.LogError("前端商品分组配置越界");
                }
                else
                {
                    var item = prize.Item[i];
                    layoutItems[index].SetActive(true);
                    // A group with exactly one item draws it in the large single-item layout.
                    layoutItems[index].SetData(item, groupCount == 1);
                    index++;
                }
            }
            component.goodsName.text = Lang.Ins.DBGet(shopGroup.name);
            // The grid is rebuilt at once so its rect width below reflects the cells just shown,
            // not the previous layout.
            LayoutRebuilder.ForceRebuildLayoutImmediate(layoutGroup.GetComponent<RectTransform>());

            RectTransform rect = component.mTransform as RectTransform;
            Vector2 size = rect.sizeDelta;
            float itemLayout = layoutGroup.GetComponent<RectTransform>().rect.width;
            float goodsName = component.goodsName.GetComponent<RectTransform>().rect.width;
            // The group is as wide as the wider of grid and name, but never narrower than 160.
            size.x = Mathf.Max(itemLayout, goodsName, 160);
            rect.sizeDelta = size;
            PlayAmin();
        }

        private void PlayAmin()
		{
		}
	}
}

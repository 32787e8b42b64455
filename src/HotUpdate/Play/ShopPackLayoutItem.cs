/*
 * Draws one item cell inside a pack group: its icon, a quality background, a count label and, for
 * purple quality or higher, a looping quality effect. SetData switches between a large single-item
 * layout and a compact one. OnClear releases the effect, and clicking the cell opens the item
 * popup for the last item set.
 */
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
	public class ShopPackLayoutItem
	{
		private ShopPackLayoutItemComponent component;
		private BaseView view;
		/// <summary>
		/// Handle returned by EffectUtils.PlayEffecting; it stays null for cells below purple
		/// quality and after OnClear.
		/// </summary>
		private Effect effect;
		/// <summary>
		/// Kept so OnClickItem opens the popup for the item shown now.
		/// </summary>
		private ItemProto itemProto;

        public ShopPackLayoutItem(BaseView view, Transform transform)
        {
            this.view = view;
            component = new ShopPackLayoutItemComponent(transform);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public void OnClear()
        {
            effect?.Release();
            effect = null;
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
        }

        public void SetData(ItemProto itemProto, bool single)
        {
            this.itemProto = itemProto;
            ItemBaseDB itemDB = BagData.Ins.GetItemBaseDB(itemProto.Id);
            // An id missing from BagData is logged, and the icon, background and effect are left
            // as they were.
            if (itemDB != null)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.itemIcon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), component.itemBg);
                // Only qualities at or above Purple get an effect, chosen by UIConfigure for the
                // quality value.
                if (itemDB.quality >= (int) ItemQuality.Purple)
                {
                    int quaEffect = UIConfigure.GetItemBgEffectByQuality(itemDB.quality);
                    this.effect = EffectUtils.PlayEffecting(quaEffect, component.itemBg.transform, Vector3.zero,
                        effect =>
                        {
                            // The callback scales the effect to match the cell layout: 0.9 for a
                            // single item and 0.65 otherwise.
                            effect.EffTrans.localScale = Vector3.one * (single ? 0.9f : 0.65f);
                        });
                }
            }
            else
            {
                AOT.LogUtil.LogError($"商城礼包找不到物品id={itemProto.Id}");
            }


            // A single item gets a 100 background with a 90 icon and the count at -45; otherwise
            // the sizes are 72 and 65 with the count at -25.
            if (single)
            {
                component.itemBg.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
                component.itemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(90, 90);
                component.itemCount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -45);
            }
            else
            {
                component.itemBg.GetComponent<RectTransform>().sizeDelta = new Vector2(72, 72);
                component.itemIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(65, 65);
                component.itemCount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -25);
            }

            // The count always shows as x followed by the number, e.g. x5.
            component.itemCount.text = $"x{itemProto.Count}";
        }

        private void OnClickItem()
        {
            TipsUtils.OpenCommonItemPop(itemProto.Id);
        }
    }
}

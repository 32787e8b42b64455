/*
 * Cell for one conversion result. It shows the source item's frame, icon and count, and beside it
 * the first prize in the result's prizeList with its frame, icon and amount. The data is a
 * MagicWeaponTransformPrizePopWindow.PrizeData handed in by the scroll.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	public class MagicWeaponTransformPrizeItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
	{
		/// <summary>
		/// 成员变量
		/// </summary>
		private MagicWeaponTransformItemComponent component;
		private HotUpdate.UI.BaseView view;
		public MagicWeaponTransformPrizeItem(HotUpdate.UI.BaseView view)
		{
			this.view = view;
		}

		public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			component = new MagicWeaponTransformItemComponent(transform);
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			// Null data leaves the cell as it was.
			if (data!=null)
			{
				//sourceId,sourceCount,prizeList
				MagicWeaponTransformPrizePopWindow.PrizeData prize = data as MagicWeaponTransformPrizePopWindow.PrizeData;
				var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prize.sourceItemId);
				view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.sourceItem.GetComponent<Image>());
				view.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.sourceIcon);
				component.sourceNumTxt.text = string.Format("x{0}", prize.sourceCount);
				// Only the first prize is shown, so prizeList needs at least one entry.
				CommonItemData data1 = prize.prizeList[0];
				view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(data1.ItemBaseDB.quality), component.targetItem.GetComponent<Image>());
				view.LoadTex2d(UIAssetDefine.AtLoadItem + data1.ItemBaseDB.icon, component.targetIcon);
				component.targetNumTxt.text = data1.GetNumStr();
			}
		}
	}
}

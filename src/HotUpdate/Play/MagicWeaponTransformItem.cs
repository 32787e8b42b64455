/*
 * Cell for one selectable item in the transform pop-up window's list, showing its quality frame,
 * icon and owned count. Its selected state starts from the window's selectedIdList and changes by
 * click through the window. The window can also set it directly for select-all. RefreshStatus
 * shows the mask and check images only while the cell is selected.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	public class MagicWeaponTransformItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
	{
		/// <summary>
		/// 成员变量
		/// </summary>
		private Image quaImg, iconImg;
		private GameObject mask, getImg;
		private Text numTxt;
		private MagicWeaponTransformPopWindow view;
		private int itemId;
		private bool isSelected;
		public MagicWeaponTransformItem(MagicWeaponTransformPopWindow view)
		{
			this.view = view;
		}

		public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			quaImg = transform.GetComponent<Image>();
			iconImg = transform.Find("cost_icon_img").GetComponent<Image>();
			mask = transform.Find("cost_mask_img").gameObject;
			getImg = transform.Find("select_img").gameObject;
			numTxt = transform.Find("num_txt").GetComponent<Text>();
			transform.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = OnSelectedOrNot;
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			// Data is the item id as a boxed int.
			itemId = (int)data;
			var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
			view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), quaImg);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, iconImg);
			numTxt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId).ToString();
			isSelected = view.selectedIdList.Contains(itemId);
			RefreshStatus();
		}

		private void RefreshStatus()
		{
			GameObjectUtil.SetActive(mask, isSelected);
			GameObjectUtil.SetActive(getImg, isSelected);
		}

		private void OnSelectedOrNot()
		{
			// The window toggles the id in its own selection and returns the new state, so the
			// cell follows the window.
			isSelected = view.SelectedOrNotItem(itemId);
			RefreshStatus();
		}

		/// <summary>
		/// Sets only this cell's display state; the window's selectedIdList is not touched here.
		/// </summary>
		public void SelectAllOrNot(bool isSelected)
		{
			this.isSelected = isSelected;
			RefreshStatus();
		}
	}
}

/*
 * Shows the player's magic weapons that are active or can be composed, in a looping scroll list
 * whose cells are MagicWeaponItem objects. On show, LoadItem fetches the list from MagicWeaponData
 * and shows either the empty text or the scroll. It sorts the list, hands it to the scroll and
 * scrolls to the first entry flagged IsHD. The event handlers added in OnRegister are removed in
 * OnUnRegister. Activation rebuilds the list and plays an effect on the matching cell. Upgrade
 * events only redraw the cells. A bag change rebuilds the list only when its length differs.
 */
using AOT;
using HotUpdate.Event;
using System.Linq;
using UnityEngine;
namespace HotUpdate.Play
{
	/// <summary>
	/// 法宝背包界面
	/// </summary>
	public class MagicWeaponBagView : UIView
	{
		/// <summary>
		/// 成员变量
		/// </summary>
		private MagicWeaponBagComponent component;
		private GameObject itemObj;
		private HotUpdate.UIExtern.LoopScrollCellList magicScroll;
		const int Offset = 10;
		public MagicWeaponBagView()
		{
			LoadViewPrefab("MagicWeapon/MagicWeaponBag.prefab");
			LoadItemPrefab<GameObject>("UI/MagicWeapon/Item/MagicWeaponItem.prefab",(asset) => {itemObj = asset;});
		}
		protected override void OnInited()
		{
			base.OnInited();
			component = new MagicWeaponBagComponent(Transform);
			magicScroll = component.magic_scroll.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
			// Each cell gets a MagicWeaponItem bound to this view; the item checks that its view
			// is a MagicWeaponBagView to choose HD registration, background and full scale.
			magicScroll.SetItemLogicDelegate(() =>
			{
				return new MagicWeaponItem(this);
			});
		}
		protected override void OnShow()
		{
			base.OnShow();
			// With both offsets at zero, the rect's edges sit on its anchors.
			RectTransform.offsetMax = Vector3.zero;
			RectTransform.offsetMin = Vector3.zero;
			LoadItem();
		}
		protected override void OnRegister()
		{
			base.OnRegister();
			// OnUnRegister must remove these same six pairs; a handler added here and not removed
			// there stays subscribed after the view unregisters.
			Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostItemChange);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ActiveOk, OnRefresh);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_FragmentTransfromOk,OnRefreshScroll);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnRefreshScroll);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_StarUpgradeOk, OnRefreshScroll);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_SublimationUpgradeOk, OnRefreshScroll);
		}

		protected override void OnUnRegister()
		{
			Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostItemChange);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ActiveOk, OnRefresh);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_FragmentTransfromOk, OnRefreshScroll);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnRefreshScroll);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_StarUpgradeOk, OnRefreshScroll);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_SublimationUpgradeOk, OnRefreshScroll);
			base.OnUnRegister();
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.empty_txt.text = Singleton<Lang>.Ins.Get("法宝目前空空的……");
		}

		protected override void OnHide()
		{
			// The scroll is cleared on hide, and the next OnShow rebuilds it through LoadItem.
			magicScroll.Clear();
			base.OnHide();
		}
		/// <summary>
		/// 加载法宝item
		/// </summary>
		private void LoadItem()
		{
			var temp = ManagedSingleton<MagicWeaponData>.Ins.GetAllActiveOrCanComposeInfo();
			// Both are hidden first, so that exactly one of them is turned back on below.
			GameObjectUtil.SetActive(component.empty_txt, false);
			GameObjectUtil.SetActive(component.magic_scroll, false);
			if (temp.Count <= 0)
			{
				GameObjectUtil.SetActive(component.empty_txt, true);
				return;
			}
			GameObjectUtil.SetActive(component.magic_scroll, true);
			//排序 是否可以合成-》是否已激活-》法宝品质-》法宝ID
			temp = temp.OrderByDescending(x=>x.IsCanComposeItem).ThenByDescending(x=>x.IsActive).ThenByDescending(x => x.Db.quality).ThenBy(x => x.Id).ToList();
			magicScroll.SetDataList(temp);
			// If no entry is flagged IsHD, hdIndex stays 0 and the scroll goes to the first cell.
			int hdIndex = 0;
			for (int i = 0; i < temp.Count; i++)
			{
				if (temp[i].IsHD)
				{
					hdIndex = i;
					break;
				}
			}
			magicScroll.SrollToCell(hdIndex, 5000);
		}

		/// <summary>
		/// 刷新
		/// </summary>
		/// <param name="data"></param>
		private void OnRefresh(object data)
		{
			Refresh();
			// Event data must be the weapon Id as a boxed int; any other type makes this cast
			// throw.
			int id = (int)data;
			// The effect lookup is deferred 0.1 seconds, so it runs after the Refresh above has
			// handed the scroll its new data list.
			Timer.Once(0.1f, () =>
			{
				OnCreateEffect(id);
			});
		}

		private void OnCreateEffect(int id)
		{
			// Any cell delegate returned by the scroll whose Id matches the activated weapon plays
			// the effect under its "effect_parent" child.
			var items = magicScroll.GetAllChildCellItemDelegate();
			foreach (var item in items)
			{
				if ((item as MagicWeaponItem).Id == id)
				{
					EffectUtils.PlayEffect(2100009, item.Transform.Find("effect_parent").transform, Vector3.zero);
				}
			}
		}
		/// <summary>
		/// Works like LoadItem, with two differences. It does not scroll while the details window
		/// is open. It scrolls only when an IsHD entry exists, with no fall-back to index 0.
		/// </summary>
		private void Refresh(int speed = 5000)
		{
			var temp = ManagedSingleton<MagicWeaponData>.Ins.GetAllActiveOrCanComposeInfo();
			GameObjectUtil.SetActive(component.empty_txt, false);
			GameObjectUtil.SetActive(component.magic_scroll, false);
			if (temp.Count <= 0)
			{
				GameObjectUtil.SetActive(component.empty_txt, true);
				return;
			}
			GameObjectUtil.SetActive(component.magic_scroll, true);
			//排序
			temp = temp.OrderByDescending(x => x.IsCanComposeItem).ThenByDescending(x=>x.IsActive).ThenByDescending(x => x.Db.quality).ThenBy(x => x.Id).ToList();
			magicScroll.SetDataList(temp);
			if (Singleton<WindowManager>.Ins.IsShowed<MagicWeaponDetailsWindow>())
				return;
			int curIdx = magicScroll.GetAllCellItemDelegate()[0].CellIdx;
			int hdIndex = 0;
			for (int i = 0; i < temp.Count; i++)
			{
				if (temp[i].IsHD)
				{
					hdIndex = i;
					magicScroll.SrollToCell(hdIndex, speed);
					break;
				}
			}
		}

		/// <summary>
		/// Redraws the cells against the current data list without re-fetching, re-sorting or
		/// changing the count.
		/// </summary>
		private void OnRefreshScroll()
		{
			magicScroll.RefreshScrollList();
		}

		private void OnCostItemChange(object data)
		{
			// Only bag changes that ChechCost accepts go any further.
			if (ManagedSingleton<MagicWeaponData>.Ins.ChechCost(data, true))
			{
				var temp = ManagedSingleton<MagicWeaponData>.Ins.GetAllActiveOrCanComposeInfo();
				if (magicScroll.DataList == null)
				{
					Refresh();
					return;
				}
				// A change in count means weapons joined or left the list (for example 4 before
				// and 5 now), so the list is rebuilt and re-sorted; otherwise the cells are only
				// redrawn.
				if (magicScroll.DataList.Count != temp.Count)
				{
					Refresh();
					return;
				}
				magicScroll.RefreshScrollList();
			}
		}
	}
}

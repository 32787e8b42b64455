/*
 * Drives one cell of a looping scroll list that sells a shop commodity. SetData takes a
 * MysteriousCommodityInfo and splits its config into a prize and an optional cost. Refresh then
 * redraws the icons, the remaining-count text and the sold-out, priced or free state. Clicking the
 * cell checks the purchase caps and the player's stock, then sends a buy request, and the buy-ok
 * and config-ok events redraw the cell. Its red-dot node is keyed by the commodity's shop type and
 * id, so SetData must run before OnRegister, and the same commodity must still be set at
 * OnUnRegister.
 */
using System;


using System.Collections.Generic;

using AOT;

using DG.Tweening;

using HotUpdate.Event;

using HotUpdate.UI;

using HotUpdate.UIExtern;

using Proto;

using UnityEngine;

using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ArenaShopItem : LoopScrollCellItemDelegate
	{
		private ArenaShopItemComponent component;
		private BaseView view;
		private Transform transform;
		private MysteriousCommodityInfo commodityInfo;
		public CommonItemData prizeItemData;
		public CommonItemData costItemData;
		/// <summary>
		/// Copy of commodityInfo.buyTimes taken at each Refresh; the sold-out display and the
		/// limitCount check in OnClickBuy compare against it.
		/// </summary>
		private int buyCount;

		public ArenaShopItem(BaseView view)
		{
			this.view = view;
		}

		public override void Initialize(LoopScrollCellItem item, Transform trans)
		{
			base.Initialize(item, trans);
			this.transform = trans;
			component = new ArenaShopItemComponent(transform);
			// The whole cell root acts as the buy button, while the item icon gets its own handler
			// in Refresh that opens the item tip instead of buying.
			component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickBuy;
		}

		public override void OnRegister()
		{
			base.OnRegister();
			Singleton<EventModule>.Ins.WatchEvent(EventId.MysteriousShopBuyOk, OnShopBuyOk);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MysteriousShopCfgGetOk, Refresh);
			// Reads commodityInfo, so this throws if OnRegister runs before SetData has set it.
			Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(99, commodityInfo.shopType, commodityInfo.id), component.hD.gameObject);
		}

		public override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MysteriousShopBuyOk, OnShopBuyOk);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MysteriousShopCfgGetOk, Refresh);
			// The id must be built from the same commodity that OnRegister used, or a different
			// node would be released.
			Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(99, commodityInfo.shopType, commodityInfo.id), false);
		}

		public override void SetData(System.Object data)
		{
			// The as-cast gives null for any other type, and the next line would then throw.
			commodityInfo = data as MysteriousCommodityInfo;
			// Only the first prize entry is shown; the prize proto must yield at least one entry
			// or the index throws.
			prizeItemData = CommonUtil.GetPrizeItemData(commodityInfo.config.prizeProto)[0];
			List<CommonItemData> costitemdatalist = CommonUtil.GetPrizeItemData(commodityInfo.config.costProto);
			// Reset so a recycled cell that last showed a priced item does not keep its old cost;
			// null marks the commodity as free in Refresh and OnClickBuy.
			costItemData = null;

			if (costitemdatalist.Count > 0)
			{
				costItemData = costitemdatalist[0];
			}

			Refresh();
		}

		private void Refresh()
		{
			buyCount = commodityInfo.buyTimes;
			view.LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData.ItemBaseDB.icon, component.itemIcon.image);
			view.LoadTex2d(UIAssetDefine.AtLoadArena + GetShopBg(prizeItemData.ItemBaseDB.quality), component.bg);

			component.itemIcon.OnClickEvent = () =>
			{
				TipsUtils.OpenCommonItemPop(prizeItemData.ItemBaseDB.id, null);
			};

			component.itemNum.text = prizeItemData.GetNumStr();
			// The counter is visible when either a purchase cap or a free quota is configured;
			// zero in both means no counter.
			GameObjectUtil.SetActive(component.limitTxt, (commodityInfo.config.limitCount != 0 || commodityInfo.config.freeTimes != 0));

			// Shows remaining over cap, for example limitCount 5 and buyCount 2 gives "3/5".
			if (commodityInfo.config.limitCount != 0)
			{
				component.limitTxt.text = string.Format("{0}/{1}", commodityInfo.config.limitCount - buyCount, commodityInfo.config.limitCount);
			}

			// When both caps are nonzero this second write wins, so the text shows the free quota.
			if (commodityInfo.config.freeTimes != 0)
			{
				component.limitTxt.text = string.Format("{0}/{1}", commodityInfo.config.freeTimes - buyCount, commodityInfo.config.freeTimes);
			}

			// A nonzero cap that has been reached makes the item sold out, for example freeTimes 3
			// and buyCount 3. The branch hides the cost and advert widgets and returns before the
			// priced or free layout is applied.
			if ((commodityInfo.config.limitCount != 0 && buyCount >= commodityInfo.config.limitCount) || (commodityInfo.config.freeTimes != 0 && buyCount >= commodityInfo.config.freeTimes))
			{
				GameObjectUtil.SetActive(component.overTxt, true);
				GameObjectUtil.SetActive(component.costIcon, false);
				GameObjectUtil.SetActive(component.costNum, false);
				GameObjectUtil.SetActive(component.mask, true);
				GameObjectUtil.SetActive(component.advertIcon, false);
				GameObjectUtil.SetActive(component.advertTxt, false);
				component.overTxt.text = Singleton<Lang>.Ins.Get("售罄");

				return;
			}

			GameObjectUtil.SetActive(component.mask, false);
			GameObjectUtil.SetActive(component.costIcon, costItemData != null);
			GameObjectUtil.SetActive(component.costNum, costItemData != null);

			// A priced item shows the cost icon and amount and hides the advert and label widgets.
			if (costItemData != null)
			{
				GameObjectUtil.SetActive(component.overTxt, false);
				GameObjectUtil.SetActive(component.advertIcon, false);
				GameObjectUtil.SetActive(component.advertTxt, false);
				view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costItemData.Id).icon, component.costIcon);
				component.costNum.text = costItemData.GetNumStr();
			}
			else
			{
				// With no cost, a positive adId shows the advert icon and text, otherwise the same
				// label goes into overTxt.
				GameObjectUtil.SetActive(component.advertIcon, commodityInfo.config.adId > 0);
				GameObjectUtil.SetActive(component.advertTxt, commodityInfo.config.adId > 0);
				GameObjectUtil.SetActive(component.overTxt, commodityInfo.config.adId == 0);

				if (commodityInfo.config.adId > 0)
				{
					component.advertTxt.text = Singleton<Lang>.Ins.Get("免费");
				}
				else
				{
					component.overTxt.text = Singleton<Lang>.Ins.Get("免费");
				}
			}
		}

		public void DoOverturn()
		{
			// Turns to 90 degrees over 0.2 seconds, snaps to -90, then turns back to 0 over
			// another 0.2 seconds, so the second half comes in from the opposite side and reads as
			// a full flip rather than a reversal.
			component.trans.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
			{
				component.trans.transform.localRotation = Quaternion.Euler(0, -90, 0);
				component.trans.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
			});
		}

		/// <summary>
		/// Maps quality 0 through 5 to a background texture name; any other quality falls to the
		/// default.
		/// </summary>
		private string GetShopBg(int quality)
		{
			switch (quality)
			{
				case 0:
					return "icon_jjc_sddibai.png";

				case 1:
					return "icon_jjc_sddilv.png";

				case 2:
					return "icon_jjc_sddilan.png";

				case 3:
					return "icon_jjc_sddizi.png";

				case 4:
					return "icon_jjc_sddicheng.png";

				case 5:
					return "icon_jjc_sddihong.png";

				default:
					return "icon_jjc_sddibai";
			}
		}

		private void OnClickBuy()
		{
			// Applies the same caps as Refresh; a capped item shows a tip and sends nothing.
			if ((commodityInfo.config.limitCount != 0 && buyCount >= commodityInfo.config.limitCount) || (commodityInfo.config.freeTimes != 0 && commodityInfo.buyTimes >= commodityInfo.config.freeTimes))
			{
				TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("物品已达购买上限"));
				return;
			}

			// Free items skip the stock check; if the player cannot cover the cost, the request is
			// not sent.
			if ((costItemData != null) && !TipsUtils.CheckItemEnough(costItemData.Id, costItemData.GetNum(), true, Singleton<Lang>.Ins.Get("{0}不足，无法购买")))
			{
				return;
			}

			// The server reply arrives as the MysteriousShopBuyOk event, which OnShopBuyOk
			// handles.
			BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopBuy(1, commodityInfo.id, 1);
		}

		private void OnShopBuyOk(object data)
		{
			// Compares by reference, so only the cell holding this exact info object redraws and
			// every other cell ignores the event.
			if ((data as MysteriousCommodityInfo) == commodityInfo)
			{
				Refresh();
			}
		}
	}
}

/*
 * Drives one commodity tile in the high-arena shop, using the guild shop component layout. SetData
 * shows the tile, watches Shop_Commodity_Buy_Ok and draws through LoadData. LoadData reads the
 * first cost pair, the purchase limit and the history to choose a sold-out or buyable look and the
 * cost color. Clicking the tile buys one unit after the limit and currency checks. The buy-ok
 * event fully redraws this tile when its id matches; otherwise it only rechecks affordability.
 * Clear removes the event subscription made in SetData.
 */
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class HighArenaShopItem
	{
		private GuildShopItemComponent component;
		/// <summary>
		/// Units already bought, taken from the purchase history; read again by OnBtnBuy.
		/// </summary>
		private int buyCount;
		private int costCount;
		private int costId;
		private BaseView win;
		private CommodityInfo info;

		public HighArenaShopItem(Transform transform, BaseView win)
		{
			this.win = win;
			component = new GuildShopItemComponent(transform);
			component.itemBg.OnClickEvent = OnBtnOpenItemPop;
			component.mTransform.GetComponent<S3Button>().OnClickEvent = OnBtnBuy;
		}

		public void Clear()
		{
			EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
		}

		public void SetActive(bool isActive)
		{
			GameObjectUtil.SetActive(component.mTransform, isActive);
		}

		public void SetData(CommodityInfo info)
		{
			GameObjectUtil.SetActive(component.mTransform, true);
			EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
			this.info = info;
			LoadData();
		}

		private void LoadData()
		{
			// Missing cost types log an error and stop drawing.
			if (info.config.costTypes == null)
			{
				AOT.LogUtil.LogError($"消耗类型配置错误， id={info.config.proto.Id}");
				return;
			}
			// Only the first cost pair is used: [0][0] is the currency id and [0][1] the amount.
			costId = info.config.costTypes[0][0];
			costCount = info.config.costTypes[0][1];
			bool flag = true;
			// limitType 0 hides the limit text. Otherwise the text shows remaining/limit. Example:
			// limit 5 with 2 bought shows 3/5, and 5 bought marks the tile sold out.
			if (info.config.limitType != 0)
			{
				GameObjectUtil.SetActive(component.limitTxt, true);
				// Reset first, so a missing history counts as nothing bought.
				buyCount = 0;
				if (info.historyProto != null)
				{
					buyCount = info.historyProto.Count;
				}
				component.limitTxt.text = $"{info.config.limitCount - buyCount}/{info.config.limitCount}";
				if (buyCount >= info.config.limitCount)
				{
					flag = false;
				}
			}
			else
			{
				GameObjectUtil.SetActive(component.limitTxt, false);
			}
			if (flag)
			{
				GameObjectUtil.SetActive(component.overTxt, false);
				GameObjectUtil.SetActive(component.costIcon, true);
				GameObjectUtil.SetActive(component.costNum, true);
				GameObjectUtil.SetActive(component.mask, false);
				component.itemIcon.Gray(false);
				win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(CurrencyUtil.GetCurrencyCount(costId)).icon, component.costIcon);
				// When the held amount is below the cost, the cost turns red and the bgOn
				// highlight hides.
				if (costCount > ManagedSingleton<BagData>.Ins.GetValues(CurrencyUtil.GetCurrencyCount(costId)))
				{
					GameObjectUtil.SetActive(component.bgOn, false);
					component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount), ColorUtil.EColor.RED) ?? "";
				}
				else
				{
					GameObjectUtil.SetActive(component.bgOn, true);
					component.costNum.text = BigInt.ToString(costCount);
				}
			}
			else
			{
				GameObjectUtil.SetActive(component.costIcon, false);
				GameObjectUtil.SetActive(component.costNum, false);
				GameObjectUtil.SetActive(component.bgOn, false);
				GameObjectUtil.SetActive(component.overTxt, true);
				GameObjectUtil.SetActive(component.mask, true);
				component.itemIcon.Gray(true);
				component.overTxt.text = Lang.Ins.Get("售罄");
			}
			// The quality frame, icon and count come from the first prize item only.
			ItemBaseDB itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.config.prizeItemDatas[0].Id);
			win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), component.itemBg.image);
			win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.itemIcon);
			component.itemNum.text = info.config.prizeItemDatas[0].GetNumStr();
		}

		private void OnBtnBuy()
		{
			// limitCount 0 skips the limit check.
			if (info.config.limitCount != 0 && buyCount >= info.config.limitCount)
			{
				TipsUtils.OpenLangTips("购买数量已达上限");
			}
			else if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyUtil.GetCurrencyCount(costId)) < costCount)
			{
				TipsUtils.OpenCommonItemLackTips(CurrencyUtil.GetCurrencyCount(costId), Lang.Ins.Get("{0}不足，无法购买"));
			}
			else
			{
				// Buys exactly one unit, paying with costId.
				BaseRequester<ShopRequester>.Ins.ShopBuy(info.config.proto.Id, 1, costId);
			}
		}

		private void OnShopBuyOk(object data)
		{
			// The event payload is the bought commodity id. The matching tile redraws fully, with
			// a new count and possibly sold out. Other tiles only recheck whether their currency
			// now falls short.
			if ((int)data == info.config.proto.Id)
			{
				LoadData();
			}
			else if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyUtil.GetCurrencyCount(costId)) < costCount)
			{
				GameObjectUtil.SetActive(component.bgOn, false);
				component.costNum.text = ColorUtil.GetColorStr(BigInt.ToString(costCount), ColorUtil.EColor.RED) ?? "";
			}
		}

		private void OnBtnOpenItemPop()
		{
			// The item popup shows the first prize item.
			TipsUtils.OpenCommonItemPop(info.config.prizeItemDatas[0].Id);
		}
	}
}

/*
 * A popup where the player picks how many units of one exchange-shop commodity to exchange and
 * then submits the exchange. SwitchView receives an ExchangeInfo and reads the count already
 * bought from ExchangeData.counts at the commodity's idx. It takes the first prize and first cost
 * item, loads their art and resets the quantity to 1. The add, reduce and max buttons move
 * buyCount within two bounds: the purchase limit, where 0 means no limit, and the number of units
 * the held cost item pays for. Refresh redraws the count and total cost after each change. Buy
 * re-checks the total against holdings before sending the request.
 */
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using System;

namespace HotUpdate.Play { 
	public class ExchangeBuyPopWindow : DoWindow {
		ExchangeBuyPopComponent		component;
		public CommonItemData		prizeItemData;
		public CommonItemData		costItemData;
		ExchangeInfo				commodityInfo;
		int							HasBuyCount;
		/// <summary>
		/// Units chosen for this exchange; the buttons keep it at 1 or more.
		/// </summary>
		int							buyCount				= 1;

		public ExchangeBuyPopWindow() {
			LoadViewPrefab("ExchangeShop/ExchangeBuyPop.prefab");
		}
		public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
			areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
		}

		protected override void OnInited() {
			base.OnInited();
			component			= new ExchangeBuyPopComponent(Transform);

			component.mask.OnClickEvent = new System.Action(Close);
			component.closeBtn.OnClickEvent = new System.Action(Close);
			component.addBtn.OnClickEvent = new System.Action(OnClickAddBtn);
			component.maxBtn.OnClickEvent = new System.Action(OnClickMaxBtn);
			component.reduceBtn.OnClickEvent = new System.Action(OnClickReduceBtn);
			component.buyBtn.OnClickEvent = new System.Action(OnClickBuy);
		}
		
		protected override void DoAdapt(float topHeight, float botHeight) {
			base.DoAdapt(topHeight, botHeight);
		}
		
		public override void SwitchView(int systemId, object data = null){
            base.SwitchView(systemId, data);
			 commodityInfo	= data as ExchangeInfo;
			 HasBuyCount	=  ManagedSingleton<ExchangeData>.Ins.counts[commodityInfo.idx];
			 prizeItemData	= CommonUtil.GetPrizeItemData(commodityInfo.prizeProto)[0];
			 costItemData	= CommonUtil.GetPrizeItemData(commodityInfo.costProto)[0];
			
			// Reset on every switch so a quantity chosen for an earlier commodity is not carried
			// over.
			buyCount = 1;
			LoadTex2d(UIAssetDefine.AtLoadItem + costItemData.ItemBaseDB.icon, component.costIma);
			LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData.ItemBaseDB.icon, component.prizeIcon);
			LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prizeItemData.ItemBaseDB.quality), component.prize.GetComponent<Image>());
			component.prizeName.text = Lang.Ins.DBGet(prizeItemData.ItemBaseDB.name);
			component.prizeNum.text = prizeItemData.GetNumStr();
			if(prizeItemData.IsCurrency) {
				component.hasCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(prizeItemData.Id);
			} else {
				component.hasCount.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData.Id).ToString();
			}
			Refresh();
		}
		protected override void OnRegister() {
			base.OnRegister();
		}

		protected override void OnUnRegister() {
			base.OnUnRegister();
		}
		protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
			 component.titleTxt.text =	Lang.Ins.Get("兑换物品");
			 component.maxTxt.text	   = Lang.Ins.Get("最大");
			 component.hasTxt.text   = Lang.Ins.Get("当前拥有数量:");
		}

		void Refresh() {
			component.buyCountTxt.text = buyCount.ToString();
			// Despite the name this is the total cost: one unit's cost times buyCount, for example
			// 50 × 3 = 150.
			long unitPrice = costItemData.GetNum() * buyCount;
			if(costItemData.IsCurrency) {
				BigInt haveNum = ManagedSingleton<BagData>.Ins.GetValues(costItemData.Id);
				component.costCount.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(costItemData.Id, unitPrice);
				// Currency holdings are compared as a BigInt. The text turns red when the total
				// exceeds what is held.
				component.costCount.color = unitPrice > haveNum ? Color.red : Color.white;
			} else {
				int haveNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id);
				component.costCount.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(costItemData.Id, unitPrice);
				component.costCount.color = unitPrice > haveNum ? Color.red : Color.white;
			}
		}

		void OnClickAddBtn() {
			// && binds tighter than ||. Adding is refused when a nonzero limit is already reached
			// by buyCount plus past purchases, or when buyCount already equals the affordable
			// units. Example: limit 5, bought 2, buyCount 3 is refused. Holding 120 at 50 each
			// gives 2 affordable units (integer division).
			if(commodityInfo.limit!=0 && commodityInfo.limit <= buyCount + HasBuyCount || buyCount >= GetCostHaveNum() / (int)costItemData.GetNum()) {
				TipsUtils.OpenLangTips("当前已是最大兑换数量");
				return;
			}
			buyCount++;
			Refresh();
		}
		void OnClickReduceBtn() {
			// Keeps the quantity at a minimum of 1.
			if(buyCount - 1 <= 0) {
				TipsUtils.OpenLangTips("最小兑换数量为1");
				return;
			}
			buyCount--;
			Refresh();
		}
		void OnClickMaxBtn() {
            int ConformNum = 0;
			int bagNum = 0;
			if(commodityInfo.limit != 0) {
				ConformNum = commodityInfo.limit;
				// The number of whole units the held cost item pays for.
				bagNum = (int)(GetCostHaveNum() / (int)costItemData.GetNum());
				if(buyCount + HasBuyCount == ConformNum || buyCount == bagNum) {
					TipsUtils.OpenLangTips("当前已是最大兑换数量");
					return;
				}
			    // Takes the smaller of the remaining limit and the affordable units. Example:
			    // limit 10, bought 3, bagNum 4 gives 4.
			    buyCount = (commodityInfo.limit - HasBuyCount) > bagNum ? bagNum : commodityInfo.limit - HasBuyCount; 
			} else {
				// With no limit, only affordability caps the quantity.
				ConformNum = (int)(GetCostHaveNum() / (int)costItemData.GetNum());
                if (buyCount == ConformNum)
                {
					TipsUtils.OpenLangTips("当前已是最大兑换数量");
					return;
				}
				buyCount = ConformNum;
			}
			// The computed maximum can be 0 or negative when nothing is affordable or the limit is
			// used up, so it is clamped back to 1.
			if(buyCount < 1) {
				buyCount = 1;
			}
			Refresh();
		}

		// The cost item held: a currency's value, or else its count in the bag.
		long GetCostHaveNum() {
			return costItemData.IsCurrency ? ManagedSingleton<BagData>.Ins.GetValues(costItemData.Id).ToLong() : ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id);
		}

		void OnClickBuy() {
			long haveCost		= costItemData.GetNum() *  buyCount;
			long costHaveNum	= GetCostHaveNum();
			// Holdings may have changed since the last Refresh, so affordability is checked again
			// before sending.
			if(haveCost > costHaveNum) {
				TipsUtils.OpenCommonItemLackTips(costItemData.Id, Lang.Ins.Get("{0}不足，无法兑换"));
				return;
			}
			// The request carries the shop id from ExchangeData, the commodity id and the chosen
			// count. The popup closes at once without waiting for a reply.
			ExchangeShopRequester.Ins.OnExchange(ManagedSingleton<ExchangeData>.Ins.id, commodityInfo.id, buyCount);
			Close();
		}
	}
}

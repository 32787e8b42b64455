/*
 * Plain data holders with public fields: a drop record pairing an item ID with its fish card
 * items, an IAP event carrying a price string, a shop purchase type, and a replenishment record
 * gathering purchase details such as price, currency, order ID and extra JSON data.
 */
using System.Collections.Generic;
using cfg;
using Newtonsoft.Json.Linq;

namespace GameCore
{
    public class DropFishCardData
    {
        public int ItemID;
        public List<ItemData> FishCardItemList;
    }
    
    public class SKUDetailDataEvent
    {
        public IAPItemList iap;
        public string price;

        /// <summary>
        /// Sets only iap, so price stays null until assigned separately.
        /// </summary>
        public SKUDetailDataEvent(cfg.IAPItemList iap)
        {
            this.iap = iap;
        }
    }
    public class ShopBuyTypeData
    {
        /// <summary>
        /// Defaults to ShopToken unless the caller sets another type.
        /// </summary>
        public ShopBuyType type = ShopBuyType.ShopToken;
        public int ID;
        public string key;
        public int endDay;
    }
    public class ReplenishmentData
    {
        public ShopBuyTypeData BuyType;
        public int IAPID;
        public List<ItemData> ItemData;
        public game.RewardType ShowType;
        public string CONTENT_ID;
        public float PRICE;
        public string CURRENCY;
        public float ProdPrice;
        public JObject extraPurcheData;
        public string orderId;
        public string time;
    }
}

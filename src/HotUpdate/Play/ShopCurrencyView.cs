/*
 * Fills the currency tab of the shop with purchasable items in a single grid: every PayDB record
 * first, then each commodity of the Currency shop type. OnShow reads the currency commodity list
 * and builds the grid, and a shop config update rebuilds it from that same stored list. All
 * entries are pooled ShopCurrencyItem objects that are hidden and reused rather than destroyed.
 * LoadItemGoods builds a second, titled layout from the same commodities, grouped by a client
 * parameter, using its own pools of titles, group containers and items.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class ShopCurrencyView : UIView
    {

        private ShopCurrencyComponent component;

        public ScrollRect scrollRect;

        /// <summary>
        /// Pool for the main grid; LoadCurrencyGoods writes PayDB rows and commodities into it by
        /// one running index.
        /// </summary>
        private List<ShopCurrencyItem> groupList1 = new List<ShopCurrencyItem>();
        /// <summary>
        /// Pool for the grouped layout; its items are indexed across all groups rather than per
        /// group.
        /// </summary>
        private List<ShopCurrencyItem> groupList2 = new List<ShopCurrencyItem>();
        /// <summary>
        /// Fetched in OnShow; the config-update rebuild reuses whatever list was last fetched here.
        /// </summary>
        private List<CommodityInfo> currencyShop;
        /// <summary>
        /// Parallel pools: titles[i] and groups[i] are always created together and belong to the
        /// same group.
        /// </summary>
        private List<GameObject> titles = new List<GameObject>();
        private List<GameObject> groups = new List<GameObject>();

        private GameObject currencyItemObj;

        public ShopCurrencyView()
        {
            LoadViewPrefab("Shop/ShopCurrency.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopCurrencyItem.prefab",
                asset => { currencyItemObj = asset; });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopCurrencyComponent(Transform);
            scrollRect = component.scrollView.GetComponent<ScrollRect>();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zeroing both offsets makes the view's rect exactly match its anchor box.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            currencyShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Currency);
            LoadGoods();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // A config update rebuilds the grid while the view is registered, keeping visible
            // prices and stock current.
            EventModule.Ins.WatchEvent(EventId.Shop_Config_Update, LoadGoods);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Config_Update, LoadGoods);
        }

        protected override void OnHide()
        {
            base.OnHide();
            
            // Every pooled item is unregistered, including those hidden by the last rebuild.
            foreach (var item in groupList1)
            {
                item.OnUnRegister();
            }
            
            foreach (var item in groupList2)
            {
                item.OnUnRegister();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            // The section title is the localized name of the item base record with id 1.
            component.titleITxt1.text = Lang.Ins.DBGet(ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).name);
        }

        private void LoadGoods()
        {
            LoadCurrencyGoods();
        }

        private void LoadCurrencyGoods()
        {
            foreach (var item in groupList1)
            {
                item.SetActive(false);
            }
            
            // With 3 PayDB rows and 2 commodities, entries 0–2 show PayDB rows and 3–4 show
            // commodities; in a pool of 7, entries 5 and 6 stay hidden.
            List<PayDB> shopInfos = DB.GetAll<PayDB>().Values.ToList();
            // The title is hidden only when there are no PayDB rows, even if currency commodities
            // exist.
            GameObjectUtil.SetActive(component.titleItem1, shopInfos.Count != 0); 
            int index = 0;
            for (int i = 0; i < shopInfos.Count; i++)
            {
                if (groupList1.Count < index + 1)
                {
                    var obj = GameObject.Instantiate(currencyItemObj, component.group1.transform);
                    groupList1.Add(new ShopCurrencyItem(obj.transform, this));
                }

                groupList1[index].SetActive(true);
                groupList1[index].SetData(shopInfos[i]);
                index++;
            }
            for (int i = 0; i < currencyShop.Count; i++)
            {
                if (groupList1.Count < index + 1)
                {
                    var obj = GameObject.Instantiate(currencyItemObj, component.group1.transform);
                    groupList1.Add(new ShopCurrencyItem(obj.transform, this));
                }

                groupList1[index].SetActive(true);
                groupList1[index].SetData(currencyShop[i]);
                index++;
            }

            // Forces the content layout to recalculate this frame so the scroll content size
            // already fits the new item count.
            LayoutRebuilder.ForceRebuildLayoutImmediate((component.content.transform as RectTransform));
        }

        private void LoadItemGoods()
        {
            foreach (var item in groupList2)
            {
                item.SetActive(false);
            }

            foreach (var item in titles)
            {
                item.SetActive(false);
            }

            foreach (var item in groups)
            {
                item.SetActive(false);
            }

            // Groups commodities by ClientParam[4] when there are at least five parameters,
            // otherwise under the key "default".
            Dictionary<string, List<CommodityInfo>> dic = new Dictionary<string, List<CommodityInfo>>();
            foreach (var info in currencyShop)
            {
                // Commodities whose prize types include 1 are left out of the grouped layout.
                if (!info.config.proto.Prize.Type.Contains(1))
                {
                    if (info.config.proto.ClientParam != null && info.config.proto.ClientParam.Count > 4)
                    {
                        if (!dic.TryGetValue(info.config.proto.ClientParam[4], out var ls))
                        {
                            ls = new List<CommodityInfo>();
                            dic.Add(info.config.proto.ClientParam[4], ls);
                        }

                        ls.Add(info);
                    }
                    else
                    {
                        if (!dic.TryGetValue("default", out var ls))
                        {
                            ls = new List<CommodityInfo>();
                            dic.Add("default", ls);
                        }

                        ls.Add(info);
                    }
                }
            }

            var index = 0;
            var index2 = 0;
            foreach (var item in dic)
            {
                GameObject title;
                GameObject group;
                // A new key beyond the existing pools creates one title and one group together;
                // otherwise the pair at this index is reused.
                if (titles.Count < index + 1)
                {
                    title = GameObject.Instantiate(component.titleGo, component.content.transform);
                    group = GameObject.Instantiate(component.groupGo, component.content.transform);
                    groups.Add(group);
                    titles.Add(title);
                }
                else
                {
                    title = titles[index];
                    group = groups[index];
                }

                title.SetActive(true);
                group.SetActive(true);
                // Each group title shows the commodity name of the first commodity in that group.
                title.transform.Find("TitleITxt").GetComponent<Text>().text =
                    item.Value[0].config.proto.CommodityName;

                for (int i = 0; i < item.Value.Count; i++)
                {
                    // index2 keeps counting across groups, so the second group starts where the
                    // first ended in groupList2.
                    if (groupList2.Count < index2 + 1)
                    {
                        var obj = GameObject.Instantiate(currencyItemObj, group.transform);
                        groupList2.Add(new ShopCurrencyItem(obj.transform, this));
                    }

                    groupList2[index2].SetActive(true);
                    groupList2[index2].SetData(item.Value[i]);
                    index2++;
                }

                index++;
            }
        }
    }
}

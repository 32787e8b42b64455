/*
 * Shows a popup for one privilege pack and lets the player buy it with real money. SwitchView
 * picks the commodity: either the one passed in, or the main-dungeon privilege commodity from
 * ShopData. LoadPackData then lays the commodity out in packGroup as a row of an optional
 * privilege slot, base prize slots and optional group slots, with '+' images between them, reusing
 * pooled objects across calls. The cost button runs OnCommodityBuy, which opens a voucher popup
 * with OnBuyContinue as its callback and then closes this window; OnBuyContinue starts the payment
 * and logs the purchase.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopDoublePopWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the view's Transform; LoadPackData, the helpers and the click
        /// handlers all reach the prefab's parts through it.
        /// </summary>
        private ShopDoublePopComponent component;
        /// <summary>
        /// Set in SwitchView and read by LoadPackData, its helpers, OnCommodityBuy and
        /// OnBuyContinue.
        /// </summary>
        private CommodityInfo commodity;
        /// <summary>
        /// Pools of '+' separators, currency/privilege slots and goods groups. Element 0 of each is
        /// the template object already in the prefab; later elements are clones added on demand,
        /// which are only hidden on later loads and then reused.
        /// </summary>
        List<GameObject> addImas = new List<GameObject>();
        List<GameObject> currencyItems = new List<GameObject>();
        List<GameObject> goodsItems = new List<GameObject>();

        public ShopDoublePopWindow()
        {
            LoadViewPrefab("Shop/ShopDoublePop.prefab");         
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopDoublePopComponent(Transform);

            // The grid cell template is hidden, so cells that LoadGoodsItem clones from it start
            // hidden until they are filled.
            GameObjectUtil.SetActive(component.item, false);
            // Each pool starts with its template, so the first slot of each kind uses the prefab's
            // own object rather than a clone.
            addImas.Add(component.andIma.gameObject);
            currencyItems.Add(component.currencyItem);
            goodsItems.Add(component.goodsItem);

            // Clicking the backdrop mask closes the popup the same way the close button does.
            component.mask.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
            component.costBtn.OnClickEvent = OnCommodityBuy;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text1.text = Lang.Ins.Get("这样下去什么时候/n才能成为英雄啊？");
            component.text2.text = Lang.Ins.Get("用这个吧！与别人相比，你以后/n会以两倍成长。");
            component.text3.text = Lang.Ins.Get("...要对你师父保密啊。");
            component.text4.text = Lang.Ins.Get("放置增效礼包");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Passed data is cast with 'as', so anything that is not a CommodityInfo gives null
            // and the layout is skipped. With no data, the main-dungeon privilege commodity is
            // looked up instead.
            if (data != null)
                commodity = data as CommodityInfo;
            else
                commodity = ManagedSingleton<ShopData>.Ins.GetPrivilegeCommdity(PrivilegeType.MainDungeonPrivilege);

            // A null commodity leaves the pooled slots exactly as they were.
            if(commodity != null)
                LoadPackData();
        }

        /// <summary>
        /// 读取商品配置数据
        /// </summary>
        private void LoadPackData()
        {
            //先隐藏所有
            foreach (var item in currencyItems)
                item.SetActive(false);
            foreach (var item in goodsItems)
                item.SetActive(false);
            foreach (var item in addImas)
                GameObjectUtil.SetActive(item, false);

            // The buy button shows only while the player does not own the main-dungeon privilege,
            // whichever commodity is on display.
            GameObjectUtil.SetActive(component.costBtn.gameObject, !GlobalModule.SelfData.MainDungeonPrivilege);

            // addIdx counts the '+' separators placed and index counts the currency slots filled.
            // Both restart at 0 on each load because the pools are reused from slot 0.
            int addIdx = 0;
            int index = 0;
            //特权礼包
            if (commodity.config.proto.PrivilegeType != 0)
            {
                // A non-zero PrivilegeType puts a privilege slot first, with item id and count 0,
                // so LoadCurrencyItem shows the privilege name instead of a count.
                LoadCurrencyItem(0, 0, commodity.config.proto.PrivilegeType, index);
                LoadAddIma(addIdx++);
                index++;
            }
            //基础奖励
            int baseCount = commodity.config.proto.Prize.Type.Count;
            // Prize.Type and Prize.Value are read as parallel lists. The loop runs over Type's
            // count, so Value must have at least that many entries.
            for (int i = 0; i < baseCount; i++)
            {
                LoadCurrencyItem(commodity.config.proto.Prize.Type[i], commodity.config.proto.Prize.Value[i], 0, index);
                LoadAddIma(addIdx++);
                index++;
            }

            //自选包
            if (commodity.config.shopGroup != null)
            {
                for (int i = 0; i < commodity.config.shopGroup.Count; i++)
                {
                    // Group i reuses goods slot i and clones the template under packGroup only
                    // when the pool is shorter than i + 1; for example, 2 groups and a pool of 1
                    // add one clone.
                    if (goodsItems.Count < i + 1)
                    {
                        var goodsGo = Object.Instantiate(component.goodsItem,
                            component.packGroup.transform);
                        goodsItems.Add(goodsGo);
                    }

                    LoadGoodsItem(goodsItems[i].transform, commodity, i, commodity.config.shopGroup[i].startIdx,
                        commodity.config.shopGroup[i].endIdx,
                        Lang.Ins.DBGet(commodity.config.shopGroup[i].name));

                    // Every slot, the last one included, gets a '+' after it, so addIdx ends equal
                    // to the slot count; the trailing '+' is hidden next.
                    LoadAddIma(addIdx++);
                }
            }

            //隐藏末尾+
            if (addIdx > 0)
                GameObjectUtil.SetActive(addImas[addIdx - 1], false);

            //设置间距
            component.packGroup.GetComponent<HorizontalLayoutGroup>().spacing = 30 - (addIdx - 2) * 15;

            // The spacing set just above is 30 - (slots - 2) * 15, so 2 slots give 30, 3 give 15,
            // 4 give 0 and 5 give -15. The forced rebuild applies the spacing and the new slot
            // widths now, rather than at the next layout pass.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.packGroup.GetComponent<RectTransform>());
            

            // The price checks run after the layout, so a commodity whose cost fails them still
            // shows its slots but does not get its price and extra-prize texts updated.
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
           // Only a single cost entry whose element 0 is 0 passes. Element 1 is then the price,
           // used both for the button and for the extra prize; for example, a price of 6 shows '+'
           // followed by 6 * rmb2VipExp.
           if(commodity.config.costTypes.Count>1 || commodity.config.costTypes[0][0] != 0)//人民币
           {
               LogUtil.LogError("特权礼包只能配人民币购买");
               return;
           }
            //额外赠送
            component.extraPrizeTxt.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            // The extra-prize icon is the icon of base item 18 from BagData, loaded from the item
            // atlas path.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon, component.extraPrizeIcon);
            //购买按钮
            component.costBtnTxt.text = Lang.Ins.Get("￥") + commodity.config.costTypes[0][1];
        }

        /// <summary>
        /// 加载+
        /// </summary>
        /// <param name="addIdx"></param>
        private void LoadAddIma(int addIdx)
        {
            // Separators are pooled like the slots. A clone of the template is made under
            // packGroup only when slot addIdx does not exist yet; the separator is then shown and
            // moved last, so it lands right after the slot just placed.
            if (addImas.Count < addIdx + 1)
            {
                var andIma = Object.Instantiate(component.andIma, component.packGroup.transform);
                addImas.Add(andIma.gameObject);
            }
            GameObjectUtil.SetActive(addImas[addIdx], true);
            addImas[addIdx].transform.SetAsLastSibling();
        }

        /// <summary>
        /// 加载单个货币/特权奖励
        /// </summary>
        private void LoadCurrencyItem(int id, long count, int privilegeType, int index)
        {
            // Minimum slot width, used when both the name text and the icon are narrower.
            const float SIZE_DELTA_MINX = 183;
            // Slot index is cloned from the template under packGroup only when the pool does not
            // reach it yet.
            if (currencyItems.Count < index + 1)
            {
                var currencyGo = Object.Instantiate(component.currencyItem, component.packGroup.transform);
                currencyItems.Add(currencyGo);
            }

            var go = currencyItems[index];

            var rectinfo = go.GetComponent<RectTransform>();
            rectinfo.SetActive(true);
            // Moving each slot to the end, in call order, is what builds the row order. Without
            // it, a slot reused from an earlier load would keep its old sibling position.
            rectinfo.SetAsLastSibling();

            var iconImg = rectinfo.Find("CurrencyIcon").GetComponent<Image>();
            var countTxt = rectinfo.Find("CurrencyCount").GetComponent<Text>();
            var nameTxt = rectinfo.Find("NameTxt").GetComponent<Text>();

            // showIcon is indexed by slot position, the privilege slot included.
            string showIcon = "";
            if (commodity.config.showIcon != null
                && index < commodity.config.showIcon.Count)
                showIcon = commodity.config.showIcon[index];

            // A missing or empty showIcon entry falls back to the item's own icon from BagData;
            // otherwise the icon is loaded from the shop atlas path.
            if (string.IsNullOrEmpty(showIcon))
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(id).icon,
                    iconImg);
            else
                LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + showIcon,
                    iconImg);

            // privilegeType 0 marks a plain currency slot, which shows the count formatted by
            // BigInt. Any other value hides the count and shows the privilege name.
            if (privilegeType == 0)
            {
                countTxt.SetActive(true);
                nameTxt.SetActive(false);
                countTxt.text = BigInt.ToString(count);
            }
            else
            {
                countTxt.SetActive(false);
                nameTxt.SetActive(true);
                nameTxt.text = UIConfigure.GetPrivilegeName(privilegeType);
            }

            //强制重建布局
            var sizeDelta = rectinfo.sizeDelta;
            // Slot width is the largest of the name text's preferred width, the icon's width and
            // 183; for example, a 120-wide name over a 150-wide icon gives 183.
            float width1 = nameTxt.preferredWidth;
            float width2 = iconImg.GetComponent<RectTransform>().rect.width;

            sizeDelta.x = Mathf.Max(width1, width2, SIZE_DELTA_MINX);
            rectinfo.sizeDelta = sizeDelta;
            LayoutRebuilder.ForceRebuildLayoutImmediate(go.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Fills one goods group: a grid of the prizes from startIdx to endIdx inclusive under
        /// ItemLayout, plus the group's name. It then widens the group to fit and sends an exposure
        /// log that includes the first cost entry's price.
        /// </summary>
        private void LoadGoodsItem(Transform trans, CommodityInfo commodity, int index, int startIdx, int endIdx,
            string name)
        {
            const int MAX_LENGTH = 3;
            
            trans.SetActive(true);
            trans.SetAsLastSibling();
            var arrangementType = trans.Find("ItemLayout").GetComponent<GridLayoutGroup>();
            var goodsTxt = trans.Find("GoodsName").GetComponent<Text>();

            
            // Bounds are inclusive, so startIdx 2 and endIdx 6 give 5 items.
            var itemCount = endIdx - startIdx + 1;

            // Up to 3 items set the grid's constraint count to the item count. More items set it
            // to half the count rounded up, so 5 items give ceil(5 / 2) = 3, and the grid is
            // raised 25 units when a name is shown.
            if (itemCount > MAX_LENGTH)
            {
                int count = (int)System.Math.Ceiling(itemCount / 2d);
                arrangementType.constraintCount = count;
                Vector2 pos = string.IsNullOrEmpty(name) ? Vector2.zero : new Vector2(0, 25);
                arrangementType.GetComponent<RectTransform>().anchoredPosition = pos;
            }
            else
            {
                arrangementType.constraintCount = itemCount;
                arrangementType.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }

            // Every cell is hidden first, so cells left over from a larger earlier group do not
            // show.
            foreach (GameObject g in arrangementType.transform.GetAllChild())
            {
                GameObjectUtil.SetActive(g, false);
            }

            // sri is the next grid cell to fill. It advances only for items actually shown, so a
            // skipped prize index leaves no gap.
            int sri = 0;
            for (int i = startIdx; i <= endIdx; i++)
            {
                // A cell is cloned from the hidden template only when the grid has too few
                // children.
                if (arrangementType.transform.childCount < sri + 1)
                {
                    var go = Object.Instantiate(component.item, arrangementType.transform);
                    go.transform.localScale = Vector3.one;
                }

                // An index past the end of Prize.Item is logged with the commodity id and skipped.
                if (i >= commodity.config.proto.Prize.Item.Count)
                {
                    LogUtil.LogError(string.Format("前端商品分组配置越界， id={0}", commodity.config.proto.Id));
                    continue;
                }
                
                var item = commodity.config.proto.Prize.Item[i];

                var _trans = arrangementType.transform.GetChild(sri);
                GameObjectUtil.SetActive(_trans, true);
                var iconImg = _trans.Find("ItemIcon").GetComponent<Image>();
                var countTxt = _trans.Find("ItemCount").GetComponent<Text>();


                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Id).icon, iconImg);

                countTxt.text = string.Format("x{0}", item.Count);


                sri++;
            }

            goodsTxt.text = name;
            //强制重建布局
            LayoutRebuilder.ForceRebuildLayoutImmediate(arrangementType.GetComponent<RectTransform>());

            // The group width is the largest of the rebuilt grid's width, the name text's width
            // and 160.
            var rectTrans = trans as RectTransform;
            var sizeDelta = rectTrans.sizeDelta;

            float width1 = arrangementType.GetComponent<RectTransform>().rect.width;
            float width2 = goodsTxt.GetComponent<RectTransform>().rect.width;//防止名字比物品宽
            sizeDelta.x = Mathf.Max(width1, width2, 160);
            rectTrans.sizeDelta = sizeDelta;

            //Log 商品曝光
            AOT.Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName,
                commodity.config.costTypes[0][1], 1);
        }

        /// <summary>
        /// Applies the same cost checks as LoadPackData before opening the voucher popup with the
        /// price and OnBuyContinue.
        /// </summary>
        private void OnCommodityBuy()
        {
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            if(commodity.config.costTypes.Count>1 || commodity.config.costTypes[0][0] != 0)//人民币
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }
            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
            Close();
        }

        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the purchase is sent through DebugRequester's
            // ShopRMBBuy with the commodity id instead. The purchase log is sent in both cases.
            if (!SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName))
            {
                BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            }

            //Log 商品购买
            AOT.Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName,
                commodity.config.costTypes[0][1], 2);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Dictionary.Add throws if the map already holds a PopArea entry.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}

/*
 * Drives one scroll-list cell for a stepped pack, a row of step toggles that each map to a
 * CommodityInfo meant to be bought in order. SetData recounts purchases, rebuilds the toggles and
 * switches one on. That switch reaches OnChildSwitch, which sets curCommodity and calls
 * LoadPackData to redraw the reward row and cost buttons. Toggles, arrows, reward items, plus
 * images and cost buttons sit in pools that grow by cloning and are hidden and reused on each
 * redraw. Buy clicks go through CheckStepAndChoice, and the buy-success event recounts purchases
 * and moves selection to the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperScrollView;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopStepPackItem : LoopListViewItem2Delegate
    {
        private ShopStepPackItemComponent component;
        /// <summary>
        /// Pools are indexed by position. Initialize seeds each pool with the component's template
        /// object, so entry 0 is the prefab's own child and later entries are clones.
        /// </summary>
        private List<GameObject> toggles = new List<GameObject>();
        private List<GameObject> arrows = new List<GameObject>();
        private List<GameObject> qualitys = new List<GameObject>();
        private ToggleGroupEX toggleGroupEX;
        private StepCommodityInfo stepCommodityInfo;

        private List<GameObject> addImas = new List<GameObject>();
        private GameObject addImaObj;

        private List<CostBtnItem> costBtns = new List<CostBtnItem>();
        private GameObject currencyItemObj;
        private GameObject stepGoodsItemObj;

        private List<ShopPackCurrencyItem> currencyItems = new List<ShopPackCurrencyItem>();
        private ShopStepPackGoodsItem goodsItem;

        private CommodityInfo curCommodity;
        /// <summary>
        /// buyStep is the next step the player may buy, capped at the last index. buyCount is how
        /// many steps are bought. RefreshBuyStep sets both.
        /// </summary>
        private int buyStep = 0;
        private int buyCount = 0;
        /// <summary>
        /// Makes the next toggle switched on reload the pack even when it is already the current
        /// stepIdx.
        /// </summary>
        private bool refresh;

        private BaseView view;

        public ShopStepPackItem(BaseView view, GameObject currencyItemObj, GameObject stepGoodsItemObj, GameObject addItemObj)
        {
            this.view = view;
            this.currencyItemObj = currencyItemObj;
            this.stepGoodsItemObj = stepGoodsItemObj;
            this.addImaObj = addItemObj;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // These handlers are removed in OnUnRegister with the same delegates, so the two lists
            // of events must match.
            EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        public override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        public override void OnClear()
        {
            base.OnClear();
            // Hides the mask the goods item may have left shown and pauses its light tween.
            GameObjectUtil.SetActive(component.mask, false);
            foreach(ShopPackCurrencyItem item in currencyItems)
            {
                item.OnClear();
            }
            goodsItem?.OnClear();
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new ShopStepPackItemComponent(transform);

            toggleGroupEX = component.stepToggle.GetComponent<ToggleGroupEX>();
            toggleGroupEX.onChildSwitch = OnChildSwitch;

            toggles.Add(component.toggle);
            arrows.Add(component.arrow.gameObject);
            qualitys.Add(component.quality.gameObject);
            // Cost button 0 wraps the template button itself. GetCostBtnItem clones it for any
            // further slots.
            costBtns.Add(new CostBtnItem(component.costBtn.transform));
            GameObjectUtil.SetActive(component.mask, false);
        }

        public override void SetData(object data)
        {
            stepCommodityInfo = data as StepCommodityInfo;
            // Set before InitToggle turns a toggle on, because OnChildSwitch ignores a switch to
            // the current stepIdx unless this flag is set.
            refresh = true;

            RefreshBuyStep();
            // All toggles go off first so the isOn set at the end of InitToggle turns a toggle on
            // from off.
            ToggleGroupExtend.SetAllToggleExOff(toggleGroupEX);
            InitToggle();
        }

        private void LoadPackData()
        {
            // curCommodity stays null until a toggle has been switched on.
            if (curCommodity == null)
            {
                return;
            }

            // Every pooled element is hidden here. Only those the code below reuses become visible
            // again.
            goodsItem?.SetActive(false);

            foreach (ShopPackCurrencyItem item in currencyItems)
            {
                item.SetActive(false);
            }

            foreach (GameObject add in addImas)
            {
                GameObjectUtil.SetActive(add, false);
            }

            foreach (CostBtnItem obj in costBtns)
            {
                obj.SetActive(false);
            }

            LoadCostBtn();

            int index = 0;
            // Prize.Type and Prize.Value are parallel lists read with the same i, so Value needs
            // at least as many entries as Type. Every element takes the next value of one slot
            // index shared by the whole row.
            for (int i = 0; i < curCommodity.config.proto.Prize.Type.Count; i++)
            {
                LoadCurrencyItem(
                    curCommodity.config.proto.Prize.Type[i],
                    curCommodity.config.proto.Prize.Value[i],
                    0,
                    index
                    );
                index++;
            }

            // Any non-zero PrivilegeType adds one more reward slot after the prizes.
            if (curCommodity.config.proto.PrivilegeType != 0)
            {
                LoadCurrencyItem(
                    0,
                    0,
                    curCommodity.config.proto.PrivilegeType,
                    index
                );
                index++;
            }
            
            component.mask.transform.SetAsLastSibling();
            if (curCommodity.config.chooseItems != null)
            {
                // A single-choice pack is shown as a plain reward item only when showIcon has an
                // icon for that slot. Otherwise, and for any multi-entry list, the selectable
                // goods item is used.
                if (curCommodity.config.chooseItems.Count == 1 && curCommodity.config.showIcon.Count > index)
                {
                    LoadCurrencyItem(
                        curCommodity.config.chooseItems[0].Id,
                        curCommodity.config.chooseItems[0].GetNum(),
                        0,
                        index
                    );
                    index++;
                }
                else
                {
                    LoadGoodsItem(index);
                    index++;
                }
            }

            // Each element is followed by a plus image at the same index. Hiding the last one
            // leaves plus signs only between elements. Two prizes plus a goods item give index 3,
            // so addImas[2] is hidden.
            if (index > 0)
            {
                GameObjectUtil.SetActive(addImas[index - 1], false);
            }
            
            component.stepTxt.text = string.Format(Lang.Ins.Get("{0}步骤"), stepCommodityInfo.stepIdx + 1) ?? "";
            component.name.text = Lang.Ins.DBGet(curCommodity.config.proto.PackName);
            if (string.IsNullOrEmpty(curCommodity.config.proto.Discount))
            {
                GameObjectUtil.SetActive(component.discounts, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.discounts, true);
                component.discountsTxt.text = curCommodity.config.proto.Discount;
            }    
            // Shows unbought steps over total steps. Three steps with one bought shows 2/3.
            component.limitTxt.text = string.Format(Lang.Ins.Get("剩余购买数量（{0}/{1}）"), stepCommodityInfo.commoditys.Count - buyCount, stepCommodityInfo.commoditys.Count);

            if (!string.IsNullOrEmpty(curCommodity.config.backIcon))
            {
                GameObjectUtil.SetActive(component.backIcon, true);
                view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + curCommodity.config.backIcon, component.backIcon);
            }
            else
            {
                GameObjectUtil.SetActive(component.backIcon, false);
            }

            // Spacing shrinks by 25 per element beyond two. An index of 2 gives 30, 3 gives 5 and
            // 4 gives -20, so the items overlap.
            component.packGroup.GetComponent<HorizontalLayoutGroup>().spacing = 30 - (25 * (index - 2));
            view.LoadTex2d(UIAssetDefine.AtLoadShop + curCommodity.config.proto.Background, component.mTransform.GetComponent<Image>());
        }

        private void LoadCurrencyItem(int itemId, long count, int privilegeType, int index)
        {
            // Grows the pool by one clone under packGroup when the slot index is past its end.
            if (currencyItems.Count < index + 1)
            {
                GameObject obj = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                currencyItems.Add(new ShopPackCurrencyItem(view, obj.transform));
            }

            currencyItems[index].SetActive(true);
            currencyItems[index].SetAsLastSibling();

            // Icons are matched to slots by the shared index, and a slot without an entry gets an
            // empty string.
            string icon = curCommodity.config.showIcon.Count > index ? curCommodity.config.showIcon[index] : "";
            bool hasBuy = curCommodity.historyProto != null;
            currencyItems[index].SetData(itemId, count, privilegeType, icon, hasBuy);
            LoadAddIma(index++);
        }

        private void LoadGoodsItem(int index)
        {
            // A cell has at most one goods item, created on first use and reused afterwards.
            if (goodsItem == null)
            {
                GameObject obj = GameObject.Instantiate(stepGoodsItemObj, component.packGroup.transform);
                goodsItem = new ShopStepPackGoodsItem(view, obj.transform, component.mask.transform);
            }

            goodsItem.SetActive(true);
            goodsItem.SetAsLastSibling();
            goodsItem.SetData(curCommodity);

            LoadAddIma(index++);
        }

        private void LoadAddIma(int index)
        {
            if (addImas.Count < index + 1)
            {
                GameObject obj = GameObject.Instantiate(addImaObj, component.packGroup.transform);
                addImas.Add(obj.gameObject);
            }

            GameObjectUtil.SetActive(addImas[index], true);
            // Moving it to the end puts the plus sign right after the element that was just placed
            // last.
            addImas[index].transform.SetAsLastSibling();
        }

        private void LoadCostBtn()
        {
            // Bought steps get no cost button, and LoadPackData has already hidden them all.
            if (curCommodity.historyProto != null)
            {
                return;
            }

            int count = curCommodity.config.proto.FreeCount;

            if (count > 0)
            {
                // Uses the slot after the paid ones. Count equals FreeCount here, so the label
                // reads as FreeCount/FreeCount.
                CostBtnItem item = GetCostBtnItem(curCommodity.config.costTypes.Count);

                GameObjectUtil.SetActive(item.exp, false);
                GameObjectUtil.SetActive(item.cost, false);
                GameObjectUtil.SetActive(item.freeTxt, true);

                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Green), item.bg);
                item.freeTxt.text = string.Format("{0} {1}/{2}", Lang.Ins.Get("免费"), count, curCommodity.config.proto.FreeCount);
                // The free click skips the currency check. It sends the first cost type's id with
                // quantity 1.
                item.btn.OnClickEvent = () =>
                {
                    if (!CheckStepAndChoice())
                    {
                        return;
                    }

                    int itemId = GetChooseItemId();
                    BaseRequester<ShopRequester>.Ins.ShopBuy(curCommodity.config.proto.Id, 1, curCommodity.config.costTypes[0][0], itemId);
                };
                // Grayed when the shown step lies past the next buyable step. CheckStepAndChoice
                // still guards the click itself.
                if (buyStep < stepCommodityInfo.stepIdx)
                {
                    item.btn.SetGray();
                }
            }
            else
            {
                // Each costTypes entry is read as a cost type at [0] and an amount at [1].
                for (int i = 0; i < curCommodity.config.costTypes.Count; i++)
                {
                    CostBtnItem item = GetCostBtnItem(i);
                    CostType type = (CostType)curCommodity.config.costTypes[i][0];
                    // The value returned here is used as the currency's item id for BagData
                    // balance, text and icon lookups.
                    int currencyId = CurrencyUtil.GetCurrencyCount(type);
                    // A per-iteration copy for the closure. C# closures share the for variable, so
                    // without it every button would read costTypes at the list's final count.
                    int index = i;
                    item.btn.OnClickEvent = () =>
                    {
                        OnBtnBuy(type, curCommodity.config.costTypes[index][1]);
                    };

                    GameObjectUtil.SetActive(item.cost, true);
                    GameObjectUtil.SetActive(item.freeTxt, false);

                    if (type == CostType.RMB)
                    {
                        item.costNum.text = string.Format("{0}{1}", Lang.Ins.Get("￥"), curCommodity.config.costTypes[i][1]);
                        GameObjectUtil.SetActive(item.costIcon, false);

                        GameObjectUtil.SetActive(item.exp, true);
                        // VIP exp is the price times the rate. A price of 6 at a rate of 10 shows
                        // +60.
                        item.expValue.text = string.Format("+{0}", curCommodity.config.costTypes[i][1] * GlobalModule.rmb2VipExp);

                        view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Orange), item.bg);
                        view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(18).icon, item.expIcon);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(item.exp, false);
                        item.costNum.text = BagData.Ins.GetItemValueStr(currencyId, curCommodity.config.costTypes[i][1]) ?? "";
                        GameObjectUtil.SetActive(item.costIcon, true);
                        view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Blue), item.bg);
                        view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(currencyId).icon, item.costIcon);
                    }

                    // Step lock wins over balance. RMB buttons are never grayed for balance, and
                    // the others gray when the bag holds less than the amount.
                    if (buyStep < stepCommodityInfo.stepIdx)
                    {
                        item.btn.SetGray();
                    }
                    else if (type != CostType.RMB && BagData.Ins.GetValues(currencyId) < curCommodity.config.costTypes[i][1])
                    {
                        item.btn.SetGray();
                    }
                    else
                    {
                        item.btn.SetDefault();
                    }
                }
            }
        }

        private CostBtnItem GetCostBtnItem(int index)
        {
            // SetAsFirstSibling places each button fetched later before earlier ones, so paid
            // buttons appear in reverse costTypes order. SetDefault clears gray left from the
            // previous draw.
            if (costBtns.Count < index + 1)
            {
                S3Button obj = GameObject.Instantiate(component.costBtn, component.costBtnGroup.transform);
                costBtns.Add(new CostBtnItem(obj.transform));
            }

            CostBtnItem item = costBtns[index];
            costBtns[index].SetActive(true);
            costBtns[index].SetAsFirstSibling();
            costBtns[index].btn.SetDefault();
            return item;
        }

        void InitToggle()
        {
            RectTransform toggleLayout = component.toggleLayout.GetComponent<RectTransform>();
            // Each step gets an equal share of the layout width. A width of 600 with 3 steps gives
            // 200, the slider's width.
            float space = toggleLayout.rect.width / stepCommodityInfo.commoditys.Count;
            component.sliderIma.GetComponent<RectTransform>().sizeDelta = new Vector2(toggleLayout.rect.width / stepCommodityInfo.commoditys.Count, toggleLayout.rect.height);

            foreach (GameObject toggle in toggles)
            {
                GameObjectUtil.SetActive(toggle, false);
            }

            foreach (GameObject arrow in arrows)
            {
                GameObjectUtil.SetActive(arrow, false);
            }

            foreach (GameObject quaImage in qualitys)
            {
                GameObjectUtil.SetActive(quaImage, false);
            }


            for (int i = 0; i < stepCommodityInfo.commoditys.Count; i++)
            {
                // Clones join the group through AddChild, keeping toggles[i] and
                // toggleGroupEX.childs[i] aligned for the selection below.
                if (toggles.Count < i + 1)
                {
                    GameObject item = GameObject.Instantiate(component.toggle, component.toggleLayout.transform);
                    toggles.Add(item);
                    ToggleGroupEX group = component.stepToggle.GetComponent<ToggleGroupEX>();
                    ToggleEX toggle = toggles[i].GetComponent<ToggleEX>();
                    group.AddChild(toggle);
                }

                // Stores the step index as the toggle's data for this draw.
                toggles[i].GetComponent<ToggleEX>().data = i;
                GameObjectUtil.SetActive(toggles[i], true);

                Text num = toggles[i].transform.Find("Txt").GetComponent<Text>();
                GameObject quaImage = toggles[i].transform.Find("Quality").gameObject;
                Text quaTxt = toggles[i].transform.Find("Quality/QualityTxt").GetComponent<Text>();
                num.text = string.Format("{0}", i + 1);
                List<CommonItemData> chooseItem = stepCommodityInfo.commoditys[i].config.chooseItems;
                if (chooseItem != null && chooseItem.Count > 0)
                {
                    // The quality badge shows only when the step's first choice item is an
                    // AddEquipItem or a PetItem.
                    if (chooseItem[0].ItemBaseDB.itemType == ItemType.AddEquipItem || chooseItem[0].ItemBaseDB.itemType == ItemType.PetItem)
                    {
                        GameObjectUtil.SetActive(quaImage, true);
                        quaTxt.text = UIConfigure.GetSpriteByQua(chooseItem[0].ItemBaseDB.quality);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(quaImage, false);
                    }
                }
                else
                {
                    GameObjectUtil.SetActive(quaImage, false);
                }


                // Arrows sit only between steps, count minus one of them. Widths of 600 over 3
                // steps put them at x 200 and 400.
                if (i != stepCommodityInfo.commoditys.Count - 1)
                {
                    if (arrows.Count < i + 1)
                    {
                        Image image = GameObject.Instantiate(component.arrow, component.stepToggle.transform);
                        // Moved to first sibling, so clones come before the other children in draw
                        // order.
                        image.transform.SetAsFirstSibling();
                        arrows.Add(image.gameObject);
                    }

                    arrows[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(space * (i + 1), 0);
                    GameObjectUtil.SetActive(arrows[i], true);
                }
            }

            // The layout is rebuilt before selection so sizes are current when LoadPackData runs
            // from the switch.
            LayoutRebuilder.ForceRebuildLayoutImmediate(toggleLayout);
            // A stepIdx of -1 means no step chosen yet, so the next buyable step is used.
            if (stepCommodityInfo.stepIdx == -1)
            {
                toggleGroupEX.childs[buyStep].isOn = true;
            }
            else
            {
                toggleGroupEX.childs[stepCommodityInfo.stepIdx].isOn = true;
            }
        }

        private void RefreshBuyStep()
        {
            buyCount = 0;
            buyStep = 0;
            // Counts every bought entry whatever its position. Three steps all bought give
            // buyCount 3 and buyStep 2.
            foreach (CommodityInfo item in stepCommodityInfo.commoditys)
            {
                if (item.historyProto != null && item.historyProto.Count > 0)
                {
                    buyCount++;
                    if (buyStep < stepCommodityInfo.commoditys.Count - 1)
                    {
                        buyStep++;
                    }
                }
            }
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Only a toggle turning on acts, and refresh lets one reload of the current step
            // through before it is cleared.
            if ((index != stepCommodityInfo.stepIdx || refresh) && isOn)
            {
                refresh = false;
                stepCommodityInfo.stepIdx = index;
                curCommodity = stepCommodityInfo.commoditys[index];
                LoadPackData();
                if (!curCommodity.IsLimit)
                {
                    // Reports the pack view with final argument 1 unless IsLimit. The RMB buy path
                    // reports the same pack with 2.
                    BackstageModule.Ins.Goodslog(5, curCommodity.config.proto.Id, curCommodity.config.proto.PackName, curCommodity.config.costTypes[0][1], 1);
                }
            }    
        }

        /// <summary>
        /// Shows a tip and returns false when an earlier step is still unbought or a choice pack
        /// has no item chosen.
        /// </summary>
        private bool CheckStepAndChoice()
        {
            // Steps unlock one purchase at a time. With buyCount 1, step 1 passes and step 2 is
            // refused.
            if (stepCommodityInfo.stepIdx > buyCount)
            {
                TipsUtils.OpenLangTips("请先购买前置礼包");
                return false;
            }

            if (curCommodity.config.chooseItems != null && curCommodity.config.chooseItems.Count > 1 && curCommodity.chooseItem == null)
            {
                TipsUtils.OpenLangTips("请先在自选礼包中选择一个道具");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The chosen item of a choice pack, its only item when there is one, and 0 without a
        /// choice list.
        /// </summary>
        private int GetChooseItemId()
        {
            int itemId = 0;
            if (curCommodity.config.chooseItems!=null)
            {
                if (curCommodity.config.chooseItems.Count > 1)
                {
                    // chooseItem is non-null here on both buy paths, because CheckStepAndChoice
                    // runs first.
                    itemId = curCommodity.chooseItem.Id;
                }
                else
                {
                    itemId = curCommodity.config.chooseItems[0].Id;
                }
            }
            return itemId;
        }

        private void OnBtnBuy(CostType type, int count)
        {
            if (!CheckStepAndChoice())
            {
                return;
            }

            // A purchase record means this step was already bought.
            if (curCommodity.historyProto != null)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }

            int itemId = GetChooseItemId();

            if (type == CostType.RMB)
            {
                // The RMB path charges costTypes[0][1], not the count argument, and its popup
                // callback does the payment.
                TipsUtils.OpenVoucherPopWindow(5, curCommodity.config.proto.Id, curCommodity.config.costTypes[0][1], 0, () =>
                {
                    if (!SDKHandler.Pay(curCommodity.config.costTypes[0][1], 5, curCommodity.config.proto.Id, "", curCommodity.config.proto.PackName))
                    {
                        // When SDKHandler.Pay returns false, the purchase goes through
                        // DebugRequester.ShopRMBBuy with the chosen item id.
                        BaseRequester<DebugRequester>.Ins.ShopRMBBuy(curCommodity.config.proto.Id, itemId);
                    }

                    BackstageModule.Ins.Goodslog(5, curCommodity.config.proto.Id, curCommodity.config.proto.PackName, curCommodity.config.costTypes[0][1], 2);
                });
                return;
            }

            int currency = CurrencyUtil.GetCurrencyCount(type);
            // Balance is checked against the amount for the clicked cost type before the request.
            if (BagData.Ins.GetValues(currency) < count)
            {
                TipsUtils.OpenCommonItemLackTips(currency, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }

            BaseRequester<ShopRequester>.Ins.ShopBuy(curCommodity.config.proto.Id, 1, (int)type, itemId);
        }

        private void OnBuyContinue()
        {
        }

        private void OnShopBuyOk(object data)
        {
            // The event data is cast to int and compared with the pack id. Events for other packs
            // are ignored.
            if (curCommodity!= null && (int)data == curCommodity.config.proto.Id)
            {
                refresh = true;
                ToggleGroupExtend.SetAllToggleExOff(toggleGroupEX);
                RefreshBuyStep();
                // Moves the selection to the next buyable step, which InitToggle then switches on
                // and loads.
                stepCommodityInfo.stepIdx = buyStep;
                InitToggle();
            }    
        }

        private void OnCurrencyChange()
        {
        }
    }
}

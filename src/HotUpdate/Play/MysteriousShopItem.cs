/*
 * Drives one cell of a looping scroll list that shows a single shop commodity. Initialize builds
 * the widget lookups and wires the cell click, SetData takes a MysteriousCommodityInfo and
 * resolves its prize and optional cost items, and Refresh draws the cell from the config and the
 * current buy count. OnRegister and OnUnRegister pair an HDManager registration with a
 * MysteriousShopBuyOk subscription, and both read commodityInfo, so SetData must run before them.
 * Clicks go through OnClickBuy, which sends the buy request directly for cost-free items or opens
 * MysteriousBuyPopWindow; a later MysteriousShopBuyOk event for the same commodity triggers
 * Refresh.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class MysteriousShopItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Widget lookups for this cell, created in Initialize and null until then.
        /// </summary>
        MysteriousShopItemComponent component;
        /// <summary>
        /// Owning view, used to load textures into this cell's images.
        /// </summary>
        BaseView view;
        public MysteriousShopItem(BaseView view)
        {
            this.view = view;
        }

        Transform transform;

        /// <summary>
        /// Set by SetData; OnRegister, OnUnRegister, Refresh and OnClickBuy all dereference it.
        /// </summary>
        MysteriousCommodityInfo commodityInfo;
        public CommonItemData prizeItemData;
        /// <summary>
        /// Null when the cost proto yields no entries, and Refresh and OnClickBuy both treat that
        /// null as an item with no cost.
        /// </summary>
        public CommonItemData costItemData;
        /// <summary>
        /// Snapshot of commodityInfo.buyTimes taken at the start of each Refresh; OnClickBuy reads
        /// buyTimes directly instead.
        /// </summary>
        int buyCount;

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            transform = trans;
            component = new MysteriousShopItemComponent(transform);
            // The cell root's own S3Button starts a purchase; the item icon has a separate button,
            // set in Refresh, that opens the item details.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickBuy;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The ReleaseHD call in OnUnRegister recomputes this id from the same three values, so
            // the release matches this registration.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(99, commodityInfo.shopType, commodityInfo.id), component.hD.gameObject);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MysteriousShopBuyOk, OnShopBuyOk);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(99, commodityInfo.shopType, commodityInfo.id), false);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MysteriousShopBuyOk, OnShopBuyOk);
        }

        public override void SetData(object data)
        {
            commodityInfo = data as MysteriousCommodityInfo;
            
            // The prize proto must yield at least one entry, or indexing [0] throws; only that
            // first entry is shown.
            prizeItemData = CommonUtil.GetPrizeItemData(commodityInfo.config.prizeProto)[0];
            var cost = CommonUtil.GetPrizeItemData(commodityInfo.config.costProto);
            // Cleared before the lookup so that a cost from an earlier SetData call does not carry
            // over when the new commodity has none.
            costItemData = null;
            if (cost.Count > 0)
            {
                costItemData = cost[0];
            }
            Refresh();
        }

        void Refresh()
        {
            buyCount = commodityInfo.buyTimes;
            view.LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData.ItemBaseDB.icon, component.itemIcon.image);
            view.LoadTex2d(UIAssetDefine.AtLoadMysteriousShop + GetShopBg(prizeItemData.ItemBaseDB.quality), component.bg);// 显示底框
            // Reassigned on every Refresh; the lambda reads prizeItemData when clicked, so it
            // opens the current prize.
            component.itemIcon.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(prizeItemData.ItemBaseDB.id);
            };
            component.itemNum.text = prizeItemData.GetNumStr();
            component.name.text = Singleton<Lang>.Ins.DBGet(prizeItemData.ItemBaseDB.name);

            // The counter is visible when either a purchase limit or a free-times cap is set.
            GameObjectUtil.SetActive(component.limitTxt, commodityInfo.config.limitCount != 0 || commodityInfo.config.freeTimes != 0);
            // The free badge takes priority: an ad-unlocked or free-times item never shows the
            // discount string, even if one is configured.
            if (commodityInfo.config.adId > 0 || commodityInfo.config.freeTimes > 0)    // 限免
            {
                GameObjectUtil.SetActive(component.discount, false);
                GameObjectUtil.SetActive(component.discountTxt, false);
                GameObjectUtil.SetActive(component.free, true);
                component.freeTxt1.text = Singleton<Lang>.Ins.Get("免");
                component.freeTxt2.text = Singleton<Lang>.Ins.Get("费");
            }
            else
            {
                GameObjectUtil.SetActive(component.free, false);
                if (!string.IsNullOrEmpty(commodityInfo.config.discount))
                {
                    GameObjectUtil.SetActive(component.discount, true);
                    GameObjectUtil.SetActive(component.discountTxt, true);
                    component.discountTxt.text = commodityInfo.config.discount;
                }
                else
                {
                    GameObjectUtil.SetActive(component.discount, false);
                    GameObjectUtil.SetActive(component.discountTxt, false);
                }
            }

            
            // Shows remaining/total; for example, limitCount 5 and buyCount 2 give "3/5". If
            // freeTimes is also non-zero, the next block overwrites this text.
            if (commodityInfo.config.limitCount != 0)   // 限购
            {
                component.limitTxt.text = string.Format("{0}/{1}", commodityInfo.config.limitCount - buyCount, commodityInfo.config.limitCount);
            }
            if (commodityInfo.config.freeTimes != 0)   // 免费限次
            {
                component.limitTxt.text = string.Format("{0}/{1}", commodityInfo.config.freeTimes - buyCount, commodityInfo.config.freeTimes);
            }
            // Reaching either cap puts the cell into the sold-out state, which shows the mask and
            // hides the cost and ad widgets.
            if ((commodityInfo.config.limitCount != 0 && buyCount >= commodityInfo.config.limitCount) ||
                (commodityInfo.config.freeTimes != 0 && buyCount >= commodityInfo.config.freeTimes)
                )           // 达到最大购买次数
            {
                GameObjectUtil.SetActive(component.overTxt, true);
                GameObjectUtil.SetActive(component.costIcon, false);
                GameObjectUtil.SetActive(component.costNum, false);
                GameObjectUtil.SetActive(component.mask, true);
                GameObjectUtil.SetActive(component.advertIcon, false);
                GameObjectUtil.SetActive(component.advertTxt, false);
                component.overTxt.text = Singleton<Lang>.Ins.Get("售罄");
            }
            else
            {
                GameObjectUtil.SetActive(component.mask, false);
                GameObjectUtil.SetActive(component.costIcon, costItemData != null);
                GameObjectUtil.SetActive(component.costNum, costItemData != null);
                // Paid item: the cost icon comes from the bag's base data for the cost id, and
                // costNum comes from the cost item's own formatted number.
                if (costItemData != null)
                {
                    GameObjectUtil.SetActive(component.advertIcon, false);
                    GameObjectUtil.SetActive(component.advertTxt, false);
                    GameObjectUtil.SetActive(component.overTxt, false);
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(costItemData.Id).icon, component.costIcon);
                    component.costNum.text = costItemData.GetNumStr();
                }
                else
                {
                    // No cost item: an ad id above 0 shows the ad icon and its text; otherwise
                    // overTxt carries the free label.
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
        }

        public void DoOverturn()
        {
            // Flip in two 0.2 s halves: rotate to 90° on Y, where the cell is edge-on, snap to
            // -90° so the second half keeps turning the same way, then rotate back to 0. The whole
            // flip takes 0.4 s.
            component.trans.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() =>
            {
                component.trans.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                component.trans.transform.DOLocalRotate(Vector3.zero, 0.2f);
            });
        }

        /// <summary>
        /// 是什么商店的底框
        /// </summary>
        private string GetShopBg(int quality)
        {
            // Each quality from 0 to 9 has its own frame file; any other value, including
            // negatives, falls back to the default image.
            switch (quality)
            {
                case 0:
                    return "frame_shenmishangdian_hui.png";
                case 1:
                    return "frame_shenmishangdian_lv.png";
                case 2:
                    return "frame_shenmishangdian_lan.png";
                case 3:
                    return "frame_shenmishangdian_zi.png";
                case 4:
                    return "frame_shenmishangdian_cheng.png";
                case 5:
                    return "frame_shenmishangdian_hong.png";
                case 6:
                    return "frame_shenmishangdian_jing.png";
                case 7:
                    return "frame_shenmishangdian_qing.png";
                case 8:
                    return "frame_shenmishangdian_feng.png";
                case 9:
                    return "frame_shenmishangdian_cai.png";
                default:
                    return "icon_jjc_sddibai.png";

            }
        }
        /// <summary>
        /// 购买
        /// </summary>
        private void OnClickBuy()
        {
            // These two cap checks match the sold-out condition in Refresh, but they compare
            // commodityInfo.buyTimes directly rather than the buyCount snapshot.
            if (commodityInfo.config.limitCount != 0 && commodityInfo.buyTimes >= commodityInfo.config.limitCount)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("本次购买次数已达上限，请下次再来！"));
                return;
            }
            if (commodityInfo.config.freeTimes != 0 && commodityInfo.buyTimes >= commodityInfo.config.freeTimes)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("本次购买次数已达上限，请下次再来！"));
                return;
            }
            // The bag check runs only when there is no purchase limit and a cost exists. For
            // example, a cost of 100 with 80 in the bag opens the shortage tip and stops here.
            if (commodityInfo.config.limitCount == 0 && costItemData != null && BagData.Ins.GetValues(costItemData.Id) < (int)costItemData.GetNum())
            {
                TipsUtils.OpenCommonItemLackTips(costItemData.Id, Singleton<Lang>.Ins.Get("{0}不足，无法购买"));
                return;
            }

            // Items without a cost item go straight to the request; all others open
            // MysteriousBuyPopWindow with the commodity as its argument.
            if (costItemData == null)
            {
                BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopBuy(0, commodityInfo.id, 1);
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<MysteriousBuyPopWindow>(UIRootType.PopUI, commodityInfo);
            }
        }

        private void OnShopBuyOk(object data)
        {
            // Every registered cell receives the event, but only the one holding the same
            // commodity as the payload redraws.
            if (data as MysteriousCommodityInfo == commodityInfo)
            {
                Refresh();
            }
        }
    }
}

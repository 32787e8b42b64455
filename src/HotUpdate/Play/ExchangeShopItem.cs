/*
 * A scroll-list cell for one exchange-shop commodity. SetData stores the ExchangeInfo, takes its
 * first prize and cost item and calls Refresh. Refresh reads the bought count from
 * ExchangeData.counts at the commodity's idx. It fills the prize art, quality frame, name and
 * remaining-over-limit text, then shows either the sold-out state or the cost icon and coloured
 * cost. A click checks the limit and bag stock, then opens ExchangeBuyPopWindow with the
 * commodity. While registered, the cell keeps a marker keyed by shop system, cost id and commodity
 * id. It also listens for Exchange_Get_Prize and refreshes when the event carries its own
 * commodity id.
 */
using AOT;
using DG.Tweening;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class ExchangeShopItem : LoopScrollCellItemDelegate {
        private ExchangeShopItemComponent component;
        private BaseView view;
        private Transform transform;
        private ExchangeInfo commodityInfo;
        private int costId;
        public CommonItemData prizeItemData;
        public CommonItemData costItemData;
        private int buyCount;

        public ExchangeShopItem(BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform trans) {
            base.Initialize(item, trans);
            transform = trans;
            component = new ExchangeShopItemComponent(transform);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = new System.Action(OnClickBuy);
        }

        public override void OnRegister() {
            base.OnRegister();
            // The marker key combines the shop system, the cost item id and the commodity id.
            // OnUnRegister releases it with the same three values.
            HDManager.Ins.RegisterHD(HDManager.GetHDID((long)HDDefine.SysExchangeShop, costId, commodityInfo.id), component.hD.gameObject);
            // This subscription is paired with RemoveEvent in OnUnRegister so a recycled cell does
            // not keep listening.
            EventModule.Ins.WatchEvent(EventId.Exchange_Get_Prize, OnShopBuyOk);
        }
        public override void OnUnRegister() {
            base.OnUnRegister();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID((long)HDDefine.SysExchangeShop, costId, commodityInfo.id));
            EventModule.Ins.RemoveEvent(EventId.Exchange_Get_Prize, OnShopBuyOk);
        }
        public override void SetData(object data) {
            commodityInfo = data as ExchangeInfo;
            prizeItemData = CommonUtil.GetPrizeItemData(commodityInfo.prizeProto)[0];
            List<CommonItemData> costItemList = CommonUtil.GetPrizeItemData(commodityInfo.costProto);
            // costId is the first cost item's id; it feeds the marker key used on register and
            // unregister.
            costId = costItemList[0].Id;
            costItemData = null;
            if(costItemList.Count>0) {
                costItemData = costItemList[0];
            }
            Refresh();
        }
        void Refresh() {
            // If counts is shorter than idx allows, the commodity is treated as never bought.
            if(ManagedSingleton<ExchangeData>.Ins.counts.Length > commodityInfo.idx) {
                buyCount = ManagedSingleton<ExchangeData>.Ins.counts[commodityInfo.idx];
            } else {
                buyCount = 0;
            }
            
            view.LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData.ItemBaseDB.icon, component.itemIcon.image);
            view.LoadTex2d(UIAssetDefine.AtLoadMysteriousShop + GetShopBg(prizeItemData.ItemBaseDB.quality), component.bg);
            // The handler is reassigned on every refresh. It reads prizeItemData when clicked, so
            // it always opens the current prize.
            component.itemIcon.OnClickEvent = () => {
                TipsUtils.OpenCommonItemPop(prizeItemData.ItemBaseDB.id);
            };
            component.itemNum.text = prizeItemData.GetNumStr();
            component.name.text = Lang.Ins.DBGet(prizeItemData.ItemBaseDB.name);

            if (commodityInfo.limit!=0)
            {
                // Shows remaining over limit, for example limit 5 with 2 bought gives "3/5".
                component.limitTxt.text = string.Format("{0}/{1}", commodityInfo.limit - buyCount, commodityInfo.limit);
            }
            else
            {
                // A limit of 0 means unlimited, so no count text is shown.
                component.limitTxt.text = "";
            }

            // Sold out: the cost is hidden and the mask and sold-out text are shown.
            if (commodityInfo.limit!=0 && buyCount >= commodityInfo.limit) {
                GameObjectUtil.SetActive(component.overTxt, true);
                GameObjectUtil.SetActive(component.costIcon, false);
                GameObjectUtil.SetActive(component.costNum, false);
                GameObjectUtil.SetActive(component.mask, true);
                component.overTxt.text = Lang.Ins.Get("售罄");
            } else {
                GameObjectUtil.SetActive(component.mask, false);
                GameObjectUtil.SetActive(component.costIcon, costItemData!=null);
                GameObjectUtil.SetActive(component.costNum, costItemData!=null);
                if(costItemData!=null) {
                    GameObjectUtil.SetActive(component.overTxt, false);
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costItemData.Id).icon, component.costIcon);
                    // The colour compares the bag count against one unit's cost. The second colour
                    // is used when the bag holds less than that.
                    string numColor = ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id) >= costItemData.GetNum() ? "833c3a" : "d33228";
                    component.costNum.text = "<color=#" + numColor + ">" + costItemData.GetNumStr() + "</color>";
                }
            }
        }
        /// <summary>
        /// Rotates the card to 90° on Y over 0.2 s, snaps it to -90°, then turns it back to 0° over
        /// 0.2 s. The card seems to flip edge-on and return from the other side, taking 0.4 s in
        /// all.
        /// </summary>
        public void DoOverturn() {
            component.trans.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.2f).OnComplete(() => {
                component.trans.transform.localRotation = Quaternion.Euler(0, -90, 0);
                component.trans.transform.DOLocalRotate(new Vector3(0, 0, 0f), 0.2f);
            });
        }
        /// <summary>
        /// Maps an item quality to a frame image name; any unlisted quality falls back to the white
        /// frame.
        /// </summary>
        string GetShopBg(int quality) {
            switch(quality) {
                case (int)QualityType.White: return "frame_shenmishangdian_hui.png";
                case (int)QualityType.Green: return "frame_shenmishangdian_lv.png";
                case (int)QualityType.Blue: return "frame_shenmishangdian_lan.png";
                case (int)QualityType.Purple: return "frame_shenmishangdian_zi.png";
                case (int)QualityType.Orange: return "frame_shenmishangdian_cheng.png";
                case (int)QualityType.Red: return "frame_shenmishangdian_hong.png";
                case (int)QualityType.Gold: return "frame_shenmishangdian_jing.png";
                case (int)QualityType.Cyan: return "frame_shenmishangdian_qing.png";
                case (int)QualityType.Pink: return "frame_shenmishangdian_feng.png";
                case (int)QualityType.Art: return "frame_shenmishangdian_cai.png";
                default: return "frame_shenmishangdian_hui.png";
            }
        }
        void OnClickBuy() {
            // Uses the same limit test as the sold-out display, so a sold-out cell only shows a
            // tip.
            if(commodityInfo.limit != 0 && buyCount >= commodityInfo.limit) {
                TipsUtils.OpenTips(Lang.Ins.Get("本次兑换次数已达上限，请下次再来！"));
                return;
            }
            // Checks the bag item count against the cost of a single unit before opening the
            // quantity popup.
            if(ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id) < costItemData.GetNum()) {
                TipsUtils.OpenCommonItemLackTips(costItemData.Id, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }
            WindowManager.Ins.Open<ExchangeBuyPopWindow>(UIRootType.PopUI, commodityInfo);
        }
        private void OnShopBuyOk(object data) {
            // The event data is cast to int and compared with this commodity's id. Only the cell
            // for the bought commodity refreshes.
            if((int)data == commodityInfo.id) {
                Refresh();
            }
        }
    }
}

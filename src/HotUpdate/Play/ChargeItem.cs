/*
 * Draws one gift-bag row of the continuous-charge window and turns clicks on it into prize
 * requests. The window's list creates one row per ContinuteInfo, and SetData stores that entry and
 * calls Refresh. Refresh fills the nested reward list from ContinuteChargeData.GetPrizeInfo() by
 * the entry's day, then switches the row between three states: sold, claimable and not yet
 * reached. The reward cells are ContinuteCHargCellItem instances built by the factory set in
 * Initialize, and SetColor and Setdefault cast every cell back to that type to toggle its overlay.
 * OnRegister subscribes Refresh to two events and registers a red-dot object, and OnUnRegister
 * undoes both with the same arguments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 底板单独预制体
    /// </summary>
    public class ChargeItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text priceTxt;
        private Text headLineTxt;//标题
        private Text limitTxt;//限制天数
        private Text txt;
        private Text GetText;
        /// <summary>
        /// Entry bound by SetData; its day keys the reward lookup, the prize-state check, the
        /// red-dot id and the claim request.
        /// </summary>
        private ContinuteInfo saleData;

        private LoopScrollCellList cellGroup;
        private S3Button buyBtn;
        private Image overImage;  //已领取 已购买图片
        private Image mask;
        private Image hdImage;
        private Image GetImaBg;
        private ContinuteChargeWindow win;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            win =WindowManager.Ins.Get<ContinuteChargeWindow>();
            // Every lookup uses a fixed child path; if a child is missing, Find returns null and
            // the chained GetComponent call throws.
            cellGroup = transform.Find("infos/CellGroup").GetComponent<LoopScrollCellList>();
            priceTxt = transform.Find("buyBtn/MoneyTxt").GetComponent<Text>();
            headLineTxt = transform.Find("HeadlineBg/HeadlineTxt").GetComponent<Text>();
            // priceTxt and limitTxt sit under buyBtn, so hiding buyBtn hides them too, whatever
            // their own active state is.
            limitTxt = transform.Find("buyBtn/LimitTxt").GetComponent<Text>();
            buyBtn = transform.Find("buyBtn").GetComponent<S3Button>();
            mask = transform.Find("Mask").GetComponent<Image>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            overImage = transform.Find("Mask/overImage").GetComponent<Image>();
            GetImaBg = transform.Find("GetImaBg").GetComponent<Image>();
            GetText = transform.Find("GetImaBg/GetText").GetComponent<Text>();
            txt = transform.Find("Mask/overImage/overTxt").GetComponent<Text>();
            txt.text = Lang.Ins.Get("已领取");
            GetText.text = Lang.Ins.Get("领取");
            limitTxt.text = Lang.Ins.Get("未达成充值天数");
            // Turns the reward list's scroll rect on, but only when both of its axes are off;
            // Refresh turns it off again when it ends.
            SetlayoutActive(true);
            //礼包物品
            cellGroup.SetItemLogicDelegate(() =>
            {
                // Every reward cell in this row is a ContinuteCHargCellItem, and the casts in
                // SetColor and Setdefault depend on that.
                return new ContinuteCHargCellItem();
            });

            // The buy button and the claim button both go to OnBuyClcik, which decides from the
            // sale and prize state what to do.
            buyBtn.OnClickEvent = OnBuyOrFreeClcik;  //立即购买
            GetImaBg.GetComponent<S3Button>().OnClickEvent = OnBuyClcik;

        }

        public override void OnRegister()
        {
            base.OnRegister();
            //购买成功刷新
            EventModule.Ins.WatchEvent(EventId.CHARGE_QUEUE_GETONEOK, Refresh);
            //购买成功
            EventModule.Ins.WatchEvent(EventId.Pay_Success, Refresh);
            // The red-dot key is built from a fixed id and this row's day, so saleData must
            // already be set when the row registers.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(97,saleData.day), hdImage.transform.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.CHARGE_QUEUE_GETONEOK, Refresh);
            EventModule.Ins.RemoveEvent(EventId.Pay_Success, Refresh);
            // Uses the same key as OnRegister, so the object registered there is released; the day
            // must not change in between.
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(97,saleData.day), hdImage.transform.gameObject);
        }

        private void RefreshFreeCom(object data)
        {
            // data is unboxed straight to int, so a payload that is not an int throws
            // InvalidCastException; day ids of other rows are ignored.
            int dayid = (int)data;
            if (saleData.day == dayid)
            {
                if (saleData.saleSell == true)
                {
                    //售完
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, false);
                    SetColor();
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                    GameObjectUtil.SetActive(mask.transform.gameObject, true);
                    string tex = "common_framebg_zhuantaidi.png";
                    // Loads the done image through the window; the load is skipped when no window
                    // instance was found in Initialize.
                    win?.LoadTex2d(UIAssetDefine.AtLoadCommon + tex, overImage);
                }
                else if (saleData.saleSell == false)
                {
                    GameObjectUtil.SetActive(mask.transform.gameObject, false);
                    GameObjectUtil.SetActive(priceTxt.transform.gameObject, true);
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, true);
                    Setdefault();
                }
            }
        }

        private void SetColor()
        {
            // as yields null for any other delegate type, so this loop relies on the factory set
            // in Initialize.
            foreach (var d in cellGroup.GetAllCellItemDelegate())
            {
                (d as ContinuteCHargCellItem).SetColor();
            }
        }

        private void Setdefault()
        {
            foreach (var d in cellGroup.GetAllCellItemDelegate())
            {
                (d as ContinuteCHargCellItem).Setdefault();
            }
        }

        private void OnBuyOrFreeClcik()
        {
            //购买
            OnBuyClcik();
        }

        /// <summary>
        /// 购买
        /// </summary>
        private void OnBuyClcik()
        {
            // A sold entry ignores clicks.
            if (saleData.saleSell == false)
            {
                // If the day's charge requirement is met, send the claim request with the sale id,
                // the configured RMB amount and the day; otherwise open the system with the fixed
                // id below.
                if (ContinuteChargeData.Ins.GetPrizeState(saleData.day))
                {
                    //领取  充值
               
                    BaseRequester<ChargeQueueRequester>.Ins.GetPrizeData(saleData.saleId, ContinuteChargeData.Ins.RMB,saleData.day);
                }
                else
                {
                    //未达到充值次数
                    SystemId.Open(81, null, null);
                }
            }
        }

        /// <summary>
        /// 刷新Item数据
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(object data)
        {
            // A payload that is not a ContinuteInfo leaves saleData null, and Refresh then throws
            // on saleData.day.
            saleData = data as ContinuteInfo;
            Refresh();
        }
        /// <summary>
        /// 刷新
        /// </summary>
        private void Refresh()
        {
            // Enables the scroll rect while the reward list is rebuilt; the last step of this
            // method disables it again.
            SetlayoutActive(true);
            GameObjectUtil.SetActive(transform.gameObject, true);
            Dictionary<int, List<CommonItemData>> rewardDic = ContinuteChargeData.Ins.GetPrizeInfo();
            // The dictionary indexer throws KeyNotFoundException for a day that has no reward
            // list.
            cellGroup.SetDataList(rewardDic[saleData.day]);
            headLineTxt.text = saleData.saleName;

            // Sold: hide every action, show the mask and grey out each reward cell through its
            // overlay.
            if (saleData.saleSell==true)
            {
                //售完
                GameObjectUtil.SetActive(priceTxt.transform.gameObject, false);
                GameObjectUtil.SetActive(buyBtn.transform.gameObject, false);
                SetColor();
                GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                GameObjectUtil.SetActive(mask.transform.gameObject, true);
                GameObjectUtil.SetActive(GetImaBg.transform.gameObject, false);
               
            }
            else
            {
                // Not sold: clear the mask and the cell overlays first, then pick the button by
                // prize state.
                GameObjectUtil.SetActive(mask.transform.gameObject, false);
                GameObjectUtil.SetActive(priceTxt.transform.gameObject, true);
                GameObjectUtil.SetActive(limitTxt.transform.gameObject, true);
                GameObjectUtil.SetActive(buyBtn.transform.gameObject, true);
                Setdefault();
                // Claimable: only the GetImaBg claim button shows; buyBtn and the limit text are
                // hidden, so the label set on priceTxt is not visible.
                if (ContinuteChargeData.Ins.GetPrizeState(saleData.day))
                {
                    //可领取
                    priceTxt.text = Lang.Ins.Get("领取");
                    GameObjectUtil.SetActive(buyBtn.transform.gameObject, false);
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, false);
                    GameObjectUtil.SetActive(GetImaBg.transform.gameObject, true);
                }
                else if (!ContinuteChargeData.Ins.GetPrizeState(saleData.day))
                {
                    GameObjectUtil.SetActive(buyBtn.transform.gameObject, true);
                    priceTxt.text = Lang.Ins.Get("前往");
                    GameObjectUtil.SetActive(limitTxt.transform.gameObject, true);
                    GameObjectUtil.SetActive(GetImaBg.transform.gameObject, false);
                }
            }
            // Turns the scroll rect off again once the data is laid out; this has an effect only
            // when both of its axes are disabled.
            SetlayoutActive(false);

        }

        /// <summary>
        /// 释放滚动组件影响
        /// </summary>
        /// <param name="active"></param>
        private void SetlayoutActive(bool active)
        {
            // Touches only a LoopScrollRect that scrolls on neither axis; a list that scrolls, or
            // one without the component, is left as it is.
            var loopScrollRect = cellGroup.transform.GetComponent<LoopScrollRect>();
            if(loopScrollRect && loopScrollRect.horizontal == false && loopScrollRect.vertical == false)
            {
                loopScrollRect.enabled = active;
            }
        }

    }
}

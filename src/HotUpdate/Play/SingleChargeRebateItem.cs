/*
 * Drives one reused scroll-list cell for a rebate tier, showing its name, claim count, reward
 * icons and either a claim button or a charge button. SetData binds the tier, subscribes to the
 * count-update and get-prize events and registers the cell's HD object, and OnClear undoes all
 * three, so the two calls must stay paired. Both events carry a subId, and the cell refreshes only
 * when it matches its own. A claim click only sends the request; the UI changes later, when the
 * server's confirmation fires the get-prize event.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SingleChargeRebateItem : LoopScrollCellItemDelegate
    {
        private Image mask;
        private Image finishIma;
        private GameObject hd;
        private S3Button getBtn;
        private S3Button chargeBtn;
        private Text top_txt;
        private Text getBtn_Txt;
        private Text chargeBtn_Txt;
        private Text count_txt;
        private Transform content;
        private BaseView view;
        private SingleChargeRebateSubInfo subInfo;
        private GameObject prizeItemObj;
        /// <summary>
        /// Pool of reward objects cloned from prizeItemObj and reused across SetData calls. It
        /// grows when needed and never shrinks; extra entries are only hidden.
        /// </summary>
        private List<GameObject> prizeItems = new List<GameObject>();

        /// <summary>
        /// The view loads the reward frame and icon textures in LoadPrize.
        /// </summary>
        public SingleChargeRebateItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            mask = transform.Find("BgOn").GetComponent<Image>();
            finishIma = transform.Find("FinishIma").GetComponent<Image>();
            hd = transform.Find("GetBtn/HD").gameObject;
            // This label never changes, so it is set once here instead of in Refresh.
            transform.Find("FinishIma/Txt").GetComponent<Text>().text = Lang.Ins.Get("已领取");
            top_txt = transform.Find("Top/top_txt").GetComponent<Text>();
            content = transform.Find("Pack/Viewport/Content").GetComponent<Transform>();
            getBtn = transform.Find("GetBtn").GetComponent<S3Button>();
            getBtn.OnClickEvent = OnClickGet;
            getBtn_Txt = transform.Find("GetBtn/GetBtn_Txt").GetComponent<Text>();
            getBtn_Txt.text = Lang.Ins.Get("领取");
            chargeBtn = transform.Find("ChargeBtn").GetComponent<S3Button>();
            chargeBtn.OnClickEvent = OnClickCharge;
            chargeBtn_Txt = transform.Find("ChargeBtn/Charge_Txt").GetComponent<Text>();
            count_txt = transform.Find("CountTxt").GetComponent<Text>();
            prizeItemObj = transform.Find("Pack/Viewport/Item").gameObject;
        }

        /// <summary>
        /// Uses the subInfo from the last SetData, so calling this before any SetData throws on the
        /// null subInfo.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(153, subInfo.info.proto.Id, subInfo.subId));
            EventModule.Ins.RemoveEvent(EventId.SingleChargeRebate_Count_Update, OnCountUpdate);
            EventModule.Ins.RemoveEvent(EventId.SingleChargeRebate_Get_Prize, OnGetPrize);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            subInfo = data as SingleChargeRebateSubInfo;
            EventModule.Ins.WatchEvent(EventId.SingleChargeRebate_Count_Update, OnCountUpdate);
            EventModule.Ins.WatchEvent(EventId.SingleChargeRebate_Get_Prize, OnGetPrize);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(153, subInfo.info.proto.Id, subInfo.subId), hd);
            top_txt.text = subInfo.name;
            Refresh();
            LoadPrize();
        }

        /// <summary>
        /// Three states. A finished tier shows the finish image and mask and hides the count and
        /// both buttons. An unfinished tier with a claimable prize shows the claim button.
        /// Otherwise it shows the charge button with the tier's rmb. Example: getTimes 1, maxTimes
        /// 3, times 1 gives HasPrize false, so the count reads 1/3 and the charge button shows.
        /// </summary>
        private void Refresh()
        {
            GameObjectUtil.SetActive(finishIma, subInfo.Finish);
            GameObjectUtil.SetActive(mask, subInfo.Finish);
            GameObjectUtil.SetActive(count_txt, !subInfo.Finish);
            GameObjectUtil.SetActive(getBtn, !subInfo.Finish && subInfo.HasPrize);
            GameObjectUtil.SetActive(chargeBtn, !subInfo.Finish && !subInfo.HasPrize);
            if (!subInfo.Finish)
            {
                count_txt.text = string.Format(Lang.Ins.Get("领取次数：{0}/{1}"), subInfo.getTimes, subInfo.maxTimes);
                if (!subInfo.HasPrize)
                    chargeBtn_Txt.text = string.Format(Lang.Ins.Get("充值{0}元"), subInfo.rmb);
            }
        }

        /// <summary>
        /// Hides every pooled object first, then shows one per prize and clones a new one only when
        /// the pool is short. Example: a pool of 2 and 3 prizes clones one object; a pool of 4 and
        /// 2 prizes leaves the last two hidden.
        /// </summary>
        private void LoadPrize()
        {
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }

            for (int i = 0; i < subInfo.prize.Count; i++)
            {
                if (prizeItems.Count < i + 1)
                {
                    var obj = GameObject.Instantiate(prizeItemObj, content);
                    prizeItems.Add(obj);
                }

                GameObjectUtil.SetActive(prizeItems[i], true);
                var bg = prizeItems[i].transform.GetComponent<Image>();
                var icon = prizeItems[i].transform.Find("Icon").GetComponent<Image>();
                var numTxt = prizeItems[i].transform.Find("NumTxt").GetComponent<Text>();
                // The frame comes from the item's quality and the icon from the item's icon name.
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(subInfo.prize[i].ItemBaseDB.quality), bg);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + subInfo.prize[i].ItemBaseDB.icon, icon);
                numTxt.text = subInfo.prize[i].GetNumStr();
                // The for-loop variable is shared by all closures, so without this copy every
                // click would read the final i and index past the prize list.
                int index = i;
                // Assigning the handler replaces the one set by an earlier LoadPrize, so reused
                // objects open the current prize.
                prizeItems[i].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(subInfo.prize[index].Id);
                };
            }
        }

        /// <summary>
        /// The event data is a boxed int subId, and any other type makes the cast throw. Only subId
        /// is compared, so cells of different activities that share a subId both refresh.
        /// </summary>
        private void OnCountUpdate(object data)
        {
            int subId = (int)data;
            if (subInfo.subId == subId)
            {
                Refresh();
            }
        }

        private void OnGetPrize(object data)
        {
            int subId = (int)data;
            if (subInfo.subId == subId)
            {
                Refresh();
            }
        }

        /// <summary>
        /// These checks match Refresh's conditions, so a click on a button that is out of date
        /// shows a tip and sends nothing.
        /// </summary>
        private void OnClickGet()
        {
            if (subInfo.Finish)
            {
                TipsUtils.OpenLangTips("已达到奖励领取上限");
                return;
            }

            if (!subInfo.HasPrize)
            {
                TipsUtils.OpenLangTips("不满足奖励领取条件，无法领取");
                return;
            }

            SingleChargeRebateRequester.Ins.GetPrize(subInfo.info.proto.Id, subInfo.subId);
        }

        private void OnClickCharge()
        {
            SystemId.Open(85);
        }
    }
}

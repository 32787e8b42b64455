/*
 * Drives one reward-tier row in the cost rebate scroll list. The list recycles cells: Initialize
 * caches child widgets once, SetData binds a CallRebateSubInfo and subscribes to count and prize
 * events, and OnClear unsubscribes them. Refresh redraws progress and button state from the tier,
 * and LoadPrize fills a pooled set of prize icons. Claiming only sends a request; the row changes
 * when the prize event comes back.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class CostRebateItem : LoopScrollCellItemDelegate
    {
        private Image bg;
        private Image bgOn;
        private Image light;
        private Image finishIma;
        private S3Button getBtn;
        private Text top_txt;
        private Text getBtn_Txt;
        private Text prog_txt;
        private Transform progress;
        private Transform content;
        private BaseView view;
        private CallRebateSubInfo subInfo;
        private GameObject prizeItemObj;
        /// <summary>
        /// Pool of prize icon objects, grown on demand and reused across SetData calls.
        /// </summary>
        private List<GameObject> prizeItems = new List<GameObject>();

        public CostRebateItem(BaseView view) 
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bg = transform.GetComponent<Image>();
            bgOn = transform.Find("BgOn").GetComponent<Image>();
            progress = transform.Find("Progress");
            light = transform.Find("Progress/Light").GetComponent<Image>();
            finishIma = transform.Find("FinishIma").GetComponent<Image>();
            finishIma.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("已领取");
            top_txt = transform.Find("Top/top_txt").GetComponent<Text>();
            content = transform.Find("Pack/Viewport/Content").GetComponent<Transform>();
            getBtn = transform.Find("GetBtn").GetComponent<S3Button>();
            // Bound once here; the handler reads whichever tier is bound at click time.
            getBtn.OnClickEvent = OnClickGet;
            getBtn_Txt = transform.Find("GetBtn/GetBtn_Txt").GetComponent<Text>();
            prog_txt = transform.Find("Progress/prog_txt").GetComponent<Text>();
            prizeItemObj = transform.Find("Pack/Viewport/Item").gameObject;
        }

        /// <summary>
        /// Removes the subscriptions made in SetData so a recycled cell stops reacting for its
        /// previous tier.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.CostRebate_CallCount_Update, OnCallCountUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.CostRebate_Get_Prize, OnGetPrize);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            subInfo = data as CallRebateSubInfo;
            Singleton<EventModule>.Ins.WatchEvent(EventId.CostRebate_CallCount_Update, OnCallCountUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.CostRebate_Get_Prize, OnGetPrize);
            top_txt.text = subInfo.name;
            Refresh();
            LoadPrize();
        }

        /// <summary>
        /// Fill and label come from the shared CallCount, e.g. 30 of maxCount 120 gives fillAmount
        /// 0.25 and "30/120". A claimed tier hides progress and button and shows the finished
        /// image; otherwise the button is live when finished and gray when not. The highlight
        /// follows finish even after claiming.
        /// </summary>
        private void Refresh()
        {
            light.fillAmount = (float)subInfo.info.proto.CallCount / (float)subInfo.maxCount;
            prog_txt.text = $"{subInfo.info.proto.CallCount}/{subInfo.maxCount}";
            GameObjectUtil.SetActive(progress, !subInfo.prizeStatue);
            GameObjectUtil.SetActive(finishIma, subInfo.prizeStatue);
            GameObjectUtil.SetActive(getBtn, !subInfo.prizeStatue);
            GameObjectUtil.SetActive(bgOn, subInfo.finish);
            if (!subInfo.prizeStatue)
            {
                if (subInfo.finish)
                {
                    getBtn_Txt.text = Lang.Ins.Get("领取");
                    getBtn.SetDefault();
                }
                else
                {
                    getBtn_Txt.text = Lang.Ins.Get("未达成");
                    getBtn.SetGray();
                }
            }
        }

        /// <summary>
        /// Hides every pooled icon, then reuses or instantiates one per prize item, so a tier with
        /// fewer prizes leaves the extras hidden.
        /// </summary>
        private void LoadPrize()
        {
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            List<CommonItemData> itemDatas = CommonUtil.GetPrizeItemData(subInfo.prize);
            var itemCount = itemDatas.Count;
            for (int i = 0; i < itemCount; i++)
            {
                if (prizeItems.Count < i + 1)
                {
                    GameObject go = Object.Instantiate(prizeItemObj, content);
                    prizeItems.Add(go);
                }
                GameObjectUtil.SetActive(prizeItems[i], true);
                var item_bg_Ima = prizeItems[i].transform.GetComponent<Image>();
                var item_head_Ima = prizeItems[i].transform.Find("Icon").GetComponent<Image>();
                var item_num_Txt = prizeItems[i].transform.Find("NumTxt").GetComponent<Text>();

                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDatas[i].ItemBaseDB.quality), item_bg_Ima);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDatas[i].ItemBaseDB.icon, item_head_Ima);
                item_num_Txt.text = itemDatas[i].GetNumStr();
                // Copied so each click closure keeps its own index rather than the loop variable's
                // final value.
                int index = i;
                prizeItems[i].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(itemDatas[index].Id);
                };
            }
        }

        /// <summary>
        /// Event data is the call type; only rows whose entry counts that type redraw.
        /// </summary>
        private void OnCallCountUpdate(object data)
        {
            int type = (int)data;
            if (subInfo.info.callType.Contains(type))
            {
                Refresh();
            }
        }

        private void OnGetPrize(object data)
        {
            int subId = (int)data;
            if(subInfo.subId == subId)
            {
                Refresh();
            }
        }

        /// <summary>
        /// A gray button still receives clicks, so unfinished tiers are stopped here with a tip
        /// instead of sending a request.
        /// </summary>
        public void OnClickGet()
        {
            if (!subInfo.finish)
            {
                TipsUtils.OpenLangTips("当前任务未完成，无法领取");
                return;
            }
            BaseRequester<CallRebateRequester>.Ins.GetPrize(subInfo.info.proto.Id, subInfo.subId);
        }
    }
}

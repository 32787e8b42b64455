/*
 * Fills one pooled row from an AccumulativeRebatePrizeInfo and keeps it in step with the account
 * total held by AccumulativeRebateData. Initialize looks up the child widgets once. SetData then
 * stores the tier, watches the total-change and claim-success events, and draws the row. Refresh
 * recomputes progress and button state from the first info's TotalRMB. OnClickGet sends the claim
 * request, and its success event triggers Refresh again. OnClear drops both watches, so a cleared
 * row stops reacting.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// One tier row of the accumulated-recharge window: the recharge it needs, the progress to
    /// it, its rewards and the claim button. Rows are pooled, so all state is set in SetData.
    /// </summary>
    public class AccumulativeRebateItem : LoopScrollCellItemDelegate
    {
        private Image bgOn;
        private Image light;
        private Image finishIma;
        private S3Button getBtn;
        private Text top_txt;
        private Text getBtn_Txt;
        private Text prog_txt;
        private Transform progress;
        private Transform content;
        /// <summary>
        /// Used only to load the reward textures.
        /// </summary>
        private readonly BaseView view;
        private AccumulativeRebatePrizeInfo prizeInfo;
        private GameObject prizeItemObj;
        /// <summary>
        /// Reward icon objects owned by this row. They are created on demand and are only hidden,
        /// never destroyed, when a tier has fewer rewards.
        /// </summary>
        private readonly List<GameObject> prizeItems = new List<GameObject>();

        public AccumulativeRebateItem(BaseView view)
        {
            this.view = view;
        }

        /// <summary>
        /// These paths must match the row prefab; if Find returns null for a missing child, the
        /// GetComponent call throws.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bgOn = transform.Find("BgOn").GetComponent<Image>();
            progress = transform.Find("Progress");
            light = transform.Find("Progress/Light").GetComponent<Image>();
            finishIma = transform.Find("FinishIma").GetComponent<Image>();
            finishIma.transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("已领取");
            top_txt = transform.Find("Top/top_txt").GetComponent<Text>();
            content = transform.Find("Pack/Viewport/Content");
            getBtn = transform.Find("GetBtn").GetComponent<S3Button>();
            getBtn.OnClickEvent = OnClickGet;
            getBtn_Txt = transform.Find("GetBtn/GetBtn_Txt").GetComponent<Text>();
            prog_txt = transform.Find("Progress/prog_txt").GetComponent<Text>();
            prizeItemObj = transform.Find("Pack/Viewport/Item").gameObject;
        }

        public override void OnClear()
        {
            base.OnClear();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.AccumulativeRebate_TotalRmbChange, Refresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.AccumulativeRebate_PrizeGetOk, Refresh);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            prizeInfo = data as AccumulativeRebatePrizeInfo;
            // Repeating these watches on each reuse adds nothing: the Refresh delegate of the same
            // row compares equal, so EventHandlerList keeps a single entry for it.
            Singleton<EventModule>.Ins.WatchEvent(EventId.AccumulativeRebate_TotalRmbChange, Refresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.AccumulativeRebate_PrizeGetOk, Refresh);
            top_txt.text = string.Format(Lang.Ins.Get("累计充值{0}元"), prizeInfo.Rmb);
            Refresh();
            LoadPrize();
        }

        /// <summary>
        /// Reads the current total on every access, so it follows changes without caching.
        /// </summary>
        private bool Reached => ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo().TotalRMB >= prizeInfo.Rmb;

        private void Refresh()
        {
            int total = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo().TotalRMB;
            // Worked example: with 200 needed, a total of 150 gives fill 0.75 and text 150/200,
            // and a total of 300 gives fill 1 and text 200/200. A requirement of zero shows a full
            // bar instead of dividing by zero.
            light.fillAmount = prizeInfo.Rmb > 0 ? Mathf.Min(1f, (float)total / prizeInfo.Rmb) : 1f;
            prog_txt.text = $"{Mathf.Min(total, prizeInfo.Rmb)}/{prizeInfo.Rmb}";
            // Status true shows the finish image and hides both progress and button. bgOn follows
            // Reached regardless of Status.
            GameObjectUtil.SetActive(progress, !prizeInfo.Status);
            GameObjectUtil.SetActive(finishIma, prizeInfo.Status);
            GameObjectUtil.SetActive(getBtn, !prizeInfo.Status);
            GameObjectUtil.SetActive(bgOn, Reached);
            // Button text and gray state are only touched while unclaimed, because the button is
            // hidden otherwise.
            if (!prizeInfo.Status)
            {
                if (Reached)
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
        /// Reward icons are pooled like the rows: all are hidden, then one is shown per reward.
        /// </summary>
        private void LoadPrize()
        {
            // Worked example: a row reused from 3 rewards to 2 hides all three icons, then shows
            // and refills the first two.
            foreach (var item in prizeItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            var rewards = prizeInfo.RewardList;
            for (int i = 0; i < rewards.Count; i++)
            {
                // Grows the pool by one clone of the template for each reward beyond the current
                // count.
                if (prizeItems.Count < i + 1)
                {
                    prizeItems.Add(Object.Instantiate(prizeItemObj, content));
                }
                GameObjectUtil.SetActive(prizeItems[i], true);
                var bg = prizeItems[i].transform.GetComponent<Image>();
                var icon = prizeItems[i].transform.Find("Icon").GetComponent<Image>();
                var num = prizeItems[i].transform.Find("NumTxt").GetComponent<Text>();
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(rewards[i].ItemBaseDB.quality), bg);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + rewards[i].ItemBaseDB.icon, icon);
                num.text = rewards[i].GetNumStr();
                // Copied into a local so each click handler keeps its own reward id; the for
                // variable i is shared by all iterations.
                int id = rewards[i].Id;
                prizeItems[i].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(id);
                };
            }
        }

        /// <summary>
        /// An unmet tier shows a tip instead of sending a request.
        /// </summary>
        private void OnClickGet()
        {
            if (!Reached)
            {
                TipsUtils.OpenLangTips("当前任务未完成，无法领取");
                return;
            }
            var info = ManagedSingleton<AccumulativeRebateData>.Ins.GetFirstInfo();
            // Sends the first info's Id with this tier's SubId. The row updates when the
            // claim-success event it watches fires.
            BaseRequester<AccumulativeRebateRequester>.Ins.OnChargeRebatePrizeGet(info.Id, prizeInfo.SubId);
        }
    }
}

/*
 * Shows a seven-slot daily sign-in panel. OnInited caches the slot objects, and each show or
 * refresh event reads DailyCheckInData to pick a row list, fills every slot through OnShowItemInfo
 * and restarts a one-second countdown. While filling, the current day's slot stores its highlight,
 * claimed mark and reward groups in fields that OnShowDailyState later toggles, so a fill must
 * come before that method can do anything. The claim button only sends a request. The success
 * event refreshes the state and, on the final day, starts a chained flip animation that redraws
 * every slot from the next list and then closes the window.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DailyCheckInWindow : DoWindow
    {
        /// <summary>
        /// View bindings built from the window transform in OnInited; every text, button and timer
        /// label below is reached through it.
        /// </summary>
        private DailyCheckInComponent component;

        /// <summary>
        /// Seven rows indexed 0–6, drawn into slots 1–7; on a signed final day they come from the
        /// following group instead of the current one.
        /// </summary>
        private List<DailySignDB> listData;    //签到表数据

        /// <summary>
        /// Points at the current day's slot, or slot 1 in last-day mode, after a fill;
        /// OnShowDailyState toggles it and it is null before the first fill.
        /// </summary>
        private Image curGetState;      //当前已领取的图标

        private Image curHDImg;         //当前要领取奖励的高亮

        /// <summary>
        /// Seconds left on the countdown label; StartTime decrements it once per call before
        /// formatting.
        /// </summary>
        private double curTime;
        /// <summary>
        /// Slot number 1–7 mapped to its item object, filled once in OnInited; slot n always shows
        /// row n−1.
        /// </summary>
        private Dictionary<int, GameObject> itemGrp = new Dictionary<int, GameObject>();
        /// <summary>
        /// Rows for the cycle after the final day, fetched by the first flip callback and not reset
        /// by any method here.
        /// </summary>
        private List<DailySignDB> NextData;
        /// <summary>
        /// Item ids of the last primary and secondary rewards drawn; each fill overwrites them slot
        /// by slot, so they end with the last slot that had that reward.
        /// </summary>
        private int EffectId0 = -1;
        private int EffectId1 = -1;
        /// <summary>
        /// Slot the flip chain is on: set to 1 before a chain starts and incremented in each flip's
        /// midpoint callback.
        /// </summary>
        private int EffectIndex = 1;

        private Image EffectGame1;
        private Image EffectGame2;

        /// <summary>
        /// True once the final (index 6) day is signed; slots then ignore the current day, show
        /// numbered titles and hide their claimed marks.
        /// </summary>
        private bool IsLastDay;
        public DailyCheckInWindow()
        {
            LoadViewPrefab("DailyCheckIn/DailyCheckIn.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DailyCheckInComponent(this.Transform);
            // Each of the seven paths must exist, since a missing child makes Find return null and
            // the .gameObject access throw.
            for (var i = 1; i <= 7; i++)
            {
                var item = component.mTransform.Find(string.Format("MainArea/CheckIn_Grp/CheckInItem{0}", i)).gameObject;
                itemGrp.Add(i, item);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Claim success triggers UpDateDailyCheckInState, and the refresh event rebuilds the
            // whole panel.
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.DAILYCHECKIN_OK, UpDateDailyCheckInState);
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyCheckIn_Refresh, OnUpdatePaneData);
            InitEvent();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.DAILYCHECKIN_OK, UpDateDailyCheckInState);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyCheckIn_Refresh, OnUpdatePaneData);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish -= OnFlyEffectFinish;
            RemoveEvent();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Cleared here, then overwritten by OnShowInfo with the time to the next day.
            curTime = 0;
            OnShowInfo();
        }

        protected override void OnHide()
        {
            base.OnHide();
            Singleton<GameStateModule>.Ins.NextEnterGameTriggerLogic();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.MainAreaTitle_TxtT.text = Singleton<Lang>.Ins.Get("签到簿");
            component.txt.text = Singleton<Lang>.Ins.Get("点击并关闭");
            component.tabBtnTxt.text = Singleton<Lang>.Ins.Get("领取");
        }
        
        private void InitEvent()
        {
            // The mask routes through the guarded Close, so tapping outside cannot dismiss the
            // window before today is signed.
            component.mask.OnClickUpEvent = Close;
            component.get_Btn.OnClickEvent = OnGetReward;
        }

        private void RemoveEvent()
        {
            // Stops the countdown loop so it does not keep writing to the label after the window
            // unregisters.
            Timer.Clear(StartTime);
        }

        protected override void Close()
        {
            if (!DailyCheckInData.Ins.TodaySignStatu)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("今日未签到，请签到"));
                return;
            }

            // Data may be null, so the open-view record for 55 is removed only when it exists.
            if (EntranceModule.Ins.Data != null)
                EntranceModule.Ins.Data.RemoveOpenView(55);
            base.Close();
        }

        private void OnUpdatePaneData()
        {
            // Clears the loop from the earlier OnShowInfo before OnShowInfo registers another one.
            Timer.Clear(StartTime);
            OnShowInfo();
        }

        private void OnShowInfo()
        {
            curTime = TimeSpanExtension.GetCurNextDayZoreValue();
            // Updates the label at once, then every second; a negative start value skips the loop
            // and leaves that single update.
            StartTime();

            if (curTime >= 0)
                Timer.Loop(1f, StartTime);
            IsLastDay = false;
            // day is 0-based, so 6 is the seventh slot; once it is signed the panel previews the
            // following list instead of the finished one.
            if (DailyCheckInData.Ins.TodaySignStatu && DailyCheckInData.Ins.BaseInfo.day==6)
            {
                listData = GetNextListData();
                IsLastDay = true;
            }
            else
                listData = DailyCheckInData.Ins.GetCurDailyCheckIn(DailyCheckInData.Ins.BaseInfo.loop, DailyCheckInData.Ins.BaseInfo.group);
            // Assumes the chosen list holds at least seven rows.
            for (var i = 1; i <= 7; i++)
            {
                OnShowItemInfo(itemGrp[i], listData[i - 1]);
            }
        }

        private List<DailySignDB> GetNextListData()
        {
            // Falls back in this order: the next group of the same loop, group 0 of the next loop,
            // group 0 of loop 1, then the current group again. For example, loop 2, group 3 with
            // no group 4 tries loop 3 group 0, then loop 1 group 0.
            var nextData =
                DailyCheckInData.Ins.GetCurDailyCheckIn(DailyCheckInData.Ins.BaseInfo.loop,
                    DailyCheckInData.Ins.BaseInfo.group+1);
            if (nextData.Count ==0)
            {
                nextData =
                    DailyCheckInData.Ins.GetCurDailyCheckIn(DailyCheckInData.Ins.BaseInfo.loop+1,
                        0);
                if (nextData.Count == 0)
                {
                    nextData = DailyCheckInData.Ins.GetCurDailyCheckIn(1,
                        0);
                    if (nextData.Count == 0)
                    {
                        nextData = DailyCheckInData.Ins.GetCurDailyCheckIn(DailyCheckInData.Ins.BaseInfo.loop,
                            DailyCheckInData.Ins.BaseInfo.group);
                    }
                }
            }
        
            return nextData;
        }

        private void OnShowItemInfo(GameObject item, DailySignDB data)
        {
            // Every call repeats these lookups, so each slot must have all of these children.
            var highlightImg = item.transform.Find("HighlightImg").GetComponent<Image>();
            var NormalImg = item.transform.Find("NormalImg").GetComponent<Image>();
            var HD = item.transform.Find("HD").GetComponent<Image>();
            var title_txt = item.transform.Find("Title_Txt").GetComponent<Text>();
            var total_txt = item.transform.Find("Total_Txt").GetComponent<Text>();
            var getState = item.transform.Find("GetState").GetComponent<Image>();
            var icon_grp = item.transform.Find("Icon_Grp").GetComponent<Image>();
            var iconPrizeImg = item.transform.Find("Icon_Grp/prize_img").GetComponent<S3Button>();
            var reward_grp = item.transform.Find("Reward_Grp").GetComponent<Image>();
            var iconImg = item.transform.Find("Reward_Grp/IconImg").GetComponent<S3Button>();
            var num_txt = item.transform.Find("Reward_Grp/Num_Txt").GetComponent<Text>();

            // The red dot shows only on the current day's slot, and only while today is still
            // unsigned.
            GameObjectUtil.SetActive(HD, DailyCheckInData.Ins.BaseInfo.day == data.day && !DailyCheckInData.Ins.TodaySignStatu);
            if (DailyCheckInData.Ins.BaseInfo.day == data.day &&!IsLastDay )
            {
                title_txt.text =Singleton<Lang>.Ins.Get("今日");
                title_txt.color = Color.white;
            }
            else
            {
                // data.day is 0-based, so day 0 reads as day 1.
                title_txt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}天"), data.day + 1);
                title_txt.color = new Color(0.5f, 0.22f, 0.22f, 1f);
            }

           
            // An item string takes priority; otherwise gold maps to item id 0 and bound gold to id
            // 1. For example, PRIZE_gold 0 and PRIZE_gold_bound 500 give id 1 and count 500.
            if (!string.IsNullOrEmpty(data.PRIZE_item) || data.PRIZE_gold != 0 || data.PRIZE_gold_bound != 0)
            {
                var prizeItemId = 0;
                var num = 0;
                if (!string.IsNullOrEmpty(data.PRIZE_item))
                {
                    prizeItemId = UIConfigure.ExtractValue(data.PRIZE_item, ExtractType.id);
                    num = UIConfigure.ExtractValue(data.PRIZE_item, ExtractType.num);
                }
                else
                {
                    prizeItemId = data.PRIZE_gold != 0 ? 0 : 1;
                    num = data.PRIZE_gold != 0 ? data.PRIZE_gold : data.PRIZE_gold_bound;
                }

                total_txt.text = new BigInt(num).ToNumberStr();
                if (prizeItemId >= 0)
                {
                    var itemData = BagData.Ins.GetItemBaseDB(prizeItemId);
                    LoadTex2d(UIAssetDefine.AtLoadItem + itemData.icon, iconPrizeImg.image);
                    LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.quality),
                        icon_grp);
                    // The lambda captures this block's own prizeItemId, so each slot's icon opens
                    // the popup for its own item.
                    iconPrizeImg.OnClickEvent = () => { OpenCurr(prizeItemId); };
                    EffectId0 = prizeItemId;
                }
            }

            // The secondary group is visible only when some secondary field is set, and the branch
            // below uses the same test.
            var flag = data.PRIZE2_gold != 0 || data.PRIZE2_gold_bound != 0 ||
                       !string.IsNullOrEmpty(data.PRIZE2_item)
                ? true
                : false;
            GameObjectUtil.SetActive(reward_grp, flag);
            if (!string.IsNullOrEmpty(data.PRIZE2_item) || data.PRIZE2_gold != 0 || data.PRIZE2_gold_bound != 0)
            {
                var prizeItemId = 0;
                var num = 0;
                if (!string.IsNullOrEmpty(data.PRIZE2_item))
                {
                    prizeItemId = UIConfigure.ExtractValue(data.PRIZE2_item, ExtractType.id);
                    num = UIConfigure.ExtractValue(data.PRIZE2_item, ExtractType.num);
                }
                else
                {
                    prizeItemId = data.PRIZE2_gold != 0 ? 0 : 1;
                    num = data.PRIZE2_gold != 0 ? data.PRIZE2_gold : data.PRIZE2_gold_bound;

                }
                EffectId1 = prizeItemId;
                num_txt.text = new BigInt(num).ToNumberStr();
                var itemData = BagData.Ins.GetItemBaseDB(prizeItemId);
                LoadTex2d(UIAssetDefine.AtLoadItem + itemData.icon, iconImg.image);
                iconImg.OnClickEvent = () => { OpenCurr(prizeItemId); };
            }

            // The plain background shows on every slot except today's, and on every slot in
            // last-day mode.
            GameObjectUtil.SetActive(NormalImg, DailyCheckInData.Ins.BaseInfo.day != data.day || IsLastDay);

            // Claimed mark rules: earlier days always get it, today only after signing, and no
            // slot in last-day mode. For example, current day 3 unsigned marks days 0–2 only.
            var isGetState = !IsLastDay &&
                             DailyCheckInData.Ins.BaseInfo.day >= data.day &&
                             (DailyCheckInData.Ins.BaseInfo.day != data.day ||
                              DailyCheckInData.Ins.TodaySignStatu)
                ? true
                : false;
            GameObjectUtil.SetActive(getState, isGetState);
            GameObjectUtil.SetActive(component.get_Btn, !DailyCheckInData.Ins.TodaySignStatu);
            GameObjectUtil.SetActive(component.tabBtnTxt, !DailyCheckInData.Ins.TodaySignStatu);
            // Picks the slot that OnShowDailyState will control: today's slot, or the first slot
            // (day 0) in last-day mode.
            if ((DailyCheckInData.Ins.BaseInfo.day == data.day&&!IsLastDay)||(IsLastDay && data.day ==0))
            {
              
                EffectGame1 = reward_grp;
                EffectGame2 = icon_grp;
                curHDImg = HD;
                curGetState = getState;
                component.des_Txt.text = Singleton<Lang>.Ins.DBGet(data.dayDes);
                OnShowDailyState();
            }
        }

        public void UpDateDailyCheckInState()
        {
            OnShowDailyState();
            // After the final day is signed, the flip chain starts at slot 1 and last-day mode is
            // switched on so later fills show the next list.
            if (DailyCheckInData.Ins.BaseInfo.day == 6)
            {
                EffectIndex = 1;
               OnPlayEffect(itemGrp[EffectIndex],EffectIndex);
                IsLastDay = true;
            }
        }

        private void OnFlyEffectFinish(FlyTargetType type)
        {
          // On the final day this handler does not close the window; the end of the flip chain
          // closes it instead.
          if(DailyCheckInData.Ins.BaseInfo.day!=6)
              Close();
        }

        private void OnPlayEffect(GameObject item,int day)
        {
            // Copies the slot number so the callbacks use this call's value rather than the
            // EffectIndex that later calls change.
            int endIndex = day;
            var startRotation = new Vector3(0, 0, 0);

            var targetScreenPos = new Vector3(0, -360, 0);
            var dur = 0.3f;
            // A 0.3 s full turn about Z. At 0.15 s the slot is redrawn from NextData and the next
            // slot's flip starts, so the seven turns cascade 0.15 s apart, each followed by a 0.5
            // s wait.
            DOTween.Sequence()
                .Append(item.transform.DOLocalRotate(targetScreenPos, dur, RotateMode.FastBeyond360).SetEase(Ease.Linear))
                .InsertCallback(0.15f, () =>
                {
                    if (endIndex < 8)
                    {
                        if (NextData == null)
                        {
                            NextData = GetNextListData();
                        }
                        OnShowItemInfo(itemGrp[endIndex],NextData[endIndex-1]);
                        EffectIndex++;
                        if (itemGrp.ContainsKey(EffectIndex))
                            OnPlayEffect(itemGrp[EffectIndex],EffectIndex);
                    }
                    // The seventh slot plays effect 2100026, and the other slots play 2100025.
                    EffectUtils.PlayEffect(endIndex == 7 ? 2100026 : 2100025, item.transform, startRotation);
                })
                .AppendInterval(0.5f)
                .AppendCallback(() => { })
                .Play()
                .OnComplete(() =>
                {
                    // Only the seventh flip's completion hides every claimed mark and calls Close;
                    // Close still needs today's sign status to be set.
                    if (endIndex == 7)
                    {
                        for (int i = 1; i <= 7; i++)
                        {
                            GameObjectUtil.SetActive(itemGrp[i].transform.Find("GetState").GetComponent<Image>(),
                                false);
                        }

                        Close();
                    }
                   
                }).SetAutoKill();
        }


        public void OnShowDailyState()
        {
            // Acts on the references from the last fill. The claimed mark and the highlight stay
            // hidden in last-day mode, the claim button and its text show only before signing, and
            // the close hint shows only after.
            GameObjectUtil.SetActive(curGetState, !IsLastDay && DailyCheckInData.Ins.TodaySignStatu);
            GameObjectUtil.SetActive(component.get_Btn, !DailyCheckInData.Ins.TodaySignStatu);
            GameObjectUtil.SetActive(component.tabBtnTxt, !DailyCheckInData.Ins.TodaySignStatu);
            GameObjectUtil.SetActive(curHDImg, !IsLastDay && !DailyCheckInData.Ins.TodaySignStatu);
            GameObjectUtil.SetActive(component.txt.gameObject, DailyCheckInData.Ins.TodaySignStatu);
        }

        /// <summary>
        /// 打开当前物品
        /// </summary>
        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        private void StartTime()
        {
            // Decrements before formatting, and hh is only the hours component, so spans of a day
            // or more lose the days. For example, 3725 becomes 3724 and shows as 01:02:04.
            curTime--;
            TimeSpan ts = TimeSpan.FromSeconds(curTime);
            component.time_Txt.text = ts.ToString(@"hh\:mm\:ss");
        }

        private void OnGetReward()
        {
            // Only sends the request; the panel changes when the events watched in OnRegister
            // fire.
            BaseRequester<BoonRequester>.Ins.ReqDailyCheckIn(false);
        }
    }
}

/*
 * Pop-up that lists the rewards of one fight-count tier and lets the player claim it. The opener
 * passes the tier index as data to SwitchView, which stores it in id and calls refreshView.
 * refreshView finds the award row whose idx matches, fills the scrolling list from the row's
 * currency and item prize maps, and sets the label, indicator and button look from
 * fightAwardStatus and FightCount. The HighArena_GetEveryReward event re-runs refreshView, and the
 * ok button claims through OnRefreshShop.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaEveryDayReward : DoWindow
    {
        private HighArenaEveryDayRewardComponent component;

        private LoopScrollCellList PrizeGroup;

        int id = 0;

        Arena3V3FightAwardDB db;
        public HighArenaEveryDayReward()
        {
            LoadViewPrefab("HighArena/HighArenaEveryDayReward.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new(Transform);

            PrizeGroup = component.cellgroup.GetComponent<LoopScrollCellList>();
            // Each reward cell gets its own TopRankCellItem bound to this window.
            PrizeGroup.SetItemLogicDelegate(() => new TopRankCellItem(this));

            component.close_Btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            component.ok_Btn.OnClickEvent = OnRefreshShop;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);

        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text.text = Lang.Ins.Get("领取");
            component.name_Txt.text = Lang.Ins.Get("奖励");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Null data keeps the previous id and skips the refresh. Non-null data must be a boxed
            // int, or the unboxing cast throws.
            if (data != null)
            {
                id = (int)data;
                refreshView();
            }
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.HighArena_GetEveryReward, refreshView);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.HighArena_GetEveryReward, refreshView);
        }

        void refreshView()
        {
            // db is cleared so a stale row is never reused. If no row's idx matches id, the list
            // and buttons keep their previous contents.
            db = null;
            var indexDB = Arena3V3Data.Ins.GetFightAwards();
            foreach (var item in indexDB)
            {
                if (item.idx == id)
                {
                    db = item;
                    break;
                }
            }

            if (db != null)
            {
                // Currency prizes are added before item prizes, so currencies come first in the
                // list.
                List<CommonItemData> dataList = new();
                if (db.PRIZE_CurrencyStruct != null)
                {
                    foreach (var item in db.PRIZE_CurrencyStruct)
                    {
                        dataList.Add(new(item.Key, item.Value));
                    }
                }

                if (db.PRIZE_ItemStruct != null)
                {
                    foreach (var item in db.PRIZE_ItemStruct)
                    {
                        dataList.Add(new(item.Key, item.Value));
                    }
                }

                PrizeGroup.SetDataList(dataList);
                // An id past the end of the status list counts as unclaimed.
                bool status = Arena3V3Data.Ins.fightAwardStatus.Count > id && Arena3V3Data.Ins.fightAwardStatus[id];
                // The indicator shows only when the fight threshold is met and the tier is
                // unclaimed. With a threshold of 10, 12 fights and no claim, it is shown.
                GameObjectUtil.SetActive(component.hD, (db.fightCount <= Arena3V3Data.Ins.FightCount) && !status);
                if (status)
                {
                    component.text.text = Lang.Ins.Get("已领取");
                }
                else
                {
                    component.text.text = Lang.Ins.Get("领取");
                }
                // The button look depends only on the threshold, so a claimed tier still looks
                // active, and a click then shows the already-claimed tip.
                if (db.fightCount <= Arena3V3Data.Ins.FightCount)
                {
                    component.ok_Btn.SetDefault();
                }
                else
                {
                    component.ok_Btn.SetGray(false);
                }
            }

        }

        void OnRefreshShop()
        {
            if (Arena3V3Data.Ins.fightAwardStatus.Count > id && Arena3V3Data.Ins.fightAwardStatus[id])
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已领取当日奖励"));
                return;
            }
            // The tier is marked claimed in the local status list before the request is sent with
            // the row id.
            if (db.fightCount <= Arena3V3Data.Ins.FightCount)
            {
                if (Arena3V3Data.Ins.fightAwardStatus.Count <= id)
                {
                    // Pads the status list with false up to id, so id 1 on an empty list adds two
                    // entries before index 1 is set.
                    while (Arena3V3Data.Ins.fightAwardStatus.Count <= id)
                    {
                        Arena3V3Data.Ins.fightAwardStatus.Add(false);
                    }
                }
                Arena3V3Data.Ins.fightAwardStatus[id] = true;
                BaseRequester<Arena3V3Requester>.Ins.ReqGetFightReward(db.id);
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当日战斗次数不足"));
            }
        }
    }
}

/*
 * Loop-scroll cell for a section reward with a claim button. SetData reads an
 * Arena3V3SectionAwardDB row and shows the section name and badge. It fills a nested list of
 * HighArenaCellItem cells from the row's currency and item dictionaries. RefreshBtn then sets the
 * button state from Arena3V3Data. While the cell is registered, it listens for
 * HighArena_GetSectionPrize so a claim redraws the button. OnGetBtn checks the section requirement
 * before sending ReqGetSectionReward with the row id.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaRankPrizeItem : LoopScrollCellItemDelegate
    {
        private HighArenaRewardItemComponent component;
        private HighArenaRankingWindow win;
        private Arena3V3SectionAwardDB info;
        private LoopScrollCellList loopScrollCellList;

        public HighArenaRankPrizeItem(HighArenaRankingWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);

            component = new HighArenaRewardItemComponent(trans);
            component.btn.OnClickEvent = OnGetBtn;

            //奖励
            loopScrollCellList = component.cellGroup.GetComponent<LoopScrollCellList>();
            loopScrollCellList.SetItemLogicDelegate(() => { return new HighArenaCellItem(win); });
        }

        /// <summary>
        /// Paired with RemoveEvent in OnUnRegister, so a recycled cell drops its listener.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.HighArena_GetSectionPrize, RefreshBtn, -1);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.HighArena_GetSectionPrize, RefreshBtn);
        }

        public override void SetData(object data)
        {
            // The tips label is reset before the null check, so it changes even when data is null.
            component.tips.text = Lang.Ins.Get("未达成");
            if (data != null)
            {
                info = data as Arena3V3SectionAwardDB;
                GameObjectUtil.SetActive(component.mTransform, true);
                component.txt.text = Lang.Ins.Get("领取");
                var sectionDb = DB.Get<Arena3V3SectionDB>(info.sectionId);
                component.ranktxt.text = sectionDb.subName;
                win.LoadTex2d(UIAssetDefine.AtLoadHighArena + sectionDb.imageName, component.icon);

                List<CommonItemData> prizeList = new List<CommonItemData>();
                // Currency entries come before item entries; a null dictionary adds nothing.
                if (info.PRIZE_CurrencyStruct != null)
                {
                    foreach (var kv in info.PRIZE_CurrencyStruct)
                    {
                        prizeList.Add(new CommonItemData(kv.Key, kv.Value));
                    }
                }
                if (info.PRIZE_ItemStruct != null)
                {
                    foreach (var kv in info.PRIZE_ItemStruct)
                    {
                        prizeList.Add(new CommonItemData(kv.Key, kv.Value));
                    }
                }
                loopScrollCellList.SetDataList(prizeList);
                RefreshBtn();
            }
        }
        /// <summary>
        /// Sets one of three button states: claimed (grayed, claimed text), claimable (default
        /// style) or not reached. It reads the row stored by the last SetData.
        /// </summary>
        public void RefreshBtn()
        {
            // sectionAwardStatus is indexed by row id. The Count check keeps an id past the end
            // from being read, and such a row counts as unclaimed. Example: with Count 3 and id 5,
            // the code moves on to the section check.
            if (ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus.Count > info.id && ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus[info.id])
            {
                GameObjectUtil.SetActive(component.btn, true);
                component.btn.SetGray(true);
                component.txt.text = Lang.Ins.Get("已领取");
            }
            else if (ManagedSingleton<Arena3V3Data>.Ins.MaxSectionId >= info.sectionId)
            {
                GameObjectUtil.SetActive(component.btn, true);
                component.btn.SetDefault();
                component.txt.text = Lang.Ins.Get("领取");
            }
            else
            {
                GameObjectUtil.SetActive(component.btn, true);
                component.btn.SetGray(false);
                component.txt.text = Lang.Ins.Get("未达成");
            }
        }
        public void OnGetBtn()
        {
            // Only an unclaimed row is checked against MaxSectionId. A claimed row skips the check
            // and still sends the request.
            if (ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus.Count <= info.id || !ManagedSingleton<Arena3V3Data>.Ins.sectionAwardStatus[info.id])
            {
                if (ManagedSingleton<Arena3V3Data>.Ins.MaxSectionId < info.sectionId)
                {
                    TipsUtils.OpenTips("段位不足");
                    return;
                }
            }
            BaseRequester<Arena3V3Requester>.Ins.ReqGetSectionReward(info.id);
        }
    }
}

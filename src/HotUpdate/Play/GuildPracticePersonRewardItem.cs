/*
 * Shows one row of the guild practice personal reward table from a TrainRoomPersonalPrizeDB: its
 * damage threshold, a highlight when the row's level equals the Level of the
 * GuildPracticePersonRewardPop window, and one number label per reward. Initialize fetches that
 * window from WindowManager once per cell, and Refresh reads it on every data change. Reward
 * labels are clones of a template, kept in numList and reused across SetData calls.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace  HotUpdate.Play
{
    public class GuildPracticePersonRewardItem : LoopScrollCellItemDelegate
    {
        private GuildPraticePersonRewardItemComponent component;
        private TrainRoomPersonalPrizeDB prizeDb;
        private GuildPracticePersonRewardPop win;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildPraticePersonRewardItemComponent(transform);
            win = Singleton<WindowManager>.Ins.Get<GuildPracticePersonRewardPop>();
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        /// <summary>
        /// Pool of cloned number labels; it only grows, and labels beyond the current row's reward
        /// count stay hidden.
        /// </summary>
        List<Text> numList = new List<Text>();
        public override void SetData(object data)
        {
            prizeDb = data as TrainRoomPersonalPrizeDB;
            Refresh();
        }
        public void Refresh()
        {
            GameObjectUtil.SetActive(component.bg_current_img.gameObject, prizeDb.level == win.Level);
            component.hurt_txt.text = prizeDb.hurt.ToString(2);
            
            int index = 0;
            // Every pooled label is hidden first, so a row with fewer rewards than the previous
            // one shows no stale numbers; for example, after a 3-reward row, a 1-reward row reuses
            // the first clone and leaves two hidden.
            for (int i = 0; i < numList.Count; i++)
            {
                GameObjectUtil.SetActive(numList[i].gameObject, false);
            }
            
            // Items fill the labels first, then currencies continue from the same index, so
            // on-screen order is items followed by currencies.
            if (prizeDb.PRIZE_ItemStruct != null)
            {
                foreach(var item in prizeDb.PRIZE_ItemStruct)
                {
                    if (numList.Count <= index)
                    {
                        // A new clone of num_txt is made under num_group only when the pool has no
                        // free label at this index.
                        var temNum = Object.Instantiate(component.num_txt, component.num_group.transform);
                        numList.Add(temNum);
                    }
                    GameObjectUtil.SetActive(numList[index].gameObject, true);
                    numList[index].text = item.Value.ToString();
                    index++;
                }
                     
            }
            if (prizeDb.PRIZE_CurrencyStruct != null)
            {
                foreach(var item in prizeDb.PRIZE_CurrencyStruct)
                {
                    if (numList.Count <= index)
                    {
                        var temNum = Object.Instantiate(component.num_txt, component.num_group.transform);
                        numList.Add(temNum);
                    }
                    GameObjectUtil.SetActive(numList[index].gameObject, true);
                    // Currency amounts are formatted with ToNumberStr(3), while item counts use
                    // plain ToString.
                    numList[index].text = item.Value.ToNumberStr(3);
                    index++;
                }
            }
        }
    }
}

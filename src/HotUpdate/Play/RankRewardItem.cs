/*
 * Drives one row of the ranking window's daily reward list, where each row is a dungeon layer with
 * its reward item and count. SetData reads the row's RankingRewardInfo and compares its layer with
 * DungeonData.MainDungeon. Layer marks the current row, while LastDayLayer and LastDayPrizeStatus
 * decide whether the prize is claimable, already claimed or not reachable. Clicking the reward
 * button shows a tip, opens an item pop, or sends the daily prize request and opens the prize
 * window. Between OnRegister and OnUnRegister the row listens for the prize-got event, which
 * switches the claimable row to its claimed look and plays a fly effect.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class RankRewardItem : LoopScrollCellItemDelegate
    {
        private RankRewardItemComponent component;
        private RankingRewardInfo rankingRewardInfo;
        /// <summary>
        /// Fetched from WindowManager at Initialize; all texture loads go through it, so the
        /// ranking window must exist when the row is created.
        /// </summary>
        private RankingWindow win;
        private int layer;
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new RankRewardItemComponent(trans);
            // The claimable marker starts hidden; SetData shows it only on yesterday's layer while
            // its prize is unclaimed.
            GameObjectUtil.SetActive(component.hD, false);
            component.reward_Btn.OnClickEvent = OnClickRewardBtn;
            win = WindowManager.Ins.Get<RankingWindow>();
            component.hasGet_Txt.text = Lang.Ins.Get("已领取");
        }

        /// <summary>
        /// Watches the prize-got event while registered; OnUnRegister removes the same handler, so
        /// a released row no longer reacts.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Daily_Prize_Get_Ok, OnGetReward, -1);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Daily_Prize_Get_Ok, OnGetReward);
        }
        public override void SetData(object data)
        {
            // data must be a RankingRewardInfo; the as-cast yields null for anything else and the
            // next line would then throw.
            rankingRewardInfo = data as RankingRewardInfo;
            layer = rankingRewardInfo.layer;
            var dungeonDB = ManagedSingleton<DungeonModule>.Ins.Data.GetLoopMainDungeon(layer);
            // Without a dungeon record for the layer the row keeps its previous contents and
            // visibility.
            if (dungeonDB == null)
            {
                return;
            }
            component.layer_Txt.text = string.Format("{0}-1~{1}-10", layer, layer);
            component.mapName_Txt.text = dungeonDB.name;
            component.prizeNum.text = rankingRewardInfo.RewardCount.ToString();
            win.LoadTex2d(UIAssetDefine.AtLoadRank + GetQuaSquareImg(dungeonDB.name), component.scene_Img.GetComponent<Image>());
            var itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(rankingRewardInfo.RewardItemId);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(itemBase.quality), component.prizeBg);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.prizeIcon);
            component.prizeNum.text = rankingRewardInfo.RewardCount.ToString();
            // The background highlight marks the current main-dungeon layer; with Layer 7 only the
            // layer-7 row shows it.
            GameObjectUtil.SetActive(component.bg, layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer);
            GameObjectUtil.SetActive(component.hD, layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer && !ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus);
            // Three cases follow: yesterday's layer (claimed or not), layers below the current one
            // (masked like a claimed row), and any other layer, which shows the unattended
            // element.
            if (layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer)
            {
                //当前层等于当前通关层
                if (ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus)
                {
                    GameObjectUtil.SetActive(component.unattendedMap, true);
                    GameObjectUtil.SetActive(component.rewardMask, true);
                    GameObjectUtil.SetActive(component.ima, false);
                    GameObjectUtil.SetActive(component.unattended, false);
                    GameObjectUtil.SetActive(component.hasGetGroup, false);
                }
                else
                {
                    // Claimable: no mask, and the hD marker was already turned on above.
                    GameObjectUtil.SetActive(component.unattendedMap, false);
                    GameObjectUtil.SetActive(component.rewardMask, false);
                    GameObjectUtil.SetActive(component.unattended, false);
                    GameObjectUtil.SetActive(component.hasGetGroup, false);
                }

            }
            else if (layer < ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
            {
                GameObjectUtil.SetActive(component.unattendedMap, true);
                GameObjectUtil.SetActive(component.rewardMask, true);
                GameObjectUtil.SetActive(component.ima, false);
                GameObjectUtil.SetActive(component.unattended, false);
                GameObjectUtil.SetActive(component.hasGetGroup, false);
            }
            else 
            {
                GameObjectUtil.SetActive(component.unattendedMap, false);
                GameObjectUtil.SetActive(component.unattended, true);
                GameObjectUtil.SetActive(component.rewardMask, false);
                GameObjectUtil.SetActive(component.hasGetGroup, false);
            }
        }
        /// <summary>
        /// Picks the row's scene frame texture by exact map-name match; names not listed return an
        /// empty string.
        /// </summary>
        private string GetQuaSquareImg(string que)
        {
            string texStr = "";
            if (que == "草地")
            {
                texStr = "framebg_paihangbang_guanka01.png";
            }
            else if (que == "沙漠")
            {
                texStr = "framebg_paihangbang_guanka02.png";
            }
            else if (que == "沙滩")
            {
                texStr = "framebg_paihangbang_guanka04.png";
            }
            else if (que == "火山")
            {
                texStr = "framebg_paihangbang_guanka05.png";
            }
            else if (que == "雪山")
            {
                texStr = "framebg_paihangbang_guanka03.png";
            }
            return texStr;
        }
        /// <summary>
        /// Decides by comparing the row layer with LastDayLayer. With LastDayLayer 5: layer 4, or
        /// layer 5 once claimed, shows the claimed tip; layer 6 opens an item pop; layer 5
        /// unclaimed sends the claim request and opens the prize window.
        /// </summary>
        public void OnClickRewardBtn()
        {
            if(layer < ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer || (layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer && ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayPrizeStatus))
            {
                TipsUtils.OpenTips("已领取奖励");
                
            }
            else if(layer > ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer)
            {
                TipsUtils.OpenCommonItemPop(1);
            }
            else
            {
                // The prize window opens right after the request is sent, using this row's item
                // and count; the row's own look changes only when the prize-got event arrives.
                BaseRequester<DungeonRequester>.Ins.MainDungeonDailyPrizeGet();
                List<CommonItemData> commonDatas = new List<CommonItemData>();
                commonDatas.Add(new CommonItemData(rankingRewardInfo.RewardItemId, rankingRewardInfo.RewardCount));
                TipsUtils.OpenCommonPrizeWindow(Lang.Ins.Get("昨日最高关卡奖励"), commonDatas);
            }
        }

        /// <summary>
        /// Every registered row receives the prize-got event, but only the row on yesterday's layer
        /// changes: it takes the claimed look and flies the reward from the button's position.
        /// </summary>
        public void OnGetReward()
        {
            if(layer == ManagedSingleton<DungeonData>.Ins.MainDungeon.LastDayLayer)
            {
                GameObjectUtil.SetActive(component.rewardMask, true);
                GameObjectUtil.SetActive(component.ima, false);
                GameObjectUtil.SetActive(component.unattendedMap, true);
                GameObjectUtil.SetActive(component.hasGetGroup, false);
                GameObjectUtil.SetActive(component.hD, false);
                Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(rankingRewardInfo.RewardItemId,component.reward_Btn.transform.position,default(Vector2),rankingRewardInfo.RewardCount);
            }
        }
    }
}

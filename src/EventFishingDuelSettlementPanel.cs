/*
 * Shows the fishing duel event's end-of-season reward screen and grants the rewards on confirm.
 * Awake caches the data, the tables and the reward slots. Start fills in the rank and rewards,
 * then hooks up the button. SetReward picks the rank row from the previous season's trophy count,
 * keeping it in solomain and the drop list in rewardItemData. The receive handler reuses both to
 * compute the post-settlement trophy count, log an analytics event, add the items, claim the
 * reward and close the panel.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;


public class EventFishingDuelSettlementPanel : MonoBehaviour
{
    FishingEventData fishingEventData;
    Tables table;
    Button btn_receive;
    EventSolomain solomain;
    List<RewardItemNew> rewardItems;
    private TMPro.TMP_Text text_rank;
    private Image icon_rank;

    private List<ItemData> rewardItemData;
    private void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        table = GContext.container.Resolve<Tables>();

        btn_receive = transform.Find("root/reward/btn_receive/btn_green").GetComponent<Button>();
        text_rank = transform.Find("root/text_rank").GetComponent<TMPro.TMP_Text>();
        icon_rank = transform.Find("root/icon_rank").GetComponent<UnityEngine.UI.Image>();

        // Slots are found by name as reward1 through rewardN, where N is the child count of
        // layout_reward, so every child must follow that naming or the lookup fails.
        var count = transform.Find("root/layout_reward").childCount;
        rewardItems = new List<RewardItemNew>();
        for (int i = 1; i <= count; i++)
        {
            rewardItems.Add(transform.Find($"root/layout_reward/reward{i}").GetComponent<RewardItemNew>());
        }
    }



    private void Start()
    {
        SetReward();
        btn_receive.onClick.AddListener(OnReveive);
    }

    void SetReward()
    {
        // Rows are scanned from the end, and the first whose lower trophy bound is at most
        // preProgress wins; with bounds 0, 100, 300 and 250 trophies, the row at 100 is chosen. A
        // zero or negative count, or no match, falls back to the first row.
        var configs = table.TbEventSolomain.DataList;
        if (fishingEventData.duelData.preProgress > 0)
        {
            for (int i = configs.Count-1; i >= 0; i--)
            {
                if (fishingEventData.duelData.preProgress >= configs[i].TrophyRange[0])
                {
                    solomain = configs[i];
                    break;
                }
            }
        }
        if (solomain == null)
        {
            solomain = configs[0];
        }

        GContext.container.Resolve<IUIService>().SetImageSprite(icon_rank, solomain.RankIcon);
        text_rank.text = LocalizationMgr.GetText(solomain.RankText_l10n_key);

        rewardItemData = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(solomain.SeasonReward, -1);

        // With no drop list, the slots keep their prefab content and rewardItemData stays null for
        // the receive handler.
        if (rewardItemData == null)
        {
            return;
        }
        
        var dataLen = rewardItemData.Count;
        var len = rewardItems.Count;

        // Extra slots are hidden; drops beyond the slot count are not shown but are still granted
        // as a whole list on receive.
        for (int i = 0; i < len; i++)
        {
            if (i < dataLen)
            {
                rewardItems[i].SetData(rewardItemData[i]);
            } else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
    }

    void OnReveive()
    {
        var trophy = fishingEventData.duelData.preProgress;

        // Trophies are only deducted when the count is above the floor MinTrophy. Example with
        // bounds 0, 100, 300: floor 100 and 450 trophies in the row at 300, which deducts 200,
        // gives 250, whose tier is the row at 100. A result below the floor is raised to it.
        var deduc = trophy - table.TbEventSoloConfig.MinTrophy;
        var configs = table.TbEventSolomain.DataList;
        if (deduc > 0)
        {
            var configLast = configs[0];
            if (trophy > 0)
            {
                for (int i = configs.Count - 1; i >= 0; i--)
                {
                    if (trophy >= configs[i].TrophyRange[0])
                    {
                        configLast = configs[i];
                        break;
                    }
                }

            }



            trophy -= configLast.SettleDeducTrophy;

        }

        if (trophy < table.TbEventSoloConfig.MinTrophy)
        {
            trophy = table.TbEventSoloConfig.MinTrophy;
        }

        // Starts from the shown rank so that configAfter has a value when no row matches the new
        // count.
        var configAfter = solomain;
        for (int i = configs.Count - 1; i >= 0; i--)
        {
            if (trophy >= configs[i].TrophyRange[0])
            {
                configAfter = configs[i];
                break;
            }
        }


        // The computed trophy count and tier are used only in this analytics event; this method
        // does not store them.
        using (GEvent evt = GEvent.GameEvent("single_battle_settlement"))
        {
            evt.AddContent("trophy", fishingEventData.duelData.preProgress)
                .AddContent("charge_count", GContext.container.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                .AddContent("trophy_after", trophy);

            if (solomain != null)
            {
                evt.AddContent("tire", solomain.RankTier).AddContent("reward_list", solomain.SeasonReward);
            }
            
            if (configAfter != null)
            {
                evt.AddContent("tier_after",configAfter.RankTier);
            }


        }

        // Items are granted before ClaimReward and before the panel is destroyed, after which
        // ShowData is published with no item.
        GContext.container.Resolve<PlayerItemData>().AddItem(rewardItemData, false);
        fishingEventData.ClaimReward();

        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelSettlementPanel);
        GContext.Publish(new ShowData());

    }



}

/*
 * Shows the seven duel rank tiers from the EventSolomain table, each with its name, icon and
 * starting trophy value, and lets the player tap a tier to see that tier's win rewards. Awake
 * caches the widgets under root/rank1 to root/rank7 and the reward slots. Start fills them from
 * the table and preselects the tier that matches the manager's current tier. SetRewardPanel does
 * the work for both the preselect and the taps.
 */
using GameCore;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using asap.core;

public class EventFishingDuelRankPopupPanel : MonoBehaviour
{
    List<Button> buttons;
    List<Image> icon_ranks;
    List<TMP_Text> txt_ranks;
    List<TMP_Text> text_points;
    List<GameObject> selecteds;
    List<RewardItemNew> rewardItemNews;
    List<EventSolomain> data;

    Button btn_close;
    FishingDuelManager fishingDuelManager;

    private void Awake()
    {
        fishingDuelManager = GContext.Resolve<FishingDuelManager>();

        buttons = new List<Button>();
        icon_ranks = new List<Image>();
        txt_ranks = new List<TMP_Text>();
        text_points = new List<TMP_Text>();
        selecteds = new List<GameObject>();

        // i runs from 1 to 7 to match the rank1..rank7 node names, so list position i-1 holds rank
        // i. Start then reads data[0] to data[6], so the table needs at least seven rows.
        for (int i = 1; i < 8; i++)
        {
            buttons.Add(transform.Find($"root/rank{i}/btn_green").GetComponent<Button>());
            icon_ranks.Add(transform.Find($"root/rank{i}/btn_green/icon_rank").GetComponent<Image>());
            txt_ranks.Add(transform.Find($"root/rank{i}/btn_green/text_rank").GetComponent<TMP_Text>());
            text_points.Add(transform.Find($"root/rank{i}/btn_green/text_point").GetComponent<TMP_Text>());
            selecteds.Add(transform.Find($"root/rank{i}/btn_green/selected").gameObject);
        }

        rewardItemNews = new List<RewardItemNew>();
        Transform reward = transform.Find("root/layout_reward");
        for (int i = 0; i < reward.childCount; i++)
        {
            rewardItemNews.Add(reward.GetChild(i).GetComponent<RewardItemNew>());
        }

        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        data = GContext.Resolve<Tables>().TbEventSolomain.DataList;

        IUIService uiService = GContext.Resolve<IUIService>();

        for (int i = 0; i < buttons.Count; i++)
        {
            // Copied so that each click handler captures its own tier index instead of the shared
            // loop variable.
            int index = i;

            txt_ranks[i].text = LocalizationMgr.GetText(data[i].RankText_l10n_key);
            text_points[i].text = data[i].TrophyRange[0].ToString();
            uiService.SetImageSprite(icon_ranks[i], data[i].RankIcon);
            buttons[i].onClick.AddListener(() => { SetRewardPanel(index); });
            // If more than one row had the current tier, the last one would stay selected, because
            // each call resets every highlight.
            if (data[i].RankTier == fishingDuelManager.eventSolomain.RankTier)
            {
                SetRewardPanel(index);
            }
        }

        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRankPopupPanel);
        });
    }

    void SetRewardPanel(int index)
    {
        EventSolomain tier = data[index];
        List<ItemData> items = GContext.Resolve<PlayerItemData>().GetItemDataByDropId(tier.WinReward);
        for (int i = 0; i < rewardItemNews.Count; i++)
        {
            // Slots beyond the drop's item count are hidden.
            if (i < items.Count)
            {
                rewardItemNews[i].SetData(items[i]);
            }
            else
            {
                rewardItemNews[i].gameObject.SetActive(false);
            }
        }
        // Leaves exactly one selected marker on, the one at the tapped index.
        for (int i = 0; i < selecteds.Count; i++)
        {
            selecteds[i].SetActive(i == index);
        }
    }
}

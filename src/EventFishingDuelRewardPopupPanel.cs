/*
 * Lists every rank tier with its season rewards and shows where the player's trophy progress
 * stands, along with a countdown to the event's settlement time. Awake caches widgets, hides the
 * row template and starts the async SetData. SetData clones one row per EventSolomain entry,
 * colours and fills each row by progress, then scrolls to the current tier a frame later. Start
 * wires both close buttons and starts a timer that refreshes the countdown until it runs out, and
 * OnDestroy cancels that timer.
 */
using cfg;
using GameCore;
using System;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class EventFishingDuelRewardPopupPanel : MonoBehaviour
{
    Button btn_close;
    Button btn_mask;
    TMP_Text text_time;
    TMP_Text text_points;
    GameObject item;
    Image bar;

    Tables tables;
    FishingEventData fishingEventData;

    Timer timer;

    private void Awake()
    {
        tables = GContext.Resolve<Tables>();
        fishingEventData = GContext.Resolve<FishingEventData>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();
        text_points = transform.Find("root/info/icon_ticket/text_num").GetComponent<TMP_Text>();
        bar = transform.Find("root/root_reward/ScrollView/Viewport/Content/bg_bar/bar").GetComponent<Image>();
        item = transform.Find("root/root_reward/ScrollView/Viewport/Content/item").gameObject;
        item.SetActive(false);
        SetData();
    }

    private async void SetData()
    {
        Transform content = transform.Find("root/root_reward/ScrollView/Viewport/Content");
        List<EventSolomain> rankTierDatas = tables.TbEventSolomain.DataList;
        // soloMain trails the loop. It starts at row 0 and is moved to row i + 1 at the end of
        // iteration i, so inside iteration i it is row i, and after the loop it is the last row.
        EventSolomain soloMain = rankTierDatas[0];
        float progress = fishingEventData.duelData.progress;
        text_points.text = ConvertTools.GetNumberString2(fishingEventData.duelData.progress);
        // The top bar fills toward the first tier's threshold. For example, 50 trophies against
        // 100 gives 0.5.
        bar.fillAmount = progress / soloMain.TrophyRange[0];
        IUIService uiService = GContext.Resolve<IUIService>();
        int index = -1;
        DuelRankRewardItem rankTier = null;
        for (int i = 0; i < rankTierDatas.Count; i++)
        {
            var instance = Instantiate(item, content);
            instance.SetActive(true);
            rankTier = instance.GetComponent<DuelRankRewardItem>();
            uiService.SetImageSprite(rankTier.icon_rank, soloMain.RankIcon);
            rankTier.text_rank.text = LocalizationMgr.GetText(soloMain.RankText_l10n_key);
            rankTier.text_point.text = soloMain.TrophyRange[0].ToString();

            var items = GContext.Resolve<PlayerItemData>().GetItemDataByDropId(soloMain.SeasonReward);
            if (items != null)
            {
                int length = items.Count;
                int length2 = rankTier.rewardItems.Count;
                for (int j = 0; j < length2; j++)
                {
                    if (j < length)
                    {
                        rankTier.rewardItems[j].SetData(items[j]);
                    }
                    else
                    {
                        rankTier.rewardItems[j].gameObject.SetActive(false);
                    }
                }
            }

            // Row state is gray above the tier's range, next below it and normal inside it. For
            // example, range [100, 199] with 150 trophies is normal and sets index to that row.
            rankTier.bg_gray.SetActive(progress > soloMain.TrophyRange[1]);
            rankTier.bg_normal.SetActive(false);
            rankTier.bg_next.SetActive(progress < soloMain.TrophyRange[0]);
            if (progress >= soloMain.TrophyRange[0] && progress <= soloMain.TrophyRange[1])
            {
                rankTier.bg_normal.SetActive(true);
                index = i;
            }

            if (i < rankTierDatas.Count - 1)
            {
                // The per-row bar is the share of the tier's range reached. For example, 150 in
                // [100, 200] gives 0.5.
                rankTier.bar.fillAmount = (progress - soloMain.TrophyRange[0]) / (soloMain.TrophyRange[1] - soloMain.TrophyRange[0]);
                soloMain = rankTierDatas[i + 1];
            }
        }

        // The last row's bar divides by the second-to-last row's range width, and its bar root is
        // drawn at half height.
        if (rankTier != null)
        {
            rankTier.bar.fillAmount = (progress - soloMain.TrophyRange[0]) 
                / (rankTierDatas[rankTierDatas.Count - 2].TrophyRange[1] - rankTierDatas[rankTierDatas.Count - 2].TrophyRange[0]);
            rankTier.bar_root.transform.localScale = new Vector3(1, 0.5f, 1);
        }

        // When no tier contains the progress, the view falls back to the second-to-last row.
        if (index == -1)
        {
            index = rankTierDatas.Count - 2;
        }

        // Positioning waits one frame after the rows are instantiated. Each row is taken as 280
        // units tall, so index 3 sets y to -840.
        await Awaiters.NextFrame;
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -index * 280);
    }

    private void Start()
    {
        btn_mask.onClick.AddListener(OnClickClose);
        btn_close.onClick.AddListener(OnClickClose);
        SetTimer();
    }

    void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRewardPopupPanel);
    }

    void SetTimer()
    {
        DateTime endDateTime = fishingEventData.GetEventEndTime(fishingEventData.duelData.eventID);
        // The countdown targets the event end minus SettlementTime seconds, not the end itself.
        DateTime settleTime = endDateTime.AddSeconds(-tables.TbEventSoloConfig.SettlementTime);
        TimeSpan deltaTime = settleTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",
            ConvertTools.ConvertTime2(deltaTime.Days, deltaTime.Hours, deltaTime.Minutes, deltaTime.Seconds));

        double seconds = deltaTime.TotalSeconds;
        // The timer runs for the remaining seconds and recomputes the text on each update. Refresh
        // cancels it when it completes.
        timer = this.AttachTimer((float)seconds, Refresh, elapsed =>
        {
            deltaTime = settleTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",
                ConvertTools.ConvertTime2(deltaTime.Days, deltaTime.Hours, deltaTime.Minutes, deltaTime.Seconds));
        });
    }

    private void Refresh()
    {
        timer?.Cancel();
        timer = null;
    }

    private void OnDestroy()
    {
        timer?.Cancel();
        timer = null;
    }
}

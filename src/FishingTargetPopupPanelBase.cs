/*
 * Drives the collecting-target event popup. It shows a progress bar spanning three consecutive
 * targets, two step rewards, the final prize, the time left and a magnification badge. Awake
 * resolves the event data and caches child references; subclasses cache their own references first
 * and then call base.Awake. Start wires the buttons and calls Init. Init fills the header, starts
 * the end timer and calls the virtual SetTargetExtra hook. It then places the bar and rewards from
 * the current target's position in TargetList. Closing by button, mask or timer expiry destroys
 * the panel through UIManager.
 */
using System;
using System.Collections.Generic;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class FishingTargetPopupPanelBase : MonoBehaviour
{
    protected GameCore.FishingEventData _fishingEventData;

    private Button btn_close;//关闭窗口
    private Button btn_mask;

    private Image bar;

    private RewardItemNew require;//钓币
    private TMP_Text text_info;
    private GameObject text_complete;

    private GameObject layout_reward;
    private GameObject btn_reward;//奖励
    private RewardItemNew reward1;
    private RewardItemNew reward2;
    private RewardItemNew reward;

    private TMP_Text text_title;
    private TMP_Text text_time;

    private Timer timer;

    private Transform beilvpanel_max;//倍率
    private Transform bg_beilvlpanel;
    private TMP_Text text_beilvpanel_content;

    /// <summary>
    /// The first two are the rewards on the bar; the third is the last entry of TargetList, shown
    /// as the big or grand prize.
    /// </summary>
    private cfg.CollectingTargetReward targetReward1;
    private cfg.CollectingTargetReward targetReward2;
    private cfg.CollectingTargetReward targetReward3;

    private ItemData itemData1;
    private ItemData itemData2;
    private ItemData itemData3;

    /// <summary>
    /// Cumulative token totals needed to reach each shown target, summed over TargetList in order.
    /// </summary>
    private int targetCount1;
    private int targetCount2;
    private int targetCount3;

    /// <summary>
    /// Index 0 belongs to reward1 and index 1 to reward2, matching the order they are added in
    /// Awake.
    /// </summary>
    private List<BarItemTips> barItemTips = new List<BarItemTips>();

    private EventTargetGrandPrizeTips GrandPrizeTips;
    private GameObject grandPrize;
    private GameObject bigPrize;

    protected virtual void Awake()
    {
        _fishingEventData = GContext.container.Resolve<GameCore.FishingEventData>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();

        bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();

        require = transform.Find("root/btn_icon/reward").GetComponent<RewardItemNew>();
        text_info = transform.Find("root/bg_info/text_info").GetComponent<TMP_Text>();
        layout_reward = transform.Find("root/bg_bar/layout_reward").gameObject;
        text_complete = transform.Find("root/bg_bar/text_complete").gameObject;

        btn_reward = transform.Find("root/btn_reward").gameObject;
        reward1 = transform.Find("root/bg_bar/layout_reward/reward1").GetComponent<RewardItemNew>();
        reward2 = transform.Find("root/bg_bar/layout_reward/reward2").GetComponent<RewardItemNew>();
        reward = transform.Find("root/btn_reward/reward").GetComponent<RewardItemNew>();

        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();


        beilvpanel_max = transform.Find("root/beilvpanel/bg_beilv_max");

        // Only prefabs that contain the magnification badge get its other two references; OnEnable
        // tests the same field before using them.
        if (beilvpanel_max)
        {
            bg_beilvlpanel = transform.Find("root/beilvpanel/bg_beilv");
            text_beilvpanel_content = transform.Find("root/beilvpanel/bg_beilv/text_beilv").GetComponent<TMP_Text>();
        }
        GrandPrizeTips = transform.Find("root/EventTargetGrandPrizeTips").GetComponent<EventTargetGrandPrizeTips>();
        barItemTips.Add(transform.Find("root/EventTargetTips1").GetComponent<BarItemTips>());
        barItemTips.Add(transform.Find("root/EventTargetTips2").GetComponent<BarItemTips>());
        grandPrize = transform.Find("root/btn_reward/grand_reward").gameObject;
        bigPrize = transform.Find("root/btn_reward/big_reward").gameObject;
    }

    // Start is called before the first frame update
    protected void Start()
    {
        if(barItemTips != null)
        {
            reward1.btn_click.onClick.AddListener(delegate
            {
                OnClickReward(0);
            });

            reward2.btn_click.onClick.AddListener(delegate
            {
                OnClickReward(1);
            });
        }
        // The final prize opens the grand prize window instead of a bar tip.
        reward.btn_click.onClick.AddListener(delegate
        {
            GrandPrizeTips.gameObject.SetActive(true); 
        });
        btn_close.onClick.AddListener(delegate
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);
        });
        btn_mask.onClick.AddListener(delegate
        {
            GameCore.UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);
        });
        Init();
    }

    private void OnClickReward(int index)
    {
        barItemTips[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs after Awake each time the panel is enabled, so the badge reflects the current
    /// magnification on every showing.
    /// </summary>
    private void OnEnable()
    {
        if (beilvpanel_max)
        {
            bool isMax = GContext.container.Resolve<GameCore.PlayerData>().IsMaxMagnification();
            beilvpanel_max.gameObject.SetActive(isMax);
            bg_beilvlpanel.gameObject.SetActive(isMax == false);
            text_beilvpanel_content.text = (isMax ? "MAX" : $"x{GContext.container.Resolve<GameCore.PlayerData>().GetMagnification()}");
        }
    }

    private void Init()
    {
        // Without a current target, Init fills nothing and the panel keeps its authored state.
        var target = _fishingEventData.collectingTarget;

        if (target != null)
        {
            GameCore.PlayerItemData playerItemData = GContext.container.Resolve<GameCore.PlayerItemData>();
            var tables = GContext.container.Resolve<cfg.Tables>();

            var collectingTargetInit = _fishingEventData.collectingTargetInit;

            text_title.text = LocalizationMgr.GetText(collectingTargetInit.Title_l10n_key);

            var tokenItem = tables.TbItem[collectingTargetInit.TokenID];

            require.SetData(tokenItem);
            require.text_num.gameObject.SetActive(false);

            // The timer and the variant section are set up before the completion check, so they
            // are filled even when every target is done.
            SetEndTime();
            SetTargetExtra(tokenItem.Icon);


            List<int> targetList = collectingTargetInit.TargetList;
            int count = _fishingEventData.GetCurCollectingTarget();

            // index is the zero-based position of the current target, so the third of five targets
            // shows as 2 of 5.
            int index = targetList.IndexOf(target.TaskID);
            //目标 x/5
            text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_2", index, targetList.Count);

            // A NextTarget of zero or less marks the current target as the last one.
            if (target.NextTarget <= 0)
            {
                if (count >= target.TokenRequired)
                {
                    layout_reward.SetActive(false);
                    text_complete.SetActive(true);
                    btn_reward.SetActive(false);

                    bar.fillAmount = 1;
                    //完成5/5个目标
                    text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_2", targetList.Count, targetList.Count);
                    return;
                }

                // On the last target the bar spans the last three entries, so the reward slots
                // hold the third-last and second-last targets.
                targetReward1 = tables.TbCollectingTargetReward.GetOrDefault(targetList[targetList.Count - 3]);
                targetReward2 = tables.TbCollectingTargetReward.GetOrDefault(targetList[targetList.Count - 2]);

                // The bar is split into thirds, and count / (TokenRequired * 3) fills up to a
                // third within the current target. For the last target, count 50 of 100 gives
                // 50/300 + 0.7 ≈ 0.867. The first target adds no offset, and a middle one adds
                // 0.3.
                bar.fillAmount = count / (target.TokenRequired * 3f) + 0.7f;
            }
            else if (target.TaskID == targetList[0])
            {
                targetReward1 = target;
                targetReward2 = tables.TbCollectingTargetReward.GetOrDefault(target.NextTarget);

                bar.fillAmount = count / (target.TokenRequired * 3f);
            }
            else
            {
                // For a middle target, the slots show the previous target and the current one.
                targetReward1 = tables.TbCollectingTargetReward.GetOrDefault(targetList[index - 1]);
                targetReward2 = target;

                bar.fillAmount = count / (target.TokenRequired * 3f) + 0.3f;
            }

            itemData1 = playerItemData.GetItemDataOne(targetReward1.DropID);
            reward1.SetData(itemData1);
            itemData2 = playerItemData.GetItemDataOne(targetReward2.DropID);
            reward2.SetData(itemData2);

            // reward1 is marked received once the player is past the first target, and reward2
            // only when the current target is the last.
            if (target.TaskID != targetList[0])
            {
                reward1.SetReceived(true);
                reward1.btn_click.enabled = false;
            }
            if (target.NextTarget <= 0)
            {
                reward2.SetReceived(true);
                reward2.btn_click.enabled = false;
            }

            // Because of the else-if chain, each entry adds to at most one count. Requirements
            // 100, 150, 200 give running totals of 100, 250 and 450 for whichever targets match.
            var targetReward3_ = tables.TbCollectingTargetReward.GetOrDefault(targetList[targetList.Count - 1]);
            int need = 0;
            for (int i = 0; i < targetList.Count; i++)
            {
                var result = tables.TbCollectingTargetReward.GetOrDefault(targetList[i]);
                need += result.TokenRequired;

                if (result.TaskID == targetReward1.TaskID)
                {
                    targetCount1 = need;
                }
                else if (result.TaskID == targetReward2.TaskID)
                {
                    targetCount2 = need;
                }
                else if (result.TaskID == targetReward3_.TaskID)
                {
                    targetCount3 = need;
                }
            }

            targetReward3 = targetReward3_;

            itemData3 = playerItemData.GetItemDataOne(targetReward3_.DropID);
            reward.SetData(itemData3);

            // A Milestone of 2 shows the grand frame; any other value shows the big frame.
            bigPrize.SetActive(targetReward3.Milestone != 2);
            grandPrize.SetActive(targetReward3.Milestone == 2);

            if (barItemTips != null)
            {
                reward1.id = 0;
                reward2.id = 0;
                reward.id = 0;

                int allNum = _fishingEventData.GetAllCollectingTarget();
                // Each tip gets its slot's cumulative threshold together with the player's overall
                // token total.
                barItemTips[0].Init(itemData1, tokenItem.Icon, targetCount1,allNum);
                barItemTips[1].Init(itemData2, tokenItem.Icon, targetCount2,allNum);
            }
        }
    }

    /// <summary>
    /// Hook for subclasses to fill their own section. Init calls it after the title, token and
    /// timer are set. The base version does nothing.
    /// </summary>
    protected virtual void SetTargetExtra(string icon)
    {

    }

    private void SetEndTime()
    {
        // The timer is created only once, so repeated Init calls do not stack timers.
        if (timer == null)
        {
            var endDateTime = _fishingEventData.GetCollectingTargetEndTime();

            // The timer fires once after the remaining seconds and destroys the panel.
            var timeSpan = endDateTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            var c = timeSpan.TotalSeconds;
            timer = this.AttachTimer((float)c, () =>
            {
                GameCore.UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);
            }, (elapsed) =>
            {
                // Remaining time is recomputed from the clock on each update, and elapsed is not
                // used.
                TimeSpan timeSpan = endDateTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            });
        }
    }
}

/*
 * Shows a window of four milestone rewards from the collecting-target event. Each reward is marked
 * done or still locked, and one progress bar is filled up to the current milestone. Init walks the
 * event's target list and keeps a running token total. It records a cumulative threshold only for
 * entries whose Milestone is nonzero. The first milestone after the last one whose threshold is
 * below the player's overall total becomes the current target. The window then slides to show four
 * consecutive milestones. Awake caches the button and bar that Start later wires and uses through
 * Init.
 */
using System.Collections.Generic;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventTargetGrandPrizeTips : MonoBehaviour
{
    private Button btnClose;
    private Image bar;

    private void Awake()
    {
        btnClose = transform.Find("btn_close").GetComponent<Button>();
        bar = transform.Find("tips/bg/bg_bar/bar").GetComponent<Image>();
    }
    void Start()
    {
        btnClose.onClick.AddListener(delegate
        {
            this.gameObject.SetActive(false);
        });
        Init();
    }
    private void Init()
    {
        GameCore.PlayerItemData playerItemData = GContext.container.Resolve<GameCore.PlayerItemData>();
        GameCore.FishingEventData _fishingEventData = GContext.container.Resolve<GameCore.FishingEventData>();
        IUIService _uiService = GContext.container.Resolve<IUIService>();

        var tables = GContext.container.Resolve<cfg.Tables>();

        var collectingTargetInit = _fishingEventData.collectingTargetInit;
        var tokenItem = tables.TbItem[collectingTargetInit.TokenID];

        List<int> targetList = collectingTargetInit.TargetList;

        // acctRaq adds up TokenRequired over every target, milestone or not, so each stored
        // threshold includes the tokens of all entries before it.
        int acctRaq = 0;
        List<int> needList = new List<int>();
        List<cfg.CollectingTargetReward> rewardList = new List<cfg.CollectingTargetReward>();

        int unlockIdx = 0;
        int allNum = _fishingEventData.GetAllCollectingTarget();
        for (int i = 0; i < targetList.Count; i++)
        {
            var target = tables.TbCollectingTargetReward.GetOrDefault(targetList[i]);
            acctRaq += target.TokenRequired;
            if (target.Milestone != 0)
            {
                needList.Add(acctRaq);
                rewardList.Add(target);
                // unlockIdx ends as the count of milestones up to the last one whose threshold is
                // below allNum. For example, thresholds 100, 250, 400, 600, 900 with allNum 300
                // give unlockIdx 2, so the 400 milestone is current.
                if (acctRaq < allNum)
                {
                    unlockIdx = rewardList.Count;
                }
            }
        }
        // With fewer than four milestones the panel is not filled, since the loop below always
        // reads four consecutive entries.
        if (rewardList.Count < 4) return;

        cfg.CollectingTargetReward curTarget = null;
        // When every threshold is below allNum, unlockIdx equals the count, curTarget stays null
        // and every slot below is shown as done.
        if (unlockIdx < rewardList.Count) curTarget = rewardList[unlockIdx];

        // Clamps the window start so indices unlockIdx to unlockIdx+3 stay inside the list; five
        // milestones with unlockIdx 3 give a start of 1.
        if (unlockIdx > rewardList.Count - 4) unlockIdx = rewardList.Count - 4;
        int pos = 0;
        // The bar stays full unless a slot holds the current target.
        bar.fillAmount = 1;
        for (int i = unlockIdx; i < unlockIdx + 4; i++)
        {
            pos += 1;
            var re = this.transform.Find($"tips/bg/reward_{pos}");
            var unlock = re.Find("unlock").gameObject;
            var done = re.Find("done").gameObject;

            var reward = rewardList[i];
            // Done or locked is decided by comparing TaskID with the current target's TaskID, not
            // by the slot's position.
            if (curTarget == null || reward.TaskID < curTarget.TaskID)
            {
                unlock.SetActive(false);
                done.SetActive(true);
            }
            else
            {
                if (reward.TaskID == curTarget.TaskID)
                {
                    // curNum is the tokens still missing, and need is the step from the previous
                    // milestone's threshold (the whole threshold for the first). Each slot is a
                    // quarter of the bar. For pos 2, need 150 and curNum 100, the fill is 0.25 *
                    // (2 - 0.667) ≈ 0.333.
                    float curNum = needList[i] - allNum;
                    int need = needList[i];
                    if (i > 0)
                    {
                        need = needList[i] - needList[i - 1];
                    }
                    bar.fillAmount = 0.25f * (pos - curNum / (need));
                }
                unlock.SetActive(true);
                done.SetActive(false);
            }

            var rewardItem = re.Find("reward").GetComponent<RewardItemNew>();
            ItemData item = playerItemData.GetItemDataOne(reward.DropID, 0);
            rewardItem.SetData(item);
            // The label shows the cumulative threshold, not the size of this milestone's step.
            re.Find("text_num").GetComponent<TMPro.TMP_Text>().text = needList[i].ToString();
            var icon = re.Find("text_num/icon").GetComponent<Image>();
            _uiService.SetImageSprite(icon, tokenItem.Icon);
        }
    }
}

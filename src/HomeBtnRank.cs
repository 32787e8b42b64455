/*
 * Plays the rank-target progress animation on the home button. The animation is a horizontal strip
 * of bar segments inside a scroll view, each segment paired with a reward icon, plus a separate
 * item showing the final target's reward. Init picks between two paths. If previously completed
 * targets exist in preRankTarget, one segment is built per target, and the segments fill and are
 * marked received in turn while the strip scrolls left one segment width at a time. Otherwise
 * SetData builds a fixed three-segment window around the current target. Every path ends with the
 * bubble_task_out animation.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using game;

public class HomeBtnRank : MonoBehaviour
{
    private Animation reward;
    private RectTransform layout;
    private Transform layout_bar;
    private Transform layout_reward;
    private GameObject rank_bar;
    private GameObject rank_reward;
    /// <summary>
    /// Reward item on the button itself; Init fills it with the drop of the last entry in
    /// TargetList.
    /// </summary>
    private RewardItemNew rank_rewardItem;

    private FishingEventData _fishingEventData;
    private PlayerItemData playerItemData;
    private Tables tables;

    /// <summary>
    /// Token count before this round's gain; the immediate fills in SetData use it, while
    /// GetCurRankTarget supplies the value tweened to.
    /// </summary>
    private int curCount;
    /// <summary>
    /// Filled by AddItem in step with rewards, so bars[i] and rewards[i] always belong to the same
    /// target.
    /// </summary>
    private List<Image> bars;
    private List<RewardItemNew> rewards;
    /// <summary>
    /// Duration in seconds of each fill tween and scroll step, also used as the wait between steps.
    /// </summary>
    private float time = 0.3f;
    /// <summary>
    /// Width of one segment; Awake overwrites this default from the template bar, and every scroll
    /// offset is a multiple of it.
    /// </summary>
    private float width = 190;

    private void Awake()
    {
        tables = GContext.container.Resolve<Tables>();
        playerItemData = GContext.container.Resolve<PlayerItemData>();
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        reward = transform.Find("reward").GetComponent<Animation>();
        layout = reward.transform.Find("bg_bar/ScrollView/Viewport/layout").GetComponent<RectTransform>();
        layout_bar = reward.transform.Find("bg_bar/ScrollView/Viewport/layout/layout_bar");
        layout_reward = reward.transform.Find("bg_bar/ScrollView/Viewport/layout/layout_reward");
        // The templates bar1 and reward1 are hidden and only cloned; the clones are parented under
        // layout_bar and layout_reward.
        rank_bar = layout_bar.Find("bar1").gameObject;
        rank_bar.SetActive(false);
        rank_reward = layout_reward.Find("reward1").gameObject;
        rank_reward.SetActive(false);
        width = rank_bar.GetComponent<RectTransform>().rect.width;
        rank_rewardItem = reward.transform.Find("btn_reward/reward").GetComponent<RewardItemNew>();
    }

    public void Init(int curCount)
    {
        var targetList = _fishingEventData.rankInit.TargetList;
        bool isPre = _fishingEventData.preRankTarget != null;
        // With no previously completed targets and the current target already reached, nothing is
        // shown and the bubble stays as it was.
        if (!isPre && _fishingEventData.rankTarget.TokenRequired <= curCount)
        {
            return;
        }

        // targetList[^1] is the final target of the event; its drop is what rank_rewardItem
        // displays.
        var lastTarget = tables.TbRankTargets.GetOrDefault(targetList[^1]);
        var data = playerItemData.GetItemDataOne(lastTarget.DropID);
        if (data != null)
        {
            rank_rewardItem.SetData(data);
        }

        this.curCount = curCount;
        reward.gameObject.SetActive(true);
        if (isPre)
        {
            SetUpData();
        }
        else
        {
            StartCoroutine(SetData());
        }
    }

    private void SetUpData()
    {
        bars = new List<Image>();
        rewards = new List<RewardItemNew>();
        // Fewer than three completed targets use the fixed three-segment layout of SetData1; three
        // or more get the scrolling strip of SetData2. Both lists are reset first so indexes start
        // at 0.
        if (_fishingEventData.preRankTarget.Count < 3)
        {
            StartCoroutine(SetData1());
        }
        else
        {
            StartCoroutine(SetData2());
        }
    }

    private IEnumerator SetData2()
    {
        var dataCount = _fishingEventData.preRankTarget.Count;
        var endCount = _fishingEventData.GetCurRankTarget();
        var rankTarget = _fishingEventData.rankTarget;
        var TargetList = _fishingEventData.rankInit.TargetList;
        for (int i = 0; i < dataCount; i++)
        {
            AddItem(_fishingEventData.preRankTarget[i]);
        }

        // One segment per completed target plus one for the current target, so bars holds
        // dataCount + 1 entries and bars[dataCount] is the current target.
        AddItem(rankTarget);
        yield return new WaitForSeconds(0.5f);
        int index = 1;
        // Fills completed segments two at a time. Before each later pair, the strip scrolls by i
        // segments and the two rewards just passed fade out. Example: dataCount 6 runs i = 0 and i
        // = 2, leaving index at 3.
        for (int i = 0; i < dataCount - 2; i += 2)
        {
            if (i > 0)
            {
                layout.DOAnchorPosX(-i * width, time);
                yield return new WaitForSeconds(time);
                rewards[i - 1].canvasGroup.alpha = 0;
                rewards[i - 2].canvasGroup.alpha = 0;
            }

            for (int j = 0; j < 2; j++)
            {
                index = i + j;
                bars[index].DOFillAmount(1, time);
                yield return new WaitForSeconds(time);
                rewards[index].SetReceived();
                rewards[index].ani.Play("rank_reward_change");
                yield return new WaitForSeconds(time);
            }
        }

        // index + 1 is the first completed target not yet filled. Where it falls among the last
        // three entries of TargetList decides how the tail is animated.
        var data = _fishingEventData.preRankTarget[index + 1];
        // Still at or before the third-from-last target. The strip scrolls once more and the
        // remaining completed segments fill. It scrolls again when more than two segments lie
        // beyond index, and the current segment tweens to endCount/TokenRequired.
        if (data.TaskID <= TargetList[^3])
        {
            layout.DOAnchorPosX(-(index + 1) * width, time);
            yield return new WaitForSeconds(time);
            rewards[index].canvasGroup.alpha = 0;
            rewards[index - 1].canvasGroup.alpha = 0;
            for (int i = index + 1; i < dataCount; i++)
            {
                bars[i].DOFillAmount(1, time);
                yield return new WaitForSeconds(time);
                rewards[i].SetReceived();
                rewards[i].ani.Play("rank_reward_change");
                yield return new WaitForSeconds(time);
            }

            if (dataCount > index + 2)
            {
                layout.DOAnchorPosX(-(index + 2) * width, time);
                yield return new WaitForSeconds(time);
                rewards[index + 1].canvasGroup.alpha = 0;
            }

            bars[dataCount].DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
        }
        else if (data.TaskID == TargetList[^1])
        {
            bars[index + 1].DOFillAmount(1, time);
            yield return new WaitForSeconds(time);
            rank_rewardItem.SetReceived();
            rank_rewardItem.ani.Play("rank_reward_change");
        }
        else if (data.TaskID == TargetList[^2])
        {
            layout.anchoredPosition = Vector2.left * index * width;
            yield return new WaitForSeconds(time);
            rewards[index - 1].canvasGroup.alpha = 0;
            for (int i = index + 1; i < dataCount; i++)
            {
                bars[i].DOFillAmount(1, time);
                yield return new WaitForSeconds(time);
                rewards[i].SetReceived();
                rewards[i].ani.Play("rank_reward_change");
            }

            if (dataCount > index + 2)
            {
                rank_rewardItem.SetReceived();
                rank_rewardItem.ani.Play("rank_reward_change");
            }
            else
            {
                bars[dataCount].DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
            }
        }

        yield return new WaitForSeconds(time);
        TaskOut();
    }

    private IEnumerator SetData1()
    {
        var datas = _fishingEventData.preRankTarget;
        var dataCount = datas.Count;
        var endCount = _fishingEventData.GetCurRankTarget();
        var rankTarget = _fishingEventData.rankTarget;
        // datas[0] is the earliest completed target; the three segments below are chosen relative
        // to it.
        var last = datas[0];
        var TargetList = _fishingEventData.rankInit.TargetList;
        // Far enough from the end. Three segments follow NextTarget from the earliest completed
        // target, the completed ones fill in turn, and segment dataCount tweens to
        // endCount/TokenRequired. Example: two completed targets fill bars 0 and 1, then bar 2
        // shows current progress.
        if (last.TaskID <= TargetList[^3])
        {
            for (int i = 0; i < 3; i++)
            {
                AddItem(last);
                last = tables.TbRankTargets.GetOrDefault(last.NextTarget);
            }

            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < dataCount; i++)
            {
                bars[i].DOFillAmount(1, time);
                yield return new WaitForSeconds(time);
                rewards[i].SetReceived();
            }

            bars[dataCount].DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
        }
        else
        {
            // Near the end of the list, the window is pinned to the last three targets of
            // TargetList instead.
            var thirdTarget = tables.TbRankTargets.GetOrDefault(TargetList[^3]);
            for (int i = 0; i < 3; i++)
            {
                AddItem(thirdTarget);
                thirdTarget = tables.TbRankTargets.GetOrDefault(thirdTarget.NextTarget);
            }

            // The earliest completed target is the final one. The first two segments are drawn
            // full at once, and only the third animates before the button's reward is marked
            // received.
            if (last.TaskID == TargetList[^1])
            {
                for (int i = 0; i < 2; i++)
                {
                    bars[i].fillAmount = 1;
                    rewards[i].SetReceived();
                }

                yield return new WaitForSeconds(0.5f);
                bars[2].DOFillAmount(1, time);
                yield return new WaitForSeconds(time);
                rank_rewardItem.SetReceived();
            }
            else if (last.TaskID == TargetList[^2])
            {
                bars[0].fillAmount = 1;
                rewards[0].SetReceived();
                yield return new WaitForSeconds(0.5f);
                for (int i = 1; i < dataCount + 1; i++)
                {
                    bars[i].DOFillAmount(1, time);
                    yield return new WaitForSeconds(time);
                    rewards[i].SetReceived();
                }

                if (dataCount == 2)
                {
                    rank_rewardItem.SetReceived();
                }
                else
                {
                    bars[dataCount + 1].DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
                }
            }
        }

        yield return new WaitForSeconds(time);
        TaskOut();
    }

    /// <summary>
    /// Clones one empty bar segment and one reward icon showing the given target's drop. It appends
    /// them to bars and rewards in the same order, keeping the two lists index-aligned.
    /// </summary>
    private void AddItem(RankTargets last)
    {
        var rankBar = Instantiate(rank_bar, layout_bar).GetComponent<Image>();
        rankBar.gameObject.SetActive(true);
        rankBar.fillAmount = 0;
        bars.Add(rankBar);
        var rankReward = Instantiate(rank_reward, layout_reward).GetComponent<RewardItemNew>();
        rankReward.gameObject.SetActive(true);
        rewards.Add(rankReward);
        var data = playerItemData.GetItemDataOne(last.DropID);
        rankReward.SetData(data);
    }

    private IEnumerator SetData()
    {
        var TargetList = _fishingEventData.rankInit.TargetList;
        var rankTarget = _fishingEventData.rankTarget;
        var endCount = _fishingEventData.GetCurRankTarget();
        // Position of the current target in TargetList; only the last branch below reads it, to
        // fetch the previous target.
        var index = TargetList.IndexOf(rankTarget.TaskID);

        Image rank_bar1 = Instantiate(rank_bar, layout_bar).GetComponent<Image>();
        Image rank_bar2 = Instantiate(rank_bar, layout_bar).GetComponent<Image>();
        Image rank_bar3 = Instantiate(rank_bar, layout_bar).GetComponent<Image>();
        rank_bar1.gameObject.SetActive(true);
        rank_bar2.gameObject.SetActive(true);
        rank_bar3.gameObject.SetActive(true);
        RewardItemNew rank_reward1 = Instantiate(rank_reward, layout_reward).GetComponent<RewardItemNew>();
        RewardItemNew rank_reward2 = Instantiate(rank_reward, layout_reward).GetComponent<RewardItemNew>();
        RewardItemNew rank_reward3 = Instantiate(rank_reward, layout_reward).GetComponent<RewardItemNew>();
        rank_reward1.gameObject.SetActive(true);
        rank_reward2.gameObject.SetActive(true);
        rank_reward3.gameObject.SetActive(true);
        RankTargets target1, target2, target3;
        // NextTarget <= 0 marks the final target: the window shows the second-to-last and last
        // targets, with the last repeated in slot three. The first target goes in slot one, and
        // any other target sits in the middle. Example: curCount 40 of TokenRequired 100 in the
        // middle case draws 1, 0.4, 0.
        if (rankTarget.NextTarget <= 0)
        {
            target1 = tables.TbRankTargets.GetOrDefault(TargetList[^2]);
            target2 = tables.TbRankTargets.GetOrDefault(TargetList[^1]);
            target3 = tables.TbRankTargets.GetOrDefault(TargetList[^1]);
            rank_bar1.fillAmount = 1;
            rank_bar2.fillAmount = 1;
            rank_bar3.fillAmount = (float)curCount / rankTarget.TokenRequired;
        }
        else if (rankTarget.TaskID == TargetList[0])
        {
            target1 = rankTarget;
            target2 = tables.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
            target3 = tables.TbRankTargets.GetOrDefault(target2.NextTarget);
            rank_bar1.fillAmount = (float)curCount / rankTarget.TokenRequired;
            rank_bar2.fillAmount = 0;
            rank_bar3.fillAmount = 0;
        }
        else
        {
            target1 = tables.TbRankTargets.GetOrDefault(TargetList[index - 1]);
            target2 = rankTarget;
            target3 = tables.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
            rank_bar1.fillAmount = 1;
            rank_bar2.fillAmount = (float)curCount / rankTarget.TokenRequired;
            rank_bar3.fillAmount = 0;
        }

        var data = playerItemData.GetItemDataOne(target1.DropID);
        rank_reward1.SetData(data);
        data = playerItemData.GetItemDataOne(target2.DropID);
        rank_reward2.SetData(data);
        data = playerItemData.GetItemDataOne(target3.DropID);
        rank_reward3.SetData(data);
        if (curCount >= rankTarget.TokenRequired)
        {
            rank_bar1.fillAmount = 1;
            rank_bar2.fillAmount = 1;
            rank_bar3.fillAmount = 1;
            rank_rewardItem.SetReceived();
            rank_reward1.SetReceived();
            rank_reward2.SetReceived();
            rank_reward3.SetReceived();
            reward.Play("bubble_task_out");
            yield break;
        }

        yield return new WaitForSeconds(0.5f);
        // After a short pause, the segment holding the current target tweens from its curCount
        // fill to endCount/TokenRequired.
        if (rankTarget.NextTarget <= 0)
        {
            rank_bar3.DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
        }
        else if (rankTarget.TaskID == TargetList[0])
        {
            rank_bar1.DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
        }
        else
        {
            rank_bar2.DOFillAmount((float)endCount / rankTarget.TokenRequired, time);
        }

        yield return new WaitForSeconds(time);
        reward.Play("bubble_task_out");
    }

    /// <summary>
    /// Closing step of both multi-target coroutines: plays the exit animation and publishes
    /// ShowData.
    /// </summary>
    private void TaskOut()
    {
        reward.Play("bubble_task_out");
        GContext.Publish(new ShowData());
    }

    /// <summary>
    /// Stops any playing animation, hides the bubble and publishes ShowData, so hiding the button
    /// mid-animation still sends ShowData.
    /// </summary>
    private void OnDisable()
    {
        reward.Stop();
        reward.gameObject.SetActive(false);
        GContext.Publish(new ShowData());
    }
}

/*
 * Runs the elimination-match scene: it shows the winner's reward, places one head per opponent
 * slot plus the player's own head, and animates rounds in which survivors jump forward and the
 * rest fall into drop areas. ChallengeShowPlayerEvent builds the heads. ChallengeShowPlayAniEvent
 * and ChallengeFailEvent then move them, relying on headList, myHead and the survivor count left
 * by that call. Both animation handlers complete their event's task source so the publisher can
 * await the end of the sequence.
 */
using Coffee.UIExtensions;
using asap.core;
using cfg;
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeMatchSceneUI : MonoBehaviour
{
    private FishingChallengeCenter FCC;
    public ChallengeMatchSceneUIRegion[] uiRegion;
    public GameObject[] icon_rewards;
    public CardLogoNum[] cardLogoNums;
    public TMP_Text text_num_ticket;
    public TMP_Text text_num_card;
    public TMP_Text text_num_cash;
    public GameObject eventChallangeHead;
    List<EventChallangeHead> headList = new List<EventChallangeHead>();
    /// <summary>
    /// Number of opponent heads still in play; heads at this index and beyond count as eliminated,
    /// and PlayAni shrinks it to each step's slot count.
    /// </summary>
    private int count;
    EventChallangeHead myHead;

    private CompositeDisposable _disposables = new CompositeDisposable();

    private void Awake()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
        FCC = GContext.container.Resolve<FishingChallengeCenter>();

        GContext.OnEvent<ChallengeShowPlayerEvent>().Subscribe(ShowPlayer).AddTo(_disposables);
        GContext.OnEvent<ChallengeShowPlayAniEvent>().Subscribe(PlayAni).AddTo(_disposables);
        GContext.OnEvent<ChallengeFailEvent>().Subscribe(OnFail).AddTo(_disposables);
    }

    void Start()
    {
        for (int i = 0; i < icon_rewards.Length; i++)
        {
            // Only the icon whose GameObject name equals the configured reward resource stays
            // active; if no name matches, all are hidden.
            icon_rewards[i].SetActive(icon_rewards[i].name == FCC.challengeMatchMain.WinnerRewardResource);
        }

        // The drop list is read by position: 0 is the card shown on the logos, 1 the tickets, 2
        // the cash, so fewer than three entries makes the lines below throw.
        var rewards = GContext.container.Resolve<GameCore.PlayerItemData>().GetItemDataByDropId(FCC.challengeMatchMain.WinnerReward,FCC.challengeData.mapId);

        text_num_ticket.text = "x" + ConvertTools.GetNumberString((int)rewards[1].count);
        text_num_cash.text = "x" + ConvertTools.GetNumberString((int)rewards[2].count);
        text_num_card.text = "x" + rewards[0].count;

        var itemData = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(rewards[0].id);
        for (int i = 0; i < cardLogoNums.Length; i++)
        {
            cardLogoNums[i].Init(itemData);
        }
    }
    private void ShowPlayer(ChallengeShowPlayerEvent challengeShowPlayerEvent)
    {
        var step = challengeShowPlayerEvent.oldStep;
        var tRobot = GContext.container.Resolve<Tables>().TbRobot;

        Dictionary<int, Robot> man = tRobot.DataMap;
        var uiService = GContext.container.Resolve<IUIService>();

        // Regions are indexed by step, so oldStep must be a valid index into uiRegion.
        var support = uiRegion[step];
        List<Transform> posTran = support.posTran;
        Transform myself = support.myself;

        // Heads from an earlier call are destroyed first so a repeat event rebuilds rather than
        // duplicates; myHead is assumed to exist whenever headList is non-empty.
        if(headList.Count>0)
        {
            headList.ForEach(x =>
            {
                Destroy(x.gameObject);
            });
            headList.Clear();
            Destroy(myHead.gameObject);
        }
  
        // One opponent head per slot; the i-th head takes its avatar from robotAccountList[i], so
        // that list needs at least as many entries as there are slots.
        int count = posTran.Count;
        for (int i = 0; i < count; i++)
        {
            var man_ui_go = Instantiate(eventChallangeHead.gameObject, posTran[i]);
            man_ui_go.transform.localScale = Vector3.one;
            man_ui_go.transform.localPosition = Vector3.zero;
            var man_ui = man_ui_go.GetComponent<EventChallangeHead>();

            Robot m;
            // A robot id missing from the table leaves the prefab's image in place.
            if (man.TryGetValue(FCC.challengeData.robotAccountList[i], out m))
            {
                uiService.SetHeadImage(man_ui.icon_head, m.Avatar);
            }
            headList.Add(man_ui);
        }
        var myheadgo = Instantiate(eventChallangeHead.gameObject, myself);
        myHead = myheadgo.GetComponent<EventChallangeHead>();
        myHead.transform.localScale = Vector3.one;
        myHead.transform.localPosition = Vector3.zero;
        myHead.bg_head_myself.SetActive(true);
        uiService.SetHeadImage(myHead.icon_head, GContext.container.Resolve<game.IUserService>().AvatarUrl);
        // Sets the field, not the shadowing local above; PlayAni uses it as the starting survivor
        // count.
        this.count = headList.Count;
    }

    void Shuffle(int curCount)
    {
        List<EventChallangeHead> neweadHead = new List<EventChallangeHead>();
        List<int> newRobotAccountList = new List<int>();
        int r = 0;
        for (int i = 0; i < curCount; i++)
        {
            neweadHead.Insert(r, headList[i]);
            newRobotAccountList.Insert(r, FCC.challengeData.robotAccountList[i]);
            r = UnityEngine.Random.Range(0, neweadHead.Count + 1);
        }
        headList = neweadHead;
        FCC.challengeData.robotAccountList = newRobotAccountList;
    }
    [Header("本人起跳到其他人开始起跳")] public float jumpIntervalMy = 0.1f;
    /// <summary>起跳开始间隔</summary>
    [Header("其他人起跳开始间隔")] public float jumpInterval = 0.1f;
    [Header("最后一人起跳到开始落水")] public float jumpToEliminateTime = 0.6f;
    [Header("开始落水到沉船")] public float eliminateToPlatformTime = 0.5f;
    private async void PlayAni(ChallengeShowPlayAniEvent challengeShowPlayAniEvent)
    {
        // oldStep is the region the heads stand on and newStep the one to reach; each loop pass
        // below animates one step between them.
        int curstep = challengeShowPlayAniEvent.oldStep;
        int roundstep = challengeShowPlayAniEvent.newStep;

        ShowResidueNumEvent showResidueNumEvent = new ShowResidueNumEvent();
        List<int> eliminateNumber = FCC.challengeData.eliminateNumber;
        int count = 0;
        // Remaining players are the sum of eliminations still to come: with eliminateNumber [10,
        // 5, 3] and oldStep 0, the first published number is 18.
        for (int i = curstep; i < eliminateNumber.Count; i++)
        {
            count += eliminateNumber[i];
        }
        showResidueNumEvent.num = count;
        GContext.Publish(showResidueNumEvent);
        float jumpTime = 1;
        // Skipping more than one step runs every wait at 0.7 of its length.
        if(roundstep > curstep+1)
        {
            //倍速淘汰
            jumpTime = 0.7f;
        }

        for (int step = curstep; step < roundstep; step++)
        {
            var support = uiRegion[step + 1];
            List<Transform> posTran = support.posTran;
            Transform myself = support.myself;
            var curCount = posTran.Count;
            // Survivors are the first curCount heads, placed slot by slot in the next region;
            // surplus heads wait on the last slot until sent to the drop areas.
            for (int i = 0; i < curCount; i++)
            {
                headList[i].rectTransform.SetParent(posTran[i]);
            }
            for (int i = curCount; i < this.count; i++)
            {
                headList[i].rectTransform.SetParent(posTran[curCount - 1]);
            }
            myHead.rectTransform.SetParent(myself);
            myHead.rectTransform.localScale = Vector3.one;
            myHead.rectTransform.DOLocalMove(Vector3.zero, 0.6f);
            myHead.headAni.Play("fx_anim_eventchallangehead_jump_success_01");
            await Awaiters.Seconds(jumpIntervalMy * jumpTime);


            for (int i = 0; i < curCount; i++)
            {
                await Awaiters.Seconds(jumpInterval * jumpTime);
                headList[i].rectTransform.DOLocalMove(Vector3.zero, 0.6f).SetEase(Ease.OutCubic);
                headList[i].rectTransform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutCubic);
                headList[i].headAni.Play("fx_anim_eventchallangehead_jump_success_01");
            }

            // Drop areas come from the region being left, and the list must be non-empty because
            // its first entry is read unconditionally.
            List<RectTransform> posTranRect = uiRegion[step].posTranRect;
            await Awaiters.Seconds(jumpToEliminateTime * jumpTime);
            var count1 = posTranRect.Count;
            RectTransform rrr = posTranRect[0];
            float x = 0;
            float y = 0;
            for (int i = curCount; i < this.count; i++)
            {
                // With more eliminated heads than drop areas, the extra ones reuse the last area
                // and its half-size, scattering within it.
                if(count1 > i - curCount)
                {
                    rrr = posTranRect[i - curCount];
                    x = rrr.rect.width / 2;
                    y = rrr.rect.height / 2;
                }
                var randomPos = new Vector3( 
                    UnityEngine.Random.Range(-x, x), 
                    UnityEngine.Random.Range(-y, y),
                    0);
                headList[i].rectTransform.SetParent(rrr);
                headList[i].rectTransform.DOScale(Vector3.one, 0.2f).SetEase(Ease.Linear);
                headList[i].rectTransform.DOLocalMove(randomPos, 0.2f).SetEase(Ease.Linear);
                headList[i].headAni.Play("fx_anim_eventchallangehead_jump_defeat_01");
            }
            // No ChallengeMatchPlayEvent is published for the first step.
            if (step > 0)
            {
                await Awaiters.Seconds(eliminateToPlatformTime * jumpTime);
                GContext.Publish(new ChallengeMatchPlayEvent { step = step });
            }
            // Later steps only consider survivors, so heads eliminated here are never moved again.
            this.count = curCount;

            // In the example, the count falls to 8 after step 0 and 3 after step 1; the same event
            // object is republished with the new number.
            count -= eliminateNumber[step];
            showResidueNumEvent.num = count;
            GContext.Publish(showResidueNumEvent);
            await Awaiters.Seconds(1 * jumpTime);
        }

        // Completing the task source lets the publisher resume once all steps have played.
        challengeShowPlayAniEvent.tcs.SetResult(true);
    }
    private async void OnFail(ChallengeFailEvent challengeFailEvent)
    {
        int step = challengeFailEvent.oldStep;
        // The player's head falls to a random point within half the width and height of the
        // current region's own drop area.
        var support = uiRegion[step];

        RectTransform myselfRect = support.myselfRect;
        var rect = myselfRect.rect;
        float x = rect.width / 2;
        float y = rect.height / 2;
        Vector3 randomPos = new Vector3(
            UnityEngine.Random.Range(-x, x),
            UnityEngine.Random.Range(-y, y),
            0);
        myHead.rectTransform.SetParent(myselfRect);
        myHead.rectTransform.localScale = Vector3.one;
        myHead.rectTransform.DOLocalMove(randomPos, 0.2f).SetEase(Ease.Linear);
        myHead.headAni.Play("fx_anim_eventchallangehead_jump_defeat_01");
        await Awaiters.Seconds(1);
        challengeFailEvent.tcs.SetResult(true);
    }

    private void OnDisable()
    {
        // Disposing ends all three subscriptions; since Awake does not run again, re-enabling the
        // object does not restore them.
        _disposables?.Dispose();
        _disposables = null;
    }
}

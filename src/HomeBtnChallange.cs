/*
 * Runs the fishing challenge button on the home screen: visibility, the rank and countdown texts,
 * and a stage-progress bubble animation. Awake caches the child objects and subscribes to
 * HideHomePanelEvent, which destroys only this component. OnDestroy then cancels the timer and the
 * subscription. Start hides the button when the challenge is closed, or when the daily attempts
 * are used up in state 0. Otherwise it sets up the texts for the state and plays at most one
 * animation. A click opens the intro popup in state 0, or enters the challenge when no rewards or
 * face UIs are pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using GameCore;
using Spine.Unity;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Random = UnityEngine.Random;

public class HomeBtnChallange : MonoBehaviour
{
    FishingChallengeCenter FCC;
    Transform bubble_tips;
    GameObject bg_rank;
    TMP_Text text_rank;
    TMP_Text text_title;
    TMP_Text text_task;

    Animation reward;
    TMP_Text text_stage;
    Image bar_stage;

    Button btn_enter;
    /// <summary>
    /// Cached from ChallengeState in Start. 0 shows the task text and bubble, other values show the
    /// rank and title, and 2 uses a fixed title with no countdown.
    /// </summary>
    int type;

    private GameObject redpoint;

    GameCore.Timer timer = null;
    IDisposable disposables;
    
    void Awake()
    {
        btn_enter = GetComponent<Button>();

        FCC = GContext.container.Resolve<FishingChallengeCenter>();
        redpoint = transform.Find("redpoint").gameObject;
        bubble_tips = transform.Find("bubble_tips");
        bg_rank = transform.Find("bg_rank").gameObject;
        text_rank = transform.Find("text_rank").GetComponent<TMP_Text>();
        text_task = transform.Find("text_task").GetComponent<TMP_Text>();
        text_title = transform.Find("text_time").GetComponent<TMP_Text>();
        disposables = GContext.OnEvent<HideHomePanelEvent>().Subscribe(OnHideHomePanelEvent);

        reward = transform.Find("reward").GetComponent<Animation>();
        text_stage = transform.Find("reward/text_stage").GetComponent<TMP_Text>();
        bar_stage = transform.Find("reward/bg_bar/bar").GetComponent<Image>();
    }

    void OnHideHomePanelEvent(HideHomePanelEvent e)
    {
        // Destroy(this) removes the component, not the GameObject, and triggers OnDestroy cleanup.
        Destroy(this);
    }

    void Start()
    {
        int number = FCC.number;
        int maxNumber = FCC.challengeMatchConfig.DailyTimes;
        // For example, with DailyTimes 3 and number 3 the button hides only in state 0. In other
        // states it stays visible.
        if (!FCC.IsOpen || (number >= maxNumber && FCC.ChallengeState() == 0))
        {
            gameObject.SetActive(false);
            return;
        }
        redpoint.SetActive(FCC.IsFirstOpen);
        btn_enter.onClick.AddListener(OnEnter);

        type = FCC.ChallengeState();
        bg_rank.SetActive(type != 0);
        text_task.gameObject.SetActive(type == 0);
        text_title.gameObject.SetActive(type != 0);
        if (type == 0)
        {
            text_rank.text = "";
        }
        else
        {
            // The total shown is one more than RobotNumber. For example, 9 gives "x/10".
            int maxRank = FCC.challengeMatchMain.RobotNumber + 1;
            text_rank.text = string.Format("{0}/{1}", FCC.ResidualNumber(), maxRank);

            if (type == 2)
            {
                text_title.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_13");
            }
            else
            {
                TimeSpan timeSpan = FCC.GetTimeSpan();
                double ms = timeSpan.TotalSeconds;
                // The timer runs for the remaining seconds and re-reads GetTimeSpan on each tick.
                // Once the span goes negative, it cancels itself and switches to the fixed title.
                timer = this.AttachTimer((float)ms, null, (float elapsed) =>
                {
                    TimeSpan timeSpan1 = FCC.GetTimeSpan();
                    text_title.text = ConvertTools.ConvertTime2(timeSpan1.Days, timeSpan1.Hours, timeSpan1.Minutes, timeSpan1.Seconds);
                    if (timeSpan1.TotalMilliseconds < 0)
                    {
                        timer?.Cancel();
                        timer = null;
                        text_title.text = LocalizationMgr.GetText("UI_EventRankPopupPanel_13");
                    }
                });

                // A step change takes priority, so both animations never run together.
                if (FCC.GetNewStep() != FCC.challengeData.uiStep)
                {
                    StartCoroutine(PlayPre());
                }
                else if (FCC.preScore != FCC.challengeData.score)
                {
                    StartCoroutine(PlayScorePre());
                }

            }
        }

        bubble_tips.gameObject.SetActive(type == 0);
    }

    IEnumerator PlayScorePre()
    {
        int index = FCC.GetNewStep();

        List<int> EliminateScore = FCC.challengeMatchMain.EliminateScore;

        // An index equal to the stage count means every stage is passed, so no stage bar is shown.
        if (index == FCC.challengeMatchMain.EliminateScore.Count) yield break;

        // Skips gains of 5% of the stage target or less. With target 1000, 200→240 (0.04) is
        // skipped and 200→300 (0.1) plays. preScore is not updated on a skip, so small gains add
        // up.
        if ((float)(FCC.challengeData.score - FCC.preScore) / EliminateScore[index] <= 0.05f) yield break;

        reward.gameObject.SetActive(true);
        text_stage.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_20", (index + 1));
        bar_stage.fillAmount = ((float)FCC.preScore / EliminateScore[index]);

        // preScore is set before the tween so the same gain is not replayed on the next Start.
        FCC.preScore = FCC.challengeData.score;
        bar_stage.DOFillAmount((float)(FCC.challengeData.score) / EliminateScore[index], 0.5f);
        yield return new WaitForSeconds(0.5f);
        reward.Play("bubble_task_out");
    }
    IEnumerator PlayPre()
    {
        int newStep = FCC.GetNewStep();
        // Plays one full bar per stage gained. For example, uiStep 1 and newStep 3 label stages 2
        // and 3, taking one second each.
        int step = newStep - FCC.challengeData.uiStep;
        reward.gameObject.SetActive(true);
        List<int> EliminateScore = FCC.challengeMatchMain.EliminateScore;
        for (int i = 0; i < step; i++)
        {
            text_stage.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_20", (FCC.challengeData.uiStep + i + 1));
            bar_stage.fillAmount = (0);
            bar_stage.DOFillAmount((1), 0.5f);

            yield return new WaitForSeconds(0.5f);
            reward.Play("rank_reward_grow");
            yield return new WaitForSeconds(0.5f);
        }

        // Stores the reached step so these fills are not repeated. The bar then shows partial
        // progress in the next stage unless every stage is done.
        FCC.SetUIStep(newStep);
        if (newStep != FCC.challengeMatchMain.EliminateScore.Count)
        {
            text_stage.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_20", (newStep + 1));
            bar_stage.fillAmount = 0;
            bar_stage.DOFillAmount((float)(FCC.challengeData.score) / EliminateScore[newStep], 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        reward.Play("bubble_task_out");
    }
    void OnEnter()
    {
        if (type == 0)
        {
            UIManager.Instance.ShowUI(UITypes.EventChallangeFacePopupPanel);
        }
        else
        {
            InChallenge();
        }
    }

    void InChallenge()
    {
        timer?.Cancel();
        timer = null;
        // Published so handlers can fill in count. The challenge starts only when no reward is
        // queued and no face UI is open.
        game.CurRewardQCount curQ = new game.CurRewardQCount();
        GContext.Publish(curQ);
        int fcount = GContext.container.Resolve<IFaceUIService>().GetFaceUICount();
        if (curQ.count <= 0 && fcount <= 0)
        {
            FCC.InChallenge();
        }
    }

    void OnDestroy()
    {
        timer?.Cancel();
        timer = null;
        disposables?.Dispose();
        disposables = null;
    }
}

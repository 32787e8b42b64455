/*
 * Shows the cash reward at the end of a bomb heist. SetData decides whether the rank-token bonus
 * box appears and publishes a TargetAddData for item 1002. It then starts two coroutines: one
 * counts the number up from zero, the other plays the Celebrate01 Spine animation after
 * PlaySpineDelay. Awake caches every child by path, so SetData only works after Awake has run.
 * Closing destroys the panel and switches back to FishingAct.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameCore;
using Game;
using game;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class EventBankHeistRewardPanel: MonoBehaviour
{
    TMP_Text text_num;
    TMP_Text text_num_buff;
    Button btn_close;
    GameObject fx_ui_blingbling_01;
    RewardItemNew reward_extra;
    GameObject bg_extra;
    SkeletonGraphic skeletonGraphic;
    public float PlaySpineDelay = 0.5f;

    void Awake()
    {
        text_num = transform.Find("root/reward/text_num").GetComponent<TMP_Text>();
        text_num_buff =  transform.Find("root/reward/text_num/text_num_buff").GetComponent<TMP_Text>();
        btn_close = transform.Find("root/reward/btn_play/btn_green").GetComponent<Button>();
        bg_extra = transform.Find("root/reward/bonus").gameObject;
        reward_extra = transform.Find("root/reward/bonus/reward").GetComponent<RewardItemNew>();
        skeletonGraphic = transform.Find("root/spine").GetComponent<SkeletonGraphic>();
        fx_ui_blingbling_01 = transform.Find("root/reward/fx_ui_blingbling_01").gameObject;
        // The sparkle stays hidden until PlaySpine turns it on, and only for a super cash bonus.
        fx_ui_blingbling_01.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        var guidanceService = GContext.container.Resolve<GameCore.GuideDataCenter>();
        guidanceService.InspectTriggerGuide("EventBankHeistRewardPanel");
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        // Complete fires whenever an animation ends, so the one-shot Celebrate01 hands over to
        // Idle01. Idle01 is then set again at the end of each of its own loops.
        skeletonGraphic.AnimationState.Complete += HandleAnimationComplete;
    }

    void HandleAnimationComplete(TrackEntry trackEntry) {
        skeletonGraphic.AnimationState.SetAnimation(0, "Idle01", true);
    }

    public void SetData(int glod, float superCashBonus, int addRankCount)
    {
        var fishingEventData = GContext.container.Resolve<FishingEventData>();
        // The bonus box is shown only when the rank event is initialised and addRankCount is
        // positive; zero or a negative count hides it.
        if(fishingEventData.rankInit != null && addRankCount > 0) {
            reward_extra.SetData(new ItemData() { id = fishingEventData.rankInit.TokenID, count = addRankCount});
            
            // Stores the bonus box's world position in SmallGameData.
            GContext.container.Resolve<SmallGameData>().image_extra_pos = bg_extra.transform.position;
            bg_extra.SetActive(true);
        } else {
            bg_extra.SetActive(false);
        }
        add = glod;
        // The 0.001 threshold treats tiny float bonuses as no bonus. A bonus of 0.25 switches the
        // text colours and later enables the sparkle.
        if(superCashBonus > 0.001f) {
            text_num.color = Color.black;
            text_num_buff.color = Color.white;
        }
        // The gold target is published at once, before the count-up animation starts.
        GContext.Publish(new TargetAddData(1002,0, add, true));
        StartCoroutine( ShowMoney() );
        StartCoroutine(PlaySpine(superCashBonus > 0.001f));
    }

    IEnumerator PlaySpine(bool isShow)
    {
        yield return new WaitForSeconds(PlaySpineDelay);
        skeletonGraphic.AnimationState.SetAnimation(0, "Celebrate01", false);
        fx_ui_blingbling_01.gameObject.SetActive(isShow);
    }

    IEnumerator ShowMoney()
    {
        text_num.text = "";
        text_num_buff.text = "";
        yield return new WaitForSeconds(0.2f);
        int gold = 0;
        // Tweens a local int from 0 to add over one second. Both texts get the same string each
        // update, so the buff layer always matches the main number.
        DOTween.To(()=> gold, x => gold = x, add, 1.0f).OnUpdate(() => {
            text_num.text = ConvertTools.GetNumberString2(gold);
            text_num_buff.text = text_num.text;
        });
    }

    /// <summary>
    /// Set by SetData and read later by the ShowMoney tween.
    /// </summary>
    int add;
    void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventBankHeistRewardPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
    }
}

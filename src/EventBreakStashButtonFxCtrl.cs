/*
 * Plays a reward flight for each broken block whose item is not a gem. It spawns a copy of the
 * reward prefab at the break position, opens and closes it, and sends it to the stash button. When
 * a flight ends, it publishes an Unblock input event; the drill panel counts these against the
 * Block it raises on each EventBreakBlockBreak.
 */
using System;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using asap.core;
using DG.Tweening;
using UniRx;

public class EventBreakStashButtonFxCtrl : MonoBehaviour
{
    [SerializeField] RewardStashButton rewardStashButton;
    [SerializeField] GameObject rewardFly;
    [SerializeField] float jiandaRewardShowDuration = 2f;

    void Start()
    {
        // AddTo ties the subscription to this component's lifetime.
        EventBreakAct.EventAggregator.GetEvent<EventBreakBlockBreak>()
            .Subscribe(OnBlockBreak)
            .AddTo(this);
    }

    void OnBlockBreak(EventBreakBlockBreak e)
    {
        if (EventBreakAct.Ctx.IsItemGem(e.Item)) return;
        MakeRewardFly(e);
    }

    /// <summary>
    /// Runs as async void, so no caller can observe its exceptions; every step is wrapped in the
    /// try block and failures are only logged.
    /// </summary>
    async void MakeRewardFly(EventBreakBlockBreak e)
    {
        try
        {
            RewardItemNew fly = Instantiate(rewardFly, transform)
                .GetComponent<RewardItemNew>();
            fly.SetRewardPopupData(e.Item, true);
            // The break position is cast to Vector3, so the flight starts where the block broke.
            fly.transform.position = (Vector3)e.BreakPos;
            fly.gameObject.SetActive(true);
            // Fish cards wait 400 ms after closing and tween to this transform over 1.1 s, and the
            // stash button animates with no delay. Other items wait 266 ms, use the particle
            // attractor, and the stash button animation is delayed 1 s.
            if (EventBreakAct.Ctx.IsItemFishCard(e.Item))
            {
                // Not awaited, so its two sounds play 0.25 s apart while the flight continues.
                PlayFishCardBundleAudio();
                fly.GetComponent<Animation>().Play("reward_common_open");
                await Task.Delay(TimeSpan.FromSeconds(jiandaRewardShowDuration));
                fly.GetComponent<Animation>().Play("reward_common_close");
                await Task.Delay(400);
                fly.GetComponent<CanvasGroup>().alpha = 1;
                await Awaiters.NextFrame;
                await DOTween.To(() => fly.transform.position,
                        x => fly.transform.position = x, transform.position, 1.1f)
                    .AsyncWaitForCompletion();
                rewardStashButton.PlayReceiveAnimationWithDelay(0.0f);
                // Unblock is published before the flight object is destroyed, in both branches.
                EventBreakAct.EventAggregator.Publish(new EventBreakBlockInput(EEventBreakBlockInputOepration
                    .Unblock));
                Destroy(fly.gameObject);
            }
            else
            {
                fly.GetComponent<Animation>().Play("reward_common_open");
                await Task.Delay(TimeSpan.FromSeconds(jiandaRewardShowDuration));
                fly.GetComponent<Animation>().Play("reward_common_close");
                await Task.Delay(266);
                //stash Btn flash anim
                rewardStashButton.PlayReceiveAnimationWithDelay(1.0f);
                await Awaiters.NextFrame;
                await fly.ParticleAttractor(false);
                EventBreakAct.EventAggregator.Publish(new EventBreakBlockInput(EEventBreakBlockInputOepration
                    .Unblock));
                Destroy(fly.gameObject);
            }
        }
        catch (Exception ex)
        {
            Debug.Log($"[EventBreak] BreakBlockError: {ex.Message}\n{ex.StackTrace}");
        }
    }

    async Task PlayFishCardBundleAudio()
    {
        GContext.Publish(new EventUISound("audio_ui_break_rewardfly", 0f));
        await Task.Delay(TimeSpan.FromSeconds(0.25f));
        GContext.Publish(new EventUISound("audio_ui_break_rewardget", 0f));
    }
}

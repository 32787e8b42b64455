/*
 * Runs the aquarium detection panel: slot capacity tips, the daily refresh allowance, and the
 * timed matching sequence that picks a map and cycles egg icons before a cloud transition. Start
 * resets AM.data's daily counters when the stored day of year differs from today. It then either
 * enables the enter button or shows a countdown to the start of the next day. Clicking enter runs
 * a coroutine of fixed waits that plays animations and looping sounds, subscribes to EnterMaped
 * and publishes AquariumEnterMapScene. OnClose must be called twice: the first call only sets
 * isCutTo, and the second plays the cloud-out animation and destroys the panel.
 */
using cfg;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using DG.Tweening.Plugins;
using asap;
using asap.core;
using game;
using GameCore;
using TMPro;
using UnityEngine.AddressableAssets;

namespace HotUpdate
{
    public class AquariumDetectPanel : BasePanel
    {
        private AquariumManager AM;
        // 最大水族槽
        private int maxSlot = 6;
        private Animation anim;
        private Button btn_close;
        private Button btn_enter;
        private Button btn_enter_gray;
        private TMP_Text text_info;
        private TMP_Text text_time;
        // 上方的几个按钮
        private Button btn_event;
        private GameObject event_redpoint;
        private Button btn_slot;
        private TMP_Text text_num_slot;
        private GameObject slot_redpoint;
        private GameObject slot_tips;
        private TMP_Text text_title_tips;
        private TMP_Text text_title_info;
        // 问号
        private Button btn_questionmark;
        private AquariumRandomMapPanel randomMapPanel;
        // 当前刷新时间
        private DateTime refreshTime;
        /// <summary>
        /// Set by the first OnClose call. Whichever of EnterMaped or the end of the matching
        /// coroutine comes second closes the panel.
        /// </summary>
        private bool isCutTo = false;
        private AudioClip doorvault_gear;
        private Sound sound_doorvault_gear;
        private AudioClip searchingroll_single;
        private Sound sound_searchingroll_single;
        /// <summary>
        /// Records the most recently requested loop, so PlayRodAudio can tell whether a finished
        /// load is still wanted.
        /// </summary>
        private string audioName;
        private int refreshTimeInt;
        /// <summary>
        /// This subscription is created during matching and disposed on the first EnterMaped.
        /// </summary>
        private IDisposable enterMap;

        private void Awake()
        {
            AM = GContext.container.Resolve<AquariumManager>();
            anim = GetComponent<Animation>();
            btn_close = transform.Find("btn_close").GetComponent<Button>();
            btn_enter = transform.Find("root_main/btn_enter/btn_green").GetComponent<Button>();
            btn_enter_gray = transform.Find("root_main/btn_enter_gray/btn_green").GetComponent<Button>();
            text_info = transform.Find("root_main/btn_enter_gray/text_info").GetComponent<TMP_Text>();
            text_time = transform.Find("root_main/text_time").GetComponent<TMP_Text>();
            // 上面的几个按钮
            btn_event = transform.Find("root_main/btn_event").GetComponent<Button>();
            event_redpoint = transform.Find("root_main/btn_event/redpoint").gameObject;
            btn_slot = transform.Find("root_main/btn_slot").GetComponent<Button>();
            text_num_slot = transform.Find("root_main/btn_slot/text_num").GetComponent<TMP_Text>();
            slot_redpoint = transform.Find("root_main/btn_slot/redpoint").gameObject;
            slot_tips = transform.Find("root_main/slot_tips").gameObject;
            text_title_tips = transform.Find("root_main/slot_tips/text_title").GetComponent<TMP_Text>();
            text_title_info = transform.Find("root_main/slot_tips/text_info").GetComponent<TMP_Text>();
            btn_questionmark = transform.Find("root_main/title/btn_questionmark").GetComponent<Button>();
            randomMapPanel = transform.Find("RandomMapPanel").GetComponent<AquariumRandomMapPanel>();
            // 暂时禁用
            event_redpoint.SetActive(false);
        }

        protected override void Start()
        {
            var guideDataCenter = GContext.container.Resolve<GameCore.GuideDataCenter>();
            // The guide check runs before base.Start.
            guideDataCenter.InspectTriggerGuide(nameof(AquariumDetectPanel));
            base.Start();

            btn_event.onClick.AddListener(OnClickEvent);
            btn_enter.onClick.AddListener(OnClickMaching);
            btn_close.onClick.AddListener(OnClickClose);

            btn_questionmark.onClick.AddListener(async () =>
            {
                await UIManager.Instance.ShowUI(UITypes.AquariumInfoPopupPanel);
            });

            btn_slot.onClick.AddListener(() =>
            {
                slot_tips.SetActive(!slot_tips.activeSelf);
            });

            var benefitsAquariumLimit = GContext.container.Resolve<PlayerData>().benefitsAquariumLimit;

            // For example, a limit of 4 shows 4/6.
            text_num_slot.text = $"{benefitsAquariumLimit}/{maxSlot}";

            text_title_tips.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_2", $"{benefitsAquariumLimit}/{maxSlot}");
            if (benefitsAquariumLimit == maxSlot)
            {
                text_title_info.text = LocalizationMgr.GetText("UI_AquariumPanel_4");
            }
            else
            {
                // level + 1 indexes the next level's limit and must be below AccountLevel.Count.
                // Otherwise only an error is logged and the tip keeps its prefab text. For
                // example, level 2 with 5 entries reads AccountLevel[3].
                var level = GContext.container.Resolve<PlayerData>().benefitsLevel[6];
                var benefits = GContext.container.Resolve<Tables>().TbBenefits.GetOrDefault(7);
                if (benefits == null || level + 1 >= benefits.AccountLevel.Count)
                {
                    Debug.LogError("No account data AquariumLimit up");
                }
                else
                {
                    var maxBenefitsAquariumLimit = benefits.AccountLevel[level + 1];
                    text_title_info.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_3", maxBenefitsAquariumLimit);
                }
            }

            var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            // refreshTime is midnight after the current date on the same offset clock.
            refreshTime = nowTime.Date.AddDays(1);
            // The counters reset whenever the day of year differs from the one stored.
            if (nowTime.Date.DayOfYear != AM.data.refreshDay)
            {
                AM.data.refreshCount = 0;
                AM.data.adCount = 0;
                AM.data.refreshDay = nowTime.Date.DayOfYear;
            }

            refreshTimeInt = GContext.container.Resolve<Tables>().TbAquariumConfig.RefreshTime;
            // near is false once the allowance is used up. For example, with RefreshTime 3 and
            // refreshCount 3, the gray button and the countdown are shown.
            var near = AM.data.refreshCount < refreshTimeInt;
            if (!near)
            {
                ShowInfo();
            }
            btn_enter.transform.parent.gameObject.SetActive(near);
            btn_enter_gray.transform.parent.gameObject.SetActive(!near);
            // Shows remaining refreshes against the total, for example 1 and 3.
            text_time.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_44", refreshTimeInt - AM.data.refreshCount, refreshTimeInt);
        }

        // 显示距离刷新的时间
        private void ShowInfo()
        {
            // The duration is fixed here, and later ticks subtract their tick count from it
            // instead of reading the clock again.
            var duration = refreshTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            var textValue = LocalizationMgr.GetText("UI_AquariumPanel_7");
            text_info.text = string.Format(textValue, ConvertTools.ConvertTime2(duration));
            // Interval emits 0, 1, 2 and so on once a second. TakeWhile completes at the first
            // value above the duration in seconds, and completion calls Refresh. AddTo ties the
            // subscription to the panel's disposables.
            Observable.Interval(TimeSpan.FromSeconds(1))
                .TakeWhile(seconds => seconds <= duration.TotalSeconds)
                .Subscribe(seconds =>
                {
                    text_info.text = string.Format(textValue,
                        ConvertTools.ConvertTime2(duration.Subtract(TimeSpan.FromSeconds(seconds))));
                }, Refresh)
                .AddTo(disposables);
        }

        // 刷新
        private void Refresh()
        {
            // Restores the full allowance and switches back to the active enter button.
            AM.data.adCount = 0;
            AM.data.refreshCount = 0;
            AM.data.refreshDay = ZZTimeHelper.UtcNow().UtcNowOffset().Date.DayOfYear;
            text_time.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_44", refreshTimeInt, refreshTimeInt);
            btn_enter.transform.parent.gameObject.SetActive(true);
            btn_enter_gray.transform.parent.gameObject.SetActive(false);
        }

        private void OnClickEvent()
        {
            UIManager.Instance.ShowUI(UITypes.EventReportPopupPanel);
        }

        private async void GetSearchingrollSingle()
        {
            // This one-shot tick clip is loaded once per matching run and released in OnDisable.
            var audioClip = await Addressables.LoadAssetAsync<AudioClip>("audio_ui_aquarium_doorvault_searchingroll_single").Task;
            searchingroll_single = audioClip;
            // The Unity null check on this skips creating the sound if the panel was destroyed
            // during the load.
            if (searchingroll_single != null && this != null)
            {
                sound_searchingroll_single = GContext.container.Resolve<ISoundService>().GetNewUISound(searchingroll_single);
            }
        }

        private void OnClickMaching()
        {
            StartCoroutine(StartClickMaching());
        }

        private IEnumerator StartClickMaching()
        {
            // Timeline: 1 s start animation, 3 s map matching, 1 s egg intro, 1.5 s egg loop, the
            // ticks, 3.5 s cloud-in, then 1 s before OnClose.
            anim.Play("match_map_start");
            yield return new WaitForSeconds(1f);
            PlayRodAudio("audio_ui_fishingduel_matchingloop");
            randomMapPanel.SetMap();
            // Subscribing before the publish below ensures an EnterMaped raised in response is
            // received.
            enterMap = FishingAquariumAct.eventAggregator.GetEvent<EnterMaped>().Subscribe(EnterMaped);
            randomMapPanel.InitEgg();
            FishingAquariumAct.eventAggregator.Publish(new AquariumEnterMapScene());
            yield return new WaitForSeconds(3f);
            StopRodAudio();
            GContext.Publish(new VibrationData(HapticTypes.Success));
            anim.Play("match_egg_start");
            GetSearchingrollSingle();
            yield return new WaitForSeconds(1f);
            PlayRodAudio("audio_ui_aquarium_doorvault_searchingroll_loop");
            randomMapPanel.PlayEgg();
            yield return new WaitForSeconds(1.5f);
            StopRodAudio();
            // Plays AM.Slot - 1 ticks, 0.16 s apart. For example, a Slot of 4 gives 3 ticks over
            // 0.48 s. The ticks are silent if the tick sound has not loaded yet.
            for (int i = 1; i < AM.Slot; i++)
            {
                yield return new WaitForSeconds(0.16f);
                if (sound_searchingroll_single != null)
                {
                   sound_searchingroll_single.audioSource.Play();
                }
            }
            anim.Play("aquarium_cloud_in");
            yield return new WaitForSeconds(3.5f);
            PlayRodAudio("audio_ui_aquarium_doorvault_gear");
            anim.Play("aquarium_cloud_loop");
            randomMapPanel.HideMap();
            yield return new WaitForSeconds(1f);
            // This is one of the two OnClose calls needed to close the panel.
            OnClose();
        }

        private void StopRodAudio()
        {
            if (doorvault_gear)
            {
                Addressables.Release(doorvault_gear);
                doorvault_gear = null;
            }
            if (sound_doorvault_gear)
            {
                sound_doorvault_gear.audioSource.Stop();
                sound_doorvault_gear.ReturnPool();
                sound_doorvault_gear = null;
            }
        }

        private void OnDisable()
        {
            // Clearing audioName makes any pending PlayRodAudio load see a mismatch and release
            // its clip.
            audioName = "";
            StopRodAudio();
            if (searchingroll_single)
            {
                Addressables.Release(searchingroll_single);
                searchingroll_single = null;
            }
            if (sound_searchingroll_single)
            {
                sound_searchingroll_single.audioSource.Stop();
                sound_searchingroll_single.ReturnPool();
                sound_searchingroll_single = null;
            }
        }

        private async void PlayRodAudio(string audioName)
        {
            // The request is recorded before the await, so a later request or OnDisable can make
            // this one stale.
            this.audioName = audioName;
            StopRodAudio();
            var audioClip = await Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
            if (audioClip == null)
            {
                return;
            }
            // A newer request or OnDisable has changed audioName, so this clip is released without
            // playing.
            if (this.audioName != audioName)
            {
                Addressables.Release(audioClip);
                return;
            }
            doorvault_gear = audioClip;
            sound_doorvault_gear = GContext.container.Resolve<ISoundService>().GetNewUISound(doorvault_gear);
            sound_doorvault_gear.audioSource.Play();
            // Looping continues until StopRodAudio stops it.
            sound_doorvault_gear.audioSource.loop = true;
        }

        private void EnterMaped(EnterMaped enterMaped)
        {
            // Disposing makes the subscription one-shot, so a repeated EnterMaped cannot trigger
            // OnClose more than once through it.
            enterMap?.Dispose();
            enterMap = null;
            OnClose();
        }

        private async void OnClose()
        {
            if(isCutTo)
            {
                StopRodAudio();
                anim.Play("aquarium_cloud_out");
                // Publishes AquariumEnterMapScene again, this time with isShowUI set, before
                // waiting 2 s for the cloud-out animation and destroying the panel.
                FishingAquariumAct.eventAggregator.Publish(new AquariumEnterMapScene { isShowUI = true });
                await Awaiters.Seconds(2);
                UIManager.Instance.DestroyUI(UITypes.AquariumDetectPanel);
                return;
            }
            isCutTo = true;

        }

        private void OnClickClose()
        {
            // AquariumCloudPanel reads CloudType 2 to pick its 1.25 s in_3 intro and its default
            // out_2 outro.
            FishingAquariumAct.CloudType = 2;
            GContext.Publish(new UnloadActToNextAct("FishingAct", UITypes.AquariumCloudPanel, 1.25f));
        }
    }
}

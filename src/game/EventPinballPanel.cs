/*
 * Drives the HUD of the pinball event: the token count, the score-multiplier button, the points
 * popup, the floating multiplier text, the reward progress bar and an optional tutorial overlay.
 * It reacts to messages published on FishingPinballAct. A scoring hit runs ShowMultipleText, then
 * FlyTemporaryIconAndScore, which publishes a reward update that UpdateReward turns into the
 * StartProgressBar coroutine. That coroutine animates the bar tier by tier, writes the new score
 * and reward index back to EventPinballDataManager, reports an analytics event and grants any
 * drops. Pellet launching resumes either straight away or after the reward panel closes. The
 * shared flag m_IsPelletRunning blocks the title-bar and multiplier buttons while a pellet is in
 * flight.
 */
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// Panel whose component references are all looked up by hierarchy path in InitUI, so the
    /// prefab layout must match those paths. Start must therefore run before any subscribed handler
    /// can touch the UI.
    /// </summary>
    public class EventPinballPanel : BasePanel
    {
        /// <summary>
        /// Tutorial overlay, a UI copy of the firing pin shown during the combo guide while the
        /// real pin is hidden.
        /// </summary>
        [Header("新手相关设置")]
        [SerializeField] private GameObject m_FakeFiringPinOwner;
        [SerializeField] private Image m_FakeFiringPinImage; 
        
        /// <summary>进度条播放动画速度</summary>
        public float m_ProgressBarSpeed = 0.5f;

        /// <summary>进度条满后暂停时间</summary>
        public float m_PauseTimeAfterProgressBarIsFull = 0.1f;

        /// <summary>
        /// Pulse-then-fly tween of the floating multiplier text played by ShowMultipleText.
        /// </summary>
        [Header("MultipleText 动画设置")]
        [SerializeField] private float m_MultipleTextScaleMax = 1.2f;
        [SerializeField] private float m_MultipleTextScaleMin = 1.1f;
        /// <summary>
        /// The loop in ShowMultipleText runs this minus one pulses, so a value of 1 or less gives
        /// no pulse at all.
        /// </summary>
        [SerializeField] private int m_MultipleTextScaleTimes = 2;
        [SerializeField] private float m_MultipleTextPerScaleDuration = 0.1f;
        [SerializeField] private float m_MultipleTextFlyingDuration = 0.6f;

        /// <summary>
        /// Tween of the temporary icon flying from the popup to icon_energy, and the icon_energy
        /// bounce when it lands.
        /// </summary>
        [Header("icon_energy 动画设置")]
        [SerializeField] private float m_FlyingIconAndScoreScale1 = 1.2f;
        /// <summary>
        /// Used for both the grow step and the shrink-back step, so the pop lasts twice this long.
        /// </summary>
        [SerializeField] private float m_FlyingIconAndScoreStep1Duration1 = 0.5f;
        [SerializeField] private float m_FlyingIconAndScoreEffect1Duration1 = 0.6f;
        [SerializeField] private float m_FlyingIconAndScoreScale2 = 0.6f;
        [SerializeField] private float m_FlyingIconAndScoreDuration2 = 0.5f;
        [SerializeField] private float m_IconEnergyScale = 1.2f;
        [SerializeField] private float m_IconEnergyScaleDuration = 0.5f;
        [SerializeField] private int m_IconEnergyScaleTimes = 10;

        /// <summary>
        /// Animator state names played on btn_beilv, and the delay between the pressed and normal
        /// states.
        /// </summary>
        [Header("倍率按钮 动画设置")]
        [SerializeField] private float m_BtnMagnificationReactTime = 0.12f;
        [SerializeField] private string m_BtnMagnificationPressedAnim = "Pressed";
        [SerializeField] private string m_BtnMagnificationNormalAnim = "Normal";
        /// <summary>
        /// Subscription to guide steps, held so it can be disposed when the guide completes or the
        /// panel is destroyed.
        /// </summary>
        private IDisposable _guideDisposable;
        /// <summary>
        /// Listens for guide steps only when a current event main config exists and the guide data
        /// center reports that a guide triggers for its UIPanel.
        /// </summary>
        public void InitGuidance()
        {
            var eventPinballMain = _dataManager.GetCurrentEventPinballMain();
            if (eventPinballMain != null
                && GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(eventPinballMain.UIPanel, "", ""))
            {
                _guideDisposable = GContext.OnEvent<AddIndexEvent>().Subscribe(ShowComboTipsGuide);
            }
        }
        /// <summary>
        /// 显示弹珠界面3连击新手指导
        /// </summary>
        private void ShowComboTipsGuide(AddIndexEvent addIndexEvent)
        {
            Debug.Log($"addIndexEvent.guideStep:{addIndexEvent.guideSubIndex}");
            Debug.Log($"addIndexEvent.CompleteGuide:{addIndexEvent.CompleteGuide}");
            // Step 2 swaps the real firing pin for the static overlay, and any later step swaps it
            // back.
            if (addIndexEvent.guideSubIndex == 2)
            {
                FishingPinballAct.Publish(new EventPinballHideFiringPinData());
                m_FakeFiringPinOwner.SetActive(true);
            }
            else if (addIndexEvent.guideSubIndex > 2)
            {
                FishingPinballAct.Publish(new EventPinballShowFiringPinData());
                m_FakeFiringPinOwner.SetActive(false);
            }
            // On completion the listener is disposed, so later AddIndexEvents no longer touch the
            // pin. The real pin is shown again even if step 2 was never passed.
            if (addIndexEvent.CompleteGuide)
            {
                _guideDisposable?.Dispose();
                FishingPinballAct.Publish(new EventPinballShowFiringPinData());
                m_FakeFiringPinOwner.SetActive(false);
            }
        }

        /// <summary>
        /// Fits the overlay to the sprite's on-screen footprint. The world bounds size is projected
        /// as if it were a point, and the projection of the origin is subtracted to get a pixel
        /// size.
        /// </summary>
        public void CreateFakeFiringPin(SpriteRenderer firingPin)
        {
            if (firingPin == null)
            {
                return;
            }
            Vector3 pinSize = firingPin.bounds.size;
            Vector3 localScreenSize = Camera.main.WorldToScreenPoint(pinSize) - Camera.main.WorldToScreenPoint(Vector3.zero);
            m_FakeFiringPinImage.rectTransform.sizeDelta = localScreenSize;
            Vector3 firingPinPosition = Camera.main.WorldToScreenPoint(firingPin.transform.position);
            // Screen coordinates are assigned directly to the RectTransform's world position.
            m_FakeFiringPinOwner.GetComponent<RectTransform>().position = firingPinPosition;
            // The overlay stays hidden until ShowComboTipsGuide reaches step 2.
            m_FakeFiringPinOwner.SetActive(false);
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvent()
        {
            // FishingPinballAct routes each message type to its handler. The reward update
            // subscribed here is the one FlyTemporaryIconAndScore publishes at the end of its
            // flight.
            FishingPinballAct.Subscribe<EventPinballTokenUpdateData>(UpdateToken);
            FishingPinballAct.Subscribe<EventPinballResetMagnification>(ResetMagnification);
            FishingPinballAct.Subscribe<EventPinballRewardUpdateData>(UpdateReward);
            FishingPinballAct.Subscribe<EventPinballShowPopupData>(ShowPopup);
            FishingPinballAct.Subscribe<EventPinballHidePopupData>(HidePopup);
            FishingPinballAct.Subscribe<EventPinballShowMultipleTextData>(ShowMultipleText);
            FishingPinballAct.Subscribe<EventPinballResetPelletStatusData>(ResetPelletInUI);
            FishingPinballAct.Subscribe<EventPinballLaunchPelletStatusData>(LaunchPelletInUI);
            // This subscription is added to FishingPinballAct.Disposables, so its lifetime follows
            // that collection and not this panel.
            GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(FishingPinballAct.Disposables);
        }

        /// <summary>
        /// Marks a pellet in flight, which makes the title-bar and multiplier buttons show a toast
        /// instead of acting.
        /// </summary>
        public void LaunchPelletInUI(EventPinballLaunchPelletStatusData data)
        {
            m_IsPelletRunning = true;
        }
        public void ResetPelletInUI(EventPinballResetPelletStatusData data)
        {
            // Null check needed because a reset can arrive before InitUI has assigned bg_popup.
            if (bg_popup != null)
            {
                 bg_popup.gameObject.SetActive(false);
            }
           
            m_IsPelletRunning = false;
        }

        /// <summary>
        /// 领奖关闭后恢复弹珠运行
        /// </summary>
        private void OnRewardPanelClose(RewardPanelClose rewardPanelClose)
        {
            // Passing null draws the bar statically from the already-synced data before launching
            // resumes. This is the resume path deferred by StartProgressBar when it granted
            // rewards.
            UpdateReward(null);
            FishingPinballAct.Publish(new EventPinballResumePelletData());
        }

        /// <summary>
        /// 更新弹珠个数
        /// </summary>
        private void UpdateToken(EventPinballTokenUpdateData data) 
        {
            // Returns silently until Start has resolved the data manager and InitUI has found the
            // label.
            if (_dataManager == null || Txt_num == null)
            {
                return;
            }
            int token = _dataManager.GetToken();
            Txt_num.text = token.ToString();
        }

        /// <summary>
        /// 重置积分倍率
        /// </summary>
        public void ResetMagnification(EventPinballResetMagnification data)
        {
            //读取数据管理器中的积分倍率
            int multiple = _dataManager.GetCurMagnification();
            // The same "x" + value label goes into both the normal and max variants, so the
            // visible one is correct whichever is toggled on. For example, a magnification of 3
            // shows "x3", and 3 is then published as the basic score.
            string multiple_text = "x" + multiple.ToString();
            text_beilv_normal.text = multiple_text;
            text_beilv_max.text = multiple_text;

            if (_dataManager.IsMaxMagnification())
            {
                beilv_normal.SetActive(false);
                beilv_max.SetActive(true);
            }
            else
            {
                beilv_normal.SetActive(true);
                beilv_max.SetActive(false);
            }

            //更新基础分
            FishingPinballAct.Publish(new EventPinballBasicScore()
            {
                Score = multiple,
            });
        }

        /// <summary>
        ///  更新奖励数据
        /// </summary>
        public void UpdateReward(EventPinballRewardUpdateData data)
        {
            // Both reward icons are refreshed on every call. A null message redraws the bar at
            // rest, and a non-null one animates the gain in data.Scores.
            if (_dataManager == null)
            {
                return;
            }
            PlayerItemData playerItemData = GContext.container.Resolve<PlayerItemData>();
            //更新当层奖励图标为：
            //当前层级
            ItemData currentItemData = playerItemData.GetItemDataOne(_dataManager.PinballData.CurDropID);
            Obj_reward.SetData(currentItemData, true);
            //最终层级
            ItemData finalItemData = playerItemData.GetItemDataOne(_dataManager.PinballData.FinalDropID);
            Obj_finalreward.SetData(finalItemData, true);

            // Static draw: progress within the current tier is total score minus the previous
            // tier's SpinPoint, divided by the tier size.
            if (data == null)
            {
                //读取数据管理器中，当前进度条的对应数据
                EventPinballReward reward = _dataManager.GetEventPinballReward(_dataManager.PinballData.RewardIndex);
                int TargetScore = reward.SpinPoint;
                int LastScore = reward.SpinPoint;
                //计算 LevelScore
                if (_dataManager.PinballData.RewardIndex < 1)
                {
                    LastScore = 0;
                }
                else
                {
                    LastScore = _dataManager.GetEventPinballReward(_dataManager.PinballData.RewardIndex - 1).SpinPoint;
                }
                // Example: tiers at SpinPoint 100 and 250, RewardIndex 1 and Scores 160 give
                // LastScore 100, LevelScore 150 and 60 points in, so the fill is 0.4 and the text
                // reads "60/150". At RewardIndex 0 the previous threshold is taken as 0.
                int LevelScore = TargetScore - LastScore;
                //计算 TargetRatio
                float TargetRatio = _dataManager.PinballData.Scores - LastScore;
                //更新进度条
                Img_bar.fillAmount = TargetRatio / LevelScore;
                //更新进度条文字
                bar_text_num.text = TargetRatio.ToString() + "/" + LevelScore.ToString();
            }
            else
            {
                //更新进度条
                StartCoroutine(StartProgressBar(data));
            }
        }

        /// <summary>
        /// Splits a score gain into one bar segment per reward tier from fromRewardIndex to
        /// targetRewardIndex, with scores made relative to each tier's start. Every tier after the
        /// first starts at its own beginning because FromScore is moved to the tier's SpinPoint.
        /// </summary>
        public List<EventPinballRewardDisplayUpdateData> GetRewardUpdateDisplayDataList(int fromScore, int targetScore, int fromRewardIndex, int targetRewardIndex)
        {
            var rewardProgressBarList = new List<EventPinballRewardDisplayUpdateData>();
            int FromScore = fromScore;
            int TargetScore = targetScore;
            for (int i = fromRewardIndex; i <= targetRewardIndex; i++)
            {
                var reward = _dataManager.GetEventPinballReward(i);
                int EventScore = reward.SpinPoint;
                int LastScore = 0;
                if (i > 0)
                {
                    LastScore = _dataManager.GetEventPinballReward(i - 1).SpinPoint;
                }
                int LevelScore = EventScore - LastScore;
                int FixedFromScore = FromScore - LastScore;
                // A tier the target passes is capped at full. Example: tiers 100/250/450, from 80
                // to 300 over indices 0..2 gives ratios 0.8→1.0, then 0→1.0, then 0→0.25 (50 of
                // 200).
                int FixedTargetScore = TargetScore > EventScore ? LevelScore : TargetScore - LastScore;
                float FromRatio = (float)FixedFromScore / (float)LevelScore;
                float TargetRatio = (float)FixedTargetScore / (float)LevelScore;

                EventPinballRewardDisplayUpdateData eventPinballRewardDisplayUpdateData = new()
                {
                    RewardId = reward.ID,
                    RewardIndex = i,
                    FromScore = FixedFromScore,
                    TargetScore = FixedTargetScore,
                    LevelScore = LevelScore,
                    FromRatio = FromRatio,
                    TargetRatio = TargetRatio,
                    DropId = FixedTargetScore >= LevelScore ? reward.DropID : -1
                };
                rewardProgressBarList.Add(eventPinballRewardDisplayUpdateData);
                FromScore = reward.SpinPoint;
            }
            return rewardProgressBarList;
        }

        /// <summary>
        /// Coroutine that plays a score gain on the bar segment by segment, then commits the result
        /// to the data manager, reports analytics and either grants rewards or resumes launching.
        /// </summary>
        public IEnumerator StartProgressBar(EventPinballRewardUpdateData data)
        {
            var progressBarQueue = new Queue<EventPinballRewardDisplayUpdateData>();
            //当前总分
            int FromScore = _dataManager.PinballData.Scores;
            //新的总分
            int TargetScore = FromScore + data.Scores;
            //当前的奖励Index
            int CurRewardIndex = _dataManager.PinballData.RewardIndex;

            //播放进度条
            int targetIndex = _dataManager.PinballData.RewardMaxIndex;
            int NewRewardIndex = targetIndex;
            int maxTargetScore = _dataManager.GetEventPinballReward(targetIndex).SpinPoint;
            // Reaching the SpinPoint of RewardMaxIndex wraps the track. The run to the last tier
            // is queued first, then the leftover (TargetScore minus that max) is queued again from
            // index 0. Example: max 450, score 400 + 100 queues up to the last tier, then 50
            // points from tier 0.
            if (TargetScore >= maxTargetScore)
            {
                //最大值以下
                var curRewardProgressBarList = GetRewardUpdateDisplayDataList(FromScore, TargetScore, CurRewardIndex, targetIndex);
                int count = curRewardProgressBarList.Count;
                for (int i = 0; i < count; ++i)
                {
                    progressBarQueue.Enqueue(curRewardProgressBarList[i]);
                }
                curRewardProgressBarList.Clear();
                //最大值以上
                FromScore = 0;
                // From here TargetScore holds the leftover after the wrap, and that leftover
                // becomes the stored Scores.
                TargetScore -= maxTargetScore;
                CurRewardIndex = 0;
                // The FindInsertionIndex result is used as the last tier index to animate for the
                // leftover.
                NewRewardIndex = _dataManager.FindInsertionIndex(_dataManager.RewardList, TargetScore);
                var newRewardProgressBarList = GetRewardUpdateDisplayDataList(FromScore, TargetScore, CurRewardIndex, NewRewardIndex);
                count = newRewardProgressBarList.Count;
                for (int i = 0; i < count; ++i)
                {
                    progressBarQueue.Enqueue(newRewardProgressBarList[i]);
                }
                newRewardProgressBarList.Clear();

                // The index is taken from the second list only, since after a wrap the track
                // restarts at 0.
                CurRewardIndex = count - 1;
            }
            else
            {
                NewRewardIndex = _dataManager.FindInsertionIndex(_dataManager.RewardList, TargetScore);
                var curRewardProgressBarList = GetRewardUpdateDisplayDataList(FromScore, TargetScore, CurRewardIndex, NewRewardIndex);
                int count = curRewardProgressBarList.Count;
                for (int i = 0; i < count; ++i)
                {
                    progressBarQueue.Enqueue(curRewardProgressBarList[i]);
                }
                curRewardProgressBarList.Clear();

                // Advances by the number of tiers entered. One segment means the index stays in
                // the same tier.
                CurRewardIndex += count - 1;
            }

            // The data manager is written only when at least one segment was queued.
            bool syncData = progressBarQueue.Count > 0;
            var rewardList = new List<int>();
            PlayerItemData playerItemData = GContext.container.Resolve<PlayerItemData>();
            while (progressBarQueue.Count > 0)
            {
                EventPinballRewardDisplayUpdateData rewardUpdateData = progressBarQueue.Dequeue();
                //读取数据管理器中，当前进度条的对应数据
                int levelScore = rewardUpdateData.LevelScore;
                //计算 TargetRatio
                float tmpRatio = rewardUpdateData.FromRatio;
                //计算当前层级的当前进度
                int LevelCurrScore = 0;
                // Each segment starts with the received mark hidden, the bar and text snapped to
                // its start ratio, and the reward icon switched to the segment's drop if it has
                // one. One frame passes before filling starts.
                received.SetActive(false);
                {
                    LevelCurrScore = (int)(rewardUpdateData.LevelScore * tmpRatio);
                    //更新进度条文字
                    bar_text_num.text = LevelCurrScore.ToString() + "/" + levelScore.ToString();
                    //更新进度条
                    Img_bar.fillAmount = tmpRatio;
                    //更新图标
                    if (rewardUpdateData.DropId > 0)
                    {
                        ItemData itemData = playerItemData.GetItemDataOne(rewardUpdateData.DropId);
                        if (itemData != null)
                        {
                            Obj_reward.SetData(itemData, true);
                        }
                    }
                    yield return null;
                }

                // Fill advances by m_ProgressBarSpeed per second in fill units, so at 0.5 a whole
                // tier takes about two seconds whatever its point size.
                while (tmpRatio < rewardUpdateData.TargetRatio)
                {
                    tmpRatio += m_ProgressBarSpeed * Time.deltaTime;
                    //更新进度条文字
                    LevelCurrScore = (int)(rewardUpdateData.LevelScore * tmpRatio);
                    bar_text_num.text = LevelCurrScore.ToString() + "/" + levelScore.ToString();
                    //更新进度条
                    Img_bar.fillAmount = tmpRatio;
                    yield return null;//下一帧
                }

                // Snaps to the exact target, since the frame-stepped ratio can overshoot and the
                // text is truncated from the ratio.
                LevelCurrScore = rewardUpdateData.TargetScore;
                tmpRatio = rewardUpdateData.TargetRatio;
                {
                    //最后一次强制更新校准
                    bar_text_num.text = LevelCurrScore.ToString() + "/" + levelScore.ToString();
                    //更新进度条
                    Img_bar.fillAmount = tmpRatio;
                }

                if (rewardUpdateData.DropId > 0)
                {
                    rewardList.Add(rewardUpdateData.DropId);
                }

                // A completed tier shows the received mark and holds for
                // m_PauseTimeAfterProgressBarIsFull before the next segment.
                if (tmpRatio >= 1.0f)
                {
                    received.SetActive(true);
                    yield return new WaitForSeconds(m_PauseTimeAfterProgressBarIsFull);
                }
                else
                {
                    yield return null;//下一帧
                }
            }

            //数据层的赋值
            EventPinballReward rewardConfig = _dataManager.GetEventPinballReward(CurRewardIndex);
            // rewardConfig is the tier at the final CurRewardIndex. It supplies the stored
            // CurDropID and also the reward_level reported below.
            if (syncData)
            {
                // Score, index and current drop are written together, and then both the temporary
                // and the persistent data are synced.
                _dataManager.PinballData.Scores = TargetScore;
                _dataManager.PinballData.RewardIndex = CurRewardIndex;
                _dataManager.PinballData.CurDropID = rewardConfig.DropID;
                _dataManager.SyncTemporaryData();
                _dataManager.SyncData();
            }
            //一轮发射结束后统一上报
            using (GEvent gameEvent = GEvent.GameEvent("event_pinball"))
            {
                // Reads the data manager after the write-back, together with the per-round
                // counters it keeps (token use, bounce count, temporary score). Drops granted this
                // round go in as a JSON array.
                gameEvent.AddContent("force", _dataManager.PinballData.Force)
                .AddContent("consume_item", _dataManager.TemporaryConsumedToken)
                .AddContent("bounce_count", _dataManager.AccumulatedTriggerCount)
                .AddContent("result_bonus", _dataManager.PinballData.Multiple)
                .AddContent("result_points", _dataManager.TemporaryScore)
                .AddContent("reward_level", rewardConfig.ID)
                .AddContent("reward_id", JsonConvert.SerializeObject(rewardList));

            }

            // With drops, launching stays paused and only resumes from OnRewardPanelClose once the
            // shown reward panel is closed. Without drops it resumes at once.
            if (rewardList.Count > 0)
            {
                GContext.container.Resolve<PlayerItemData>()?.AddItemByDropList(rewardList, rewardType: RewardType.Normal);
                GContext.Publish(new ShowData());//弹出奖励提示窗口
                                                 //发射暂停，待领取奖励界面关闭后再恢复
            }
            else
            {
                //没有奖励，不弹奖励提示窗口。直接恢复发射
                FishingPinballAct.Publish(new EventPinballResumePelletData());
            }
        }

        /// <summary>
        /// 弹出Popup
        /// </summary>
        private void ShowPopup(EventPinballShowPopupData data)
        {
            //显示Popup父级
            if (!bg_popup.gameObject.activeSelf)
            {
                // The parent may have been hidden by OnEnable, ResetPelletInUI or InitUI, and it
                // must be active for the animator to play.
                bg_popup.gameObject.SetActive(true);
            }

            //弹出Popup
            bg_popup.Play("point_popup_in");
            //开启 Popup Point图标
            popup_icon_point.gameObject.SetActive(true);
            //更新积分
            string score = data.Scores.ToString();
            TMP_Text hideText;
            TMP_Text showText;
            TMP_Text tempText;
            // Three labels carry differently styled numbers. Only the one picked as tempText stays
            // visible, with the score in it. Multiple bonuses use the max-styled label when
            // IsMultipleMax is set and the normal-styled one otherwise. Other bonuses use
            // popup_Txt_num.
            if (data.BonusType == EventPinballBonusType.TypeMultiple)
            {
                hideText = popup_Txt_num;
                if (data.IsMultipleMax)
                {
                    showText = popup_Txt_num_normal;
                    tempText = popup_Txt_num_max;
                }
                else
                {
                    showText = popup_Txt_num_max;
                    tempText = popup_Txt_num_normal;
                }
            }
            else
            {
                hideText = popup_Txt_num_normal;
                showText = popup_Txt_num_max;
                tempText = popup_Txt_num;
            }
            hideText.gameObject.SetActive(false);
            showText.gameObject.SetActive(false);
            tempText.gameObject.SetActive(true);
            tempText.text = score;
        }

        /// <summary>
        /// 隐藏Popup
        /// </summary>
        private void HidePopup(EventPinballHidePopupData data)
        {
            //关闭 Popup Point图标
            popup_icon_point.gameObject.SetActive(false);
            //隐藏Popup
            bg_popup.Play("point_popup_out");
        }

        /// <summary>
        /// 显示MultipleText，该文本将飞向 popup_icon_point。
        /// 积分到达后，将关闭 MultipleText。开启popup_icon_point，并调整积分数值
        /// </summary>
        public void ShowMultipleText(EventPinballShowMultipleTextData data)
        {
            // Flies the floating multiplier text from the hit's world position to
            // MultipleTextTargetPosition. When it lands, the popup shows the running
            // TemporaryScore and the icon-and-score flight begins.
            if (data == null)
            {
                return;
            }

            // In simulator mode the whole animation chain is skipped and launching resumes
            // directly.
            if (_dataManager.IsSimulatorMode)
            {
                FishingPinballAct.Publish(new EventPinballResumePelletData()); 
                return;
            }

            //开启 Popup Point图标
            popup_icon_point.gameObject.SetActive(true);

            //关闭 MultipleText
            TMP_Text showText = MultipleText;
            TMP_Text hideText = MultipleText_max;
            if (data.IsMultipleMax)
            {
                showText = MultipleText_max;
                hideText = MultipleText;
            }
            // Only the max-styled or the normal text shows, depending on IsMultipleMax.
            hideText.gameObject.SetActive(false);
            showText.gameObject.SetActive(true);
            showText.text = data.Tips;
            showText.transform.localScale = new Vector3(m_MultipleTextScaleMin, m_MultipleTextScaleMin, 1);

            //MultipleText 制作缓动动画
            var screenPosition = Camera.main.WorldToScreenPoint(data.Position);
            Vector2 localPosition;
            // Converts world to screen to local canvas space, because the text is placed by
            // anchoredPosition.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.Instance.UICanvas.transform as RectTransform, screenPosition, UIManager.Instance.UICanvas.worldCamera, out localPosition);
            showText.rectTransform.anchoredPosition = localPosition;
            // Tweens still running on this text from an earlier hit are killed first. SetTarget on
            // the sequence lets this call reach it.
            showText.transform.DOKill();
            // Each pulse peaks lower than the last, stepping down by diff. With the defaults
            // 1.2/1.1/2, diff is 0.05 and there is one pulse to 1.2 and back to 1.1, each half
            // 0.1s, then a 0.6s flight.
            float diff = (m_MultipleTextScaleMax - m_MultipleTextScaleMin) / m_MultipleTextScaleTimes;
            Sequence move = DOTween.Sequence().SetTarget(showText.transform);
            float from = m_MultipleTextScaleMax;
            for (int i = 1; i < m_MultipleTextScaleTimes; ++i)
            {
                var to = from;
                move.Append(showText.transform.DOScale(to, m_MultipleTextPerScaleDuration).SetEase(Ease.Linear));
                move.Append(showText.transform.DOScale(m_MultipleTextScaleMin, m_MultipleTextPerScaleDuration).SetEase(Ease.Linear));
                from -= diff;
            }
            move.Append(showText.transform.DOMove(MultipleTextTargetPosition.position, m_MultipleTextFlyingDuration).SetEase(Ease.Linear));
            // TemporaryScore is read when the flight ends, not when the hit happened, so the popup
            // shows the latest running total.
            move.AppendCallback(() =>
            {
                showText.gameObject.SetActive(false);
                hideText.gameObject.SetActive(false);

                //MultipleText 飞行完毕后，popup_icon_point 积分变化
                string score = _dataManager.TemporaryScore.ToString();
                TMP_Text popupHideText;
                TMP_Text popupShowText;
                TMP_Text popupTempText;
                // Same label choice as ShowPopup: the temp label ends up as the only visible one.
                if (data.BonusType == EventPinballBonusType.TypeMultiple)
                {
                    popupHideText = popup_Txt_num;
                    if (data.IsMultipleMax)
                    {
                        popupShowText = popup_Txt_num_normal;
                        popupTempText = popup_Txt_num_max;
                    }
                    else
                    {
                        popupShowText = popup_Txt_num_max;
                        popupTempText = popup_Txt_num_normal;
                    }
                }
                else
                {
                    popupHideText = popup_Txt_num_normal;
                    popupShowText = popup_Txt_num_max;
                    popupTempText = popup_Txt_num;
                }
                popupHideText.gameObject.SetActive(false);
                popupShowText.gameObject.SetActive(false);
                popupTempText.gameObject.SetActive(true);
                popupTempText.text = score;

                //TemporaryIconAndScore 飞行
                FlyTemporaryIconAndScore(data.BonusType, data.IsMultipleMax, score, popup_icon_point.transform.position, popup_icon_point.transform.localScale);
            });
            move.Play();
        }

        /// <summary>
        /// 飞行 临时图标与对应分
        /// </summary>
        private void FlyTemporaryIconAndScore(EventPinballBonusType bonusType, bool isMultipleMax, string text, Vector3 srcPosition, Vector3 srcScale)
        {
            //计算目标地点的scale和position
            Vector3 targetScale = new Vector3(icon_energy.transform.localScale.x, icon_energy.transform.localScale.y, icon_energy.transform.localScale.z);
            // The icon_energy scale and position are captured before any tween so its bounce can
            // return to this resting scale.
            Vector3 targetPosition = new Vector3(icon_energy.transform.position.x, icon_energy.transform.position.y, icon_energy.transform.position.z);

            //位置 Img
            TemporaryIconAndScore.sprite = popup_icon_point.sprite;
            //数值 Txt
            TMP_Text show;
            TMP_Text hide;
            TMP_Text temp;
            // Label choice for the flying copy. Only temp stays visible: the max-styled or normal
            // label for multiple bonuses, depending on isMultipleMax, or Txt_num for other
            // bonuses.
            if (bonusType == EventPinballBonusType.TypeMultiple)
            {
                show = TemporaryIconAndScore_Txt_num;
                if (isMultipleMax)
                {
                    hide = TemporaryIconAndScore_Txt_num_normal;
                    temp = TemporaryIconAndScore_Txt_num_max;
                }
                else
                {
                    hide = TemporaryIconAndScore_Txt_num_max;
                    temp = TemporaryIconAndScore_Txt_num_normal;
                }
            }
            else
            {
                show = TemporaryIconAndScore_Txt_num_normal;
                hide = TemporaryIconAndScore_Txt_num_max;
                temp = TemporaryIconAndScore_Txt_num;
            }
            show.gameObject.SetActive(false);
            hide.gameObject.SetActive(false);
            temp.gameObject.SetActive(true);
            temp.text = text;
            //TipsText抑制
            popup_icon_point.gameObject.SetActive(false);

            //TemporaryIconAndScore 转换Popup位置与缩放
            Vector3 targetSrcScale = new Vector3(srcScale.x, srcScale.y, srcScale.z);
            TemporaryIconAndScore.transform.localScale = targetSrcScale;
            TemporaryIconAndScore.transform.position = srcPosition;
            TemporaryIconAndScore.gameObject.SetActive(true);
            // Tweens left on this image by an earlier flight are stopped first.
            TemporaryIconAndScore.transform.DOKill();

            //特效
            TemporaryIconAndScore_Effect1.SetActive(true);

            //TemporaryIconAndScore 进度条数值增加
            Sequence seq = DOTween.Sequence().SetTarget(TemporaryIconAndScore.transform);
            // Pops to m_FlyingIconAndScoreScale1 and back to the source x scale, then holds for
            // the effect duration. With the defaults this takes 0.5+0.5+0.6 seconds before the
            // popup is told to hide.
            seq.Append(TemporaryIconAndScore.transform.DOScale(m_FlyingIconAndScoreScale1, m_FlyingIconAndScoreStep1Duration1).SetEase(Ease.Linear));
            seq.Append(TemporaryIconAndScore.transform.DOScale(targetSrcScale.x, m_FlyingIconAndScoreStep1Duration1).SetEase(Ease.Linear));
            seq.AppendInterval(m_FlyingIconAndScoreEffect1Duration1);
            seq.AppendCallback(() =>
            {
                TemporaryIconAndScore_Effect1.SetActive(false);
                FishingPinballAct.Publish(new EventPinballHidePopupData());
            });

            //TemporaryIconAndScore 飞行，目的地是energy进度条
            seq.Append(TemporaryIconAndScore.transform.DOMove(targetPosition, m_FlyingIconAndScoreDuration2).SetEase(Ease.Linear));
            // Join runs the shrink to m_FlyingIconAndScoreScale2 alongside the move, so both
            // finish together after m_FlyingIconAndScoreDuration2.
            seq.Join(TemporaryIconAndScore.transform.DOScale(m_FlyingIconAndScoreScale2, m_FlyingIconAndScoreDuration2).SetEase(Ease.Linear));    //飞行过程中scale缩小一点
            // On arrival the temporary score is published as a reward update, which UpdateReward
            // turns into the StartProgressBar animation.
            seq.AppendCallback(() =>
            {
                TemporaryIconAndScore.gameObject.SetActive(false);
                //积分流进度条
                FishingPinballAct.Publish(new EventPinballRewardUpdateData()
                {
                    Scores = _dataManager.TemporaryScore
                });
                //icon_energy 特效
                icon_energy.transform.DOKill();
                // Earlier bounces are killed first so the new one starts from the current scale.
                icon_energy_Effect1.SetActive(true);
                //icon_energy 放大到scale后，缩小到targetScale
                Sequence iconSeq = DOTween.Sequence().SetTarget(icon_energy.transform);
                iconSeq.Append(icon_energy.transform.DOScale(m_IconEnergyScale, m_IconEnergyScaleDuration).SetEase(Ease.Linear));
                // The tween returns only to the x component of the captured scale. The callback
                // then restores the full captured vector and turns the effect off.
                iconSeq.Append(icon_energy.transform.DOScale(targetScale.x, m_IconEnergyScaleDuration).SetEase(Ease.Linear));
                iconSeq.AppendCallback(() =>
                {
                    icon_energy.transform.localScale = targetScale;
                    icon_energy_Effect1.SetActive(false);
                });
                iconSeq.Play();
            });
            seq.Play();
        }

        /// <summary>
        /// 初始化UI组件
        /// </summary>
        private void InitUI()
        {
            // Every lookup uses a fixed hierarchy path, and a missing node throws here.
            Btn_questionmark = transform.Find("root/title/Btn_questionmark").GetComponent<Button>();
            Txt_titleName = transform.Find("root/title/Txt_titleName").GetComponent<TMP_Text>();
            Txt_time = transform.Find("root/title/Txt_time").GetComponent<TMP_Text>();
            // Set once immediately because Observable.Interval first fires after one second. The
            // subscription then refreshes the countdown every second and ends with this GameObject
            // through AddTo.
            Txt_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",ConvertTools.ConvertTime2(_dataManager.RemainingTime));
            Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                Txt_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",ConvertTools.ConvertTime2(_dataManager.RemainingTime));
            }).AddTo(this);
            // Listeners are cleared before adding, so the handler is never attached twice if the
            // button already had listeners.
            Btn_questionmark.onClick.RemoveAllListeners();
            Btn_questionmark.onClick.AddListener(OnBtnQuestionmarkClickListener);

            icon_energy = transform.Find("root/title/bg_reward/icon_energy").GetComponent<Image>();
            icon_energy_Effect1 = icon_energy.transform.Find("fx_eventpinball_points_popup").gameObject;
            icon_energy_Effect1.SetActive(false);
            Img_bar = transform.Find("root/title/bg_reward/bg_bar/Img_bar").GetComponent<Image>();
            Obj_reward = transform.Find("root/title/bg_reward/bg_bar/Obj_reward").GetComponent<RewardItemNew>();
            Obj_finalreward = transform.Find("root/title/bg_reward/bg_bar/Obj_finalreward").GetComponent<RewardItemNew>();
            received = transform.Find("root/title/bg_reward/bg_bar/Obj_reward/received").gameObject;
            bar_text_num = transform.Find("root/title/bg_reward/bg_bar/text_num").GetComponent<TMP_Text>();

            Txt_num = transform.Find("root/icon_pinball/Txt_num").GetComponent<TMP_Text>();
            btn_beilv = transform.Find("root/icon_pinball/btn_beilv").GetComponent<Button>();
            btn_beilv.onClick.RemoveAllListeners();
            btn_beilv.onClick.AddListener(OnBtnBeilvClickListener);
            btn_beilv_animator = btn_beilv.transform.GetComponent<Animator>();
            beilv_normal = btn_beilv.transform.Find("beilv").gameObject;
            text_beilv_normal = beilv_normal.transform.Find("text_beilv").GetComponent<TMP_Text>();
            beilv_max = btn_beilv.transform.Find("beilv_max").gameObject;
            text_beilv_max = beilv_max.transform.Find("text_beilv").GetComponent<TMP_Text>();
            // The normal multiplier label is the default until ResetMagnification checks the
            // maximum.
            beilv_normal.SetActive(true);
            beilv_max.SetActive(false);

            Btn_close = transform.Find("root/Btn_close").GetComponent<Button>();
            Btn_close.onClick.RemoveAllListeners();
            Btn_close.onClick.AddListener(OnBtnCloseClickListener);

            bg_popup = transform.Find("root/bg_popup").GetComponent<Animator>();
            popup_icon_point = transform.Find("root/bg_popup/icon_point").GetComponent<Image>();
            popup_Txt_num = transform.Find("root/bg_popup/icon_point/Txt_num").GetComponent<TMP_Text>();
            popup_Txt_num_normal = transform.Find("root/bg_popup/icon_point/Txt_num_normal").GetComponent<TMP_Text>();
            popup_Txt_num_max = transform.Find("root/bg_popup/icon_point/Txt_num_max").GetComponent<TMP_Text>();
            // Popup, floating texts, temporary icon and effects all start hidden and are turned on
            // only by the animation handlers.
            bg_popup.gameObject.SetActive(false);

            MultipleTextTargetPosition = transform.Find("MultipleTextTargetPosition");
            MultipleText = transform.Find("MultipleText").GetComponent<TMP_Text>();
            MultipleText.gameObject.SetActive(false);
            MultipleText_max = transform.Find("MultipleText_max").GetComponent<TMP_Text>();
            MultipleText_max.gameObject.SetActive(false);

            TemporaryIconAndScore = transform.Find("TemporaryIconAndScore").GetComponent<Image>();
            TemporaryIconAndScore_Txt_num = TemporaryIconAndScore.transform.Find("Txt_num").GetComponent<TMP_Text>();
            TemporaryIconAndScore_Txt_num_normal = TemporaryIconAndScore.transform.Find("Txt_num_normal").GetComponent<TMP_Text>();
            TemporaryIconAndScore_Txt_num_max = TemporaryIconAndScore.transform.Find("Txt_num_max").GetComponent<TMP_Text>();
            TemporaryIconAndScore_Effect1 = TemporaryIconAndScore.transform.Find("fx_ui_eventpinball_digit_popup").gameObject;
            TemporaryIconAndScore_Effect1.SetActive(false);
            TemporaryIconAndScore.gameObject.SetActive(false);
        }

        /// <summary>
        /// async void click handler. The info panel is awaited until shown before this panel is
        /// hidden.
        /// </summary>
        private async void OnBtnQuestionmarkClickListener()
        {

            // The same toast guard is used on all three buttons while a pellet is in flight.
            if (m_IsPelletRunning)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_62"));
                return;
            }
            await UIManager.Instance.ShowUI(_dataManager.GetInfoPanel());
            UIManager.Instance.HideUI(_dataManager.GetUIPanel());
        }

        private async void OnBtnBeilvClickListener()
        {
            if (m_IsPelletRunning)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_62"));
                return;
            }
            //更新积分倍率
            _dataManager.ScrollToTheNextMagnification();
            if (_dataManager.IsMaxMagnification())
            {
                beilv_normal.SetActive(false);
                beilv_max.SetActive(true);
            }
            else
            {
                beilv_normal.SetActive(true);
                beilv_max.SetActive(false);
            }
            ResetMagnification(null);
            // Plays the pressed state, waits m_BtnMagnificationReactTime, then returns to the
            // normal state.
            btn_beilv_animator.Play(m_BtnMagnificationPressedAnim);
            await Task.Delay(TimeSpan.FromSeconds(m_BtnMagnificationReactTime));
            btn_beilv_animator.Play(m_BtnMagnificationNormalAnim);
        }


        public void OnBtnCloseClickListener()
        {
            if (m_IsPelletRunning)
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_62"));
                return;
            }
            // Leaves the event by asking for the unload to "FishingAct".
            GContext.Publish(new UnloadActToNextAct("FishingAct"));
        }

        /// <summary>
        /// 重置UI数据
        /// </summary>
        public void RefreshData()
        {
            // Clears the in-flight flag and redraws the token count, multiplier and bar at rest.
            // Null messages select the static paths.
            m_IsPelletRunning = false;
            UpdateToken(null);
            ResetMagnification(null);
            UpdateReward(null);
        }

        protected override void Start()
        {
            // Order matters: the data manager is resolved before InitUI, which reads
            // RemainingTime. InitUI must finish before RefreshData and any subscribed handler
            // touch the components.
            base.Start();
            _dataManager = GContext.container.Resolve<EventPinballDataManager>();
            InitUI();
            InitEvent();
            RefreshData();
            //判断是否触发新手指导
            InitGuidance();
        }

        private void OnEnable()
        {
            // OnEnable runs before Start on the first enable, when bg_popup is not yet found,
            // hence the null check.
            if (bg_popup != null)
            {
                bg_popup.gameObject.SetActive(false);
            }
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Covers a guide that never reached CompleteGuide.
            _guideDisposable?.Dispose();
        }
        /// <summary>
        /// Resolved in Start, and shared by every handler for score, tier, token and multiplier
        /// state.
        /// </summary>
        private EventPinballDataManager _dataManager;
        /// <summary>
        /// True between a launch message and a reset message. Buttons refuse to act while it is
        /// set.
        /// </summary>
        private bool m_IsPelletRunning = false;
        #region UI组件
        private Button Btn_questionmark;
        private TMP_Text Txt_titleName;
        private TMP_Text Txt_time;
        private Image icon_energy;
        private GameObject icon_energy_Effect1;
        private Image Img_bar;
        private RewardItemNew Obj_reward;
        private RewardItemNew Obj_finalreward;
        private GameObject received;
        private TMP_Text bar_text_num;
        private TMP_Text Txt_num;
        private Button btn_beilv;
        private Animator btn_beilv_animator;
        private GameObject beilv_normal;
        private TMP_Text text_beilv_normal;
        private GameObject beilv_max;
        private TMP_Text text_beilv_max;
        private Button Btn_close;
        private Animator bg_popup;
        private Image popup_icon_point;
        private TMP_Text popup_Txt_num;
        private TMP_Text popup_Txt_num_normal;
        private TMP_Text popup_Txt_num_max;
        private Transform MultipleTextTargetPosition;
        private TMP_Text MultipleText;
        private TMP_Text MultipleText_max;
        private Image TemporaryIconAndScore;
        private TMP_Text TemporaryIconAndScore_Txt_num;
        private TMP_Text TemporaryIconAndScore_Txt_num_normal;
        private TMP_Text TemporaryIconAndScore_Txt_num_max;
        private GameObject TemporaryIconAndScore_Effect1;

        #endregion
    }
}

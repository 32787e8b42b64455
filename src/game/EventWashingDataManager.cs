/*
 * Drives the boat-washing event. It resolves the config tables, finds the active event through
 * FishingEventData, and owns the single EventWashingData that records the player's stage, step and
 * tokens. GetFreshEventStep rebuilds progress from the first stage and step whenever there is no
 * data or the stored event or washing ID no longer matches the active event. GetNextEventStep
 * walks through the steps of a stage before moving to the next stage. Token changes go through
 * AddToken, which refreshes the red dot, publishes an update, saves transition data and uploads
 * the whole record with SyncData. Init must run before any table lookup, because the table fields
 * stay null until then.
 */
using asap.core;
using asap.playfab.async;
using Castle.Core.Internal;
using cfg;
using GameCore;
using Newtonsoft.Json;
using System;
using Unity.Mathematics;
using UnityEngine;

namespace game
{
    public class EventWashingDataManager
    {
        /// <summary>
        /// Set by Init from the container. The three table fields below are cached from it.
        /// </summary>
        private Tables m_Tables;
        private TbEventWashing m_TbEventWashing;
        private TbEventWashingStage m_TbEventWashingStage;
        private TbEventWashingStep m_TbEventWashingStep;
        private EventWashing m_EventWashing;
        private EventWashingData m_WashingData;
        private int m_DefaultToken;
        /// <summary>
        /// Built on first request from the current EventWashing's PanelID, then cached until
        /// ClearActData resets it.
        /// </summary>
        private UIType m_InfoPopupPanel;
        /// <summary>
        /// Passed to every GetEventByTypeAndSubType call. Nothing in this class changes it, so
        /// every lookup runs with it set to true.
        /// </summary>
        private bool m_IsCheckCondition = true;

        public EventWashingData WashingData { get { return m_WashingData; } }

        public UIType GetCurrentInfoPopupPanel()
        {
            if (m_InfoPopupPanel == null)
            {
                EventWashing eventWashing = GetCurrentEventWashing();
                m_InfoPopupPanel = new UIType(eventWashing.PanelID);
            }
            return m_InfoPopupPanel;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public bool Init()
        {
            // Returns false when no Tables is registered, and leaves the cached table fields as
            // they were.
            m_Tables = GContext.container.Resolve<Tables>();
            if (m_Tables == null) return false;

            m_TbEventWashing = m_Tables.TbEventWashing;
            m_TbEventWashingStage = m_Tables.TbEventWashingStage;
            m_TbEventWashingStep = m_Tables.TbEventWashingStep;

            return true;
        }

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        /// <returns></returns>
        public bool InitGameData()
        {
            // Builds first-step data when none exists. GetCurrentEventStep then rebuilds it if the
            // stored IDs no longer match the active event. The method returns true in every case.
            if (m_WashingData == null) GetFreshEventStep(true);

            GetCurrentEventStep();
            return true;
        }

        /// <summary>
        /// 清除活动数据
        /// </summary>
        public void ClearActData()
        {
            m_InfoPopupPanel = null;
        }

        /// <summary>
        /// 当前洗游艇配置表数据
        /// </summary>
        /// <returns></returns>
        public EventWashing GetCurrentEventWashing()
        {
            if (m_WashingData == null) return null;

            return m_TbEventWashing.GetOrDefault(m_WashingData.WashingID);
        }

        /// <summary>
        /// 激活本主题的玩法
        /// </summary>
        /// <param name="fishingEvent"></param>
        public void ActivateEvent(FishingEvent fishingEvent)
        {
            // A null event is ignored. The tables are re-resolved on every activation. Existing
            // data goes through FixWashingData, which may drop it; dropped data is not rebuilt
            // here.
            if (fishingEvent == null) return;

            if (!Init()) return;
            if (m_WashingData == null)
            {
                GetFreshEventStep(true);
            }
            else
            {
                FixWashingData();
            }
        }

        /// <summary>
        /// 设置从服务器获取到的游戏数据
        /// </summary>
        /// <param name="json"></param>
        public void GetDataFromServer(string json)
        {
            // Empty input is ignored, and JSON that fails to parse leaves the current data
            // untouched. Init runs only after a successful parse, so the tables are ready for the
            // loaded data.
            if (json.IsNullOrEmpty()) return;

            try
            {
                m_WashingData = JsonConvert.DeserializeObject<EventWashingData>(json);
            }
            catch (Exception)
            {
                return;
            }

            Init();
        }

        /// <summary>
        /// 同步玩家数据
        /// </summary>
        public void SyncData()
        {
            // Uploads the whole record under the "ewdk" user data key. When m_WashingData is null
            // it is serialized as JSON null.
            string json = JsonConvert.SerializeObject(m_WashingData);
            PlayFabMgr.Instance.UpdateUserDataValue("ewdk", json, true);
        }

        /// <summary>
        /// 游艇名称
        /// </summary>
        /// <returns></returns>
        public string GetShipName()
        {
            // The name comes from the current stage's localization key. An empty string is
            // returned when there is no data or the stage is missing from the table.
            if (m_WashingData == null) return "";

            int stageID = m_WashingData.StageID;
            EventWashingStage eventWashingStage = m_TbEventWashingStage.GetOrDefault(stageID);
            if (eventWashingStage == null) return "";

            return LocalizationMgr.GetText(eventWashingStage.Name_l10n_key);
        }

        public TimeSpan RemainingTime
        {
            get
            {
                // Takes the end time from the current event's LimitedTime definition and subtracts
                // the UTC time from ZZTimeHelper. The span is therefore negative once the end time
                // has passed.
                var timeDefinition = m_Tables.TbFishingEvent[m_WashingData.EventID].TimeDefinition as LimitedTime;
                DateTime targetDateTime = DateTime.Parse(timeDefinition.EndTime);
                TimeSpan timeDifference = targetDateTime - ZZTimeHelper.UtcNow();
                return timeDifference;
            }
        }

        /// <summary>
        /// 修复洗游艇数据<br/>
        /// 1. 获取当前活动的洗游艇游戏数据<br/>
        /// </summary>
        /// <returns></returns>
        public int FixWashingData()
        {
            // Stored data is kept only when an active event is found, its RedirectID (taken as the
            // washing ID) is not negative, and both IDs match what is stored. Otherwise the data
            // is cleared and set to null. Every path returns 0.
            if (m_WashingData == null) return 0;

            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = fishingEventData.GetEventByTypeAndSubType((int)EFishingSchemeType.FishingSchemaHomeWashBoat, 4, m_IsCheckCondition);
            if (fishingEvent == null) return ClearWashingData();
            int eventID = fishingEvent.ID;
            int washingState = fishingEvent.RedirectID;
            if (washingState < 0) return ClearWashingData();

            if (eventID != m_WashingData.EventID || washingState != m_WashingData.WashingID)
            {
                return ClearWashingData();
            }

            return 0;
        }

        /// <summary>
        /// 清除游戏数据
        /// </summary>
        /// <returns></returns>
        private int ClearWashingData()
        {
            // Clear deletes the registered PlayerPrefs keys and nulls StepItems, so the reference
            // is dropped immediately. The next call that needs data builds it afresh.
            if (m_WashingData == null) return 0;

            m_WashingData.Clear();
            m_WashingData = null;
            return 0;
        }


        /// <summary>
        /// 跳转指定步骤 - (控制器 调试菜单)
        /// </summary>
        public void GoToStep(int stageID, int stepID)
        {
            // Debug jump that repeats the active-event checks of GetFreshEventStep but places the
            // player on the given stage and step. If either ID is not in the washing's lists, it
            // logs an error and returns without changing anything.
            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = fishingEventData.GetEventByTypeAndSubType((int)EFishingSchemeType.FishingSchemaHomeWashBoat, 4, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                Debug.LogError("=== 找不到 洗游艇 对应的 type=4 & subType=4，且符合条件的活动。");
                return;
            }
            int eventID = fishingEvent.ID;
            int washingID = fishingEvent.RedirectID;
            if (washingID < 0)
            {
                Debug.LogError($"=== 洗游艇ID出错，活动ID为：{eventID}, 洗游艇ID:{washingID}");
                return;
            }
            EventWashing eventWashing = m_TbEventWashing.GetOrDefault(washingID);
            if (eventWashing == null)
            {
                Debug.LogError($"=== 洗游艇找不到游艇数据，washingID:{washingID}");
                return;
            }
            int stageCount = eventWashing.StageList.Count;
            if (stageCount == 0)
            {
                Debug.LogError($"=== 洗游艇对应StageList出错，washingID:{washingID}");
                return;
            }
            int stageIndex = -1;
            // The position found in StageList becomes StageIndex, so GetNextEventStep and
            // HavePreEventStep can navigate from this point.
            for (int i = 0; i < stageCount; i++)
            {
                if (eventWashing.StageList[i] == stageID)
                {
                    stageIndex = i;
                    break;
                }
            }
            if (stageIndex < 0)
            {
                Debug.LogError($"=== 洗游艇stageID找不到对应数据，stageID:{stageID}");
                return;
            }

            EventWashingStage eventWashingStage = m_TbEventWashingStage.GetOrDefault(stageID);
            if (eventWashingStage == null)
            {
                Debug.LogError($"=== 洗游艇stepID找不到对应数据，stageID:{stageID}");
                return;
            }
            int stepCount = eventWashingStage.StepList.Count;
            if (stepCount == 0)
            {
                Debug.LogError($"=== 洗游艇StepList出错，StageID:{stageID}");
                return;
            }
            int stepIndex = -1;
            for (int i = 0; i < stepCount; i++)
            {
                if (eventWashingStage.StepList[i] == stepID)
                {
                    stepIndex = i;
                    break;
                }
            }
            if (stepIndex < 0)
            {
                Debug.LogError($"=== 洗游艇stepID找不到对应数据，stepID:{stepID}");
                return;
            }
            EventWashingStep eventWashingStep = m_TbEventWashingStep.GetOrDefault(stepID);
            // The current token count carries over. Unlike GetFreshEventStep, this does not clear
            // local keys or save transition data, and ConsumedToken starts at 0 in the new object.
            int token = 0;
            if (m_WashingData != null)
                token = m_WashingData.Token;
            m_WashingData = new EventWashingData();
            m_WashingData.EventID = eventID;
            m_WashingData.WashingID = washingID;
            m_WashingData.StageID = stageID;
            m_WashingData.StageIndex = stageIndex;
            m_WashingData.StageCount = stageCount;
            m_WashingData.StepID = stepID;
            m_WashingData.StepIndex = stepIndex;
            m_WashingData.StepCount = stepCount;
            m_WashingData.StepItems.Clear();
            m_WashingData.StepEnergyConsume = eventWashingStep.EnergyConsume;
            m_WashingData.Percent = 0.0f;
            m_WashingData.OmitPercent = 0.0f;
            m_WashingData.IsOver = false;
            m_WashingData.Token = token;
            SyncData();
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public void ResetRefreshData()
        {
            ClearWashingData();
        }

        /// <summary>
        /// 当前洗游艇步骤  -  判断Step
        /// </summary>
        /// <param name="stepID"></param>
        /// <returns></returns>
        public bool IsCurrentStepID(int stepID)
        {
            if (m_WashingData == null) return false;

            return m_WashingData.StepID == stepID;
        }

        /// <summary>
        /// 洗游艇活动是否显示红点提示
        /// </summary>
        /// <returns></returns>
        public bool IsRedDotDisplayed()
        {
            // The red dot shows only while at least one token remains and not every game is
            // finished.
            if (m_WashingData == null) return false;
            return m_WashingData.Token > 0 && !m_WashingData.IsAllGameOver;
        }

        /// <summary>
        /// 消耗Token
        /// </summary>
        public bool ConsumeTokens(int count)
        {
            // Token is checked before anything changes, so a count larger than Token leaves the
            // data untouched and returns false.
            bool result = IsEnough(count);
            if (!result) return false;
            
            // ConsumedToken is raised before AddToken runs, so the record that AddToken syncs
            // already includes this spend.
            m_WashingData.ConsumedToken += count;
            AddToken(-count);
            {

                // The analytics event is built in a using block and disposed once its content is
                // added. independent_id carries the running ConsumedToken, so spending one token
                // three times in a step reports 1, 2 and 3.
                using (GEvent evt = GEvent.GameEvent("event_washing"))
                {
                    evt.AddContent("step_id", m_WashingData.StepID)
                        .AddContent("independent_id", m_WashingData.ConsumedToken);
                }
            }

            return result;
        }

        /// <summary>
        /// 增加/减少Token
        /// </summary>
        public void AddToken(int count)
        {
            if (m_WashingData != null)
            {
                m_WashingData.Token += count;
            }
            else
            {
                // Without data, a fresh first-step record is created and synced first, so the
                // change lands on top of the welcome gift: a gift of 5 plus a count of 3 leaves 8.
                // If no active event exists, the data stays null and the method stops.
                GetFreshEventStep(true);
                if (m_WashingData == null) return;
                m_WashingData.Token += count;
            }

            // Counts may be negative, so Token can drop to zero or below. The red dot is on only
            // while the count is positive.
            if (m_WashingData.Token > 0)
            {
                RedPointManager.Instance.SetRedPointState("Home.Washing", true);
            }
            else
            {
                RedPointManager.Instance.SetRedPointState("Home.Washing", false);
            }

            FishingYachtAct.Publish<EventWashingTokenUpdateData>(new EventWashingTokenUpdateData());

            FishingEventData fih = GContext.container.Resolve<FishingEventData>();
            // Event ID and token count are saved through FishingEventData before SyncData uploads
            // the full record.
            fih.SaveTransitionData(m_WashingData.EventID,m_WashingData.Token);
            
            SyncData();
        }

        /// <summary>
        /// 获取Token数量
        /// </summary>
        /// <returns></returns>
        public int GetToken()
        {
            if (m_WashingData != null) return m_WashingData.Token;
            return 0;
        }

        /// <summary>
        /// 判断Token是否足够
        /// </summary>
        /// <param name="spend"></param>
        /// <returns></returns>
        public bool IsEnough(int spend)
        {
            if (m_WashingData == null) return false;
            // Token 3 with spend 3 passes and spend 4 fails. Without data the result is always
            // false.
            return (m_WashingData.Token - spend >= 0);
        }

        #region 

        /// <summary>
        /// 设置能量
        /// </summary>
        public void SetEnergy(float energy, float speed)
        {
            if (m_WashingData == null) return;

            // Energy is clamped into 0..1 and a negative speed is raised to 0. Nothing changes
            // when there is no data.
            if (energy < 0)
            {
                m_WashingData.Energy = 0;
            }
            else if (energy > 1)
            {
                m_WashingData.Energy = 1;
            }
            else
            {
                m_WashingData.Energy = energy;
            }

            if (speed < 0)
            {
                m_WashingData.EnergyConsumptionSpeed = 0;
            }
            else
            {
                m_WashingData.EnergyConsumptionSpeed = speed;
            }
        }

        /// <summary>
        /// 修改Token
        /// </summary>
        /// <param name="deltaTime"></param>
        public void UpdateToken(float deltaTime)
        {
            if (m_WashingData != null)
            {
                // unit is the share of Percent that one token covers: StepEnergyConsume 4 gives
                // 0.25. diff is the part of the current unit still left: Percent 0.6 is 2.4 units
                // in, so diff is 0.6. The division is done in float, so StepEnergyConsume 0 yields
                // infinity and diff 1 instead of throwing.
                float unit = (1.0f / m_WashingData.StepEnergyConsume);
                float diff = 1.0f - math.frac(m_WashingData.Percent / unit);

                // Energy below diff drops to 0, and any positive energy left is set exactly to
                // diff. With diff 0.6, energy 0.4 becomes 0 and energy 0.9 becomes 0.6.
                if (m_WashingData.Energy < diff)
                {
                    m_WashingData.Energy = 0;
                }

                if (m_WashingData.Energy > 0)
                {
                    m_WashingData.Energy = diff;
                }

                if (m_WashingData.Energy < 0)
                {
                    m_WashingData.Energy = 0;
                }
            }
        }

        /// <summary>
        /// 处理本地的Token消耗并判断是否可以更新
        /// </summary>
        /// <returns></returns>
        public bool IsUpdateTokenOver()
        {
            if (m_WashingData == null) return true;

            // intValue is the 1-based unit that Percent is in. With StepEnergyConsume 4, Percent
            // 0.6 gives floor(2.4)+1 = 3. At Percent 1.0 it gives 5, which exceeds 4 and marks the
            // step over.
            float unit = (1.0f / m_WashingData.StepEnergyConsume);
            int intValue = (int)math.floor(m_WashingData.Percent / unit) + 1;
            if (intValue > m_WashingData.StepEnergyConsume)
            {
                m_WashingData.IsOver = true;            // 修改游戏状态
            }
            // Returns true while the current unit is still unpaid: unit 3 with ConsumedToken 2
            // gives true, and with ConsumedToken 3 gives false. Once the step is over, intValue is
            // past the limit and the result is false.
            if (intValue > m_WashingData.ConsumedToken && intValue <= m_WashingData.StepEnergyConsume)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 游戏是否结束
        /// </summary>
        public bool IsGameOver()
        {
            if (m_WashingData == null) return true;
            return m_WashingData.IsOver;
        }
        #endregion

        #region 游戏步骤控制

        /// <summary>
        /// 获取预加载Step的资源名称
        /// </summary>
        public string GetPreLoadStepResName()
        {
            // Makes sure data exists and matches the active event before building the name. If the
            // data still cannot be built, an empty name is returned.
            if (WashingData == null)
            {
                GetFreshEventStep(true);
            }
            else
            {
                GetCurrentEventStep();
            }

            if (m_WashingData == null) return "";

            // For example, washing 1, stage 10 and step 100 give "GC_1_10_100".
            return $"GC_{m_WashingData.WashingID}_{m_WashingData.StageID}_{m_WashingData.StepID}";
        }

        /// <summary>
        /// 刷新游戏
        /// </summary>
        /// <returns></returns>
        public cfg.EventWashingStep GetFreshEventStep(bool isSyncData = true)
        {
            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            // The found event's RedirectID is taken as the washing ID. A null event, a negative ID
            // or an empty stage or step list returns null and leaves existing data untouched.
            FishingEvent fishingEvent = fishingEventData.GetEventByTypeAndSubType((int)EFishingSchemeType.FishingSchemaHomeWashBoat, 4, m_IsCheckCondition);
            if (fishingEvent == null) return null;
            int eventID = fishingEvent.ID;
            int washingID = fishingEvent.RedirectID;
            if (washingID < 0) return null;
            EventWashing eventWashing = m_TbEventWashing.GetOrDefault(washingID);
            if (eventWashing == null) return null;
            int stageCount = eventWashing.StageList.Count;
            if (stageCount == 0) return null;
            int stageIndex = 0;
            int stageID = eventWashing.StageList[stageIndex];
            EventWashingStage eventWashingStage = m_TbEventWashingStage.GetOrDefault(stageID);
            if (eventWashingStage == null) return null;
            int stepCount = eventWashingStage.StepList.Count;
            if (stepCount == 0) return null;
            int stepIndex = 0;
            int stepID = eventWashingStage.StepList[stepIndex];
            EventWashingStep eventWashingStep = m_TbEventWashingStep.GetOrDefault(stepID);
            
            int token = m_DefaultToken;

            if (m_WashingData != null)
            {
                // Local PlayerPrefs keys registered by the old data are deleted before the data is
                // replaced.
                m_WashingData.ClearAllLocalData();
            }
            // Starting tokens come from the event's welcome gift and replace the default assigned
            // just above.
            token = fishingEventData.GetInitWelcomeGift(eventID);
            
            m_WashingData = new EventWashingData();

            m_WashingData.EventID = eventID;
            m_WashingData.WashingID = washingID;
            m_WashingData.StageID = stageID;
            m_WashingData.StageIndex = stageIndex;
            m_WashingData.StageCount = stageCount;
            m_WashingData.StepID = stepID;
            m_WashingData.StepIndex = stepIndex;
            m_WashingData.StepCount = stepCount;
            m_WashingData.StepItems.Clear();

            m_WashingData.StepEnergyConsume = eventWashingStep.EnergyConsume;

            m_WashingData.Percent = 0.0f;
            m_WashingData.OmitPercent = 0.0f;
            m_WashingData.IsOver = false;
            m_WashingData.Token = token;

            m_WashingData.ConsumedToken = 0;

            m_WashingData.IsAllGameOver = false;
            // Transition data is saved even when isSyncData is false; only the server upload is
            // optional.
            fishingEventData.SaveTransitionData(m_WashingData.EventID,m_WashingData.Token);

            if (isSyncData)
                SyncData();      // 立即同步到服务器
            
            return eventWashingStep;
        }

        /// <summary>
        /// 有没有前一步活动  -  洗游艇
        /// </summary>
        /// <returns></returns>
        public bool HavePreEventStep()
        {
            // True once the player is past the first step of the first stage.
            if (m_WashingData == null) return false;
            if (m_WashingData.StageIndex > 0) return true;
            if (m_WashingData.StepIndex > 0) return true;
            return false;
        }
        
        /// <summary>
        /// 有没有下一步活动  -  洗游艇
        /// </summary>
        /// <returns></returns>
        public bool HaveNextEventStep()
        {
            if (m_WashingData == null) return false;
            // Either a later stage or a later step in the current stage counts. With StageCount 2
            // and StepCount 3, stage index 1 and step index 0 still has a next step.
            if (m_WashingData.StageIndex < m_WashingData.StageCount - 1) return true;
            if (m_WashingData.StepIndex < m_WashingData.StepCount - 1) return true;
            return false;
        }

        /// <summary>
        /// 前往下一步活动  -  洗游艇
        /// </summary>
        /// <returns></returns>
        public cfg.EventWashingStep GetNextEventStep(bool isSyncData = true)
        {
            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = fishingEventData.GetEventByTypeAndSubType((int)EFishingSchemeType.FishingSchemaHomeWashBoat, 4, m_IsCheckCondition);
            if (fishingEvent == null) return null;
            int eventID = fishingEvent.ID;
            int washingID = fishingEvent.RedirectID;
            if (washingID < 0) return null;

            // A washing ID that changed on the server starts the event over from its first step
            // instead of advancing. This line reads m_WashingData, so data must exist before the
            // call.
            if (washingID != m_WashingData.WashingID)
            {
                // 本地活动ID与服务器ID不一致
                return GetFreshEventStep(true);
            }

            EventWashing eventWashing = m_TbEventWashing.GetOrDefault(washingID);
            if (eventWashing == null) return null;
            
            // At the last step of the last stage, returns null without changing anything.
            if (!HaveNextEventStep()) return null;

            // Advances within the current stage first, then to step 0 of the next stage. For
            // example, at stage 0 on step index 2 of 3, the next call moves to stage 1, step 0.
            if (m_WashingData.StepIndex < m_WashingData.StepCount - 1)
            {
                m_WashingData.StepIndex += 1;
            }
            else
            {
                m_WashingData.StageIndex += 1;
                m_WashingData.StepIndex = 0;
            }

            int stageIndex = m_WashingData.StageIndex;
            // Counts and IDs are read from the tables again, because the new stage may hold a
            // different number of steps.
            int stageCount = eventWashing.StageList.Count;
            int stageID = eventWashing.StageList[stageIndex];
            EventWashingStage eventWashingStage = m_TbEventWashingStage.GetOrDefault(stageID);
            if (eventWashingStage == null) return null;

            int stepIndex = m_WashingData.StepIndex;
            int stepCount = eventWashingStage.StepList.Count;
            int stepID = eventWashingStage.StepList[stepIndex];
            EventWashingStep eventWashingStep = m_TbEventWashingStep.GetOrDefault(stepID);

            m_WashingData.EventID = eventID;
            m_WashingData.WashingID = washingID;
            m_WashingData.StageID = stageID;
            m_WashingData.StageIndex = stageIndex;
            m_WashingData.StageCount = stageCount;
            m_WashingData.StepID = stepID;
            m_WashingData.StepIndex = stepIndex;
            m_WashingData.StepCount = stepCount;
            m_WashingData.StepItems.Clear();

            m_WashingData.StepEnergyConsume = eventWashingStep.EnergyConsume;

            m_WashingData.Percent = 0.0f;
            m_WashingData.OmitPercent = 0.0f;
            m_WashingData.IsOver = false;

            // Per-step progress restarts while Token is kept, so unused tokens carry into the next
            // step.
            m_WashingData.ConsumedToken = 0;
            
            if (isSyncData)
                SyncData();     // 立即同步到服务器

            return eventWashingStep;
        }

        /// <summary>
        /// 获取当前的EventWashingStep数据<br/>
        /// 获取得到的数据有效情况 - 游戏业务关卡ID没有改变的时候
        /// </summary>
        public cfg.EventWashingStep GetCurrentEventStep()
        {
            FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
            FishingEvent fishingEvent = fishingEventData.GetEventByTypeAndSubType((int)EFishingSchemeType.FishingSchemaHomeWashBoat, 4, m_IsCheckCondition);
            if (fishingEvent == null) return null;
            int eventID = fishingEvent.ID;
            int washingID = fishingEvent.RedirectID;
            if (washingID < 0) return null;

            // This also requires existing data. A changed event or washing ID rebuilds progress
            // from the first step; otherwise the stored StepID is looked up in the table.
            if (eventID != m_WashingData.EventID || washingID != m_WashingData.WashingID)
            {
                // 本地活动ID与服务器ID不一致
                return GetFreshEventStep(true);
            }

            return m_TbEventWashingStep.GetOrDefault(m_WashingData.StepID);
        }
        #endregion
    }
}

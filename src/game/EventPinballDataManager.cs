/*
 * Holds the pinball event's saved EventPinballData plus per-round state that is never saved:
 * temporary score, tokens spent this round, bonus progress, trigger count and the multiplier
 * index. Init must run first, because it loads the event tables that creating data, rolling
 * landing points and reading rewards all rely on. Data comes from GetDataFromServer or
 * GetFreshPinballData, and ActivateEvent, FixPinballData, GetNextPinballData and ContinueGame
 * check it against the active event. Each token change refreshes the red point, publishes a notice
 * and saves the whole object to PlayFab user data. A round starts with InitGameRound, spends
 * tokens through ConsumeTemporaryTokensDefault, collects score with AddTemporaryScore and ends
 * with SyncTemporaryData.
 */
using System;
using System.IO;
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using Newtonsoft.Json;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 弹射游戏数据管理器
    /// </summary>
    public class EventPinballDataManager
    {
        /// <summary>是否检查活动条件</summary>
        private bool m_IsCheckCondition = true;
        /// <summary>弹射游戏是否同步纪录</summary>
        private bool m_IsSyncData = true;
        /// <summary>作为默认代币数</summary>
        private int m_DefaultToken;
        /// <summary>总奖励</summary>
        private int m_BonusResponseNumber = 10;
        /// <summary>当前累积奖励</summary>
        private int m_CumulativeResponseNumber = 0;
        /// <summary>累积的弹射次数</summary>
        private int m_AccumulatedTriggerCount = 0;

        #region 总奖励

        /// <summary>
        /// Write-only target for the bonus progress, 10 by default; IsAddScoreValid and
        /// GetBonusResponseRatio compare the cumulative count against it.
        /// </summary>
        public int BonusResponseNumber { set => m_BonusResponseNumber = value; }

        public int CumulativeResponseNumber
        {
            get => m_CumulativeResponseNumber;
            // Every assignment publishes the progress notice, even when the value is unchanged, so
            // the reset to 0 in ClearTemporaryData also refreshes the circular progress display.
            set
            {
                m_CumulativeResponseNumber = value;
                FishingPinballAct.Publish<EventPinballUpdateBonusCircularProgress>(new EventPinballUpdateBonusCircularProgress(), null);
            }
        }

        public bool IsAddScoreValid()
        {
            // With the default target of 10, counts 0 to 9 give true and 10 or more give false.
            return m_CumulativeResponseNumber < m_BonusResponseNumber;
        }

        /// <summary>
        /// 获取累积的达标比率
        /// </summary>
        /// <returns></returns>
        public float GetBonusResponseRatio()
        {
            // A target of zero or less would divide by zero, so the ratio is 0; otherwise, for
            // example, 3 of 10 gives 0.3, and nothing clamps the result when the count passes the
            // target.
            if (m_BonusResponseNumber <= 0)
            {
                return 0;
            }
            else
            {
                return (m_CumulativeResponseNumber * 1.0f) / m_BonusResponseNumber;
            }
        }

        #endregion


        #region 累积的弹射次数

        /// <summary>
        /// Plain per-round counter; ClearTemporaryData sets it back to 0.
        /// </summary>
        public int AccumulatedTriggerCount { get => m_AccumulatedTriggerCount; set => m_AccumulatedTriggerCount = value; }


        #endregion

        // ---------------------------------------注释--Begin-------------------------------------
        // 代币数是玩家需要持有的数量，数量可以为0（总代币数就是m_pinballData.Token）
        // m_pinballData.ConsumedToken，属于临时变量，值有添加的时机点：代币消费后
        // m_pinballData.TotalConsumedToken，属于长期变量，值有添加的时机点：代币消费后
        // 临时分数，在一局弹射结束前是可以临时保存结果，可以通过 AddTemporaryScore 方法来增加临时分数。
        // 在一局弹射结束时，通过 SyncTemporaryScore 方法来同步到数据中（同增m_pinballData.TotalScores）。
        // ---------------------------------------注释--End---------------------------------------
        /// <summary>
        /// 获取当前持有的代币数量
        /// </summary>
        /// <returns></returns>
        public int GetToken()
        {
            // With no data loaded this reports 0 instead of reading a null object.
            if (m_PinballData != null)
            {
                return m_PinballData.Token;
            }
            return 0;
        }
        /// <summary>
        /// 增加代币数
        /// </summary>
        /// <param name="count">可以增减，算是消费代币（切记： 不是扣除，是加法，只是数量有正负之分）</param>
        public void AddToken(int count)
        {
            // count may be negative, which is how ConsumeTokens debits; when no data exists it is
            // created first and, if that still fails because no event is active, nothing is
            // changed or published.
            if (m_PinballData != null)
            {
                m_PinballData.Token += count;
            }
            else
            {
                // Fresh data starts at the welcome-gift token count and is already saved; count is
                // then added on top of it.
                GetFreshPinballData();
                if (m_PinballData == null)
                {
                    return;
                }
                else
                {
                    m_PinballData.Token += count;
                }
            }

            // The "Home.Pinball" red point follows the same rule as IsRedDotDisplayed: on only
            // while the token count is above zero.
            if (m_PinballData.Token > 0)
            {
                RedPointManager.Instance.SetRedPointState("Home.Pinball", true, 0);
            }
            else
            {
                RedPointManager.Instance.SetRedPointState("Home.Pinball", false, 0);
            }
            
            FishingPinballAct.Publish<EventPinballTokenUpdateData>(
                new EventPinballTokenUpdateData(),
                null);
            
            //活动数据更新
            GContext.container.Resolve<FishingEventData>(null).SaveTransitionData(m_PinballData.EventID,
                m_PinballData.Token);
            
            // Each token change saves the whole serialized data object, unless m_IsSyncData is
            // false.
            SyncData();
        }

        /// <summary>
        /// 消费完代币
        /// </summary>
        /// <param name="count"></param>
        public bool ConsumeTokens(int count)
        {
            // ConsumeTokens gets its result from IsEnough and then debits. Example: with Token 50
            // and count 20, both ConsumedToken and TotalConsumedToken grow by 20 and AddToken(-20)
            // leaves Token at 30.
            bool isEnough = IsEnough(count);
            if (!isEnough)
            {
                return false;
            }
            // IsEnough returned true, so m_PinballData is not null here. The spend is recorded
            // before AddToken saves, so the save includes it.
            m_PinballData.ConsumedToken += count;
            m_PinballData.TotalConsumedToken += count;

            AddToken(-count);
            return isEnough;
        }

        /// <summary>
        /// 检测代币是否充足
        /// </summary>
        /// <param name="spend"></param>
        /// <returns></returns>
        public bool IsEnough(int spend)
        {
            if (m_PinballData == null)
            {
                return false;
            }

            // Spending everything is allowed: Token 30 with spend 30 gives true, and spend 31
            // gives false.
            return m_PinballData.Token - spend >= 0;
        }
        /// <summary>
        /// 清除临时数据
        /// </summary>
        public void ClearTemporaryData()
        {
            // Resets only in-memory round state and never touches m_PinballData, so it works with
            // no data loaded; setting CumulativeResponseNumber through the property also publishes
            // the progress notice.
            m_IsMultipleMax = false;
            CumulativeResponseNumber = 0;
            AccumulatedTriggerCount = 0;
            ClearTemporaryScore();
            ClearTemporaryConsumedToken();
        }
        /// <summary>
        /// 同步临时数据集到数据里
        /// </summary>
        public void SyncTemporaryData()
        {
            // Adds the round's score to TotalScores but does not call SyncData, so the total is
            // saved only by the next save, such as a token change.
            SyncTemporaryScore();
            SyncTemporaryTokens();
        }

        #region 临时分数操作

        /// <summary>
        /// 临时分数
        /// </summary>
        private int m_TemporaryScore = 0;

        public int TemporaryScore => m_TemporaryScore;
        /// <summary>
        /// 清除临时分数
        /// </summary>
        public void ClearTemporaryScore()
        {
            m_TemporaryScore = 0;
        }

        /// <summary>
        /// 添加临时分数
        /// </summary>
        /// <param name="score"></param>
        public void AddTemporaryScore(int score)
        {
            // The score may be negative, which lowers the running total.
            m_TemporaryScore += score;
        }

        public void MultiplyTemporaryScore(int multiple)
        {
            // Example: 15 multiplied by 3 gives 45, and a multiple of 0 wipes the round's score;
            // nothing here caps the value with MultipleMax.
            m_TemporaryScore *= multiple;
        }

        /// <summary>
        /// 与本局的分数数据同上
        /// </summary>
        public void SyncTemporaryScore()
        {
            // Zero or negative round scores never reduce TotalScores. m_TemporaryScore is not
            // cleared here, so a second call adds it again unless ClearTemporaryScore runs between
            // calls.
            if (m_TemporaryScore > 0)
            {
                m_PinballData.TotalScores += m_TemporaryScore;
            }
        }
        #endregion

        #region 临时消费钻石操作

        /// <summary>
        /// 临时消费的钻石数
        /// </summary>
        private int m_TemporaryConsumedToken = 0;

        /// <summary>
        /// 返回临时消费的钻石到钻石数据中
        /// </summary>
        public void ReturnConsumedToken()
        {
            // Refunds the round's spend through AddToken, which updates the red point, publishes
            // and saves. It neither clears m_TemporaryConsumedToken nor lowers ConsumedToken or
            // TotalConsumedToken, so ClearTemporaryConsumedToken must follow to keep a second call
            // from refunding again.
            AddToken(m_TemporaryConsumedToken);
        }

        /// <summary>
        /// 临时消费的钻石数量
        /// </summary>
        public int TemporaryConsumedToken => m_TemporaryConsumedToken;
        /// <summary>
        /// 清除临时消费钻石
        /// </summary>
        public void ClearTemporaryConsumedToken()
        {
            m_TemporaryConsumedToken = 0;
        }

        /// <summary>
        /// 消费默认的游戏次数
        /// </summary>
        /// <returns></returns>
        public bool ConsumeTemporaryTokensDefault()
        {
            EventPinballMain curEventPinballMain = GetCurrentEventPinballMain();
            int mag = GetCurMagnification();
            // Cost is the table's SpinRequire times the current multiplier. Example: SpinRequire 5
            // at multiplier 3 costs 15 tokens.
            return ConsumeTemporaryTokens(curEventPinballMain.SpinRequire * mag);
        }

        /// <summary>
        /// 临时消费的钻石数量
        /// </summary>
        /// <returns></returns>
        public bool ConsumeTemporaryTokens(int count)
        {
            // The check is repeated before ConsumeTokens so that the round total grows only when
            // the debit will succeed.
            bool isEnough = IsEnough(count);
            if (!isEnough)
            {
                return false;
            }
            
            ConsumeTokens(count);

            // Tracked separately from the saved ConsumedToken so that ReturnConsumedToken knows
            // how much to refund.
            m_TemporaryConsumedToken += count;

            //消费后的代币 更新  
            FishingPinballAct.Publish<EventPinballTokenUpdateData>(
                new EventPinballTokenUpdateData(),
                null);

            return isEnough;
        }

        /// <summary>
        /// 与本局的钻石数据同上
        /// </summary>
        public void SyncTemporaryTokens()
        {
        }

        #endregion

        #region 倍数 MagnificationList操作

        /// <summary>
        /// Cleared by ClearTemporaryData; only callers outside this class set it to true.
        /// </summary>
        private bool m_IsMultipleMax = false;
        public bool IsMultipleMax { get => m_IsMultipleMax; set => m_IsMultipleMax = value; }
        /// <summary>
        /// 重置倍数滚到那个倍数会回到拉霸的默认指数
        /// </summary>
        public void ResetMagnification()
        {
            // Keeps the current multiplier when it is affordable. Otherwise it scans from the last
            // entry down and takes the first affordable one, falling back to index 0. Example:
            // list [1,2,5], SpinRequire 10, Token 25, index 2 costs 50, so the scan rejects i=2,
            // accepts i=1 (cost 20) and selects index 1.
            EventPinballMain curEventPinballMain = GetCurrentEventPinballMain();
            int curValue = GetCurMagnification();
            if (!IsEnough(curEventPinballMain.SpinRequire * curValue))
            {
                int count = m_PinballData.MagnificationList.Count;
                int index = 0;
                for (int i = count - 1; i >= 0; i--)
                {
                    int value = m_PinballData.MagnificationList[i];
                    if (IsEnough(curEventPinballMain.SpinRequire * value))
                    {
                        index = i;
                        break;
                    }
                }
                m_MagnificationListIndex = index;
            }
            // The reset notice is published whether or not the index changed.
            FishingPinballAct.Publish<EventPinballResetMagnification>(
                new EventPinballResetMagnification(),
                null);
        }

        /// <summary>
        /// 获取当前myEventPinballMain里面的List<int> 倍数<br/>
        /// 0指数逐
        /// </summary>
        /// <returns></returns>
        public int GetCurMagnification()
        {
            if(m_PinballData == null)
            {
                // With no data the multiplier is -1, and cost calculations multiply it into
                // SpinRequire.
                return -1;
            }
            return m_PinballData.MagnificationList[m_MagnificationListIndex];
        }
        /// <summary>
        /// 当前的倍数索引是否为最大
        /// </summary>
        /// <returns></returns>
        public bool IsMaxMagnification()
        {
            if(m_PinballData == null)
            {
                return false;
            }
            // True when the index points at the last multiplier, so the next scroll would wrap to
            // 0.
            return m_MagnificationListIndex == (m_PinballData.MagnificationList.Count - 1); 
        }

        /// <summary>
        /// Kept only in memory and not in EventPinballData, so after a restart it starts again at
        /// the first multiplier.
        /// </summary>
        private int m_MagnificationListIndex = 0;

        /// <summary>
        /// 滚倍数
        /// </summary>
        public void ScrollToTheNextMagnification()
        {
            // Steps forward by one and wraps to 0 past the end. If the next multiplier is
            // unaffordable it jumps straight back to 0 rather than trying further entries.
            // Example: list [1,2,5] at index 1 with 5 unaffordable gives index 0.
            if(m_PinballData == null)
            {
                return;
            }
            EventPinballMain curEventPinballMain = GetCurrentEventPinballMain();
            int count = m_PinballData.MagnificationList.Count;
            int index = m_MagnificationListIndex + 1;
            if(index >= count)
            {
                index = 0;
            }

            int value = m_PinballData.MagnificationList[index];
            if(IsEnough(curEventPinballMain.SpinRequire * value))
            {
                m_MagnificationListIndex = index;
            }
            else
            {
                m_MagnificationListIndex = 0;
            }
        }
        #endregion
        

        #region 奖励列表数据

        /// <summary>
        /// Returns the same list instance that InitRewardList refills, not a copy.
        /// </summary>
        public List<float> RewardList => m_RewardList;

        private List<float> m_RewardList = new List<float>();
        
        /// <summary>
        /// 初始化奖励列表
        /// </summary>
        public void InitRewardList()
        {
            // Cleared before refilling so that repeated Init calls do not duplicate entries; the
            // values are each reward row's SpinPoint, in table order.
            m_RewardList.Clear();
            int count = m_TbEventPinballReward.DataList.Count;
            for (int i = 0; i < count; i++)
            {
                EventPinballReward eventPinballReward = m_TbEventPinballReward.DataList[i];
                m_RewardList.Add(eventPinballReward.SpinPoint);
            }
        }
        #endregion
        
        /// <summary>
        /// 开启活动
        /// </summary>
        /// <param name="fishingEvent"></param>
        public void ActivateEvent(FishingEvent fishingEvent)
        {
            // A null event is ignored. After loading the tables, existing data is checked against
            // the active event, and FixPinballData may drop it to null without creating new data;
            // only when no data exists is fresh data created.
            if (fishingEvent == null)
            {
                return;
            }
            if (!Init())
            {
                return;
            }

            if (m_PinballData == null)
            {
                GetFreshPinballData();
            }
            else
            {
                FixPinballData();
            }
        }

        /// <summary>
        /// 从服务器/本地拿到json数据反序给构对象
        /// </summary>
        public void GetDataFromServer(string json)
        {
            // An empty string leaves the current data untouched. A parse failure is swallowed and
            // returns before Init, so the tables are loaded only after a successful parse that
            // replaced m_PinballData.
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            else
            {
                try
                {
                    m_PinballData = JsonConvert.DeserializeObject<EventPinballData>(json);
                }
                catch (Exception)
                {
                    return;
                }
                Init();
            }
        }

        /// <summary>
        /// 检查内存数据与活动数据（表）是否正常
        /// </summary>
        /// <returns> 0：正常</returns>
        public int FixPinballData()
        {
            // Returns 0 on every path; the data is cleared when no active event is found, when its
            // RedirectID is negative, or when the event or main-table id differs from the stored
            // one.
            if (m_PinballData == null)
            {
                return 0;
            }
            //检查活动开启情况：活动是否正常开启
            FishingEvent fishingEvent = GContext.container.Resolve<FishingEventData>(null).GetEventByTypeAndSubType(4, 6, m_IsCheckCondition);

            if (fishingEvent == null)
            {
                return ClearData();
            }

            // The event's RedirectID is used as the key into the pinball main table.
            int eventId = fishingEvent.ID;
            int eventPinballMainId = fishingEvent.RedirectID;

            if(eventPinballMainId < 0)
            {
                return ClearData();
            }
            else
            if (eventId != m_PinballData.EventID || eventPinballMainId != m_PinballData.PinballMainID)
            {
                return ClearData();
            }
            return 0;
        }

        #region 其他游戏信息 --begin

        /// <summary>
        /// 剩余时间
        /// </summary>
        public TimeSpan RemainingTime => DateTime.Parse((m_Tables.TbFishingEvent[m_PinballData.EventID].TimeDefinition as LimitedTime).EndTime) - ZZTimeHelper.UtcNow();


        #endregion --end

        #region 数据更换

        /// <summary>
        /// 清除弹射数据
        /// </summary>
        /// <returns></returns>
        public int ClearData()
        {
            // Empties the data's lists and drops the reference without calling SyncData, so the
            // saved copy stays until the next save.
            if (m_PinballData == null)
            {
                return 0;
            }
            m_PinballData.Clear();
            m_PinballData = null;

            return 0;
        }

        /// <summary>
        /// 刷新数据：执行第一局游戏时调用，有未结束第一局游戏也会删除（放弃旧数据）
        /// </summary>
        /// <returns></returns>
        public EventPinballMain GetFreshPinballData()
        {
            //检查活动情况：活动是否正常开启
            FishingEvent fishingEvent = GContext.container.Resolve<FishingEventData>(null).GetEventByTypeAndSubType(4, 6, m_IsCheckCondition);
            // Returns null, leaving any old data intact, when no event is active, its RedirectID
            // is negative or the main-table row is missing. Past those checks, old data is
            // discarded even if a round was unfinished.
            if (fishingEvent == null)
            {
                return null;
            }
            int eventId = fishingEvent.ID;
            int eventPinballMainId = fishingEvent.RedirectID;
            if (eventPinballMainId < 0)
            {
                return null;
            }
            EventPinballMain eventPinballMain = m_TbEventPinballMain.GetOrDefault(eventPinballMainId);
            if (eventPinballMain == null)
            {
                return null;
            }

            // This m_DefaultToken value is replaced a few lines below by the event's welcome gift.
            int tToken = m_DefaultToken;
            
            if (m_PinballData != null)
            {
                m_PinballData.Clear();
            }
            m_PinballData = null;

            tToken = GContext.container.Resolve<FishingEventData>(null).GetInitWelcomeGift(eventId);

            m_PinballData = new EventPinballData();

            m_PinballData.EventID = eventId;
            m_PinballData.PinballMainID = eventPinballMainId;
            m_PinballData.Force = 0;
            m_PinballData.SpinPoint = 0;
            m_PinballData.Scores = 0;
            m_PinballData.Multiple = 0;
            m_PinballData.IsOver = false;
            m_PinballData.Token = tToken;
            m_PinballData.ConsumedToken = 0;
            m_PinballData.TotalConsumedToken = 0;
            m_PinballData.TotalScores = 0;
            m_PinballData.Round = 0;
            m_PinballData.LuckyValue = eventPinballMain.InitialLuck;

            m_PinballData.RewardIndex = 0;
            // The last index of the reward table; the table must hold at least one row, or the
            // reward lookups below fail.
            m_PinballData.RewardMaxIndex = m_TbEventPinballReward.DataList.Count - 1;

            EventPinballReward curEvent = GetEventPinballReward(m_PinballData.RewardIndex);
            m_PinballData.CurDropID = curEvent.DropID;
            EventPinballReward maxEvent = GetEventPinballReward(m_PinballData.RewardMaxIndex);
            m_PinballData.FinalDropID = maxEvent.DropID;

            // The fresh object's list starts empty, so it ends up holding exactly the table's
            // SpinMag values in order.
            m_PinballData.MagnificationList.AddRange(eventPinballMain.SpinMag.ToArray());
            
            // 保存一份用于免登奖励数据
            GContext.container.Resolve<FishingEventData>(null).SaveTransitionData(m_PinballData.EventID,
                m_PinballData.Token);

            // Rolls the first landing point and adjusts luck before the first save, so SpinPoint
            // is set when the data is stored.
            UpdateLuckyValueAndWeight();
            
            //活动第1次弹射数据要清理引导
			GContext.container.Resolve<GuideDataCenter>(null).ClearGuide("");

            SyncData();

            return eventPinballMain;
        }

        /// <summary>
        /// 下一次弹射数据，第二次第三次第四次.......次 这里会检测是否开启了新活动来更新活动数据（不放弃旧数据）
        /// </summary>
        /// <returns></returns>
        public EventPinballMain GetNextPinballData()
        {
            //检查活动情况：活动是否正常开启
            FishingEvent fishingEvent = GContext.container.Resolve<FishingEventData>(null).GetEventByTypeAndSubType(4, 6, m_IsCheckCondition);
            // Precondition: m_PinballData must already exist, because its ids are read without a
            // null check. A changed event or main id switches to fresh data instead of reusing old
            // data.
            if (fishingEvent == null)
            {
                return null;
            }
            int eventId = fishingEvent.ID;
            int eventPinballMainId = fishingEvent.RedirectID;
            if (eventPinballMainId < 0)
            {
                return null;
            }
            //检查内存数据与活动数据（表）是否正常
            if (eventId != m_PinballData.EventID || eventPinballMainId != m_PinballData.PinballMainID)
            {
                return GetFreshPinballData();
            }

            EventPinballMain eventPinballMain = m_TbEventPinballMain.GetOrDefault(eventPinballMainId);
            if (eventPinballMain == null)
            {
                return null;
            }

            m_PinballData.EventID = eventId;
            m_PinballData.PinballMainID = eventPinballMainId;
            m_PinballData.IsOver = false;
            // Only the per-round spend is reset; TotalConsumedToken, TotalScores, Token and luck
            // carry over between rounds.
            m_PinballData.ConsumedToken = 0;

            // Each round rolls a new landing point from the current luck before saving.
            UpdateLuckyValueAndWeight();

            SyncData();

            return eventPinballMain;
        }

        /// <summary>
        /// 继续未完成的游戏（游戏界面再存在，返回稍后玩），每次打开大厅弹射入口时调用检测
        /// </summary>
        /// <returns></returns>
        public EventPinballMain ContinueGame()
        {
            // Missing data, or data from a different event, is replaced with fresh data. When the
            // data matches, nothing is changed or saved and only the table row is returned.
            if (m_PinballData == null)
            {
                return GetFreshPinballData();
            }

            FishingEvent fishingEvent = GContext.container.Resolve<FishingEventData>(null).GetEventByTypeAndSubType(4, 6, m_IsCheckCondition);
            if (fishingEvent == null)
            {
                return null;
            }
            int eventId = fishingEvent.ID;
            int eventPinballMainId = fishingEvent.RedirectID;
            if (eventPinballMainId < 0)
            {
                return null;
            }
            if (eventId != m_PinballData.EventID || eventPinballMainId != m_PinballData.PinballMainID)
            {
                return GetFreshPinballData();
            }
            EventPinballMain eventPinballMain = m_TbEventPinballMain.GetOrDefault(eventPinballMainId);
            if (eventPinballMain == null)
            {
                return null;
            }
            return eventPinballMain;
        }

        #endregion

        #region 点数及幸运值

        /// <summary>
        /// 根据幸运值关联权重决定点数，发射角度
        /// </summary>
        public EventPinballPoint UpdateLuckyValueAndWeight()
        {
            // Builds a running total of weights, each being Weight + luck × LuckParameter, then
            // picks a random value in 0 to that total and binary-searches for the row it falls in.
            // Example: luck 0 and weights 10, 20, 30 give [10,30,60]; a seed of 25 picks row 1.
            // The cumulative list is stored in m_PointWeightList.
            if (m_TbEventPinballPoint == null)
            {
                return null;
            }
            m_PointWeightList.Clear();
            
            float luckyValue = m_PinballData.LuckyValue;
            int count = m_TbEventPinballPoint.DataList.Count;
            float weight = 0;
            for (int i = 0; i < count; i++)
            {
                EventPinballPoint eventPinballPoint = m_TbEventPinballPoint.DataList[i];
                float current = eventPinballPoint.Weight + luckyValue * eventPinballPoint.LuckParameter;
                weight += current;
                float w = weight;
                m_PointWeightList.Add(w);
            }

            float seed = UnityEngine.Random.Range(0, weight);

            int index = FindInsertionIndex(m_PointWeightList, seed);
            EventPinballPoint hitPoint = m_TbEventPinballPoint.DataList[index];
            // If adding DeltaLuck could reach float.MaxValue, luck restarts at 0 instead of
            // overflowing.
            if(float.MaxValue - hitPoint.DeltaLuck <= m_PinballData.LuckyValue)
            {
                m_PinballData.LuckyValue = 0;
            }
            else
            {
                m_PinballData.LuckyValue += hitPoint.DeltaLuck;
                // A negative DeltaLuck lowers luck but never below 0.
                if (m_PinballData.LuckyValue < 0)
                {
                    m_PinballData.LuckyValue = 0;
                }
            }

            // GetRandomForce later uses the stored SpinPoint as the lookup key in the point table.
            m_PinballData.SpinPoint = hitPoint.SpinPoint;
            return hitPoint;
        }

        /// <summary>
        /// For an ascending running-total list, finds the index of the first entry strictly greater
        /// than target. Example with [10,30,60]: target 5 gives 0, 25 gives 1, 30 gives 2, and 60
        /// or more gives -1; null or empty input logs an error and gives -1.
        /// </summary>
        public int FindInsertionIndex(List<float> sortedList, float target)
        {
            if (sortedList == null || sortedList.Count == 0)
            {
                Debug.LogError("---- EventPinballDataManager->FindInsertionIndex 数组为空");
                return -1;
            }

            if (target < sortedList[0])
            {
                return 0;
            }
            if (target >= sortedList[sortedList.Count - 1])
            {
                return -1;
            }

            int left = 0;
            int right = sortedList.Count - 1;
            int result = -1;
            while(left <= right)
            {
                // Computing mid this way keeps left + right from overflowing.
                int mid = left + (right - left)/2;
                if (sortedList[mid] > target)
                {
                    // A target equal to the previous entry fails the strict test here, so the
                    // search moves left and the other branch resolves it. Example: [10,10,30] with
                    // target 10 gives 2, which skips a zero-weight row.
                    if (mid > 0 && target > sortedList[mid - 1] && target < sortedList[mid])
                    {
                        result = mid;
                        break;
                    }
                    else
                    {
                        right = mid - 1;
                    }
                }
                else
                {
                    // Here target is at least sortedList[mid], so the answer is mid + 1 when the
                    // next entry is larger.
                    if (mid < sortedList.Count - 1 && target >= sortedList[mid] && target < sortedList[mid + 1])
                    {
                        result = mid + 1;
                        break;
                    }
                    else
                    {
                        left = mid + 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取力度
        /// </summary>
        /// <returns></returns>
        public float GetRandomForce(float ratio)
        {
            // The point row is found by the stored SpinPoint. ratio selects a force list: up to
            // 0.25 is Lv1, up to 0.5 is Lv2, up to 0.75 is Lv3, and above that is Lv4 (for
            // example, 0.6 gives Lv3). An entry is then picked uniformly, since the integer
            // Random.Range excludes count. Each list must be non-empty.
            EventPinballPoint curPoint = m_TbEventPinballPoint.GetOrDefault(m_PinballData.SpinPoint);
            List<float> list = null;
            if (ratio <= 0.25f)
            {
                list = curPoint.ForceLv1;
            }
            else if (ratio <= 0.5f)
            {
                list = curPoint.ForceLv2;
            }
            else if (ratio <= 0.75f)
            {
                list = curPoint.ForceLv3;
            }
            else
            {
                list = curPoint.ForceLv4;
            }
            int count = list.Count;
            int index = UnityEngine.Random.Range(0, count);
            float force = list[index];
            return force;
        }

        /// <summary>
        /// 初始化弹射游戏一局(作为入口调用) 
        /// </summary>
        public void InitGameRound()
        {
            // Entry point for a round. Precondition: data must be loaded, since Force is written
            // directly. Force and Multiple are zeroed in memory only, with no save.
            ResetMagnification();
            ClearTemporaryData();
            m_PinballData.Force = 0;
            PinballData.Multiple = 0;
        }

        #endregion


        #region 表相关

        public EventPinballMain GetCurrentEventPinballMain()
        {
            // With no data this creates and saves fresh data, and returns null when no event is
            // active; callers such as the cost and UI methods use the result without a null check.
            if (m_PinballData == null)
            {
                return GetFreshPinballData();
            }

            return m_TbEventPinballMain.GetOrDefault(m_PinballData.PinballMainID);
        }

        /// <summary>
        /// 获取表数据EventPinballReward
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EventPinballReward GetEventPinballReward(int index)
        {
            // Indexes the table list directly; any index outside 0 to RewardMaxIndex throws.
            return m_TbEventPinballReward.DataList[index];
        }

        #endregion

        #region 设置本地存储数据

        /// <summary>
        /// Scopes local keys by event and main id. Example: event 12, main 3 and key "seen" give
        /// "12-3-seen"; with no data the bare key is used, so such values are shared across events.
        /// </summary>
        public string GetSaveKey(string key)
        {
            if (m_PinballData == null)
            {
                return key;
            }
            return m_PinballData.EventID + "-" + m_PinballData.PinballMainID + "-" + key;
        }

        public bool HasSaveKey(string key)
        {
            return PlayerPrefs.HasKey(GetSaveKey(key));
        }

        public void SaveData(string key, string value)
        {
            PlayerPrefs.SetString(GetSaveKey(key), value);
            // Flushes PlayerPrefs to disk right after each write.
            PlayerPrefs.Save();
        }
        #endregion

        /// <summary>
        /// 是否展示红点
        /// </summary>
        /// <returns></returns>
        public bool IsRedDotDisplayed()
        {
            if (m_PinballData == null)
            {
                return false;
            }
            // Same rule as the red point set in AddToken.
            return m_PinballData.Token > 0;
        }

        #region 界面数据

        public void ClearUIData()
        {
            // Dropping the caches makes the next GetUIPanel or GetInfoPanel rebuild from the
            // current main-table row.
            m_UIPanel = null;
            m_InfoPanel = null;
        }

        public void InitUIData()
        {
            // Fills both caches up front; each getter builds its value only once.
            GetUIPanel();
            GetInfoPanel();
        }
        
        private UIType m_UIPanel;
        private UIType m_InfoPanel;
    
        public UIType GetUIPanel()
        {
            // Built once from the main-table row; it stays cached across data changes until
            // ClearUIData runs.
            if (m_UIPanel == null)
            {
                EventPinballMain eventPinballMain = GetCurrentEventPinballMain();
                m_UIPanel = new UIType(eventPinballMain.UIPanel);
            }
            return m_UIPanel;
        }

        public UIType GetInfoPanel()
        {
            if (m_InfoPanel == null)
            {
                EventPinballMain eventPinballMain = GetCurrentEventPinballMain();
                m_InfoPanel = new UIType(eventPinballMain.InfoPanel);
            }
            return m_InfoPanel;
        }
        #endregion

        /// <summary>
        /// Returns the live object, so changes made by callers affect what SyncData saves.
        /// </summary>
        public EventPinballData PinballData { get => m_PinballData; }

        #region 数据操作

        public bool Init()
        {
            // Always returns true, even when Tables cannot be resolved. The simulator flag is
            // written through the field, so no mode notice is published.
            InitTables();
            m_IsSimulatorMode = false;
            return true;
        }

        private void InitTables()
        {
            // When Tables is missing, the table fields keep whatever values they held before.
            m_Tables = GContext.container.Resolve<Tables>(null);
            if(m_Tables == null)
            {
                return;
            }
            m_TbEventPinballMain = m_Tables.TbEventPinballMain;
            m_TbEventPinballPoint = m_Tables.TbEventPinballPoint;
            m_TbEventPinballReward = m_Tables.TbEventPinballReward;

            // The reward list is rebuilt on every successful table load.
            InitRewardList();
        }

        public void SyncData()
        {
            // m_IsSyncData starts true, and nothing in this class changes it.
            if (!m_IsSyncData)
            {
                return;
            }
            // The whole data object is serialized as JSON and stored under the config's save key.
            PlayFabMgr.Instance.UpdateUserDataValue(EventPinballConfig.SAVE_DATA_KEY, JsonConvert.SerializeObject(m_PinballData), true);
        }
        #endregion

        #region 数据变量
        private cfg.Tables m_Tables;
        /// <summary>
        /// 活动主表
        /// </summary>
        private TbEventPinballMain m_TbEventPinballMain;
        /// <summary>
        /// 点数表
        /// </summary>
        private TbEventPinballPoint m_TbEventPinballPoint;
        /// <summary>
        /// 奖励表
        /// </summary>
        private TbEventPinballReward m_TbEventPinballReward;
        /// <summary>
        /// 游戏数据
        /// </summary>
        private EventPinballData m_PinballData;
        /// <summary>
        /// 权重列表
        /// </summary>
        public List<float> m_PointWeightList = new List<float>();
        #endregion

        #region 操作模式
        /// <summary>
        /// A public field next to the property; writing the field directly skips the notice the
        /// setter sends.
        /// </summary>
        public bool m_IsSimulatorMode = false;
        public bool IsSimulatorMode {
            get { 
                return m_IsSimulatorMode;
            }
            set
            {
                // Publishes only on a real change, so setting the same value twice sends one
                // notice.
                if (m_IsSimulatorMode != value)
                {
                    m_IsSimulatorMode = value;
                    FishingPinballAct.Publish(new EventPinballSyncOperatingModeData(){IsSimulatorMode = value}, null);
                }
            }
        }

        #endregion

        public string GetSaveFilepath(string filename)
        {
            // Builds a path under Unity's persistent data folder for the given file name.
            return Path.Combine(Application.persistentDataPath, filename);
        }
    }

}

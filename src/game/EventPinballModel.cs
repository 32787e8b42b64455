/*
 * EventPinballData is the state that the data manager serializes to JSON, saves and reloads: the
 * event ids it belongs to, tokens, scores, luck, the multiplier list and reward progress. The
 * remaining classes are message types for the game's publish-subscribe calls; the manager
 * publishes several of them through FishingPinballAct, and subscribers tell messages apart by
 * type. Many have no fields because the type itself is the whole message; the others carry the
 * values a subscriber needs, such as scores, force, ratios or display positions.
 */
using System.Collections.Generic;
using cfg;
using GameCore;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 弹球活动数据
    /// </summary>
    public class EventPinballData
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public int EventID { get; set; }
        /// <summary>
        /// 弹球活动主表ID
        /// </summary>
        public int PinballMainID { get; set; }
        /// <summary>
        /// 发射力度
        /// </summary>
        public float Force { get; set; }
        /// <summary>
        /// 落点值
        /// </summary>
        public int SpinPoint { get; set; }
        /// <summary>
        /// 得到的分数
        /// </summary>
        public int Scores { get; set; }
        /// <summary>
        /// 倍数
        /// </summary>
        public int Multiple { get; set; }
        /// <summary>
        /// 游戏是否已结束
        /// </summary>
        public bool IsOver { get; set; }
        /// <summary>
        /// 可用代币（钻石）
        /// </summary>
        public int Token { get; set; }
        /// <summary>
        /// 当局消耗钻石
        /// </summary>
        public int ConsumedToken { get; set; }
        /// <summary>
        /// 累积分数
        /// </summary>
        public int TotalScores { get; set; }
        /// <summary>
        /// 累积消费钻石
        /// </summary>
        public int TotalConsumedToken { get; set; }
        /// <summary>
        /// 当前游戏次数第几次
        /// </summary>
        public int Round { get; set; }
        /// <summary>
        /// 幸运值
        /// </summary>
        public float LuckyValue { get; set; }
        /// <summary>
        /// 倍数回到默认值列表
        /// </summary>
        public List<int> MagnificationList = new List<int>();
        /// <summary>
        /// 奖励当前索引进度
        /// </summary>
        public int RewardIndex { get; set; }
        /// <summary>
        /// 奖励奖池数量
        /// </summary>
        public int RewardMaxIndex { get; set; }

        /// <summary>
        /// 当前奖励掉落包ID
        /// </summary>
        public int CurDropID { get; set; }
        /// <summary>
        /// 奖励的最后一个掉落包ID
        /// </summary>
        public int FinalDropID { get; set; }
        
        /// <summary>
        /// The manager calls this before dropping the object, and a fresh instance is filled again
        /// from the table's SpinMag.
        /// </summary>
        public void Clear()
        {
            MagnificationList.Clear();
            ClearAllLocalData();
        }

        public void ClearAllLocalData()
        {
        }
    }
    
    
    /// <summary>
    /// Messages with no payload; the type alone is the signal.
    /// </summary>
    public class EventPinballSwitcherOpen 
    {
        
    }
    
    public class EventPinballSwitcherClose 
    {
        
    }

    #region 转盘进度条 Bonus 数据

    /// <summary>
    /// 能量箭头数据
    /// </summary>
    public class EventPinballEnergyArrowData
    {
        /// <summary>
        /// Energy value carried to subscribers of the energy arrow message.
        /// </summary>
        public float Energy;
    }

    /// <summary>
    /// 能量箭头状态还原数据
    /// </summary>
    public class EventPinballEnergyArrowRestoreData
    {
        
    }
    
    /// <summary>
    /// 累积总bonus的进度条的更新通知
    /// </summary>
    public class EventPinballUpdateBonusCircularProgress
    {
        
    }
    #endregion

    #region Token 钻石数据
    /// <summary>
    /// 钻石数量更新
    /// </summary>
    public class EventPinballTokenUpdateData
    {
        
    }
    #endregion

    #region 基础分数

    /// <summary>
    /// 基础分数文本
    /// </summary>
    public class EventPinballBasicScore
    {
        /// <summary>
        /// Score value carried to the basic score display.
        /// </summary>
        public int Score;
    }
    
    /// <summary>
    /// 基础分数文本
    /// </summary>
    public class EventPinballBasicScoreHideData
    {
        
    }
    
    /// <summary>
    /// 基础分数文本
    /// </summary>
    public class EventPinballBasicScoreShowData
    {
        
    }
    #endregion

    #region 倍数

    /// <summary>
    /// 重置倍数
    /// </summary>
    public class EventPinballResetMagnification
    {
        
    }
    #endregion

    #region 奖励数据

    /// <summary>
    /// 奖励数据
    /// </summary>
    public class EventPinballRewardUpdateData
    {
        /// <summary>
        /// Score total carried with the reward update.
        /// </summary>
        public int Scores;
    }

    /// <summary>
    /// 弹簧进度更新数据
    /// </summary>
    public class EventPinballSpringUpdateData
    {
        /// <summary>
        /// Spring progress value carried to subscribers.
        /// </summary>
        public float Ratio;
    }

    /// <summary>
    /// 能量箭头呼吸动效
    /// </summary>
    public class EventPinballPlayArrowBreathAnimData
    {
        
    }
    /// <summary>
    ///  能量箭头呼吸动效
    /// </summary>
    public class EventPinballStopArrowBreathAnimData
    {
        
    }

    /// <summary>
    /// 能量箭头亮灯动效
    /// </summary>
    public class EventPinballPlayLightOnAnimData
    {
        
    }

    #endregion

    #region 小球发射

    public class EventPinballResumePelletData
    {
        
    }
    
    public class EventPinballResetPelletStatusData
    {
        
    }
    
    public class EventPinballLaunchPelletData
    {
        /// <summary>
        /// Launch force for the pellet; the manager's GetRandomForce returns values drawn from the
        /// point table's force lists.
        /// </summary>
        public float Force;
    }

    #endregion

    #region BonusTip Message

    public class EventPinballShowPopupData
    {
        /// <summary>
        /// Score shown in the bonus popup, along with the bonus type and whether the maximum
        /// multiple was reached.
        /// </summary>
        public int Scores;
        public EventPinballBonusType BonusType;
        public bool IsMultipleMax;
    }
    
    public class EventPinballHidePopupData
    {
        
    }

    #endregion
    
    #region BonusTip Multiple Text
    public class EventPinballShowMultipleTextData
    {
        public EventPinballBonusType BonusType;
        /// <summary>
        /// World position where the multiple text appears, along with its tip text and score.
        /// </summary>
        public Vector3 Position;
        public string Tips;
        public int Scores;
        public bool IsMultipleMax;
    }
    #endregion

    #region 奖池条数据

    public class EventPinballRewardDisplayUpdateData
    {
        /// <summary>
        /// Reward bar update: the reward id and index, the score range to animate from FromScore to
        /// TargetScore, the level score, the matching ratios, and the drop id.
        /// </summary>
        public int RewardId;
        public int RewardIndex;
        public int FromScore;
        public int TargetScore;
        public int LevelScore;
        public float FromRatio;
        public float TargetRatio;
        public int DropId;
    }
    #endregion

    #region 自动模式、模拟器模式
    
    public class EventPinballSyncOperatingModeData
    {
        /// <summary>
        /// Set by the manager's IsSimulatorMode setter, which publishes this message only when the
        /// mode actually changes.
        /// </summary>
        public bool IsSimulatorMode;
    }

    #endregion

    #region Effect级别 Bonus 弹出框

    /// <summary>
    /// 隐藏倍数渐变动效
    /// </summary>
    public class EventPinballHideWidgetMultipleEffectData
    {
        
    }
    
    /// <summary>
    /// 隐藏倍数渐变动效 2
    /// </summary>
    public class EventPinballShowWidgetScoreEffect2Data
    {
        
    }
    
    /// <summary>
    /// 隐藏炮台上的小球
    /// </summary>
    public class EventPinballHideFiringPinData
    {
        
    }
    /// <summary>
    /// 显示炮台上的小球
    /// </summary>
    public class EventPinballShowFiringPinData
    {
        
    }

    /// <summary>
    /// 隐藏小球的光环旋转动画
    /// </summary>
    public class EventPinballHideCircularRotationalAnim
    {
        
    }
    /// <summary>
    /// 显示小球的光环旋转动画
    /// </summary>
    public class EventPinballShowCircularRotationalAnim
    {
        
    }
    /// <summary>
    /// 通知正在发射的小球变化状态
    /// </summary>
    public class EventPinballLaunchPelletStatusData
    {
        
    }
    /// <summary>
    /// 显示炮台上的小球
    /// </summary>
    public class EventPinballSetDummyPelletData
    {
        /// <summary>
        /// The pellet instance handed to subscribers.
        /// </summary>
        public PinballPellet Pellet;
    }
    #endregion
}

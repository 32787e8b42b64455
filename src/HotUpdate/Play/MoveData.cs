/*
 * Defines pooled movement data. MoveData is an active move with target positions or a path,
 * optional jumps along the way and an ended callback. MoveSyncData is a passive move sync, and
 * SMoveData is a summon's move. Each starts released, Awake marks it live when BehaviorFactory
 * hands it out, and Release resets fields and pushes it back to the pool. Server speeds are
 * integers divided by 50.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 主动移动行为数据
    /// </summary>
    public class MoveData :IBehaviorData
    {
        /// <summary>
        /// 移动速度
        /// </summary>
        public float speed = 6;
    
        /// <summary>
        /// Also set by SetServerSpeed but not reset by Release, so a pooled object keeps the last
        /// server base speed.
        /// </summary>
        public float baseSpeed = 6;
        
        /// <summary>
        /// 目标位置
        /// </summary>
        public UnityEngine.Vector2[] positions;
        
        /// <summary>
        /// 是否可被打断 当前行为是否要替换并替换为此行为
        /// </summary>
        public bool replaceAble = true;
        
        /// <summary>
        /// 当前行为是否要替换并替换为此行为
        /// </summary>
        public bool ReplaceAble => replaceAble;

        
        /// <summary>
        /// 在哪个地图
        /// </summary>
        public int mapId;
        
        /// <summary>
        /// 接近距离 
        /// </summary>
        public float spacing;

        /// <summary>
        /// 下一个跳跃位置 如果有的话
        /// </summary>
        public Vector2 position = Vector2.zero;
        
        /// <summary>
        /// 此次移动是否需要播放寻路特效
        /// </summary>
        public bool showXunluEffect = true;
        
        /// <summary>
        /// 移动结束的回调
        /// </summary>
        public Action<bool,object> endedCallback;
        
        /// <summary>
        /// Passed as the object argument whenever endedCallback is invoked.
        /// </summary>
        public object endedCallbackParam;
        
        /// <summary>
        /// 是否需要中断当前正在使用召唤技能
        /// </summary>
        public bool interrupt;

        /// <summary>
        /// 是否失效 失效原因 BehaviorInEffective
        /// </summary>
        public int inEffective;

        public int Type => BehaviorType.MOVE;

        public int State => StateType.Moving;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;
        
        /// <summary>
        /// 移动方向(移动时不重新计算方向 如果不是0向量 则不会计算方向并使用次方向)
        /// </summary>
        public Vector2 direction = Vector2.zero;
        
        /// <summary>
        /// 移动的路径
        /// </summary>
        public List<Vector2> path;
        
        public bool cutted;
        
        /// <summary>
        /// 沿途跳跃的段
        /// </summary>
        public List<JumpDB> jumps;

        public void SetServerSpeed(int value)
        {
            // Zero or negative values are logged and ignored, leaving both speeds as they were.
            if(value <= 0) {
                LogUtil.LogError("速度不能少于等于0");
                return;
            }
            // Worked case: a value of 300 gives 300 / 50 = 6, the default speed. Both speed and
            // baseSpeed take the result.
            baseSpeed = speed = value / 50f;
        }

        /// <summary>
        /// Marks the object live. BehaviorFactory calls this on every object it hands out, whether
        /// new or pooled.
        /// </summary>
        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            if (Released) return;
            // Restores speed to its default of 6 but leaves baseSpeed unchanged.
            speed = 6f;
            mapId = 0;
            spacing = 0f;
            replaceAble = true;
            positions = null;
            position = Vector2.zero;
            showXunluEffect = true;
            endedCallback = null;
            endedCallbackParam = null;
            interrupt = false;
            cutted = false;
            jumps = null;
            inEffective = 0;
            path = null;
            // direction is reset too, so a reused object computes its heading again unless the
            // sender sets it.
            direction = Vector2.zero;
            // Set before RestoreData, which only pools data already marked released.
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }

    /// <summary>
    /// 被动移动同步数据
    /// </summary>
    public class MoveSyncData : IBehaviorData
    {
        /// <summary>
        /// 移动速度
        /// </summary>
        public float speed = 5f;

        public long startTime;
        
        /// <summary>
        /// 目标位置
        /// </summary>
        public UnityEngine.Vector2[] positions;

        public Vector2 position = Vector2.zero;

        public int error;

        /// <summary>
        /// Behaviors in this namespace pass this type to their move action's Sync rather than to
        /// Evaluate and Tick. LeaderBehavior does so only while its move is not running.
        /// </summary>
        public int Type => BehaviorType.MOVE_SYNC;

        public int State => 0;

        public bool ReplaceAble => true;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        public void SetServerSpeed(int value)
        {
            if(value <= 0) {
                LogUtil.LogError("速度不能少于等于0");
                return;
            }
            // Only speed is set here; for example, 250 becomes 5, the default. This type has no
            // base speed.
            speed = value / 50f;
        }

        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            // Resets positions, position and error. speed and startTime keep their last values.
            if (Released) return;
            positions = null;
            position = Vector2.zero;
            error = 0;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }

    /// <summary>
    /// 召唤兽移动行为数据
    /// </summary>
    public class SMoveData : IBehaviorData
    {
        /// <summary>
        /// 移动速度
        /// </summary>
        public float speed = 5f;

        public long startTime;
        
        /// <summary>
        /// 目标位置
        /// </summary>
        public UnityEngine.Vector2[] positions;

        public Vector2 position = Vector2.zero;

        /// <summary>
        /// Shares Type MOVE and State Moving with MoveData.
        /// </summary>
        public int Type => BehaviorType.MOVE;

        public int State => StateType.Moving;

        public bool ReplaceAble => true;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        public void SetServerSpeed(int value)
        {
            if(value <= 0) {
                // Uses the same division by 50 as the other types. The logged error also includes
                // the rejected value.
                LogUtil.LogError($"速度不能少于等于0:{value}");
                return;
            }
            speed = value / 50f;
        }

        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            // Clears positions and position. speed and startTime are left as they were.
            if (Released) return;
            positions = null;
            position = Vector2.zero;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}

/*
 * Pooled data for an active jump and for a passive jump sync. The active jump may chain several
 * jumps and reports back through a move-ended callback; the sync carries status, end time and
 * position. Both are non-replaceable, report State Jumping, and return to BehaviorFactory on
 * Release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 主动跳跃数据
    /// </summary>
    public class JumpData : IBehaviorData
    {
        /// <summary>
        /// 要准备跳跃的数据
        /// </summary>
        public JumpDB data;
        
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
        /// 移动结束的回调
        /// </summary>
        public Action<bool,object> moveEndedCallback;

        /// <summary>
        /// Passed back as the object argument of moveEndedCallback.
        /// </summary>
        public object moveEndedCallbackParam;
    
        /// <summary>
        /// 将要跳多次
        /// </summary>
        public List<JumpDB> jumps;

        public int Type => BehaviorType.JUMP;
        public int State => StateType.Jumping;
        /// <summary>
        /// Because this is false, a pending jump in LeaderBehavior is displaced only by other
        /// non-replaceable data.
        /// </summary>
        public bool ReplaceAble => false;
        
        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            // Clears the references, the callback and its parameter, and the position. mapId and
            // spacing keep their values on the pooled object.
            if (Released) return;
            data = null;
            jumps = null;
            moveEndedCallback = null;
            moveEndedCallbackParam = null;
            position = Vector2.zero;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }

    /// <summary>
    /// 跳跃行为同步数据
    /// </summary>
    public class JumpSyncData : IBehaviorData
    {
        /// <summary>
        /// 要跳跃的id 同时也是跳跃id
        /// </summary>
        public JumpStatus status;

        public JumpDB db;
        
        /// <summary>
        /// 跳跃结束时间
        /// </summary>
        public long endTime;

        public Vector3 position;

        /// <summary>
        /// Has its own Type, JUMP_SYNC, but the same Jumping state as JumpData.
        /// </summary>
        public int Type => BehaviorType.JUMP_SYNC;
        public int State => StateType.Jumping;
        public bool ReplaceAble => false;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public bool Released { get; protected set; } = true;

        public void Awake()
        {
            Released = false;
        }

        public void Release()
        {
            // Only db is cleared; status, endTime and position keep their old values until
            // overwritten.
            if (Released) return;
            db = null;
            Released = true;
            BehaviorFactory.Ins.RestoreData(this);
        }
    }
}

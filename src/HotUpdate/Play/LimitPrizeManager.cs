/*
 * Singleton registry that routes limit-prize activity start, end and update calls to one handler
 * per LimitPrizeType. Handlers are registered through AddHandler. Each Trigger method reads the
 * type from the first argument and forwards the whole argument array to the matching handler, or
 * does nothing when no handler is registered for that type.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using LitJson;
using UnityEngine;
namespace HotUpdate.Play
{
    public class LimitPrizeManager : Singleton<LimitPrizeManager>
    {
        //字典,映射处理器
        Dictionary<LimitPrizeType, LimitPrizeHandler> dicHandlers = new Dictionary<LimitPrizeType, LimitPrizeHandler>();

        /// <summary>
        /// Clean drops every handler, so handlers must be added again before any trigger reaches
        /// them.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            dicHandlers.Clear();
        }

        /// <summary>
        /// 将处理器添加到字典里面
        /// </summary>
        public void AddHandler(LimitPrizeType type, LimitPrizeHandler handler)
        {
            // A second handler for the same type is logged as an error and discarded, and the
            // first one stays.
            if (dicHandlers.ContainsKey(type))
            {
                LogUtil.LogError($"已存在type = {type} 的处理器");
            }
            else
            {
                dicHandlers[type] = handler;
            }
        }

        /// <summary>
        /// 开始活动
        /// </summary>
        public void TriggerLimitPrizeStart(params object[] datas)
        {
            // datas[0] must hold the LimitPrizeType. The handler receives the full array with the
            // type still at index 0, so its own values start at index 1.
            LimitPrizeType type = (LimitPrizeType)datas[0];
            if (dicHandlers.ContainsKey(type))
            {
                dicHandlers[type].OnLimitPrizeStart(datas);
            }
        }

        /// <summary>
        /// 活动结束事件
        /// </summary>
        public void TriggerLimitPrizeEnd(params object[] datas)
        {
            LimitPrizeType type = (LimitPrizeType)datas[0];
            if (dicHandlers.ContainsKey(type))
            {
                dicHandlers[type].OnLimitPrizeEnd(datas);
            }
        }

        // 更新限时福利活动
        public void TriggerLimitPrizeUpdate(params object[] datas)
        {
            LimitPrizeType type = (LimitPrizeType)datas[0];
            if (dicHandlers.ContainsKey(type))
            {
                dicHandlers[type].OnLimitPrizeUpdate(datas);
            }
        }
    }
}

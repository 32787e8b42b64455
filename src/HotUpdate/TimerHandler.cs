using System;

namespace HotUpdate
{
    /// <summary>
    /// 计时器的一项：到 exeTime（帧数或秒）时执行 action；repeat 的每 delay 执行一次，
    /// 否则执行一次后作废（discard），由 Timer 回收进池。
    /// </summary>
    public class TimerHandler
    {
        /// <summary>
        /// 按帧计（否则按秒）
        /// </summary>
        public bool useFrame;

        /// <summary>
        /// 是否循环
        /// </summary>
        public bool repeat;

        /// <summary>
        /// 间隔
        /// </summary>
        public float delay;

        /// <summary>
        /// 下次执行的帧数或时间
        /// </summary>
        public float exeTime;

        public Action action;

        /// <summary>
        /// 已作废，等待回收
        /// </summary>
        public bool discard;

        /// <summary>
        /// 执行；last 为最后一次，执行前先作废
        /// </summary>
        public void Run(bool last)
        {
            if (last)
            {
                discard = true;
            }
            action?.Invoke();
        }

        public void Clear()
        {
            action = null;
            discard = true;
        }
    }
}

/*
 * Routes the back key either to an optional confirmation hook set by other code or straight to
 * Application.Quit, and raises Quitting when the application shuts down.
 */
using System;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 退出游戏：返回键先弹退出确认（热更层设置 QuitTips），确认后退出；退出时通知 Quitting
    /// </summary>
    public static class QuitHelper
    {
        /// <summary>
        /// 返回键按下时的退出确认；未设置时直接退出
        /// </summary>
        public static Action QuitTips;

        /// <summary>
        /// 游戏退出时
        /// </summary>
        public static event Action Quitting;

        public static void Quit()
        {
            Application.Quit();
        }

        /// <summary>
        /// 返回键
        /// </summary>
        internal static void OnBack()
        {
            // Only one confirmation handler is kept; assigning a new one replaces the previous
            // one.
            if (QuitTips != null)
            {
                QuitTips();
            }
            else
            {
                Quit();
            }
        }

        internal static void OnQuitting()
        {
            Quitting?.Invoke();
        }
    }
}

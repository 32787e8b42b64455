/*
 * Schedules asset cleanup on the per-frame Update event once SetClearEnabled(true) is called.
 * Every 60 seconds it calls the OnTimerClear callbacks so they can drop assets that have been idle
 * for two minutes. A check that runs at most every 60 seconds compares memory against the limit.
 * If memory is over it, the check forces a GC and runs the OnMemoryClear callbacks with a budget
 * of 10 releases. It then keeps sweeping on later frames until memory is back in the secure range.
 * The tag and priority methods only change flags on an asset, and the registered callbacks decide
 * what those flags mean.
 */
using AOT;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotUpdate.Asset
{
    public static class AssetReleaseRule
    {
        private const float TIMER_CHECK_INTERVAL_TIME = 60f;       //玩家定时清理操作时间间隔
        /// <summary>
        /// Age in seconds (120) passed to the timer callbacks; Bundle drops assets that have been
        /// unused at least this long.
        /// </summary>
        private const float TIMER_RELEASE_INTERVAL_TIME = 2f * 60;
        private const float MEMORY_CHECK_INTERVAL_TIME = 60f;
        /// <summary>
        /// Release budget for one sweep frame; DoMemoryClearUnUsed spreads it over the
        /// OnMemoryClear callbacks in list order.
        /// </summary>
        private const int MEMORY_FRAME_RELEASE_COUNT = 10;
        private static int memoryRemainReleaseCount = 0;
        private static float checkTime = 0;
        private static float timerLastTime = 0;
        private static bool timerClearEnabled = false;
        private static float memoryLastTime = 0;
        /// <summary>
        /// True while a memory sweep spans several frames; the master switch is timerClearEnabled.
        /// </summary>
        private static bool memoryClearEnabled = false;

        /// <summary>
        /// Called with (check time, 120); the returned bool is ignored here.
        /// </summary>
        public static List<Func<float, float, bool>> OnTimerClear { get; set; } = new List<Func<float, float, bool>>(4);
        /// <summary>
        /// Called with (check time, remaining budget); each must return how many assets it
        /// released, and that number is subtracted from the budget.
        /// </summary>
        public static List<Func<float, int, int>> OnMemoryClear { get; set; } = new List<Func<float, int, int>>(4);
        /// <summary>
        /// 给资源添加标记
        /// </summary>
        public static void AddTag(string assetPath, AssetReleaseTag tag)
        {
            // When GetAsset returns null the call does nothing; the flags live on the Asset object
            // itself.
            var asset = Singleton<AssetModule>.Ins.GetAsset(assetPath);

            if (asset == null)
            {
                return;
            }

            // Bundle skips NotMemoryRelease assets in memory sweeps and NotTimerRelease assets in
            // timer sweeps. It releases ImmedRelease assets at once on a non-immediate Release by
            // name.
            switch (tag)
            {
                case AssetReleaseTag.NotMemoryRelease:
                    asset.NotMemoryRelease = true;
                    break;
                case AssetReleaseTag.NotTimerRelease:
                    asset.NotTimerRelease = true;
                    break;
                case AssetReleaseTag.ImmedRelease:
                    asset.ImmedRelease = true;
                    break;
            }
        }

        /// <summary>
        /// 去除资源标记
        /// </summary>
        public static void RemoveTag(string assetPath, AssetReleaseTag tag)
        {
            Asset asset = Singleton<AssetModule>.Ins.GetAsset(assetPath);

            if (asset == null)
            {
                return;
            }

            switch (tag)
            {
                case AssetReleaseTag.NotMemoryRelease:
                    asset.NotMemoryRelease = false;
                    break;
                case AssetReleaseTag.NotTimerRelease:
                    asset.NotTimerRelease = false;
                    break;
                case AssetReleaseTag.ImmedRelease:
                    asset.ImmedRelease = false;
                    break;
            }
        }

        /// <summary>
        /// 清除所有资源标记
        /// </summary>
        public static void ClearTag(string assetPath)
        {
            Asset asset = Singleton<AssetModule>.Ins.GetAsset(assetPath);

            if (asset == null)
            {
                return;
            }

            asset.NotMemoryRelease = false;
            asset.NotTimerRelease = false;
            asset.ImmedRelease = false;
        }


        /// <summary>
        /// 设置资源优先级
        /// </summary>
        public static void SetPriority(string assetPath, AssetReleasePriority priority)
        {
            var asset = Singleton<AssetModule>.Ins.GetAsset(assetPath);

            if (asset != null)
            {
                asset.ReleasePriority = priority;
            }
        }

        /// <summary>
        /// 设置清理是开关
        /// </summary>
        public static void SetClearEnabled(bool enabled)
        {
            LogUtil.LogInfo($"设置清理开关：{enabled}");
            // A repeated value returns early, so OnUpdate is never watched twice or removed when
            // it is absent.
            if (timerClearEnabled == enabled)
            {
                return;
            }

            timerClearEnabled = enabled;

            if (enabled)
            {
                // Starting both clocks now delays the first timer sweep and the first memory check
                // by 60 seconds instead of running them at once.
                timerLastTime = memoryLastTime = UnityEngine.Time.time;
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate, -1);
            }
            else
            {
                // Switching off also ends any sweep in progress, so re-enabling starts again from
                // a fresh limit check.
                memoryClearEnabled = enabled;
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            }

        }

        /// <summary>
        /// 更新检测接口
        /// </summary>
        private static void OnUpdate()
        {
            checkTime = UnityEngine.Time.time;
            TimerClearUnUsed();
            MemoryClearUnUsed();
        }
        private static void TimerClearUnUsed()
        {
            //定时清类
            if (!timerClearEnabled)
            {
                return;
            }

            //检查定时器计数器时间

            if (checkTime - timerLastTime > TIMER_CHECK_INTERVAL_TIME)
            {
                timerLastTime = checkTime;
                foreach (var act in OnTimerClear)
                {
                    act(timerLastTime, TIMER_RELEASE_INTERVAL_TIME);
                }
            }
        }
        private static void MemoryClearUnUsed()
        {
            //定时清类
            if (!timerClearEnabled)
            {
                return;
            }

            //检查内存操作时间
            if (!memoryClearEnabled)
            {
                // The clock only resets when the limit is exceeded. After 60 seconds, an
                // under-limit result is therefore checked again on every frame until it trips.
                if (checkTime - memoryLastTime > MEMORY_CHECK_INTERVAL_TIME && MemoryHelper.OutMemoryLimit())
                {
                    memoryLastTime = checkTime;
                    PlatformAPI.GCCollect();
                    // True means the whole budget of 10 was spent and more may remain, so the
                    // sweep carries on next frame.
                    memoryClearEnabled = DoMemoryClearUnUsed();
                }
            }
            else
            {
                // During a sweep, releases repeat each frame until InMemorySecure reports true.
                if (!MemoryHelper.InMemorySecure())
                {
                    memoryClearEnabled = DoMemoryClearUnUsed();
                }
                else
                {

                    memoryClearEnabled = false;
                }
            }


        }

        private static bool DoMemoryClearUnUsed()
        {
            // Example: callbacks releasing 4 and then 6 bring the budget from 10 to 0 and return
            // true. Releasing 4 and then 3 leaves 3 and returns false, which ends the sweep.
            memoryRemainReleaseCount = MEMORY_FRAME_RELEASE_COUNT;
            foreach (var act in OnMemoryClear)
            {
                memoryRemainReleaseCount -= act(checkTime, memoryRemainReleaseCount);
                if (memoryRemainReleaseCount == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

}

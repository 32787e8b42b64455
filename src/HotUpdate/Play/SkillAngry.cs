/*
 * Tracks the player's rage value as a singleton, bounded by the race row's angryMax. SetAngryInfo
 * loads that row and credits angryTick for each whole second since the given server time. While
 * rage is below the maximum, a two-second loop timer keeps crediting whole seconds measured from
 * angryTime, and reaching the maximum stops the timer. SetAngryInfo has to run before UpdateAngry
 * or the timer, since both read race. ShakeInfo is a plain holder for camera shake settings.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillAngry : Singleton<SkillAngry>
    {
        public int Angry { get; private set; }        //当前怒气值
        private RaceDB race;
        /// <summary>
        /// 怒气设置时间
        /// </summary>
        private long angryTime;
        /// <summary>
        /// 怒气增长计时器
        /// </summary>
        private bool angryTimer;

        public void Clear()
        {
            this.Angry = 0;
            // angryTimer records whether the OnAngryTimer loop is registered, so the loop is never
            // added twice and is cleared only when present.
            if (angryTimer)
            {
                angryTimer = false;
                Timer.Clear(OnAngryTimer);
            }
            race = null;
        }
        /// <summary>
        /// 设置怒气
        /// </summary>
        public void SetAngryInfo(int angry, long time)
        {
            if (race == null)
            {
                race = DB.Get<RaceDB>(GlobalModule.SelfData.race);
            }
            angryTime = ServerTime.Ins.Time;
            var add = Mathf.FloorToInt((angryTime - time) * 0.001f); //上次离线到登录时间，每秒增加值
            if (add < 0)
            {
                add = 0;
            }
            // Example: stored 10, tick 2 and a time 5.5 s ago give add 5 and rage 20, capped at
            // angryMax.
            angry = Mathf.Min(race.angryMax, angry + (add * race.angryTick));
            // The timer starts only below the maximum and with a positive tick; the angryTime just
            // set to now becomes its baseline.
            if (angry < race.angryMax && !angryTimer && race.angryTick > 0)
            {
                angryTimer = true;
                Timer.Loop(2, OnAngryTimer);
            }
            this.Angry = angry;
            EventModule.Ins.TriggerEvent(Events.Skill_AngreChanged, null, angry);
        }
        /// <summary>
        /// 续接技能怒气值
        /// </summary>
        public void ResetAngry()
        {
            Angry = 0;
            angryTime = ServerTime.Ins.Time;
            // Without a race row, which only SetAngryInfo loads, rage is zeroed but no timer
            // starts.
            if (!angryTimer && race != null && race.angryTick > 0)
            {
                angryTimer = true;
                Timer.Loop(2, OnAngryTimer);
            }
            EventModule.Ins.TriggerEvent(Events.Skill_AngreChanged, null, Angry);
        }
        /// <summary>
        /// 更新怒气
        /// </summary>
        public void UpdateAngry(int value)
        {
            if (value == 0) return;
            // The result is clamped to 0..angryMax, and an unchanged result raises no event.
            var angry = Mathf.Min(race.angryMax, Mathf.Max(0, Angry + value));
            if (angry != Angry)
            {
                Angry = angry;
                if (angry < race.angryMax)
                {
                    if (!angryTimer && race.angryTick > 0)
                    {
                        angryTimer = true;
                        // The baseline restarts together with the timer, so time spent at the
                        // maximum earns nothing.
                        angryTime = ServerTime.Ins.Time;
                        Timer.Loop(2, OnAngryTimer);
                    }
                }
                else if (angryTimer)
                {
                    angryTimer = false;
                    Timer.Clear(OnAngryTimer);
                }
                EventModule.Ins.TriggerEvent(Events.Skill_AngreChanged, null, angry);
            }
        }
        
        /// <summary>
        /// 怒气增长定时器
        /// </summary>
        private void OnAngryTimer()
        {
            var add = Mathf.FloorToInt((ServerTime.Ins.Time - angryTime) * 0.001f);
            if (add > 0)
            {
                UpdateAngry(add * race.angryTick);
                // The baseline moves by whole seconds only, keeping the remainder: 2.7 s elapsed
                // credits 2 seconds and carries 0.7 s forward.
                angryTime += add * 1000;
            }
        }
    }

    public class ShakeInfo
    {
        /// <summary>
        /// 摄像机振幅
        /// </summary>
        public float amplitude;
        /// <summary>
        /// 摄像机振动频率
        /// </summary>
        public float frequency;
        /// <summary>
        /// 摄像机振动时间
        /// </summary>
        public float duration;
        /// <summary>
        /// 触发类型
        /// </summary>
        public SkillAniType trigger;
        /// <summary>
        /// 触发节点
        /// </summary>
        public float triggerTime;
    }
}

/*
 * Turns the skill's cooldown into a pool of charges. StartCD spends one charge, and a chain of
 * one-shot timers (NextCharging, then OnTimer) refills one charge every Cd milliseconds until
 * Spell.chargingTimes is reached. Emptying the pool instead sets a fixed penalty cooldown on
 * CdEndTime. InitCD, reached through the base class's spell and reduction setup, rebuilds the
 * charge count from a stored server start time. Events tell listeners whenever the charges or the
 * cooldown change.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 蓄力技能
    /// </summary>
    public class ChargingSkill : Skill
    {
        /// <summary>
        /// 回收惩罚CD
        /// </summary>
        public const int PUNISH_CD = 6000;
        /// <summary>
        /// 蓄力次数
        /// </summary>
        public int ChargingTimes { get; private set; }
        /// <summary>
        /// 下次蓄力时间
        /// </summary>
        public long NextChargingTime { get; private set; }
        /// <summary>
        /// Matches the base version: the InitCD run inside Replace(level) happens before
        /// initCdStartTime is assigned, so the stored time is used by the next InitCD call.
        /// </summary>
        public override bool Replace(int level, long cdStartTime)
        {
            if (Replace(level))
            {
                initCdStartTime = cdStartTime;
                return true;
            }
            return false;
        }

        public override void StartCD(bool triggerEvent = true)
        {
            ChargingTimes = Mathf.Max(0, ChargingTimes - 1);
            if (ChargingTimes == 0)
            {
                // The penalty uses PUNISH_CD rather than Cd; a buffer ReduceCD of 0.25 gives 6000
                // - 1500 = 4500 ms.
                CdEndTime = ServerTime.Ins.Time + PUNISH_CD;
                if (GlobalModule.SelfData.Buffer.ReduceCD > 0)
                {
                    CdEndTime -= (int)(PUNISH_CD * GlobalModule.SelfData.Buffer.ReduceCD);
                }
                if (triggerEvent)
                {
                    EventModule.Ins.TriggerEvent(Events.Skill_StartCD, null, this);
                }
            }
            else if (ChargingTimes == Spell.chargingTimes - 1)
            {
                // Only the first charge spent from a full pool starts refilling; at lower counts a
                // refill timer is already chained.
                NextCharging();
            }
            EventModule.Ins.TriggerEvent(Events.Skill_ChargingChanged, null, this);
        }

        protected override void InitCD()
        {
            NextChargingTime = 0;
            if (initCdStartTime <= 0)
            {
                ChargingTimes = Spell.chargingTimes;
                EventModule.Ins.TriggerEvent(Events.Skill_ChargingChanged, null, this);
            }
            else
            {
                // Example: 3 charges, Cd 1000, now 10000, stored start 8500. The window start 7000
                // is raised to 8500, giving 1500 / 1000 = 1 charge; a start older than 3 * Cd
                // yields full charges.
                long curTime = ServerTime.Ins.Time, startTime = curTime - Spell.chargingTimes * Cd;
                startTime = startTime < initCdStartTime ? initCdStartTime : startTime;
                ChargingTimes = Cd > 0 ? Mathf.Min(Spell.chargingTimes, (int)(curTime - startTime) / Cd) : Spell.chargingTimes;
                if (ChargingTimes < Spell.chargingTimes)
                {
                    // The leftover 500 ms in that example is progress already made, so the next
                    // charge lands at 10500 and the timer fires in 0.5 s. Cd is nonzero here
                    // because Cd 0 always gives full charges.
                    startTime = (curTime - startTime) % Cd;
                    startTime = startTime < 0 ? 0 : startTime;
                    NextChargingTime = curTime - startTime + Cd;
                    Timer.Once((Cd - startTime) * 0.001f, OnTimer);
                }
            }
            initCdStartTime = 0;
        }
        private void OnTimer()
        {
            ChargingTimes++;
            EventModule.Ins.TriggerEvent(Events.Skill_ChargingChanged, null, this);
            NextCharging();
        }
        private void NextCharging()
        {
            if (ChargingTimes < Spell.chargingTimes)
            {
                NextChargingTime = ServerTime.Ins.Time + Cd;
                Timer.Once(Cd * 0.001f, OnTimer);
                EventModule.Ins.TriggerEvent(Events.Skill_StartCharging, null, this);
            }
        }

    }
}

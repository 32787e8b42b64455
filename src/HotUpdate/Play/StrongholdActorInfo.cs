/*
 * Tracks one actor's hit points with timed regeneration and timed revival, driven by Timer
 * callbacks, and raises events tagged with actorId. SetHealth with a positive value stamps
 * updateHpTime and starts recovery. Recovery waits out the rest of recoverInterval since that
 * stamp, then ticks RecoverHealth every recoverInterval until hp is full. A value of zero or less
 * calls Die, which schedules OnRevive at reviveTime, so reviveTime must be set first. isRecovering
 * keeps a second recovery from being scheduled while one is pending or running.
 */
using UnityEngine;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class StrongholdActorInfo
    {
        public int actorId;
        public ActorInfo actor;
        public int hp;
        public int maxHp;
        public bool isDead => hp <= 0;
        public float hpPer => (float) hp / maxHp;
        public string hpTxt => hp + "/" + maxHp;
        public long updateHpTime;
        public long reviveTime;
        public long reviveInterval;
        private int recoverInterval;
        private int recoverHp;
        private bool isRecovering;

        public StrongholdActorInfo(int actorId, int recoverInterval, int recoverHp, int reviveInterval)
        {
            this.hp = 100;
            this.maxHp = 100;
            this.actorId = actorId;
            this.recoverInterval = recoverInterval;
            this.recoverHp = recoverHp;
            this.reviveInterval = reviveInterval;
            actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
        }

        public void StartHealthRecovery()
        {
            if (!isRecovering && hp < maxHp && !isDead)
            {
                // recoverInterval is in seconds and server time is in milliseconds. For example,
                // an interval of 5 with the last update 2000 ms ago waits 3000 ms, which is
                // Timer.Once(3f).
                long timeDiff = System.Math.Max(0, (recoverInterval * 1000) - (AOT.Singleton<ServerTime>.Ins.Time - updateHpTime));
                isRecovering = true;
                // If the interval has already fully elapsed, recovery begins at once.
                if (timeDiff > 0)
                {
                    Timer.Once(timeDiff * 0.001f, InitialHealthRecovery);
                }
                else
                {
                    InitialHealthRecovery();
                }
            }
        }

        private void InitialHealthRecovery()
        {
            RecoverHealth();
            if (hp < maxHp)
            {
                Timer.Loop(recoverInterval, RecoverHealth);
            }
        }

        public void SetHealth(int value)
        {
            hp = value;
            if (hp <= 0)
            {
                Die();
            }
            else
            {
                updateHpTime = AOT.Singleton<ServerTime>.Ins.Time;
                StartHealthRecovery();
                EventModule.Ins.TriggerEvent(EventId.StrongholdActorHpChange, null, actorId);
            }
        }

        private void RecoverHealth()
        {
            if (hp < maxHp && !isDead)
            {
                // Example: hp 95, recoverHp 10 and maxHp 100 give 105, which is clamped to 100 and
                // ends the loop.
                hp += recoverHp;
                if (hp >= maxHp)
                {
                    hp = maxHp;
                    StopHealthRecovery();
                }

                EventModule.Ins.TriggerEvent(EventId.StrongholdActorHpChange, null, actorId);
            }
        }

        public void StopHealthRecovery()
        {
            Timer.Clear(RecoverHealth);
            isRecovering = false;
        }

        private void Die()
        {
            // If reviveTime has already passed, nothing is scheduled here.
            long timeDiff = System.Math.Max(0, reviveTime - AOT.Singleton<ServerTime>.Ins.Time);
            if (timeDiff > 0)
            {
                Timer.Once(timeDiff * 0.001f, OnRevive);
            }
        }

        public void OnRevive()
        {
            hp = maxHp;
            // Clears any loop left from before death and resets isRecovering, so a later SetHealth
            // can start recovery again. Clearing OnRevive stops a pending scheduled revive from
            // firing after a direct call.
            StopHealthRecovery();
            Timer.Clear(OnRevive);
            EventModule.Ins.TriggerEvent(EventId.StrongholdActorRevive, null, actorId);
        }
    }
}

/*
 * Estimates server time in milliseconds as a server timestamp plus the real time elapsed since it
 * arrived. LoopTick records when a sync request leaves and sends it. UpdateTimeFromServer takes
 * the reply, derives Ping as half the round trip and stores the corrected time. Initialize syncs
 * at once and then every 60 timer units, and a slow reply schedules one extra sync 5 units later.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play 
{
    public class ServerTime : Singleton<ServerTime>
    {
        public int Ping { get; private set; } = 30;
        
        private long time;
        private float lastUpdateTime;
        private float syncTime;
        private bool hasDelay;
        
        /// <summary>
        /// Example: time 1000000 set at realtime 10.0 s and read at 12.5 s gives 1002500.
        /// </summary>
        public long Time => time + (long)((UnityEngine.Time.realtimeSinceStartup-lastUpdateTime) * 1000);

        public override void Initialize()
        {
            if (inited)
                return;

            base.Initialize();
            if (time==0)
            {
                lastUpdateTime = UnityEngine.Time.realtimeSinceStartup;
                // Seeds the time before the first reply. The cast truncates the seconds before the
                // multiply, so 3.7 s gives 3000.
                time = (long)lastUpdateTime * 1000;
            }

            LoopTick();
            Timer.Loop(60,LoopTick);
        }

        public override void Clean()
        {
            base.Clean();
            Timer.Clear(LoopTick);

            if (hasDelay)
            {
                hasDelay = false;
                Timer.Clear(DelayedTick);
            }
            
        }

        public void SyncTime()
        {
            if (hasDelay)
            {
                hasDelay = false;
                Timer.Clear(DelayedTick);
            }
            LoopTick();
        }

        public void UpdateTimeFromServer(long serverTime)
        {
            float d = UnityEngine.Time.realtimeSinceStartup - syncTime;
            // d*500 is half the round trip in milliseconds: a 0.2 s round trip gives Ping 100 and
            // time = serverTime + 100.
            Ping = (int)(d*500);
            time = serverTime+Ping;
            lastUpdateTime = UnityEngine.Time.realtimeSinceStartup;
            
            // A round trip over 2 s arms one DelayedTick. hasDelay stops a second one from
            // stacking, and SyncTime and Clean cancel it.
            if (d > 2 && !hasDelay)
            {
                hasDelay = true;
                Timer.Once(5, DelayedTick);
            }
        }
        
        private void LoopTick()
        {
            syncTime = UnityEngine.Time.realtimeSinceStartup;
            BaseRequester<ServerRequester>.Ins.SyncTime();
        }
        
        private void DelayedTick()
        {
            hasDelay = false;
            LoopTick();
        }
    }
}

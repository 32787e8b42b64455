/*
 * Per-type goddess-bless state, where Opened is live: it stays true only while the end time is
 * later than the server time.
 */
using HotUpdate;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class GoddessBlessInfo
    {
        public int Type { get; set; }

        public int Level { get; set; }

        public int Exp { get; set; }

        public long EndTime { get; set; }

        public bool Opened => EndTime > Singleton<ServerTime>.Ins.Time;

        public bool MaxLevel { get; set; }
    }
}

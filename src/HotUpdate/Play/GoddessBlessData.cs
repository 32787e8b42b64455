/*
 * Holds per-type goddess-bless state, keyed by type and filled from server records through
 * UpdateInfo. The Center type has its own activation, managed by OpenCenter and CloseCenter, which
 * set its end time. Red-dot nodes, one per known type, are created under system 96 only after the
 * first full load.
 */
using System.Collections.Generic;
using HotUpdate;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class GoddessBlessData : DataSingleton<GoddessBlessData>
    {
        Dictionary<int, GoddessBlessInfo> infos;

        /// <summary>
        /// Counts only the types received so far, not a table total.
        /// </summary>
        public int MaxTypeCount => infos.Count;
        public bool CenterActived { get; private set; }

        public const int MAX_LEVEL = 10;

        public override void Initialize()
        {
            base.Initialize();
            infos = new Dictionary<int, GoddessBlessInfo>();
        }

        public override void Clean()
        {
            infos.Clear();
            base.Clean();
        }

        public Dictionary<int, GoddessBlessInfo> GetAllInfo()
        {
            return infos;
        }

        public GoddessBlessInfo GetInfo(int type)
        {
            // The indexer throws when the type has not been received yet.
            return infos[type];
        }

        public void SettedAllInfo(bool inited)
        {
            // inited is true only on the first full load, which keeps the red-dot nodes from being
            // added more than once.
            if (inited) RegisterHD();
        }

        public void UpdateInfo(int type, int level, long endTime, int exp)
        {
            if (infos.TryGetValue(type, out GoddessBlessInfo info))
            {
                info.Level = level;
                info.Exp= exp;
                info.EndTime = endTime;
                // MaxLevel is recomputed on every update, so a level of 10 or above sets it.
                info.MaxLevel = info.Level >= MAX_LEVEL;
                return;
            }

            infos.Add(type, new GoddessBlessInfo()
            {
                Type = type,
                Level = level,
                Exp = exp,
                EndTime = endTime,
                MaxLevel = level >= MAX_LEVEL,
            });
        }

        public void OpenCenter(int type)
        {
            // With -1, Center activates only when every other type is currently opened, and any
            // closed type returns early. With a specific type, only Center itself activates.
            if (type == -1)
            {
                foreach (var i in infos.Values)
                {
                    if (i.Type != (int)Goddess.Center && !i.Opened)
                    {
                        return;
                    }
                }
            }
            else if (type != (int)Goddess.Center)
            {
                return;
            }

            // Sets the end time a large fixed offset past the current server time, so Center reads
            // as opened until CloseCenter resets it.
            infos[(int)Goddess.Center].EndTime = Singleton<ServerTime>.Ins.Time + 99999999;
            CenterActived = true;
        }

        public void CloseCenter(int type)
        {
            if (type != (int)Goddess.Center)
            {
                return;
            }

            // An end time of 0 makes Opened false for any later server time.
            infos[(int)Goddess.Center].EndTime = 0;
            CenterActived = false;
        }

        void RegisterHD()
        {
            foreach (GoddessBlessInfo info in infos.Values)
            {
                HDNode node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(96),
                    HDManager.GetHDID(96, info.Type), () => ChechHD(info.Type));
                node.RegisterEvent(EventId.GoddessBless_Open);
                node.RegisterEvent(EventId.GoddessBless_Close);
                node.RegisterEvent(EventId.GoddessBless_GetInfoOk);
                node.FreshState();
            }
        }

        bool ChechHD(int type)
        {
            // A type shows a red dot while the system is open and that type is not currently
            // active.
            if (!Singleton<SystemOpener>.Ins.IsOpened(SystemId.GODDESS_BLESS, false)) return false;
            return !GetInfo(type).Opened;
        }
    }
}

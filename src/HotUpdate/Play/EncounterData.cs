/*
 * Holds the client's table of encounters, the one the server marks as current, and the countdown
 * until it expires. The table is built lazily from every AdventureDB row on the first lookup and
 * grouped by type, and each entry gets an HD node whose state comes from CheckHd. Server replies
 * feed SetCurEncounterInfo and StartEncounter. The first arms a one-second timer that lowers
 * countDown and raises Encounter_AdventureEnd at zero; the second stops that timer and raises the
 * same event. Ad-completion and free-chest events, subscribed in Initialize, start or mark the
 * current encounter.
 */
using AOT;
using Google.Protobuf.Collections;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class EncounterData : DataSingleton<EncounterData>
    {
        /// <summary>
        /// Keyed by encounter type, and each list keeps table order. A null or empty dictionary
        /// counts as not built, so the next GetEncounterInfo call rebuilds it.
        /// </summary>
        private Dictionary<EncounterType, List<EncounterInfo>> dicEncounterInfos;
        /// <summary>
        /// Milliseconds left for the current encounter: EndTime minus server time, lowered by 1000
        /// on each timer tick.
        /// </summary>
        private long countDown;
        public int CurId;
        public EncounterType CurType;
        public string[] IconBgList = { "bg_zywf_jiulitux.png", "bg_zywf_qyjqs.png", "bg_zywf_ggbx.png", "bg_zywf_mfbx.png" };
        public override void Initialize()
        {
            base.Initialize();
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Advertisement_WatchOverOk, OnAdvertWatchOverOk);
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Encounter_FreeChestStart, OnFreeChestCallStart);

            HDManager.Ins.GetHDNode(HDManager.GetHDID(112));
        }

        public override void Clean()
        {
            // Clearing the dictionary instead of nulling it still forces a rebuild, because an
            // empty dictionary counts as unbuilt. Stopping the timer keeps AdventureEnd from
            // firing after cleanup.
            dicEncounterInfos?.Clear();
            CurType = EncounterType.None;
            Timer.Clear(OnTimerUpdate);
            base.Clean();
        }

        #region 数据处理
        private void InitData()
        {
            dicEncounterInfos = new Dictionary<EncounterType, List<EncounterInfo>>();
            var db = DB.GetAll<AdventureDB>();
            foreach (var info in db.Values)
            {
                EncounterType type = (EncounterType)info.type;

                if (!dicEncounterInfos.ContainsKey(type)) dicEncounterInfos.Add(type, new List<EncounterInfo>());

                EncounterInfo encounter = new EncounterInfo(type, info.adventureId, info.sceneId);
                encounter.Db = info;
                dicEncounterInfos[type].Add(encounter);

                // RegisterHD looks the encounter up again through GetEncounterInfo. The entry was
                // just added, so the dictionary is non-empty and that lookup finds it without
                // re-entering InitData.
                RegisterHD(type, encounter.AdventureId);
            }
        }

        private void OnTimerUpdate()
        {
            // Runs once per second. Example: 2500 ms left becomes 1500, then 500, then -500, so
            // the encounter ends on the third tick and both current fields are cleared.
            countDown -= 1000;

            if (countDown <= 0)
            {
                CurType = EncounterType.None;
                CurId = 0;
                Timer.Clear(OnTimerUpdate);
                Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Encounter_AdventureEnd);
            }
        }

        private void OnAdvertWatchOverOk(object data)
        {
            if (CurType == EncounterType.None) return;
            // data is cast straight to int, so this event must carry an ad id. Only an advert
            // chest whose configured adId equals the watched ad sends the start request and shows
            // its prize list; any other ad is ignored.
            int adId = (int)data;
            EncounterInfo info = GetCurInfo();
            if (info.Type != EncounterType.AdvertChest) return;
            if (adId == info.Db.adId)
            {
                BaseRequester<EncounterRequester>.Ins.OnAdventureStart();
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, info.PrizeList);
            }
        }

        private void OnFreeChestCallStart()
        {
            EncounterInfo info = GetCurInfo();
            // Setting IsStart makes CheckHd return false for this encounter, and the HD nodes are
            // registered for this same event.
            info.IsStart = true;
        }
        #endregion

        #region public

        /// <summary>
        /// 通过奇遇 类型、id 获取奇遇数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="advenerId"></param>
        public EncounterInfo GetEncounterInfo(EncounterType type, int advenerId)
        {
            if (dicEncounterInfos == null || dicEncounterInfos.Count == 0)
            {
                InitData();
            }

            if (dicEncounterInfos.ContainsKey(type))
            {
                foreach (EncounterInfo info in dicEncounterInfos[type])
                {
                    if (info.AdventureId == advenerId)
                        return info;
                }
                return null;
            }
            else return null;
        }

        /// <summary>
        /// 设置奇遇数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="adventureId"></param>
        /// <param name="endTime"></param>
        public void SetCurEncounterInfo(EncounterType type, int adventureId, long endTime)
        {
            CurId = adventureId;
            CurType = type;
            // The current fields are set before the lookup, so they keep the server's values even
            // when the id is unknown and AdventureEnd is raised.
            EncounterInfo info = GetEncounterInfo(CurType, CurId);
            if (info == null)
            {
                Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Encounter_AdventureEnd);
                return;
            }
            info.EndTime = endTime;
            info.IsStart = false;
            // SetPrize clears the list first, so each call rebuilds the prizes instead of
            // appending to them.
            info.SetPrize();

            countDown = info.EndTime - Singleton<ServerTime>.Ins.Time;
            Timer.Loop(1f, OnTimerUpdate);
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Encounter_AdventureInfoGet);
        }

        public void StartEncounter(EncounterType type, int adventureId)
        {
            CurId = adventureId;
            CurType = type;
            EncounterInfo info = GetEncounterInfo(type, adventureId);
            // Marking the encounter started makes CheckHd false. AdventureEnd is raised so
            // listeners such as the module icon close, but CurType and CurId stay set.
            info.IsStart = true;
            Timer.Clear(OnTimerUpdate);
            Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Encounter_AdventureEnd);
        }

        public EncounterInfo GetCurInfo()
        {
            return GetEncounterInfo(CurType, CurId);
        }

        /// <summary>
        /// 重置奇遇数据
        /// </summary>
        public void ReSetEncounter()
        {
            CurId = 0;
            CurType = EncounterType.None;
        }
        private void RegisterHD(EncounterType type, int id)
        {
            EncounterInfo info = GetEncounterInfo(type, id);
            HDNode node = HDManager.Ins.AddNode(HDManager.GetHDID(112),
            HDManager.GetHDID(112, (long)info.Type, info.AdventureId),
            () =>
            {
                return CheckHd(info);
            });
            node.RegisterEvent(EventId.Encounter_AdventureInfoGet);
            node.RegisterEvent(EventId.Encounter_AdventureEnd);
            node.RegisterEvent(EventId.Encounter_DungeonEnd);
            node.RegisterEvent(EventId.Encounter_FreeChestStart);
            node.RegisterEvent(EventId.Encounter_FreeChestEnd);
            node.FreshState();
        }

        private bool CheckHd(EncounterInfo info)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(112, false)) return false;
            // start and end are '='-separated number strings, and only the first value of each is
            // used, as an inclusive range on the main dungeon's MaxLayer. The node is active only
            // while the encounter is unexpired and not yet started.
            int[] startMan = info.Db.start.ToIntArr('=');
            int[] endMan = info.Db.end.ToIntArr('=');
            int curLayer = ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.MaxLayer;
            if (curLayer < startMan[0] || curLayer > endMan[0]) return false;
            if (info.EndTime > Singleton<ServerTime>.Ins.Time && !info.IsStart) return true;
            return false;
        }
        #endregion
    }
}

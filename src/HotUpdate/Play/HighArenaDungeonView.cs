/*
 * Runs the high-arena battle HUD: two scroll lists of team members, a kill feed with per-side kill
 * counters, and a countdown to a shared end time. OnShow seeds Arena3V3Data.guids with the local
 * player and requests versus info; the HighArena_GetDungeonData reply lands in InitValue, which
 * binds both lists, resets kills and opens the revive popup. Each Hero_EnterView adds a guid until
 * the count reaches the maximum, at which point the end time is set and the countdown starts. Kill
 * events reuse pooled feed rows, and the end event opens the result window after a delay.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using Google.Protobuf.Collections;
using LitJson;

namespace HotUpdate.Play
{
    public class HighArenaDungeonView : UIView
    {
        private HighArenaDungeonComponent component;
        HeroData heroData;

        /// <summary> 阵营1 </summary>
        private LoopScrollCellList LeftGroup;
        /// <summary> 阵营2 </summary>
        private LoopScrollCellList RightGroup;

        private long EndTime;
        /// <summary>
        /// Pool of hidden kill-feed rows; KillRefresh takes from the front and HasGameobjec appends
        /// rows after their two-second display.
        /// </summary>
        public List<GameObject> perfablist = new List<GameObject>();
        /// <summary>
        /// Counters shown by SetKillCount; SetShowKill adds one per kill to the killer's side, and
        /// InitValue and OnHide reset both.
        /// </summary>
        public int leftkill= 0;
        public int rightkill= 0;
        public int guid;
        float timer;
        public bool CramerInit = false;
        private bool PlayAni = false;
        /// <summary>
        /// Id-to-hero map read by GetHeroUnitById; OnHide clears it.
        /// </summary>
        private Dictionary<int, HeroData> ActorsData = new Dictionary<int, HeroData>();
        /// <summary>
        /// Row template taken from the component in InitPerfab; cloned under the record container
        /// when the pool is empty.
        /// </summary>
        public GameObject perfab;
        /// <summary>
        /// Count of heroes seen in the arena; OnShow starts it at 1 to count the local player.
        /// </summary>
        public int personNum = 0;
        public HighArenaDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/HighArenaDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HighArenaDungeonComponent(Transform);
            LeftGroup = component.actorLIst.GetComponent<LoopScrollCellList>();
            // Both lists build the same item type with this view as owner, so items can call back
            // into the HUD.
            LeftGroup.SetItemLogicDelegate(() =>
            {
                return new HighAreaMyActorItem(this);
            });
            RightGroup = component.actorLIstD.GetComponent<LoopScrollCellList>();
            RightGroup.SetItemLogicDelegate(() =>
            {
                return new HighAreaMyActorItem(this);
            });
            InitPerfab();
        }

        /// <summary>
        /// Stops the countdown and wipes per-match state, lists, kill counters and the camera flag
        /// so the next show starts fresh.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(SetTime);
            ActorsData.Clear();
            LeftGroup.Clear(true);
            RightGroup.Clear(true);
            leftkill = 0;
            rightkill = 0;
            guid = -1;
            CramerInit = false;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // InitValue, KillRefresh and the countdown are driven only by these events; watching
            // HighArena_AllEnter lets a trigger from elsewhere also start the countdown.
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_DungeonEnd, DungenonEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            Singleton<EventModule>.Ins.WatchEvent(Events.Self_HpChange, OnSelfHpChange);
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_Change, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_GetDungeonData, InitValue);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_KillData, KillRefresh);
            Singleton<EventModule>.Ins.WatchEvent(Events.Hero_EnterView, waitOtherPlayer);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_AllEnter, StartTime);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_Actor_Enter_View, OnHeroEnterView);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_DungeonEnd, DungenonEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_HpChange, OnSelfHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_Change, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_GetDungeonData, InitValue);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_KillData, KillRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Hero_EnterView, waitOtherPlayer);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_AllEnter, StartTime);
        }
        protected override void OnShow()
        {
            // personNum and guids start from the local player so each later Hero_EnterView arrival
            // counts toward the full roster.
            personNum = 1;
            PlayAni = false;
            ManagedSingleton<Arena3V3Data>.Ins.guids.Clear();
            ManagedSingleton<Arena3V3Data>.Ins.guids.Add(GlobalModule.SelfData.Guid);
            BaseRequester<Arena3V3Requester>.Ins.ReqVsInfoGet();
        }
        /// <summary>
        /// Right-side data is reversed before binding, so that list runs in the opposite order to
        /// the left. A nonzero DungeonEndTime means the match clock already exists, so the
        /// countdown resumes and the popup gets EnterType 4; zero leaves the countdown to
        /// StartTime, stops the Escrower and gives the popup EnterType 3.
        /// </summary>
        void InitValue()
        {
            var LeftPlayerData = ManagedSingleton<Arena3V3Data>.Ins.GetLeftPlayerDatas();
            if (LeftPlayerData != null)
            {
                LeftGroup.SetDataList(LeftPlayerData);
            }
            var RightPlayData = ManagedSingleton<Arena3V3Data>.Ins.GetRightPlayerDatas();
            if (RightPlayData != null)
            {
                RightPlayData.Reverse();
                RightGroup.SetDataList(RightPlayData);
            }
            leftkill = 0;
            rightkill = 0;
            SetKillCount();
            
            HighArenaKillData highArenaKillData = new HighArenaKillData();
            if (ManagedSingleton<Arena3V3Data>.Ins.DungeonEndTime != 0)
            {
                highArenaKillData.EnterType = 4;
                SetTime();
                Timer.Loop(1f, SetTime);
            }
            else
            {
                highArenaKillData.EnterType = 3;
                Singleton<Escrower>.Ins.Stop();
            }
            Singleton<WindowManager>.Ins.Open<HighArenaReverivePop>(UIRootType.PopUI, highArenaKillData);
        }
        /// <summary>
        /// The payload must be a HeroData. When the count reaches GetMaxPlayerNum with no end time
        /// yet, this view stops watching HighArena_AllEnter before triggering it, so its own
        /// StartTime runs only once, then starts the countdown directly. Example: with a maximum of
        /// 6, the fifth arrival after the local player brings personNum to 6.
        /// </summary>
        public void waitOtherPlayer(object data)
        {
            personNum++;
            ManagedSingleton<Arena3V3Data>.Ins.guids.Add((data as HeroData).Guid);
            if (personNum == ManagedSingleton<Arena3V3Data>.Ins.GetMaxPlayerNum() && ManagedSingleton<Arena3V3Data>.Ins.DungeonEndTime == 0)
            {
                Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_AllEnter, StartTime);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_AllEnter, null, null, false);
                StartTime();
            }
        }

        /// <summary>
        /// End time is server now plus timeLimit and fightDelay from Arena3V3DB row 0, each
        /// multiplied by 1000; for example 180 and 5 add 185000 to the server time.
        /// </summary>
        public void StartTime()
        {
            var time = DB.Get<Arena3V3DB>(0).timeLimit * 1000 + DB.Get<Arena3V3DB>(0).fightDelay*1000;
            ManagedSingleton<Arena3V3Data>.Ins.DungeonEndTime = Singleton<ServerTime>.Ins.Time + time;
            SetTime();
            Timer.Loop(1f, SetTime);
        }
        /// <summary>
        /// Once the remaining time reaches zero or less, the Escrower is stopped and the loop
        /// clears itself before the label is touched; otherwise the label shows the countdown to
        /// the end time.
        /// </summary>
        public void SetTime()
        {
            if (ManagedSingleton<Arena3V3Data>.Ins.DungeonEndTime - Singleton<ServerTime>.Ins.Time <= 0)
            {
                Singleton<Escrower>.Ins.Stop();
                Timer.Clear(SetTime);
                return;
            }
            component.time.text = TimeUtil.GetCountdownTime(ManagedSingleton<Arena3V3Data>.Ins.DungeonEndTime);
        }

        public void SetKillCount()
        {
        component.lefttxt.text = leftkill.ToString();
        component.righttxt.text = rightkill.ToString();
        }

        void InitPerfab()
        {
            perfab = component.recorditem;
        }

        /// <summary>
        /// Reuses the oldest pooled row when one exists, else clones the template into the record
        /// container; SetShowKill bumps the counters, so SetKillCount has to come after it.
        /// </summary>
        public void KillRefresh(object data)
        {
            //计算击杀状态
            HighArenaKillData killdata = data as HighArenaKillData;
            
            GameObject killobj = null;
            if (perfablist.Count == 0)
            {
                killobj = UnityEngine.Object.Instantiate(perfab, component.record.transform);
            }
            else
            {
                killobj = perfablist[0];
                perfablist.RemoveAt(0);
            }
            SetShowKill(killobj.transform,killdata);
            SetKillCount();
        }

        /// <summary>
        /// Chooses background and colours by whether the killer hero is on the local team: own-team
        /// kills add to leftkill and show bg, others add to rightkill and show bg1. The row is
        /// moved to last sibling, and a two-second one-shot timer hides it and returns it to the
        /// pool.
        /// </summary>
        public void SetShowKill(Transform tran, HighArenaKillData info)
        {
            // The row must contain killer, killer/dao/BeKiler, bg and bg1 children; Find returns
            // null for a missing path and the GetComponent call then fails.
            var killer = tran.Find("killer").GetComponent<Text>();
            var beKiler = tran.Find("killer/dao/BeKiler").GetComponent<Text>();

            var bg = tran.Find("bg").GetComponent<Image>();
            var bg1 = tran.Find("bg1").GetComponent<Image>();
            GameObjectUtil.SetActive(tran, true);
            var IsSelf = ManagedSingleton<Arena3V3Data>.Ins.isSelfTeam(info.hero);
            GameObjectUtil.SetActive(bg, IsSelf);
            GameObjectUtil.SetActive(bg1, !IsSelf);
            if (IsSelf)
            {
                leftkill++;
                killer.color = ColorUtil.HexToColor("5da9fe");
                killer.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("000000"));
                beKiler.color = ColorUtil.HexToColor("fc5c5c");
                beKiler.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("1c2538"));
            }

            else
            {
                rightkill++;
                killer.color = ColorUtil.HexToColor("fc5c5c");
                killer.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("491310"));
                beKiler.color = ColorUtil.HexToColor("5da9fe");
                beKiler.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("491310"));
            }

            killer.text = info.Killname;
            beKiler.text = info.deadname;
            tran.SetAsLastSibling();
            Timer.Once(2f, () =>
            {
                HasGameobjec(tran);
            });
        }

        /// <summary>
        /// Hides the row and appends it to the pool tail, so the front always holds the row that
        /// has been idle longest.
        /// </summary>
        public void HasGameobjec(Transform transform)
        {
            GameObjectUtil.SetActive(transform, false);
            perfablist.Add(transform.gameObject);
        }


        void PlayerAnimation()
        {
        }

 
        void OnDungeonTimeLimit()
        {
            // Stores the remaining time in seconds: the millisecond difference times 0.001, so
            // 120000 minus 30000 gives 90.
            timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ArenaData>.Ins.FightTime) * 0.001f;
        }

        void OnSelfHpChange()
        {
        }

        void OnHeroEnterView(object data)
        {
        }

        /// <summary>
        /// Returns null for unknown ids and for dead heroes.
        /// </summary>
        public HeroData GetHeroUnitById(int id)
        {
            if (ActorsData.ContainsKey(id) && !ActorsData[id].IsDead)
                return ActorsData[id];
            return null;
        }

        /// <summary>
        /// Sends MainView_FightEnable with false, then runs PlayerAnimation half a second later.
        /// </summary>
        void OnLoadComplete()
        {
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false);
            Timer.Once(0.5f, PlayerAnimation);
        }

        /// <summary>
        /// The payload is unboxed as a bool and passed straight into IsWin; the result window opens
        /// and the Escrower stops 2.5 seconds after the event.
        /// </summary>
        void DungenonEnd(object data)
        {
            var failed = (bool)data;
            Timer.Once(2.5f, () =>
            {
                Singleton<WindowManager>.Ins.Open<HighArenaDungeonVictoryWindow>(UIRootType.PopUI, new HighArenaDungeonVictoryWindow.Data() { IsWin = failed });
                Singleton<Escrower>.Ins.Stop();

            });
        }
    }
}

/*
 * Shows a countdown popup in the 3v3 high arena for one of three cases, chosen by the
 * HighArenaKillData passed to SwitchView. EnterType 3 waits for the other players, EnterType 4
 * runs the start countdown, and any other value runs a revive countdown after a kill. A one-second
 * Timer loop calls UpdataTime, which counts time down and closes the popup at zero. The one
 * exception is the waiting phase, which flows into the start countdown instead of closing. Dungeon
 * leave, scene change and dungeon end close the popup early, and hiding it clears the timer.
 */
using AOT;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using Proto;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaReverivePop : DoWindow
    {
       
        private HightArenaTimeComponent component;
        private Dictionary<int, HeroData> ActorsData = new Dictionary<int, HeroData>();
        private HeroData heroData;
        private LoopScrollCellList LeftGroup;
        private LoopScrollCellList RightGroup;
        private int time = 3;
        public int guid;
        private float timer;
        public bool CramerInit = false;
        private bool PlayAni;
        private HighArenaKillData info;
        public GameObject perfab;
        public List<GameObject> perfablist = new List<GameObject>();
      
        public HighArenaReverivePop()
        {
           
            this.LoadViewPrefab("HighArena/HightArenaTime.prefab");
           
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new HightArenaTimeComponent(Transform);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("复活倒计时");
        }
        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(UpdataTime);
            Singleton<Escrower>.Ins.Start();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_Change, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_DungeonEnd, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_AllEnter, SetDaoJiTIme);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_Change, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_DungeonEnd, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_AllEnter, SetDaoJiTIme);
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId,data);
            info = data as HighArenaKillData;
            // info must be a HighArenaKillData; EnterType is read here and again in UpdataTime
            // when time runs out.
            if (info.EnterType == 3)
            {
                WaitPerson();
            }else if (info.EnterType == 4)
            {
                SetDaoJiTIme();
            }
            else
            {
                SetData(info);
                SetTime();
            }
        }
        private void SetDaoJiTIme()
        {
            // This handler removes its own watcher before triggering HighArena_AllEnter, so it
            // does not run again from its own event, while other listeners such as
            // HighAreaMyActorItem.SetMesh still receive it. Setting EnterType to 0 makes the next
            // expiry close the popup instead of restarting the countdown.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_AllEnter, SetDaoJiTIme);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.HighArena_AllEnter);
            info.EnterType = 0;
            SetStart();
            SetStartTime();
        }
        private void WaitPerson()
        {
            SetWait();
            SetWaitDes();

        }
        private void SetWait()
        {
            // The difference is cast to int and then divided by 1000, so a gap of 4500 gives 4.
            // When no time is left, UpdataTime runs at once, drops time to zero or below and goes
            // straight to the start countdown.
            time = (int)(ManagedSingleton<Arena3V3Data>.Ins.ExtraTimeEnd - Singleton<ServerTime>.Ins.Time) / 1000;
            if (time > 0)
            {
                component.time.text = time.ToString();
                Timer.Loop(1, UpdataTime);
            }
            else
            {
                UpdataTime();
            }
        }
        private void SetWaitDes()
        {
            component.kill.SetActive(false);
            component.count.SetActive(false);
            component.title_txt.SetActive(true);
            component.title_txt.text = Singleton<Lang>.Ins.Get("等待其他玩家");
        }

        protected override void OnShow()
        {
            PlayAni = false;
        }
        void SetTime()
        {
            // Revive and start delays come from Arena3V3DB row 0. With a delay of 5 the label
            // shows 5, then 4 down to 1, and the fifth tick closes the popup.
            time = DB.Get<Arena3V3DB>(0).reviveDelay;
            component.time.text = time.ToString();
            Timer.Loop(1, UpdataTime);
        }
        private void SetStart()
        {
            time = DB.Get<Arena3V3DB>(0).fightDelay;
            component.time.text = time.ToString();
            Timer.Loop(1, UpdataTime);
        }
        private void SetData(HighArenaKillData data)
        {
            component.kill.SetActive(true);
            component.count.SetActive(true);
            component.title_txt.SetActive(true);
            // Remaining revives are the map's maxReviveCount minus the revivedcount carried by the
            // kill data; MapDB is read through an as-cast to Arena3V3MapDB.
            int maxRevive = (Singleton<SceneModule>.Ins.MapDB as Arena3V3MapDB).maxReviveCount;
            component.title_txt.text = Singleton<Lang>.Ins.Get("复活倒计时");
            component.kill.text = string.Format(Singleton<Lang>.Ins.Get("被{0}击败"),data.Killname) ;
            component.count.text = string.Format(Singleton<Lang>.Ins.Get("剩余复活次数：{0}"),maxRevive - data.revivedcount);
        }
        private void SetStartTime()
        {
            component.kill.SetActive(false);
            component.count.SetActive(false);
            component.title_txt.SetActive(true);
            component.title_txt.text = Singleton<Lang>.Ins.Get("倒计时");
        }
        void UpdataTime()
        {
            // time is decremented before the test, so the label never shows 0.
            time--;
            if (time <= 0)
            {
                if (info.EnterType == 3)
                {
                    SetDaoJiTIme();
                    return;
                }
                Timer.Clear(UpdataTime);
                Close();
                return;
            }
            component.time.text = time.ToString();
        }
    }
}

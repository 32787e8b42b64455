/*
 * Runs the in-battle panel for the gods-war dungeon. On show it stops auto-play, requests scene
 * info and creates a GodsWarScene. Each data or hero-change event goes to InitValue, which starts
 * the scene on the first call of a showing, fills score, survivors, revives, own rank and a
 * top-five list, and restarts a one-second SetTime loop. SetTime shows the time left and a
 * pre-battle countdown, then schedules one auto-play restart once the safe phase is over. Hide
 * clears the loop, resets both flags and stops the scene.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class GodsFightDungeonView : UIView
    {
        private GodsFightDungeonComponent component; //编辑组件
        private LoopScrollCellList RankGroup;
        private HeroData heroData;
        private float timer;
        /// <summary>
        /// Set by the first InitValue of a showing so that scene.Start runs only once; OnHide
        /// clears it again.
        /// </summary>
        private bool first; //是否第1次进入
        /// <summary>
        /// Guards the one-time auto-play restart once the safe phase ends. It is cleared on hide,
        /// so each showing restarts auto-play once.
        /// </summary>
        private bool StarEsr;
        
        /// <summary>
        /// Non-null only between OnShow, which creates it, and OnHide, which stops and drops it.
        /// </summary>
        private GodsWarScene scene; 
        
        public GodsFightDungeonView() : base()
        {
            LoadViewPrefab("Main/Dungeon/GodsFightDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodsFightDungeonComponent(Transform);
            component.btn.OnClickUpEvent = OnShowHide;
            RankGroup = component.rank.GetComponent<LoopScrollCellList>();
            // Each visible rank row is driven by a GodsFightRankItem bound to this view.
            RankGroup.SetItemLogicDelegate(
                () => { return new GodsFightRankItem(this); });
            component.ruleBtn.OnClickUpEvent = OnRuleBtn;
            component.rankBtn.OnClickUpEvent = OnRankBtn;
        }

        protected override void OnRegister()
        {
            // Fresh data and hero changes both go through InitValue; leaving the dungeon or
            // changing scene closes the view.
            EventModule.Ins.WatchEvent(EventId.GodsFight_GetData, InitValue);
            EventModule.Ins.WatchEvent(EventId.GodsFight_HeroChange, InitValue);
            EventModule.Ins.WatchEvent(EventId.GodsFight_End, DungenonEnd);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close);
        }
        
        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.GodsFight_GetData, InitValue);
            EventModule.Ins.RemoveEvent(EventId.GodsFight_HeroChange, InitValue);
            EventModule.Ins.RemoveEvent(EventId.GodsFight_End, DungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Lang.Ins.Get("个人战绩");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Auto-play stays off while the battle has not started; RefreshEscrower turns it back
            // on after the safe phase.
            Escrower.Ins.SetRunEnable(false);
            Escrower.Ins.Stop();
            GodsWarRequester.Ins.ReqGodsWarSceneInfo();
            
            scene = new GodsWarScene();
            scene.Initialize();
            
            // The rank list starts hidden on every showing; OnShowHide toggles it.
            GameObjectUtil.SetActive(component.rank, false);
            
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(SetTime);
            
            first = false;
            StarEsr = false;
            
            if (scene != null)
            {
                scene.Stop();
                scene = null;
            }
        }

        void InitValue()
        {
            if (!first)
            {
                first = true;
                scene.Start();
            }
            component.score.text = ManagedSingleton<GodsFightData>.Ins.score.ToString();
            component.surplus.text = string.Format(Lang.Ins.Get("剩余人数:{0}"), ManagedSingleton<GodsFightData>.Ins.heroCount);
            int Maxcount = (AOT.Singleton<SceneModule>.Ins.MapDB as GodsWarMapDB).maxReviveCount;
            // Revives left are the map maximum minus revives used, drawn red at zero and green
            // otherwise; with a maximum of 3 and 3 used the text ends in a red 0 then /3.
            if (Maxcount - ManagedSingleton<GodsFightData>.Ins.reviveCount == 0)
            {
                component.life.text = string.Format("{0}<color=red>{1}</color>/{2}",
                    Lang.Ins.Get("复活次数:"), Maxcount - ManagedSingleton<GodsFightData>.Ins.reviveCount, Maxcount);
            }
            else
            {
                component.life.text = string.Format("{0}<color=green>{1}</color>/{2}",
                    Lang.Ins.Get("复活次数:"), Maxcount - ManagedSingleton<GodsFightData>.Ins.reviveCount, Maxcount);
            }
            
            component.ranknum.text = string.Format(Lang.Ins.Get("我的排名:{0}"),ManagedSingleton<GodsFightData>.Ins.GetMyRank());

            List<GodsWarScoreData> containers = ManagedSingleton<GodsFightData>.Ins.GetPlayerList();
            // Only the first five entries are listed; for a list of 8, GetRange(0, 5) takes
            // indices 0 to 4.
            if (containers.Count > 5)
            {
                List<GodsWarScoreData> top5List = containers.GetRange(0, 5);
                RankGroup.SetDataList(top5List);
            }
            else
            {
                RankGroup.SetDataList(containers);
            }
            // Clearing before Loop keeps repeated data events from stacking several one-second
            // loops.
            Timer.Clear(SetTime);
            SetTime();
            Timer.Loop(1, SetTime);
        }
        
        public void SetTime()
        {
            LimitActivityItem limitActivityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(11);
            // With no end time yet the method does nothing and the loop keeps polling until one
            // arrives.
            if (ManagedSingleton<GodsFightData>.Ins.endTime <= 0)
                return;
            // Times are compared in milliseconds; once the end has passed both texts are blanked
            // and the loop stops itself.
            if (ServerTime.Ins.Time > ManagedSingleton<GodsFightData>.Ins.endTime)
            {
                component.time.text = "";
                component.tip.text = "";
                Timer.Clear(SetTime);
            }
            else
            {
                component.time.text = "<color=#FAE324>" + TimeUtil.TransTimeSecondIntToString((ManagedSingleton<GodsFightData>.Ins.endTime - ServerTime.Ins.Time) / 1000) + "</color>";
                
                // The battle start is worked out in seconds: end seconds minus the activity
                // duration in minutes times 60, plus safeTime. With an end of 10000 s, a 20-minute
                // duration and safeTime 60, it is 10000 - 1200 + 60 = 8860 s, so at 8800 s the tip
                // counts down 60 s.
                if (ServerTime.Ins.Time / 1000 < ManagedSingleton<GodsFightData>.Ins.endTime / 1000 - limitActivityItem.db.duration * 60  + ManagedSingleton<GodsFightData>.Ins.db.safeTime)
                {
                    component.tip.text = Lang.Ins.Get("战斗即将开始，倒计时:")+ "<color=red>" + TimeUtil.TransTimeSecondIntToString((ManagedSingleton<GodsFightData>.Ins.endTime / 1000 - limitActivityItem.db.duration * 60 + ManagedSingleton<GodsFightData>.Ins.db.safeTime) - ServerTime.Ins.Time / 1000) + "</color>";
                }
                else
                {
                    
                    if (!StarEsr)
                    {
                        StarEsr = true;
                        // Restarts auto-play one second after the safe phase ends. This happens
                        // once per showing, through StarEsr.
                        Timer.Once(1,RefreshEscrower);
                    }
                    component.tip.text = "";
                }
            }
        }
        
        /// <summary>
        /// Clears the selection, focuses the player's own leader unit, then enables and starts
        /// auto-play.
        /// </summary>
        void RefreshEscrower()
        {
            SceneController.Ins.SelectedUnit = null;
            SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(GlobalModule.SelfData.Unit.Guid, UnitType.LEADER);
            Escrower.Ins.SetRunEnable(true);
            Escrower.Ins.Start();
        }

        void OnDungeonTimeLimit()
        {
            // The millisecond difference is scaled by 0.001 into seconds, so 90000 becomes 90.
            timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ConquerData>.Ins.StartTimer) * 0.001f;
        }

        void DungenonEnd(object data)
        {
            // Opens the result window for system 140 and halts auto-play.
            WindowManager.Ins.Open<GodsFightDungeonEndWindow>(140, UIRootType.UI);
            Escrower.Ins.Stop();
            
        }
        
        void OnShowHide()
        {
            // Hiding returns at once; only showing reloads the list, so it always shows current
            // data.
            if (component.rank.gameObject.activeSelf)
            {
                GameObjectUtil.SetActive(component.rank, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.rank, true);
            }
            List<GodsWarScoreData> containers = ManagedSingleton<GodsFightData>.Ins.GetPlayerList();
            if (containers.Count > 5)
            {
                List<GodsWarScoreData> top5List = containers.GetRange(0, 5);
                RankGroup.SetDataList(top5List);
            }
            else
            {
                RankGroup.SetDataList(containers);
            }
        }
        
        void OnRuleBtn()
        {
            WindowManager.Ins.Open<GodsFightRulePopWindow>(UIRootType.PopUI);
        }
        
        void OnRankBtn()
        {
            WindowManager.Ins.Open<GodsFightRankWindow>(UIRootType.PopUI);
        }
    }
}

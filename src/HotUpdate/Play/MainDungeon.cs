/*
 * Drives the in-dungeon HUD overlay: a confirmation-guarded leave button, a toggle for the main
 * view's side panels, a countdown, and per-map sub-panels opened under one anchor. The view builds
 * its component wrapper in OnInited. OnShow resets the HUD and calls SetShow, which picks the
 * sub-panel and rules text from the current map type. Events registered in OnRegister feed task
 * updates into ReceivedDungeonTask, which opens either a boss HP bar or a monster-count bar. They
 * also feed end-of-dungeon results into OnDungenonEnd, which opens defeat or victory windows. The
 * countdown shares one deadline field between OnStartTimeCD and the per-frame OnCdTimer callback.
 */
using AOT;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class MainDungeon : UIView
	{
        /// <summary>
        /// Wrapper around the prefab's widgets. It stays null until OnInited runs, so every member
        /// that touches the HUD (including SwitchView) depends on initialisation having happened
        /// first.
        /// </summary>
        private MainDungeonComponent component;
        /// <summary>
        /// Whether the main view's side panels are currently shown. OnShow resets it to false and
        /// OnSwitch flips it. It also chooses which of hideIma/showIma is visible.
        /// </summary>
        private bool showed = false;
        /// <summary>
        /// Countdown deadline in server-time milliseconds, written by OnStartTimeCD and read by
        /// OnCdTimer each tick to compute the remaining seconds.
        /// </summary>
        private long overTime = 0;

        public MainDungeon() : base()
        {
            // The prefab path is fixed, so every instance of this view uses the same layout.
            LoadViewPrefab("Main/MainDungeon.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The title comes from the current map's base name, run through the localisation
            // table. It is refreshed on each switch, so it follows whichever map SceneModule
            // reports at that moment.
            component.name.text = Lang.Ins.DBGet(SceneModule.Ins.MapDB.BaseName);
        }
        protected override void OnInited()
        {
            base.OnInited();
            // The wrapper must be created before the button callbacks below are wired, because
            // they are assigned onto its members.
            component = new MainDungeonComponent(Transform);
            component.switchBtn.OnClickEvent = OnSwitch;
            component.quitBtn.OnClickEvent = OnQuit;
            // The timer starts hidden. OnShow turns it back on, and SetShow or the task handlers
            // may hide it again for map types without a countdown.
            GameObjectUtil.SetActive(component.timer, false);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Adding and switching a dungeon task both route to the same handler, so the HUD is
            // rebuilt from the task's current first target either way.
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
			EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
			// Dungenon_Finished has two listeners: one stops the countdown and the other handles
			// the win/loss result. OnUnRegister removes both.
			EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, OnStopTimeCD);
            // Dungeon_Time_Limit carries the new deadline as its event data. OnTimeLimit unboxes
            // it as a long.
            EventModule.Ins.WatchEvent(EventId.Dungeon_Time_Limit, OnTimeLimit);
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, OnDungenonEnd);
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Scene_End, PracticeDungeonEnd);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Refresh_Bless_Ok, RefreshBless);
            EventModule.Ins.WatchEvent(EventId.Encounter_DungeonEnd, EncounterDungeonEnd);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Each removal mirrors a WatchEvent above with the same handler, so no listener
            // outlives the view's registration period.
            EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, OnStopTimeCD);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Time_Limit, OnTimeLimit);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, OnDungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Scene_End, PracticeDungeonEnd);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Refresh_Bless_Ok, RefreshBless);
            EventModule.Ins.RemoveEvent(EventId.Encounter_DungeonEnd, EncounterDungeonEnd);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Hiding the timer widget alone would leave OnCdTimer running. The countdown loop is
            // therefore cleared as well.
            GameObjectUtil.SetActive(component.timer, false);
            OnStopTimeCD();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The side-panel toggle always restarts in the "not shown" state, and the two icons
            // below are set to match.
            showed = false;
            GameObjectUtil.SetActive(component.topIma, true);
            GameObjectUtil.SetActive(component.timer, true);
            GameObjectUtil.SetActive(component.hideIma, showed);
            GameObjectUtil.SetActive(component.showIma, !showed);
            // The side-panel switch button is unavailable in Arena and Gold maps and visible in
            // all others.
            GameObjectUtil.SetActive(component.switchBtn, SceneModule.Ins.MapType != DungeonMapType.Arena && SceneModule.Ins.MapType!=DungeonMapType.Gold);
            // Called last on purpose: several map types in SetShow hide the timer or top image,
            // and those overrides would be undone if the activations above ran afterwards.
            SetShow();
        }

        public void SetShow()
        {
            // For each map type: optionally open a map-specific sub-view under the dungeon anchor,
            // set the rules tip from a RuleDescribeDB row chosen by id, and either clear or fill
            // the level label. Map types not listed fall to default and leave all three untouched.
            switch (SceneModule.Ins.MapType)
            {
                case DungeonMapType.XiYou:
                    ViewManager.Ins.Open<MainSilverDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(45)).describe);
                    break;
                case DungeonMapType.NanYou:
                    ViewManager.Ins.Open<MainDiamondDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(44)).describe);
                    break;
                case DungeonMapType.XiKe:
                    ViewManager.Ins.Open<MainSpellDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(47)).describe);
                    break;
                case DungeonMapType.Mount:
                    ViewManager.Ins.Open<MainPetDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(68)).describe);
                    break;
                case DungeonMapType.Wuxing:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(46)).describe);
                    // Clearing the level label keeps a label set by a previous map from showing
                    // here.
                    component.level.text = "";
                    break;
                case DungeonMapType.Climb:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(48)).describe);
                    // Climb shows the current layer instead of clearing the label, read from the
                    // stored climb progress.
                    ClimbDungeonInfo info = DungeonData.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonMapType.Climb);
                    SetDungeonLevel(info.Layer);
                    break;
                case DungeonMapType.Rune:
                    // Rune, Necklace, HighArena and GodFight have no HUD countdown, so the timer
                    // turned on in OnShow is hidden again here.
                    GameObjectUtil.SetActive(component.timer, false);
                    ViewManager.Ins.Open<MainRuneDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(52)).describe);
                    break;
                case DungeonMapType.Necklace:
                    GameObjectUtil.SetActive(component.timer, false);
                    ViewManager.Ins.Open<MainNecklaceDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(50)).describe);
                    break;
                case DungeonMapType.Card:
                    ViewManager.Ins.Open<MainCardDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(49)).describe);
                    break;
                case DungeonMapType.GodForce:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(51)).describe);
                    component.level.text = "";
                    break;
                case DungeonMapType.YCDungeon:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(70)).describe);
                    component.level.text = "";
                    break;
                case DungeonMapType.Awaken:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(61)).describe);
                    break;
                case DungeonMapType.Arena:
                    ViewManager.Ins.Open<MainArenaDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(63)).describe);
                    component.level.text = "";
                    break;
                case DungeonMapType.HighArena:
                    GameObjectUtil.SetActive(component.timer, false);
                    ViewManager.Ins.Open<HighArenaDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    // HighArena reuses the same rules row as Arena but opens its own sub-view and
                    // hides the timer.
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(63)).describe);
                    component.level.text = "";
                    break;
                case DungeonMapType.Guide:
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(71)).describe);
                    component.level.text = "";
                    break;
                case DungeonMapType.Gold:
                    ViewManager.Ins.Open<ConquerDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    // Gold opens its sub-view with both text labels blanked rather than reading a
                    // rules row.
                    component.tipsTxt.text = "";
                    component.level.text = "";
                    break;
                case DungeonMapType.MoneyMouse:
                    ViewManager.Ins.Open<MainMoneyMouseDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.level.text = "";
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(80)).describe);
                    break;

                case DungeonMapType.OthersBoss:
                    component.level.text = "";
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(81)).describe);
                    break;
                case DungeonMapType.Conquer:
                    component.level.text = "";
                    ViewManager.Ins.Open<MainTeamUpDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(81)).describe);
                    break;

                case DungeonMapType.GodFight:
                    // GodFight is the only map type that also hides the top image strip.
                    GameObjectUtil.SetActive(component.topIma, false);
                    GameObjectUtil.SetActive(component.timer, false);
                    ViewManager.Ins.Open<GodsFightDungeonView>(UIRootType.MainUI, component.dungeon.transform);
                    component.level.text = "";
                    component.tipsTxt.text = Lang.Ins.DBGet((DB.Get<RuleDescribeDB>(93)).describe);
                    break;
                default:
                    break;
            }
        }

        public void SetDungeonLevel(int level)
        {
            // The localised layer format receives the number as its first placeholder argument.
            // Example: level 7 fills {0} with 7.
            component.level.text = Lang.Ins.Get("第{0}层", level);
        }

        private void OnSwitch()
        {
            // The new state is broadcast with the event so the main view can show or hide its side
            // panels, and the two icons are swapped to match.
            showed = !showed;
            EventModule.Ins.TriggerEvent(EventId.MainView_BothSidesDisplay, null, showed);
            GameObjectUtil.SetActive(component.hideIma, showed);
            GameObjectUtil.SetActive(component.showIma, !showed);
        }

        private void OnQuit()
        {
            // The default warning text is replaced for Arena, Awaken, Conquer and GodFight. Only
            // the first matching branch applies, since the map type is a single value.
            string content = Lang.Ins.Get("确定要中途退出吗？中途退出，不会消耗门票");
            if (SceneModule.Ins.MapType == DungeonMapType.Arena)
            {
                content = Lang.Ins.Get("中途退出竞技场，则判定为挑战失败，并扣除相应积分");
            }
            else if (SceneModule.Ins.MapType == DungeonMapType.Awaken)
            {
                content = Lang.Ins.Get("若放弃副本，则视为挑战心魔失败");
            }
            else if (SceneModule.Ins.MapType == DungeonMapType.Conquer)
            {
                content = Lang.Ins.Get("副本进行中，是否离开队伍");
            }
            else if (SceneModule.Ins.MapType == DungeonMapType.GodFight)
            {
                content = Lang.Ins.Get("退出后将无法再次进入！/n确定中途退出吗？");
            }
            // The callback runs only if the player confirms with the first button; the cancel path
            // passes null and does nothing. On confirm, Escrower is re-enabled and started and the
            // window queue resumed before the leave request is sent.
            TipsUtils.OpenPopView(content, () =>
            {
                Escrower.Ins.SetRunEnable(true);
                Escrower.Ins.Start();
                QueueWindowModule.Ins.Resume();
                // In a Conquer (team) dungeon the player leaves the team first, then the dungeon.
                if (SceneModule.Ins.MapType == DungeonMapType.Conquer)
                {
                    TeamRequester.Ins.QuitTeam();
                }
                DungeonRequester.Ins.LeaveDungeon();
            }, null, "离开", "取消");
        }

        private void OnDungenonEnd(object data)
        {
            // Escrower is stopped for every finished dungeon, whatever the map type. OnQuit starts
            // it again when the player leaves early.
            Escrower.Ins.Stop();
            // The cast throws if the event carries anything other than a boxed bool. In every
            // branch below, true opens a defeat window and false the victory flow, and the
            // progress updates receive the negated value.
            bool result = (bool)data;
            // Resolved once for all branches, but only the GodForce and YCDungeon windows use it;
            // the others pass fixed system ids.
            int systemId = DungeonModule.Ins.GetDungeonSystemId(SceneModule.Ins.MapType);
            switch (SceneModule.Ins.MapType)
            {
                case DungeonMapType.Climb:
                    {
                        ClimbDungeonInfo dungeonInfo = DungeonData.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonMapType.Climb);
                        // Progress is updated before either window opens, so the layer shown and
                        // re-entered below is the value after the update.
                        dungeonInfo.UpdateData(!result);
                        if (result)
                        {
                            // The defeat label joins the tower name and layer, and the
                            // strengthen-guide ids come from the '='-separated config string.
                            TipsUtils.OpenDungeonDefeatWindow((int)SystemId.ClimbTower, DungeonMapType.Climb, $"{dungeonInfo.db.name} - {dungeonInfo.Layer}", dungeonInfo.db.strong.ToIntArr('='));
                        }
                        else
                        {
                            WindowManager.Ins.Open<DungeonVictoryWindow>((int)SystemId.ClimbTower, data: new DungeonVictoryWindow.Data() 
                            {
                                dungeonInfo = dungeonInfo,
                                nextAC = () =>
                                {
                                    // "Next" auto-equips the climb team with the configured banned
                                    // race and element, fills assist slots, and then requests
                                    // entry to the stored layer. The HUD label is updated to that
                                    // same layer.
                                    List<int> actorIds = ActorModule.Ins.AutoPutOn(dungeonInfo.db.fightTeamId, 0, new int[] { dungeonInfo.db.BaseForbidRace[0] }, dungeonInfo.db.forbidWuxing);
                                    ActorData.Ins.FastPutOnAssistActor(actorIds, dungeonInfo.db.fightTeamId);
                                    CilmbDungeonRequester.Ins.DungeonEnter(dungeonInfo.Layer);
                                    SetDungeonLevel(dungeonInfo.Layer);
                                },
                                quitAC = () =>
                                {
                                    // "Quit" clears the arrays returned for the base fight team
                                    // and sends removal requests for assist slots 0, 1 and 2 of
                                    // the climb fight team.
                                    ActorInfo[]  actors = ActorData.Ins.GetActorsByTeam(dungeonInfo.db.BaseFightTeamId);
                                    Array.Clear(actors, 0, actors.Length);
                                    EquipInfo[] equips = EquipData.Ins.GetEquipByTeamId(dungeonInfo.db.BaseFightTeamId);
                                    Array.Clear(equips, 0, equips.Length);
                                    ActorRequester.Ins.OnRemoveAssistActor(dungeonInfo.db.fightTeamId, 0);
                                    ActorRequester.Ins.OnRemoveAssistActor(dungeonInfo.db.fightTeamId, 1);
                                    ActorRequester.Ins.OnRemoveAssistActor(dungeonInfo.db.fightTeamId, 2);
                                }
                            });
                        }
                        break;
                    }
                case DungeonMapType.Awaken:
                    if (result)
                    {
                        // Both the defeat label and the victory flag refer to the stage one above
                        // the stored Awaken stage.
                        AwakenStageDB db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage + 1);
                        TipsUtils.OpenDungeonDefeatWindow((int)SystemId.Awaken, DungeonMapType.Awaken, Lang.Ins.DBGet(SceneModule.Ins.MapDB.BaseName)+" "+Lang.Ins.DBGet(db.titleName), SceneModule.Ins.MapDB.BaseStrong.ToIntArr('='));
                    }
                    else
                    {
                        // Set before the victory window opens, so that window can read that the
                        // stage-up succeeded.
                        ManagedSingleton<AwakenData>.Ins.UpStageSucceed = true;
                        WindowManager.Ins.Open<AwakenVictory>();
                    }
                    break;
                case DungeonMapType.GodForce:
                    {
                        RingDungeonInfo dungeonInfo = DungeonData.Ins.GetDungeonInfo<RingDungeonInfo>(DungeonMapType.GodForce);
                        dungeonInfo.UpdateData(!result);
                        if (result)
                        {
                            WindowManager.Ins.Open<DungeonDefeatWindow>(systemId, data: new DungeonDefeatWindow.Data() { type = DungeonMapType.GodForce, strongWayIds = dungeonInfo.db.BaseStrong.ToIntArr('=') });
                        }
                        else
                        {
                            Action nextAction = () =>
                            {
                                // The victory level is read from the boss bar's HP index when the
                                // action runs, not when it is created, so a 2.5 s delay sees the
                                // bar's value at that later moment. Example: HpIndex 2 reports
                                // level 3.
                                WindowManager.Ins.Open<DungeonVictoryWindow>(systemId, data: new DungeonVictoryWindow.Data()
                                {
                                    dungeonInfo = dungeonInfo,
                                    level = ViewManager.Ins.Get<BossInfoGroupView>().HpIndex + 1,
                                    type = DungeonMapType.GodForce
                                });
                            };
                            // If the server deadline has not yet passed, the victory window waits
                            // 2.5 seconds; once the deadline has passed, it opens immediately.
                            if (DungeonData.Ins.DungeonTimeLimit > ServerTime.Ins.Time)
                            {
                                Timer.Once(2.5f, nextAction);
                            }
                            else
                            {
                                nextAction.Invoke();
                            }
                        }
                        break;
                    }
                case DungeonMapType.YCDungeon:
                    {
                        GodProtectDungeonInfo dungeonInfo = DungeonData.Ins.GetDungeonInfo<GodProtectDungeonInfo>(DungeonMapType.YCDungeon);
                        dungeonInfo.UpdateData(!result);
                        if (result)
                        {
                            // The defeat data for YCDungeon is built with the GodForce type, as is
                            // its victory data below.
                            WindowManager.Ins.Open<DungeonDefeatWindow>(systemId, data: new DungeonDefeatWindow.Data() { type = DungeonMapType.GodForce, strongWayIds = dungeonInfo.db.BaseStrong.ToIntArr('=') });
                        }
                        else
                        {
                            Action nextAction = () =>
                            {
                                WindowManager.Ins.Open<DungeonVictoryWindow>(systemId, data: new DungeonVictoryWindow.Data()
                                {
                                    dungeonInfo = dungeonInfo,
                                    level = ViewManager.Ins.Get<BossInfoGroupView>().HpIndex + 1,
                                    type = DungeonMapType.GodForce
                                });
                            };
                            if (DungeonData.Ins.DungeonTimeLimit > ServerTime.Ins.Time)
                            {
                                Timer.Once(2.5f, nextAction);
                            }
                            else
                            {
                                nextAction.Invoke();
                            }
                        }
                        break;
                    }
                case DungeonMapType.Wuxing:
                    {
                        WuxingDungeonInfo dungeonInfo = DungeonData.Ins.GetDungeonInfo<WuxingDungeonInfo>(DungeonMapType.Wuxing);
                        // Unlike the GodForce branch, the boss bar's total value and HP index are
                        // read immediately and stored in the element progress before any window
                        // opens.
                        dungeonInfo.WuxingInfo.UpdateData(!result, ViewManager.Ins.Get<BossInfoGroupView>().TotalValue, ViewManager.Ins.Get<BossInfoGroupView>().HpIndex + 1);
                        if (result)
                        {
                            TipsUtils.OpenDungeonDefeatWindow((int)SystemId.Wuxing, dungeonInfo.WuxingInfo.type, dungeonInfo.WuxingInfo.db.name, dungeonInfo.WuxingInfo.db.strong.ToIntArr('='));
                        }
                        else
                        {
                            Action nextAction = () =>
                            {
                                WindowManager.Ins.Open<DungeonVictoryWindow>((int)SystemId.Wuxing, data: new DungeonVictoryWindow.Data()
                                {
                                    dungeonInfo = dungeonInfo,
                                    type = dungeonInfo.WuxingInfo.type,
                                    level = ViewManager.Ins.Get<BossInfoGroupView>().HpIndex + 1,
                                    aganstAC = () =>
                                    {
                                        // "Fight again" re-enters the element dungeon of the same
                                        // element type.
                                        WuxingDungeonRequester.Ins.DungeonEnter(dungeonInfo.WuxingInfo.type);
                                    }
                                });
                            };
                            if (DungeonData.Ins.DungeonTimeLimit > ServerTime.Ins.Time)
                            {
                                Timer.Once(2.5f, nextAction);
                            }
                            else
                            {
                                nextAction.Invoke();
                            }
                        }
                        break;
                    }
                case DungeonMapType.OthersBoss:
                    {
                        // Encounter results use the current encounter's dungeon info rather than
                        // DungeonData. The defeat guide ids still come from the scene's map
                        // config.
                        EncounterDungeonInfo encounterInfo = EncounterData.Ins.GetCurInfo().DungeonInfo;
                        if (result)
                        {
                            TipsUtils.OpenDungeonDefeatWindow((int)SystemId.Encounter,DungeonMapType.OthersBoss, Lang.Ins.DBGet(encounterInfo.Db.BaseName), SceneModule.Ins.MapDB.BaseStrong.ToIntArr('='));
                        }                       
                        else
                        {
                            Action nextAction = () =>
                            {
                                WindowManager.Ins.Open<DungeonVictoryWindow>((int)SystemId.Encounter, data: new DungeonVictoryWindow.Data()
                                {
                                    dungeonInfo = encounterInfo,
                                    type = encounterInfo.Type
                                });
                            };
                            if (DungeonData.Ins.DungeonTimeLimit > ServerTime.Ins.Time)
                            {
                                Timer.Once(2.5f, nextAction);
                            }
                            else
                            {
                                nextAction.Invoke();
                            }
                        }
                        break;
                    }
            }
        }

        private void PracticeDungeonEnd()
        {
            // Guild practice always opens the victory window. The level is the boss bar's HP index
            // plus one, read at once, and the practice info is both the dungeon info and the
            // source of the type.
            WindowManager.Ins.Open<DungeonVictoryWindow>((int)SystemId.Practice, data: new DungeonVictoryWindow.Data() { dungeonInfo = ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo, type = ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo.Type, level = ViewManager.Ins.Get<BossInfoGroupView>().HpIndex + 1 });
        }

        private void EncounterDungeonEnd()
        {
        }

        private void ReceivedDungeonTask()
        {
            // Only the first target of the dungeon task decides which HUD bar is shown.
            TaskTargetInfo info = ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0);
            // The kill-monster layout applies only when the map is not XiYou, Mount, XiKe or Rune.
            // Those maps either manage their own sub-views or fall through to the stage branches
            // below.
            if (info.Type == TaskTargetType.KILL_MONSTER && SceneModule.Ins.MapType != DungeonMapType.XiYou
                && SceneModule.Ins.MapType != DungeonMapType.Mount && SceneModule.Ins.MapType != DungeonMapType.XiKe && SceneModule.Ins.MapType!=DungeonMapType.Rune)
            {
                // The `as` cast gives null if the task config is not a CopyTaskDB, and the boss
                // check on the next line would then throw.
                CopyTaskDB copyTaskDB = ManagedSingleton<TaskData>.Ins.DungeonTask.Db as CopyTaskDB;
                if (copyTaskDB.boss)
                {
                    // A boss target replaces any open monster-count bar with a boss HP bar. The
                    // monster template is found through the task target row whose id is the task
                    // id.
                    ViewManager.Ins.Close<MonsterInfoGroupView>();
                    MonsterTemplateDB monsterDB = DB.Get<MonsterTemplateDB>((DB.Get<TaskTargetDB>(copyTaskDB.id)).targetID);
                    // Each case decides the bar's max HP (raw template HP, a level-scaled value,
                    // or none with a list of accumulated damage instead) and its timing. Cases
                    // that only break open no bar.
                    switch (SceneModule.Ins.MapType)
                    {
                        case DungeonMapType.XiKe:
                        case DungeonMapType.Rune:
                        case DungeonMapType.Mount:
                        case DungeonMapType.Kylin:
                        case DungeonMapType.Entry:
                        case DungeonMapType.Olympics:
                        case DungeonMapType.HorseRacing:
                        case DungeonMapType.MathDungeon:
                        case DungeonMapType.MiJu:
                        case DungeonMapType.GuessNum:
                        case DungeonMapType.SundryCidy:
                            break;
                        case DungeonMapType.NanYou:
                            {
                                DiamondDungeonInfo info1 = DungeonData.Ins.GetDungeonInfo<DiamondDungeonInfo>(DungeonMapType.NanYou);
                                BigInt monstetHp = info1.GetMonsterHd(monsterDB.AttrMaxHp, info1.enterLevel);
                                // This local shadows the overTime field, so the countdown deadline
                                // is not changed here. Example: a deadline 90,000 ms ahead of
                                // server time gives 90 after the division, i.e. seconds.
                                long overTime = DungeonData.Ins.DungeonTimeLimit - ServerTime.Ins.Time;
                                OpenBossHpBar(monsterDB, monstetHp, overTime / 1000, DungeonData.Ins.DungeonTimeLimit);
                            }
                            break;
                        case DungeonMapType.GodForce:
                        case DungeonMapType.YCDungeon:
                            {
                                BossDungeonInfoBase info1 = DungeonData.Ins.GetDungeonInfo<BossDungeonInfoBase>(SceneModule.Ins.MapType);
                                // No max HP is passed; the bar gets the list of accumulated damage
                                // from the boss dungeon info instead.
                                OpenBossHpBar(monsterDB, null, 0, 0, info1.GetAllHurt());
                            }
                            break;
                        case DungeonMapType.Wuxing:
                            WuxingDungeonInfo dungeonInfo = DungeonData.Ins.GetDungeonInfo<WuxingDungeonInfo>(DungeonMapType.Wuxing);
                            OpenBossHpBar(monsterDB, null, 0, 0, dungeonInfo.WuxingInfo.GetAllHurt());
                            break;

                        case DungeonMapType.Awaken:
                            OpenBossHpBar(monsterDB, monsterDB.AttrMaxHp, 0, 0);
                            // Awaken also replaces the level label with the title of the stage one
                            // above the stored stage.
                            component.level.text = Lang.Ins.DBGet((DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage + 1)).titleName);
                            break;
                        case DungeonMapType.Guide:
                            OpenBossHpBar(monsterDB, null, 0, 0, GuildPracticeData.Ins.GetAllHurt());
                            break;
                        case DungeonMapType.Necklace:
                            {
                                NecklaceDungeonInfo info1 = DungeonData.Ins.GetDungeonInfo<NecklaceDungeonInfo>(DungeonMapType.Necklace);
                                BigInt monstetHp = info1.GetMonsterHd(monsterDB.AttrMaxHp, info1.enterLevel);
                                // The config time limit is in milliseconds and is divided down to
                                // seconds for the bar. The absolute deadline still comes from
                                // DungeonData.
                                OpenBossHpBar(monsterDB, monstetHp, (long)(info1.db.BaseTimeLimit / 1000), DungeonData.Ins.DungeonTimeLimit);
                            }
                            break;
                        case DungeonMapType.Climb:
                            {
                                ClimbDungeonInfo info1 = DungeonData.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonMapType.Climb);
                                OpenBossHpBar(monsterDB, monsterDB.AttrMaxHp, (long)(info1.db.BaseTimeLimit / 1000), DungeonData.Ins.DungeonTimeLimit);
                            }
                            break;
                        case DungeonMapType.Card:
                            {
                                CardDungeonInfo info1 = DungeonData.Ins.GetDungeonInfo<CardDungeonInfo>(DungeonMapType.Card);
                                BigInt monstetHp = info1.GetMonsterHd(monsterDB.AttrMaxHp, info1.enterLevel); 
                                // Card builds its own deadline from the task's limit in seconds.
                                // Example: timeLimit 60 gives timeLimit 60 and deadline now +
                                // 60,000 ms. The same deadline also starts the HUD countdown.
                                OpenBossHpBar(monsterDB, monstetHp, copyTaskDB.timeLimit, ServerTime.Ins.Time + copyTaskDB.timeLimit * 1000);
                                OnTimeLimit(ServerTime.Ins.Time + copyTaskDB.timeLimit * 1000);
                                break;
                            }
                        case DungeonMapType.OthersBoss:
                            {
                                BigInt monstetHp = EncounterData.Ins.GetCurInfo().DungeonInfo.GetMonsterHp(monsterDB.AttrMaxHp);
                                OpenBossHpBar(monsterDB, monstetHp);
                            }
                            break;
                        case DungeonMapType.MoneyMouse:
                            {
                                BigInt monstetHp = EncounterData.Ins.GetCurInfo().DungeonInfo.GetMonsterHp(monsterDB.AttrMaxHp);
                                OpenBossHpBar(monsterDB, monstetHp);
                                // The null-conditional skips seeding the money-mouse sub-view when
                                // it is not open.
                                ViewManager.Ins.Get<MainMoneyMouseDungeonView>()?.InitValue(monstetHp);
                                break;
                            }
                        case DungeonMapType.Conquer:
                            {
                                OpenBossHpBar(monsterDB, monsterDB.AttrMaxHp);
                                break;
                            }
                    }
                }
                else
                {
                    if (SceneModule.Ins.MapType == DungeonMapType.Necklace)
                    {
                        // Necklace keeps whatever bar is already up when the target is not a boss.
                        return;
                    }
                    // A non-boss target replaces the boss bar with a monster-count bar. The count
                    // comes from the task target row keyed by the dungeon task's config id.
                    ViewManager.Ins.Close<BossInfoGroupView>();
                    int targetCount = (DB.Get<TaskTargetDB>(ManagedSingleton<TaskData>.Ins.DungeonTask.Db.Id)).targetCount;
                    MonsterTemplateDB monsterDB = DB.Get<MonsterTemplateDB>((DB.Get<TaskTargetDB>(copyTaskDB.id)).targetID);
                    if (SceneModule.Ins.MapType == DungeonMapType.NanYou || SceneModule.Ins.MapType == DungeonMapType.Climb || SceneModule.Ins.MapType== DungeonMapType.Conquer)
                    {
                        // NanYou, Climb and Conquer show the count with zero time limit and zero
                        // deadline.
                        OpenMonsterInfoBar(0, 0, targetCount, monsterDB.icon);
                    }
                    else if (SceneModule.Ins.MapType == DungeonMapType.Card)
                    {
                        OpenMonsterInfoBar(copyTaskDB.timeLimit, ServerTime.Ins.Time + copyTaskDB.timeLimit * 1000, targetCount, monsterDB.icon);
                        OnTimeLimit(ServerTime.Ins.Time + copyTaskDB.timeLimit * 1000);
                    }
                    else
                    {
                        // Other maps pair the task's time limit with the deadline DungeonData
                        // holds.
                        OpenMonsterInfoBar(copyTaskDB.timeLimit, DungeonData.Ins.DungeonTimeLimit, targetCount, monsterDB.icon);
                    }
                }
            }
            else if (info.Type == TaskTargetType.STAGE_GO && SceneModule.Ins.MapType == DungeonMapType.XiYou)
            {
                // In XiYou a stage-move target sizes the bar from the next task's merged target
                // count rather than the current one.
                int nextId = (ManagedSingleton<TaskData>.Ins.DungeonTask.Db as CopyTaskDB).nextTaskID;
                CopyTaskDB nextTaskDB = DB.Get<CopyTaskDB>(nextId);
                int count = (new TaskTargetInfo(nextId, nextTaskDB.MergeTargetCount, null)).TotalTargetCount;
                // The map's time limit in milliseconds is divided by 1000f so the bar receives
                // fractional seconds.
                OpenMonsterInfoBar(SceneModule.Ins.MapDB.BaseTimeLimit / 1000f, DungeonData.Ins.DungeonTimeLimit, count, SceneModule.Ins.MapDB.BasemMonsterHead);
            }
            else if (info.Type == TaskTargetType.STAGE_GO && SceneModule.Ins.MapType == DungeonMapType.Card)
            {
                // In Card, a stage-move target only hides the timer and opens no bar.
                GameObjectUtil.SetActive(component.timer, false);
            }
        }

        private void OpenBossHpBar(MonsterTemplateDB monsterDb, BigInt maxHp, long timeLimit=0, long overTime=0, List<BigInt> hpList=null)
        {
            // Both bars open under the same dungeon anchor. Optional arguments default to no time
            // limit, no deadline and no damage list, which is how the shorter calls above omit
            // them.
            ViewManager.Ins.Open<BossInfoGroupView>(UIRootType.MainUI, component.dungeon.transform, new BossInfoGroupView.Data() { monsterDb = monsterDb, timeLimit = timeLimit, overTime = overTime, maxHp = maxHp , hpList = hpList});
        }

        private void OpenMonsterInfoBar(float timeLimit, long overTime, int monsterCount, string monsterHead)
        {
            ViewManager.Ins.Open<MonsterInfoGroupView>(UIRootType.MainUI, component.dungeon.transform, new MonsterInfoGroupView.Data() { timeLimit = timeLimit, overTime = overTime, monsterCount = monsterCount, monsterHead = monsterHead });
        }

        private void OnTimeLimit(object data)
        {
            // The event data must be a boxed long holding the absolute deadline in server-time
            // milliseconds.
            OnStartTimeCD((long)data);
        }

        private void OnStartTimeCD(long overTime)
        {
            // The deadline is stored even on maps where the countdown stays hidden, so a later
            // tick would still read the newest value.
            this.overTime = overTime;
            if (SceneModule.Ins.MapType != DungeonMapType.GodFight && SceneModule.Ins.MapType != DungeonMapType.HighArena && SceneModule.Ins.MapType != DungeonMapType.Rune)
            {
                GameObjectUtil.SetActive(component.timer, true);
                // Outside GodFight, HighArena and Rune, the timer is shown and OnCdTimer is
                // scheduled to repeat every 2 frames until OnStopTimeCD clears it.
                Timer.FrameLoop(2, OnCdTimer);
            }
        }

        private void OnStopTimeCD()
        {
            // Clears only the scheduled OnCdTimer callback; the timer widget's visibility is left
            // as it is.
            Timer.Clear(OnCdTimer);
        }

        private void OnCdTimer()
        {
            // Remaining time is the deadline minus server time, converted from milliseconds to
            // seconds. Example: 12,340 ms left gives 12.34, shown as "12.3s".
            float time = (this.overTime - ServerTime.Ins.Time) * 0.001f;
            if (time <= 0)
            {
                // Once the deadline is reached or passed, the label is pinned at zero and the loop
                // stops itself.
                component.timeTxt.text = "0.0s";
                OnStopTimeCD();
            }
            else
            {
                component.timeTxt.text = time.ToString("F1") + "s";
            }            
        }

        private void RefreshBless()
        {
            // A bless refresh hides the timer widget and closes both boss and monster bars. Any
            // running countdown loop keeps its schedule.
            GameObjectUtil.SetActive(component.timer, false);
            ViewManager.Ins.Close<MonsterInfoGroupView>();
            ViewManager.Ins.Close<BossInfoGroupView>();
        }
	}
}

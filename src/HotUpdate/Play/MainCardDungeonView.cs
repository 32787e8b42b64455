/*
 * Runs the card dungeon screen. On each show, and on each re-entry, it resets the progress bar to
 * 0, clears blessings, loads the head icon and passes the entry level to MainDungeon. Dungeon-task
 * add and switch events count herd-type targets into progress and close all windows at the fifth.
 * When the dungeon ends, the result is stored and a defeat or victory window opens. Its next and
 * retry callbacks request entry again and reset the view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class MainCardDungeonView : UIView
    {
        private CardDungeonComponent component;
        private Slider progressBar;
        private CardDungeonInfo cardDungeon;
        /// <summary>
        /// Herd-type task updates counted since the last InitValue; reaching 5 closes every window.
        /// </summary>
        private int progress;

        public MainCardDungeonView() {
            LoadViewPrefab("Main/Dungeon/CardDungeon.prefab");
        }
        protected override void OnInited() {
            base.OnInited();
            component = new CardDungeonComponent(Transform);
            progressBar = component.pregrossBar.GetComponent<Slider>();
        }
        protected override void OnRegister() {
            Ins.Event.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            Ins.Event.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            Ins.Event.WatchEvent(EventId.Dungeon_Refresh_Bless_Ok, RefreshBlessOk);
            Ins.Event.WatchEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.WatchEvent(Events.Scene_Change, Close);
        }
        protected override void OnUnRegister() {
            Ins.Event.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            Ins.Event.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            Ins.Event.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.RemoveEvent(EventId.Dungeon_Refresh_Bless_Ok, RefreshBlessOk);
            Ins.Event.RemoveEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.RemoveEvent(Events.Scene_Change, Close);
        }
        protected override void OnShow() {
            base.OnShow();
            cardDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>((int)DungeonType.Card);
            InitValue();
            if(ManagedSingleton<TaskData>.Ins.DungeonTask != null) {
                RefreshCom();
            }
        }
        /// <summary>
        /// Runs on show and again after every entry request, so each attempt starts with an empty
        /// bar and no blessings.
        /// </summary>
        void InitValue() {
            progress = 0;
            progressBar.value = progress;
            cardDungeon.ClearBless();
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon() ?? "", component.headIma);
            ViewManager.Ins.Get<MainDungeon>().SetDungeonLevel(cardDungeon.enterLevel);
        }

        void RefreshCom() {
            progressBar.value = progress;
        }

        void RefreshProgress() {
            // Animates the slider over 0.25 s to progress - 1 rather than setting it directly.
            DOTween.To(() => progressBar.value, v => progressBar.value = v, progress - 1, 0.25f);
        }

        /// <summary>
        /// Handles both add and switch task events. Only the herd target type advances progress;
        /// the monster type just redraws the bar at its current value.
        /// </summary>
        void ReceivedDungeonTask() {
            TaskTargetInfo targetInfo = ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo();
            if(targetInfo.Type == (int)TaskTargetType.GetCardDungeonEnermyHerd) {
                progress++;
                RefreshProgress();
                if(progress == 5) {
                    ViewManager.Ins.Window.CloseAll();
                }
            }
            else if(targetInfo.Type == (int)TaskTargetType.GetCardDungeonGrophyMonster) {
                RefreshCom();
                
            }
        }

        void DungenonEnd(object data) {
            // The payload is true on failure; UpdateData receives the inverted success flag. The
            // defeat title reads "name - level".
            bool failed = (bool)data;
            cardDungeon.UpdateData(!failed);
            if(failed) {
                TipsUtils.OpenDungeonDefeatWindow((UITop)79, (int)DungeonType.Card, $"{Ins.Lang.DBGet(cardDungeon.db.BaseName)} - {cardDungeon.enterLevel}", cardDungeon.db.BaseStrong.ToIntArr('='));
            }
            else {
                ViewManager.Ins.Window.Open<DungeonVictoryWindow>(79, UIRootType.UI, new DungeonVictoryWindow.Data() {
                    dungeonInfo = cardDungeon,
                    type = (int)DungeonType.Card,
                    level = cardDungeon.enterLevel,
                    nextAC = ChallengeNext,
                    aganstAC = ChallengeAganst
                });
            }
        }

        void ChallengeNext() {
            // The pre-increment raises the stored enterLevel before the request. Example: level 4
            // requests 5, and InitValue then reports 5 to MainDungeon.
            BaseRequester<CardDungeonRequester>.Ins.RequestEnter(++cardDungeon.enterLevel);
            InitValue();
        }

        void ChallengeAganst() {
            // Retries the same level and resets progress and blessings through InitValue.
            BaseRequester<CardDungeonRequester>.Ins.RequestEnter(cardDungeon.enterLevel);
            InitValue();
        }

        void RefreshBlessOk(object data) {
            DungeonBlessChooseWindow window = ViewManager.Ins.Window.Get<DungeonBlessChooseWindow>();
            // Opens the blessing choice only when no such window exists or it is not open, passing
            // the payload as a list of ints.
            if(window == null || window.State != ViewState.Open) {
                ViewManager.Ins.Window.Open<DungeonBlessChooseWindow>(UIRootType.UI, data as List<int>);
            }
        }
    }
}

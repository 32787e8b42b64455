/*
 * Runs the necklace dungeon HUD: a progress slider that advances on each dungeon task event, and
 * the defeat or victory window at the end. OnShow loads the dungeon info for type 16, resets
 * progress and pushes the entry level to MainDungeon. When the dungeon ends, UpdateData gets the
 * negated result. A true result advances the bar once more and opens the defeat window after the
 * tween. A false result opens the victory window, whose next and retry callbacks reset the bar and
 * request entry to the next level or the same level.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainNecklaceDungeonView : UIView
    {
        private NecklaceDungeonComponent component;
        private Slider progressBar;
        MaterialDungeonInfo necklaceDungeon;
        /// <summary>
        /// Counts the task events received since the last reset. The slider is tweened to one less
        /// than this value.
        /// </summary>
        int progress;
        //怪物形象替代物
        private UIUnit unit;
        private Vector3 startPos;
        private Vector3 endPos;
        public MainNecklaceDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/NecklaceDungeon.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new NecklaceDungeonComponent(Transform);
            progressBar = component.pregrossBar.GetComponent<Slider>();
            // The spine is placed 150 units above the top half of the view's rect, and OnShow
            // moves it back to this start each time the view is shown.
            startPos = new Vector3(0, RectTransform.rect.height / 2 + 150);
            endPos = new Vector3(0, -150);
        }
        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd, -1);
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask, -1);
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask, -1);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close, -1);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close, -1);
        }
        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
        }
        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(OpenVirctoryWindow);
        }
        protected override void OnShow()
        {
            base.OnShow();
            necklaceDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<NecklaceDungeonInfo>(16);
            progress = 0;
            progressBar.value = 0;
            component.spine.transform.localPosition = startPos;
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(necklaceDungeon.enterLevel);
        }

        private void RefreshProgress(TweenCallback ac = null)
        {
            // Example: after the first task event, progress is 1, so the slider tweens to 0 over
            // 0.25 seconds, and then the optional callback runs.
            DOTween.To(() => progressBar.value, (v) => progressBar.value = v, progress - 1, 0.25f).onComplete = () => { ac?.Invoke(); };
        }
        private void ReceivedDungeonTask()
        {
            // A first target of type 25 closes all windows and does not touch progress. Any other
            // type advances the bar.
            if (ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0).Type == 25)
            {
                Singleton<WindowManager>.Ins.CloseAll(false);
            }
            else
            {
                progress++;
                RefreshProgress();
            }
        }
        private void DungenonEnd(object data)
        {
            var result = (bool)data;
            necklaceDungeon.UpdateData(!result);
            if (result)
            {
                progress++;
                // The defeat window opens only once the progress tween has finished. Its title
                // reads "name - level".
                RefreshProgress(() => TipsUtils.OpenDungeonDefeatWindow(58,  16, string.Format("{0} - {1}", Singleton<Lang>.Ins.DBGet(necklaceDungeon.db.BaseName), necklaceDungeon.enterLevel), necklaceDungeon.db.BaseStrong.ToIntArr('=')));
            }
            else
            {
                OpenVirctoryWindow();
            }
        }
        private void OpenVirctoryWindow()
        {
            Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(58, UIRootType.UI, new DungeonVictoryWindow.Data
            {
                dungeonInfo = necklaceDungeon,
                type = 16,
                nextAC = ChallengeNext,
                aganstAC = ChallengeAganst,
            });
            if (unit != null)
            {
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        private void ChallengeNext()
        {
            progress = 0;
            progressBar.value = 0;
            // The pre-increment stores the new level on the shared dungeon info before the request
            // is sent, so the level label on the next line shows the level being entered.
            BaseRequester<NecklaceDungeonRequester>.Ins.RequestEnter(++necklaceDungeon.enterLevel);
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(necklaceDungeon.enterLevel);
        }
        private void ChallengeAganst()
        {
            progress = 0;
            progressBar.value = 0;
            // A retry resends the current level and leaves enterLevel unchanged.
            BaseRequester<NecklaceDungeonRequester>.Ins.RequestEnter(necklaceDungeon.enterLevel);
        }
    }
}

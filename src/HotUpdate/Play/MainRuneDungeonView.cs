/*
 * Runs the rune dungeon HUD: a progress slider that cycles through the dungeon task events, and
 * the end-of-dungeon windows. OnShow loads the dungeon info for type 14, resets the bar, sets the
 * level on MainDungeon and loads the monster head. Only task targets of type 25 move the bar.
 * DungenonEnd passes the negated result to UpdateData and opens the defeat window for true or the
 * victory window for false. The victory window's callbacks request the next level or the same
 * level.
 */
using AOT;
using DG.Tweening;
using HotUpdate;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainRuneDungeonView:UIView
    {
        private RuneDungeonComponent component;
        private Slider progressBar;
        MaterialDungeonInfo runeDungeon;
        int progress;
        public MainRuneDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/RuneDungeon.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new RuneDungeonComponent(Transform);
            progressBar = component.pregrossBar.GetComponent<Slider>();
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
        protected override void OnShow()
        {
            base.OnShow();
            runeDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RuneDungeonInfo>(14);
            progress = 0;
            progressBar.value = 0;
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(runeDungeon.enterLevel);
            LoadTex2d(UIAssetDefine.AtLoadMonaterHead + runeDungeon.db.BasemMonsterHead, component.headIma);
        }
        /// <summary>
        /// The slider tweens over 0.25 seconds to one less than progress. Example: going from 2 to
        /// 3 moves the slider to 2.
        /// </summary>
        private void RefreshProgress()
        {
            DOTween.To(() => progressBar.value, (v) => progressBar.value = v, progress - 1, 0.25f).onKill = () => { };
        }
        private void ReceivedDungeonTask()
        {
            if(ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0).Type == 25)
            {
                // Progress cycles. Once it reaches 4, the next type-25 event closes all windows
                // and restarts at 1, so the slider goes back to 0.
                if(progress == 4)
                {
                    Singleton<WindowManager>.Ins.CloseAll(false);
                    progress = 1;
                    RefreshProgress();
                }
                else
                {
                    progress++;
                    RefreshProgress();
                }
            }
        }
        private void DungenonEnd(object data)
        {
            var result = (bool)data;
            runeDungeon.UpdateData(!result);
            if (result)
            {
                // The defeat title uses the format "name - level" with the current enterLevel.
                TipsUtils.OpenDungeonDefeatWindow(39, 14, string.Format("{0} - {1}", Singleton<Lang>.Ins.DBGet(runeDungeon.db.BaseName), runeDungeon.enterLevel), runeDungeon.db.BaseStrong.ToIntArr('='));
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(39,UIRootType.UI, new DungeonVictoryWindow.Data 
                {
                    dungeonInfo = runeDungeon, 
                    type = 14,
                    nextAC = ChallengeNext,
                    aganstAC = ChallengeAganst,
                });
            }
        }
        private void ChallengeNext()
        {
            // The pre-increment saves the next level on the dungeon info before the request, and
            // the label on the next line is refreshed to match. Retry does not change the label,
            // because the level stays the same.
            BaseRequester<RuneDungeonRequester>.Ins.RequestEnter(++runeDungeon.enterLevel);
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(runeDungeon.enterLevel);
        }
        private void ChallengeAganst()
        {
            BaseRequester<RuneDungeonRequester>.Ins.RequestEnter(runeDungeon.enterLevel);
        }
    }
}

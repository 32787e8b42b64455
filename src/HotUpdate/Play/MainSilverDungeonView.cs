/*
 * Drives the heads-up display for the silver material dungeon. When a silver-type dungeon task
 * arrives, it reads the entered level's prize and the task's kill target. Each monster death then
 * spawns a currency drop, plays a reward fly effect toward the silver icon, and raises the silver
 * label in proportion to kills. When a fly effect finishes, the icon pulses. At the end it opens a
 * defeat or victory window, whose buttons request the next level or the same level again. OnShow
 * must run before task events arrive, because they read silverDungeon.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MainSilverDungeonView : UIView
    {
        private SilverDungeonComponent component;
        private MaterialDungeonInfo silverDungeon;
        /// <summary>
        /// The full prize for the entered level, set in InitValue; the label shows only a fraction
        /// of it, scaled by kills over target.
        /// </summary>
        private BigInt silverValue = new BigInt(0);
        /// <summary>
        /// The task's total kill target, used as the denominator of the silver fraction.
        /// </summary>
        public int monsterCount;
        /// <summary>
        /// Kills counted in this run; also used as the guid for each spawned drop, so drops in one
        /// run get distinct ids 0, 1, 2 and so on.
        /// </summary>
        public int deadCount;

        /// <summary>
        /// Built once with auto-kill off so the same pulse tween can be restarted for every
        /// finished fly effect instead of being recreated.
        /// </summary>
        private Tweener goldTweener;

        public MainSilverDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/SilverDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new SilverDungeonComponent(Transform);
        }

        protected override void OnRegister()
        {
            EventModule.Ins.WatchEvent(Events.Monster_Dead, MonsterDead);
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.WatchEvent(Events.DropItem_Showed, DropItemShowed);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(Events.Monster_Dead, MonsterDead);
            EventModule.Ins.RemoveEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(Events.DropItem_Showed, DropItemShowed);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
        }

        protected override void OnShow()
        {
            base.OnShow();

            // InitValue, RefreshCom, DungenonEnd and the challenge callbacks all read
            // silverDungeon, so they depend on this lookup having run.
            silverDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<SilverDungeonInfo>(MaterialDungeonType.Silver);

            // Registers the silver icon as the DungeonGold fly target; OnHide removes both this
            // target and the finish handler, so repeated show and hide cycles do not stack
            // subscriptions.
            Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.DungeonGold, component.silverIcon.transform);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish += OnRewardFlyEffectFinish;
        }

        protected override void OnHide()
        {
            base.OnHide();

            Singleton<RewardFlyEffectMgr>.Ins.RemoveTransform(FlyTargetType.DungeonGold);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish -= OnRewardFlyEffectFinish;
        }

        #region private function

        private void InitValue()
        {
            deadCount = 0;
            // The prize is looked up for enterLevel, so it has to be read again whenever the level
            // changes; ReceivedDungeonTask does this by calling InitValue.
            long value = silverDungeon.GetPrizeNum(silverDungeon.enterLevel);
            silverValue.Set(value);

            // The kill target comes from the dungeon task's nextTaskID row and its
            // MergeTargetCount, passed through TaskTargetInfo to get the total.
            int id = (ManagedSingleton<TaskData>.Ins.DungeonTask.Db as CopyTaskDB).nextTaskID;
            TaskTargetInfo targetInfo = new TaskTargetInfo(id, DB.Get<CopyTaskDB>(id).MergeTargetCount);
            monsterCount = targetInfo.TotalTargetCount;
        }

        private void RefreshCom()
        {
            component.silverTxt.text = "0";
            Singleton<ViewManager>.Ins.Get<MainDungeon>().SetDungeonLevel(silverDungeon.enterLevel);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(2).icon, component.silverIcon);
        }

        private void CreateUnit(int guid, int count, Vector3 pos)
        {
            DropItemData data = UnitDataFactory.Take<DropItemData>();
            data.Init(guid);
            data.triggerEvent = true;
            data.count = count;
            data.itemType = (int)ItemType.Currency;
            CurrencyModelDB db = DB.Get<CurrencyModelDB>(2);
            if (db != null) data.dropModel = db.model;
            Singleton<UnitManager>.Ins.CreateDropItem(data);
            Vector3 pos2 = pos;
            // The body is placed at ground height (y = 0) below the death point, while Dropping
            // receives the original position with its height.
            pos2.y = 0;
            data.Unit.Body.SetPostion(pos2);
            data.Dropping(pos);
        }

        #endregion

        #region event handler

        private void MonsterDead(object data)
        {
            MonsterData monsterData = data as MonsterData;

            Singleton<RewardFlyEffectMgr>.
                Ins.PlayEffectFor3dObject
                    (2, monsterData.Unit.Body.Position3D, Vector2.zero, 2,
                        Container.GetCanvas(UIRootType.MainUI),
                        FlyTargetType.DungeonGold);
            // The drop is created before deadCount is incremented, so the first kill uses guid 0.
            CreateUnit(deadCount, 1, monsterData.Unit.Body.Position3D);
            deadCount++;
            // Kills are capped at the target, so the label never exceeds the full prize; for
            // example, a prize of 1000 with a target of 4 shows 250 after one kill, and still
            // shows 1000 after a fifth kill.
            component.silverTxt.text = (silverValue * (double)(Mathf.Min(deadCount, monsterCount) / (float)monsterCount))
                .ToString(2, false);
        }

        private void DropItemShowed(object data)
        {
            DropItemData dropItemData = data as DropItemData;

            // Each shown drop is released after Timer.Once's delay of 2, so the drop units do not
            // pile up over a run.
            Timer.Once(2, () => { dropItemData.Release(); });
        }

        private void ReceivedDungeonTask()
        {
            // Both task-add and task-switch events land here; only a task whose first target is
            // RequiredSilver resets the view, so other dungeon tasks are ignored.
            if (ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0).Type == TaskTargetType.RequiredSilver)
            {
                // Closing all windows first clears any leftover victory or defeat window before
                // the counters and label are reset for the new run.
                Singleton<WindowManager>.Ins.CloseAll(false);
                InitValue();
                RefreshCom();
            }
        }

        private void DungenonEnd(object data)
        {
            bool isDefeat = (bool)data;
            // UpdateData receives the win flag, which is the negation of the boxed isDefeat
            // payload.
            silverDungeon.UpdateData(!isDefeat);
            if (isDefeat)
            {
                TipsUtils.OpenDungeonDefeatWindow(40, 10, $"{Singleton<Lang>.Ins.DBGet(silverDungeon.db.BaseName)} - {silverDungeon.enterLevel}",
                    silverDungeon.db.BaseStrong.ToIntArr());
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(40, UIRootType.UI, new DungeonVictoryWindow.Data
                {
                    dungeonInfo = silverDungeon,
                    type = 10,
                    nextAC = ChallengeNext,
                    aganstAC = ChallengeAganst
                });
            }
        }

        private void ChallengeNext()
        {
            // The pre-increment advances the stored enterLevel before the request is sent, so the
            // level shown and the prize read on the next task use the new level.
            SilverDungeonRequester.Ins.RequestEnter(++silverDungeon.enterLevel);
        }

        private void ChallengeAganst()
        {
            SilverDungeonRequester.Ins.RequestEnter(silverDungeon.enterLevel);
        }

        private void OnRewardFlyEffectFinish(FlyTargetType flyTargetType)
        {
            if (flyTargetType == FlyTargetType.DungeonGold)
            {
                if (goldTweener == null)
                {
                    // The icon scales to 1.5 over 0.1 and yoyos back over two loops, which ends at
                    // the starting scale.
                    goldTweener = component.silverIcon.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetLoops(2, LoopType.Yoyo)
                        .SetAutoKill(false);
                }
                else goldTweener.Restart();
            }
        }

        #endregion
    }
}

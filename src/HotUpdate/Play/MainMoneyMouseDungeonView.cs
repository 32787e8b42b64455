/*
 * Drives the money-mouse encounter HUD: it shows a silver counter that grows with the damage dealt
 * to the boss, and it spawns drop items and reward fly effects as the fight goes on. A task event
 * of type 6 resets the silver base and refreshes the icon. After that, each boss HP change adds to
 * hpHurt and spawns one drop. The counter is rewritten as silverValue times the percentage of
 * targetValue reached, capped at 100. The public InitValue must set targetValue first, because the
 * percentage is taken against it. Fly effects aimed at the silver icon end in a reusable pulse
 * tween.
 */
using System;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate;
using UnityEngine;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainMoneyMouseDungeonView : UIView
    {

        /// <summary>
        /// hpHurt is a running total of the absolute HP changes. unitCount is used as the id for
        /// each drop spawned by a boss hit, so the drops get 0, 1, 2 in turn until the next reset.
        /// </summary>
        MoneyMouseDungeonComponent component;
        EncounterDungeonInfo encounterDungeon;
        EncounterInfo encounterInfo;
        Tweener goldTweener;

        private BigInt silverValue = new BigInt(0);
        private BigInt targetValue = new BigInt(0);
        private BigInt hpHurt = new BigInt(0);
        private int unitCount = 0;
        MonsterData monsterData;
        public MainMoneyMouseDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/MoneyMouseDungeon.prefab");
        }
        /// <summary>
        /// Sets the damage that counts as 100 percent. It also resets the running damage total and
        /// the drop id counter, so a new encounter starts from zero.
        /// </summary>
        public void InitValue(BigInt targetValue)
        {
            this.targetValue.Set(targetValue);
            hpHurt.Set(0, 0);
            unitCount = 0;
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new MoneyMouseDungeonComponent(Transform);
            encounterInfo = ManagedSingleton<EncounterData>.Ins.GetCurInfo();//拿到当前正在战斗的怪
            encounterDungeon = encounterInfo.DungeonInfo as EncounterDungeonInfo;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(Events.Monster_Dead, MonsterDead, -1);
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd, -1);
            EventModule.Ins.WatchEvent(EventId.Task_Add_Dungeon_Task, ReceivedDungeonTask, -1);
            //切换会进入下一个目标
            EventModule.Ins.WatchEvent(EventId.Task_Switch_Dungeon_Task, ReceivedDungeonTask, -1);
            EventModule.Ins.WatchEvent(Events.DropItem_Showed, DropItemShowed, -1);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close, -1);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close, -1);
            EventModule.Ins.WatchEvent(Events.Monster_BossHpChange, OnBossHpChange, -1);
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
            EventModule.Ins.RemoveEvent(Events.Monster_BossHpChange, OnBossHpChange);
            base.OnUnRegister();
        }
        protected override void OnShow()
        {
            base.OnShow();
            // The icon is registered as the DungeonGold fly target only while the view is shown.
            // OnHide removes it and unhooks the handler, so show and hide must stay paired or the
            // handler would be added more than once.
            Singleton<RewardFlyEffectMgr>.Ins.SetTransform(FlyTargetType.DungeonGold, component.silverIcon.transform);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish += OnRewardFlyEffectFinish;
        }
        protected override void OnHide()
        {
            base.OnHide();
            Singleton<RewardFlyEffectMgr>.Ins.RemoveTransform(FlyTargetType.DungeonGold);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish -= OnRewardFlyEffectFinish;
        }
        /// <summary>
        /// Sets the silver value for one percent of progress, taken from the dungeon's hurt prize,
        /// and restarts the drop ids.
        /// </summary>
        private void InitValue()
        {
            //银币基础值
            long basesilver = encounterDungeon.GetHurtPrizeNum();
            silverValue.Set(basesilver, 0);
            unitCount = 0;
        }
        private void RefreshCom()
        {
            component.silverTxt.text = "0";
            // The icon is taken from the first currency key of the dungeon's base prize.
            // CreateUnit uses the same key to pick the drop model.
            var itemdb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(encounterDungeon.Db.BasePRIZE_CurrencyStruct1.First().Key);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemdb.icon, component.silverIcon);
        }
        private void CreateUnit(int guid, int count, Vector3 pos)
        {
            // The drop data comes from a pool. DropItemShowed gives it back through Release.
            var data = UnitDataFactory.Take<DropItemData>();
            data.Init(guid);
            data.triggerEvent = true;
            data.count = count;
            data.itemType = 1;
            var db = DB.Get<CurrencyModelDB>(encounterDungeon.Db.BasePRIZE_CurrencyStruct1.First().Key);
            if (db != null)
            {
                data.dropModel = db.model;
            }
            UnitManager.Ins.CreateDropItem(data);
            // The body is placed on the ground plane (y = 0) under the spawn point, and Dropping
            // then starts from the original 3D position.
            Vector3 tpos = pos;
            tpos.y = 0;
            data.Unit.Body.SetPostion(tpos);
            data.Dropping(pos);
        }
        private void MonsterDead(object data)
        {
            MonsterData monsterData = data as MonsterData;
            // A monster death plays a fly effect with count 5 and spawns one drop with id 5 and
            // count 5. A boss hit spawns a drop with count 1.
            Singleton<RewardFlyEffectMgr>.Ins.PlayEffectFor3dObject(2, monsterData.Unit.Body.Position3D, Vector2.zero, 5, Container.GetCanvas(UIRootType.MainUI), FlyTargetType.DungeonGold);
            CreateUnit(5, 5, monsterData.Unit.Body.Position3D);
        }
        private void DropItemShowed(object data)
        {
            //销毁
            DropItemData dropItemData = data as DropItemData;
            // The drop is released two timer units after it has been shown, so it stays visible
            // briefly before it goes back to the pool.
            Timer.Once(2, () =>
            {
                dropItemData.Release();
            });
        }
        private void ReceivedDungeonTask()
        {
            // Only a first target of type 6 resets the counter. Per the existing comment, the
            // first entry may already be on the next target.
            if (ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0).Type == 6)//遭遇鼠首次进入有可能走到下一个目标
            {
                InitValue();
                RefreshCom();
                monsterData = Singleton<SceneObject>.Ins.Unit as MonsterData;
            }
        }
        private void DungenonEnd(object data)
        {
            var result = (bool)data;
            if (result)
            {
                TipsUtils.OpenDungeonDefeatWindow(1009, 31, Singleton<Lang>.Ins.DBGet(encounterDungeon.Db.BaseName), Singleton<SceneModule>.Ins.MapDB.BaseStrong.ToIntArr('='));
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<DungeonVictoryWindow>(1009, UIRootType.UI, new DungeonVictoryWindow.Data { dungeonInfo = encounterDungeon, type = 31 });
            }
        }
        private void OnBossHpChange(object data)
        {
            // Healing and damage both come in as signed changes. Flipping negatives makes every
            // change add to the total.
            BigInt hphurt = (data as MonsterHpChangeInfo).hpChange.Clone();
            if (hphurt < 0)
            {
                hphurt *= -1;
            }
            hpHurt.Add(hphurt);
            monsterData = Singleton<SceneObject>.Ins.Unit as MonsterData;
            if (monsterData != null)
            {
                Singleton<RewardFlyEffectMgr>.Ins.PlayEffectFor3dObject(2, monsterData.Unit.Body.Position3D, Vector2.zero, 2, Container.GetCanvas(UIRootType.MainUI), FlyTargetType.DungeonGold);
                CreateUnit(unitCount, 1, monsterData.Unit.Body.Position3D);
                unitCount++;
            }
            // Example: targetValue 1000 and hpHurt 250 give a ratio of 0.25, so num is 25, and
            // with silverValue 40 the text shows 1000. A zero targetValue is replaced by 1 in this
            // division.
            double num = Math.Floor(BigInt.DividerToDouble(hpHurt.Clone(), targetValue.Clone() == 0 ? new BigInt(1) : targetValue.Clone()) * 100);
            if (num >= 100)
            {
                num = 100;
            }
            // A second check on the BigInt quotient forces 100 percent whenever the damage total
            // has reached the target.
            if (hpHurt.Clone().Divide(targetValue.Clone()) >= 1)
            {
                num = 100;
            }
            component.silverTxt.text = (silverValue.Clone() * num).ToString(2);
        }
        private void OnRewardFlyEffectFinish(FlyTargetType flyTargetType)
        {
            if (flyTargetType == FlyTargetType.DungeonGold)
            {
                if (goldTweener == null)
                {
                    // The tween is built once with auto-kill off, so later fly effects restart the
                    // same pulse instead of creating new ones. It scales up to 1.5 over 0.1 and
                    // yoyos back over a second 0.1.
                    goldTweener = component.silverIcon.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetLoops(2, LoopType.Yoyo).SetAutoKill(false);
                }
                else
                {
                    goldTweener.Restart();
                }
            }
        }
    }
}

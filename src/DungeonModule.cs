/*
 * Coordinates the main-dungeon flow on top of the shared DungeonData and DungeonRequester
 * singletons. InitSystem registers the socket responder, initializes data and requester, and
 * watches monster and self death events, which Clean removes again. Scene calls such as
 * DungeonFinished and DungeonTaskProgress, and the death callbacks, act only while SceneModule
 * reports MapType.MAIN_DUNGEON. In that case they open reward, boss, defeat or pop windows and
 * send continue or next-layer requests. IsBackLayer and IsNextLayer are flags set during these
 * transitions and cleared by Clean.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using UnityEngine;

public class DungeonModule : SystemSingleton<DungeonModule>
{
    /// <summary>
    /// Keys match the systemId of a dungeon module and values the id that module passes to
    /// DungeonData.CreateDungeonInfo, for example 57 with 11 and 101 with 21. Both keys and values
    /// are unique, so searching by value is unambiguous.
    /// </summary>
    private readonly Dictionary<int, int> dungeons;

    public DungeonModule()
    {
        dungeons = new Dictionary<int, int>();
        dungeons.Add(40, 10);
        dungeons.Add(57, 11);
        dungeons.Add(41, 12);
        dungeons.Add(42, 13);
        dungeons.Add(39, 14);
        dungeons.Add(43, 15);
        dungeons.Add(58, 16);
        dungeons.Add(68, 17);
        dungeons.Add(79, 18);
        dungeons.Add(100, 20);
        dungeons.Add(101, 21);
    }

    public DungeonData Data
    {
        get { return ManagedSingleton<DungeonData>.Ins; }
    }

    public bool IsBackLayer { get; set; }
    public bool IsNextLayer { get; set; }

    public override void Initialize()
    {
        base.Initialize();
        systemId = 12;
        // Creates the HD node for system 12 and its child GetHDID(12, 1).
        // WuxingDungeonInfo.RegisterHD attaches its own node below that child.
        Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(12), true);
        Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(12), HDManager.GetHDID(12, 1));
        InitSystem();
    }

    /// <summary>
    /// Undoes the two event watches added in InitSystem and resets both layer flags before the base
    /// cleanup.
    /// </summary>
    public override void Clean()
    {
        Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_Dead, OnMonsterDead);
        Singleton<EventModule>.Ins.RemoveEvent(Events.Self_Dead, OnSelfDead);
        IsNextLayer = false;
        IsBackLayer = false;
        base.Clean();
    }

    /// <summary>
    /// Reverse lookup over the dictionary: returns the key whose value equals mapType, so 11 gives
    /// 57, and returns -1 when no entry matches.
    /// </summary>
    public int GetDungeonSystemId(int mapType)
    {
        foreach (var dungeon in dungeons)
        {
            if (dungeon.Value == mapType)
            {
                return dungeon.Key;
            }
        }

        return -1;
    }

    /// <summary>
    /// Registers the responder and initializes data and requester before watching the death events
    /// whose handlers read DungeonData, then lets the base class continue.
    /// </summary>
    protected override void InitSystem()
    {
        Singleton<SocketModule>.Ins.AddResponser<DungeonResponser>();
        ManagedSingleton<DungeonData>.Ins.Initialize();
        BaseRequester<DungeonRequester>.Ins.Initialize();
        Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Dead, OnMonsterDead);
        Singleton<EventModule>.Ins.WatchEvent(Events.Self_Dead, OnSelfDead);
        base.InitSystem();
    }

    protected override void OnInitSystem()
    {
        base.OnInitSystem();
        OnInitialize();
    }

    /// <summary>
    /// This and the two task hooks below do nothing on any map type other than MAIN_DUNGEON.
    /// </summary>
    public void DungeonFinished(bool failed)
    {
        if (Singleton<SceneModule>.Ins.MapType == MapType.MAIN_DUNGEON)
        {
            OnMainDungeonFinished(failed);
        }
    }

    public void DungeonTaskNew()
    {
        if (Singleton<SceneModule>.Ins.MapType == MapType.MAIN_DUNGEON)
        {
            OnMainDungeonTaskNew();
        }
    }

    public void DungeonTaskProgress()
    {
        if (Singleton<SceneModule>.Ins.MapType == MapType.MAIN_DUNGEON)
        {
            OnMainDungeonTaskProgress();
        }
    }

    #region 主线关卡Event

    /// <summary>
    /// Plays reward fly effects from the screen centre. When the final task of the final layer is
    /// done it uses the PRIZE tables and reports through SDKHandler; otherwise it uses the
    /// PASS_PRIZE tables. Any table may be null and is then skipped.
    /// </summary>
    private void MainDungeonChallengeSucceed()
    {
        MainDungeonLevelRewardDB reward = ManagedSingleton<DungeonData>.Ins.MainDungeon.GetLevelRewardDB();
        Vector3 screenCenter =
            Singleton<RewardFlyEffectMgr>.Ins.ScreenToWorldPoint(new Vector2((Screen.width / 2), (Screen.height / 2)));
        if (ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer ==
            ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer &&
            ManagedSingleton<DungeonData>.Ins.MainDungeon.TaskId ==
            ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxTaskId)
        {
            if (reward.PRIZE_CurrencyStruct1 != null)
            {
                foreach (var pair in reward.PRIZE_CurrencyStruct1)
                {
                    Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(pair.Key, screenCenter, default, pair.Value,
                        Container.GetCanvas(UIRootType.MainUI));
                }
            }

            if (reward.PRIZE_ItemStruct != null)
            {
                foreach (var item in reward.PRIZE_ItemStruct)
                {
                    Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(item.Key, screenCenter, default, item.Value,
                        Container.GetCanvas(UIRootType.MainUI));
                }
            }

            SDKHandler.Report(4, null);
        }
        else
        {
            if (reward.PASS_PRIZE_CurrencyStruct1 != null)
            {
                foreach (var pair in reward.PASS_PRIZE_CurrencyStruct1)
                {
                    Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(pair.Key, screenCenter, default, pair.Value,
                        Container.GetCanvas(UIRootType.MainUI));
                }
            }

            if (reward.PASS_PRIZE_ItemStruct != null)
            {
                foreach (var item in reward.PASS_PRIZE_ItemStruct)
                {
                    Singleton<RewardFlyEffectMgr>.Ins.PlayEffect(item.Key, screenCenter, default, item.Value);
                }
            }
        }

        // PopMainDungeonView opens for the current dungeon task only while a full-screen UI is
        // open, and an open LowOnHookWindow suppresses it.
        if (Singleton<UIController>.Ins.FullScreenCount > 0)
        {
            //当前关卡已通关的话，pop奖励框和引导新一关挑战
            if (Singleton<ViewManager>.Ins.IsShowed<LowOnHookWindow>())
            {
                return;
            }


            Singleton<ViewManager>.Ins.Open<PopMainDungeonView>(UIRootType.PopUI,
                ManagedSingleton<TaskData>.Ins.DungeonTask.Id);
        }
    }

    // 主线关卡挑战失败
    public void MainDungeonChallengeFailed(bool isBackTo, int layer = 0, int taskId = 0)
    {
        // IsBackLayer becomes true only when going back to a layer below the current one. isBackTo
        // with an equal or higher layer leaves the flag as it was, and isBackTo false clears it.
        if (isBackTo)
        {
            if (ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer > layer)
            {
                IsBackLayer = true;
            }
        }
        else
        {
            IsBackLayer = false;
        }

        // The continue request is sent from a one-shot timer after a delay of 3, not immediately.
        Timer.Once(3, OnTimerMainDungeonContinue);
    }

    private void OnTimerMainDungeonContinue()
    {
        BaseRequester<DungeonRequester>.Ins.MainDungeonContinue(false);
    }

    #endregion

    #region MainDungeon Event

    // 主线关卡终结
    private void OnMainDungeonFinished(bool failed)
    {
        // Only success acts here: it sets IsNextLayer, shows the scene wait, stops the Escrower
        // and then requests the next layer. A failure leaves all state untouched.
        if (!failed)
        {
            IsNextLayer = true;
            Singleton<SceneModule>.Ins.EnterSceneWait(true);
            
            Singleton<Escrower>.Ins.Stop();
            BaseRequester<DungeonRequester>.Ins.MainDungeonNext();
        }
    }

    // 接取新任务
    private void OnMainDungeonTaskNew()
    {
        // Reacts only when the current dungeon task is a boss task and no full-screen UI is open.
        // It then interrupts the player's own skill cast and stops the Escrower before opening
        // BossComingWindow with the current layer, wave and the monster template of the first
        // target.
        if (ManagedSingleton<TaskData>.Ins.DungeonTask != null &&
            (ManagedSingleton<TaskData>.Ins.DungeonTask.Db as CopyTaskDB).boss)
        {
            if (Singleton<UIController>.Ins.FullScreenCount > 0)
            {
                // 取消打断自动挑战
                return;
            }


            // 战斗boss来袭时,若自身正在释放技能则中断
            BaseRequester<SkillRequester>.Ins.SelfCastInterrupt();
            // 战斗boss来袭时,若自动点击会终止
            Singleton<Escrower>.Ins.Stop();
            // 打开boss来袭UI
            Singleton<WindowManager>.Ins.Open<BossComingWindow>(UIRootType.MainUI, new BossComingWindow.Data
            {
                layer = ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer,
                wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave,
                monsterDb = DB.Get<MonsterTemplateDB>(ManagedSingleton<TaskData>.Ins.DungeonTask
                    .GetTargetInfo(0).Db.targetID)
            });
        }
    }

    // 刷新任务进度
    private void OnMainDungeonTaskProgress()
    {
        // Success runs only when the task's CopyTaskDB marks it as the last one and the task is
        // finished, so progress on earlier tasks does nothing here.
        if (ManagedSingleton<TaskData>.Ins.DungeonTask != null &&
            (ManagedSingleton<TaskData>.Ins.DungeonTask.Db as CopyTaskDB).isLast &&
            ManagedSingleton<TaskData>.Ins.DungeonTask.Finished)
        {
            MainDungeonChallengeSucceed();
        }
    }

    // 关卡BOSS死亡
    private void OnMainDungeonBossDead()
    {
        var wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave;
        // Multiples of 10 are tested first because they also pass the % 5 test. Wave 20 opens
        // BossKillWindow with true and sends MainView_FightEnable with false. Wave 15 sets
        // TaskModule.LogicWait, then opens the window with false. Wave 7 does nothing.
        if (wave % 10 == 0)
        {
            Singleton<ViewManager>.Ins.Open<BossKillWindow>(UIRootType.MainUI, true);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
        }
        else if (wave % 5 == 0)
        {
            ManagedSingleton<TaskModule>.Ins.LogicWait(true);
            Singleton<ViewManager>.Ins.Open<BossKillWindow>(UIRootType.MainUI, false);
        }
    }

    #endregion

    #region EventCallback

    private void OnMonsterDead(object data)
    {
        var monsterData = data as MonsterData;
        // Only boss deaths on the main dungeon map lead anywhere; other monsters and map types are
        // ignored.
        if (monsterData.Db.type == MonsterType.BOSS)
        {
            if (Singleton<SceneModule>.Ins.MapType == MapType.MAIN_DUNGEON) // 主线关卡
            {
                OnMainDungeonBossDead();
            }
        }
    }

    private void OnSelfDead(object data)
    {
        if (ManagedSingleton<DungeonData>.Ins.MainDungeon.IsLoop)
        {
            return;
        }

        if (Singleton<SceneModule>.Ins.MapType == MapType.MAIN_DUNGEON) // 主线关卡
        {
            if (Singleton<UIController>.Ins.FullScreenCount > 0)
            {
                Singleton<ViewManager>.Ins.Open<PassFailedEffectTipView>(UIRootType.Tip, new PassFailedEffectTipView.Data
                {
                    layer = ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer,
                    wave = ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave
                });
            }
            
            // Built before the timer, so the title carries the layer and wave at the moment of
            // death rather than after the delay.
            var titleStr =
                string.Format(Singleton<Lang>.Ins.Get("主线关卡{0}-{1}"), ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer,
                    ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave);
            Timer.Once(2.5f, () =>
            {
                var tmep = Singleton<SceneModule>.Ins.MapDB.BaseStrong.ToIntArr();

                void Func()
                {
                    Singleton<WindowManager>.Ins.Open<MainDungeonDefeatWindow>(UIRootType.UI,
                        new MainDungeonDefeatWindow.Data {name = titleStr, ids = tmep});
                }

                if (Singleton<UIController>.Ins.FullScreenCount > 0)
                {
                    // With a full-screen UI open the window is queued, unless one is already in
                    // the queue, so repeated deaths do not stack duplicates. Otherwise it opens at
                    // once.
                    if (!Singleton<QueueWindowModule>.Ins.Container("MainDungeonDefeatWindow"))
                    {
                        Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<MainDungeonDefeatWindow>(Func);
                    }
                }
                else
                {
                    Func();
                }
            });
        }
    }

    #endregion
}

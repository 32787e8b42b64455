/*
 * Drives the automatic running of the player's current main and dungeon tasks and passes monster
 * kills on to registered handlers. DoTask resolves the task id and passes it through CanDoTask.
 * InternalDoTask then sends each target type through DoTaskTarget to one handler per type; for
 * dungeon tasks DoTaskInfo walks the targets until a handler returns true. A non-main task that
 * cannot run yet, because logic wait is on or the map is not initialized, becomes TaskData's
 * single waiting task. DoWaitTask retries it from scene events, the forced-guide finish event,
 * LogicWait(false) or a 0.5-second loop timer. The reach-point target moves the leader and asks
 * the server to confirm arrival, and TaskResponser's reply calls ReachTargetPointSucceed or
 * ReachTargetPointFailed.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 任务系统
    /// </summary>
    public class TaskModule : ManagedSingleton<TaskModule>
    {
        /// <summary>
        /// 杀怪回调
        /// </summary>
        readonly List<System.Action<int, int>> killMonsterHandles = new();
        /// <summary>
        /// 是否有定时执行任务
        /// </summary>
        bool hasTimerDoTask;
        /// <summary>
        /// 逻辑等待
        /// </summary>
        bool logicWait;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // TaskResponser is added to SocketModule before TaskData is initialized, so the task
            // module's server messages already have a handler when the data side starts.
            Singleton<SocketModule>.Ins.AddResponser<TaskResponser>();
            ManagedSingleton<TaskData>.Ins.Initialize();

            // Monster deaths are passed on to killMonsterHandles through OnMonsterDead. The
            // forced-guide finish event resumes a dungeon reach-point target that was put off
            // while the guide ran. Clean removes both watches using the same method groups.
            Singleton<EventModule>.Ins.WatchEvent(Events.Monster_Dead, OnMonsterDead);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guide_ForceFinish, OnGuideForceFinish);

            OnInitialize();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Clean()
        {
            base.Clean();

            Singleton<EventModule>.Ins.RemoveEvent(Events.Monster_Dead, OnMonsterDead);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guide_ForceFinish, OnGuideForceFinish);

            // ClearDoTask drops any waiting task, turns logic wait off and stops the retry loop,
            // so no deferred task fires after cleanup.
            ClearDoTask();
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        public void DoTask(int taskType, int taskId = 0)
        {
            // A taskId of 0 means the current task of that type: MAIN takes MainTask.Id, DUNGEON
            // takes DungeonTask.Id, and any other type keeps 0. For example,
            // ReachTargetPointFailed calls DoTask(TaskType.DUNGEON) to rerun whichever dungeon
            // task is current.
            if (taskId == 0)
            {
                switch (taskType)
                {
                    case TaskType.MAIN:
                        taskId = ManagedSingleton<TaskData>.Ins.MainTask.Id;
                        break;
                    case TaskType.DUNGEON:
                        // With no dungeon task the call returns before CanDoTask, so nothing is
                        // stored for a later retry.
                        if(ManagedSingleton<TaskData>.Ins.DungeonTask == null) { return; }
                        taskId = ManagedSingleton<TaskData>.Ins.DungeonTask.Id;
                        break;
                }
            }

            // When CanDoTask fails, it may already have stored this task as the waiting task, so
            // returning here hands the work to DoWaitTask. A task the checks could not store is
            // dropped.
            if (!CanDoTask(taskType, taskId))
            {
                return;
            }
            InternalDoTask(taskType, taskId);
        }

        /// <summary>
        /// 清除执行任务
        /// </summary>
        public void ClearDoTask()
        {
            // Resets all three pieces of pending-work state: the logic-wait flag, TaskData's
            // waiting task and the 0.5-second retry loop. Clean and ReachTargetPointSucceed use
            // it, so a caller that needs logic wait kept on must call LogicWait(true) again
            // afterwards.
            logicWait = false;
            ManagedSingleton<TaskData>.Ins.ClearDoTask();
            ClearTimerDoWaitTask();
        }

        /// <summary>
        /// 逻辑等待开关
        /// </summary>
        public void LogicWait(bool isOn)
        {
            // Turning the wait off while a task is stored (WaitDoTaskType other than 0) retries
            // that task at once through DoWaitTask. Turning it on only makes
            // CanDoTaskWithLogicWait hold back non-main tasks; it does not stop a move already
            // started.
            logicWait = isOn;
            if (!logicWait && ManagedSingleton<TaskData>.Ins.WaitDoTaskType != 0)
            {
                DoWaitTask();
            }
        }

        #region 任务处理

        /// <summary>
        /// 内部执行任务
        /// </summary>
        void InternalDoTask(int taskType, int taskId)
        {
            // MAIN tasks use the fields of MainTask.Db directly with no TaskTargetInfo, so their
            // handlers receive info as null, and the bool from DoTaskTarget is thrown away.
            // DUNGEON tasks go through their target list in DoTaskInfo. Any other task type does
            // nothing here.
            switch (taskType)
            {
                case TaskType.MAIN:
                    DoTaskTarget(TaskType.MAIN, taskId, ManagedSingleton<TaskData>.Ins.MainTask.Db.type, ManagedSingleton<TaskData>.Ins.MainTask.Db.targetID, ManagedSingleton<TaskData>.Ins.MainTask.Db.extraArg);
                    break;
                case TaskType.DUNGEON:
                    DoTaskInfo(taskType, taskId);
                    break;
            }
        }

        /// <summary>
        /// 执行任务信息
        /// </summary>
        void DoTaskInfo(int taskType, int taskId)
        {
            // Only DUNGEON maps to a TaskInfo; any other type, or a missing dungeon task, is
            // logged and ignored.
            TaskInfo info = null;
            if (taskType == TaskType.DUNGEON)
            {
                info = ManagedSingleton<TaskData>.Ins.DungeonTask;
            }
            if(info == null) { LogUtil.LogError($"TaskModule.DoTaskInfo：无法执行任务，无法找到需要执行的任务信息：type={taskType}");return; }

            // Targets are tried in the collection's enumeration order, and the loop ends at the
            // first handler that returns true, meaning that target took charge of the task.
            // Handlers get only the target type and its TaskTargetInfo, so for dungeon targets
            // targetId stays 0 and extraArg stays null.
            var targetsEnum = info.Targets.GetEnumerator();
            while (targetsEnum.MoveNext())
            {
                if (DoTaskTarget(taskType, taskId, targetsEnum.Current.Value.Type, info: targetsEnum.Current.Value))
                {
                    return;
                }
            }
        }
        #endregion

        #region 场景相关

        /// <summary>
        /// 逻辑服场景完成回调
        /// </summary>
        void OnSceneFinished()
        {
            // CanDoTaskWithLeader registers this while the map is not initialized. When the scene
            // is ready, the stored task is retried through the normal checks.
            DoWaitTask();
        }

        /// <summary>
        /// 场景变化结束
        /// </summary>
        void OnSceneTransitionComplete()
        {
            // DoReachTargetPoint registers this during a scene transition, so the stored
            // reach-point task restarts once the transition has finished.
            DoWaitTask();
        }

        /// <summary>
        /// 强制引导完成
        /// </summary>
        void OnGuideForceFinish()
        {
            // Resumes only the case that DoReachTargetPoint defers during a forced guide for a
            // dungeon task. The waiting task must be the current dungeon task, and its target at
            // index 0 must be a reach-point target. Other waiting tasks are left to the other
            // retry paths.
            if(ManagedSingleton<TaskData>.Ins.WaitDoTaskType == TaskType.DUNGEON)
            {
                if(ManagedSingleton<TaskData>.Ins.DungeonTask.Id == ManagedSingleton<TaskData>.Ins.WaitDoTaskId)
                {
                    var targetInfo = ManagedSingleton<TaskData>.Ins.DungeonTask.GetTargetInfo(0);
                    if(targetInfo.Type == (int)MainTaskType.ReachTargetPoint)
                    {
                        DoWaitTask();
                    }
                }
            }
        }

        #endregion

        #region 杀怪

        /// <summary>
        /// 杀怪响应
        /// </summary>
        void OnMonsterDead(object data)
        {
            //触发杀怪
            MonsterData monster = data as MonsterData;
            // Each handler gets the dead monster's DB id and a count of 1 per death. The list is
            // walked with foreach, so a handler must not call AddKillMonsterHandle or
            // RemoveKillMonsterHandle while it runs; changing a List<T> during enumeration throws
            // InvalidOperationException.
            foreach (var handle in killMonsterHandles)
            {
                handle?.Invoke(monster.Db.id, 1);
            }
        }
        #endregion

        #region 等待执行任务

        /// <summary>
        /// 尝试执行任务
        /// </summary>
        void DoWaitTask()
        {
            // Runs the stored task through the same CanDoTask checks as DoTask. If they still
            // fail, the task stays stored and any loop timer keeps ticking. If they pass, the
            // timer stops, and the task runs only if TaskData still has it; otherwise the stale
            // wait is just cleared.
            if (CanDoTask(ManagedSingleton<TaskData>.Ins.WaitDoTaskType, ManagedSingleton<TaskData>.Ins.WaitDoTaskId))
            {
                ClearTimerDoWaitTask();
                if (ManagedSingleton<TaskData>.Ins.HasTask(ManagedSingleton<TaskData>.Ins.WaitDoTaskType, ManagedSingleton<TaskData>.Ins.WaitDoTaskId))
                {
                    // Type and id are copied before ClearWaitDoTask resets them. The wait is
                    // cleared before running so that the handler, for example DoReachTargetPoint,
                    // can store the task again if it has to wait once more.
                    int waitType = ManagedSingleton<TaskData>.Ins.WaitDoTaskType;
                    int waitId = ManagedSingleton<TaskData>.Ins.WaitDoTaskId;
                    ManagedSingleton<TaskData>.Ins.ClearWaitDoTask();
                    InternalDoTask(waitType, waitId);
                }
                else
                {
                    ManagedSingleton<TaskData>.Ins.ClearWaitDoTask();
                }
            }
        }

        /// <summary>
        /// 循环等待执行任务
        /// </summary>
        void LoopDoWaitTask(int taskType, int taskId)
        {
            // Accepts the task only when nothing is waiting or the same task is already waiting;
            // if a different task is waiting, it is kept and this request is only logged. For
            // example, with (DUNGEON, 5) waiting, an interrupted move for (DUNGEON, 5) renews the
            // wait, while one for (DUNGEON, 6) is logged and never retried.
            if (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == 0 || (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == taskType && ManagedSingleton<TaskData>.Ins.WaitDoTaskId == taskId))
            {
                if (ManagedSingleton<TaskData>.Ins.HasTask(taskType, taskId))
                {
                    ManagedSingleton<TaskData>.Ins.SetWaitDoTask(taskType, taskId);
                    // hasTimerDoTask ensures only one 0.5-second loop calling OnTimerDoWaitTask
                    // exists, however many interrupts arrive. DoWaitTask stops the loop once the
                    // checks pass.
                    if (!hasTimerDoTask)
                    {
                        hasTimerDoTask = true;
                        Timer.Loop(0.5f, OnTimerDoWaitTask);
                    }
                }
                else
                {
                    // If TaskData no longer has the task, both the wait and the timer are dropped,
                    // so nothing keeps retrying a task that is gone.
                    ManagedSingleton<TaskData>.Ins.ClearWaitDoTask();
                    ClearTimerDoWaitTask();
                }
            }
            else
            {
                LogUtil.LogError($"TaskModule.LoopDoWaitTask：已有等待执行的任务：waitType={ManagedSingleton<TaskData>.Ins.WaitDoTaskType}，waitId={ManagedSingleton<TaskData>.Ins.WaitDoTaskId}，type={taskType}，id={taskId}");
            }
        }

        /// <summary>
        /// 清除定时执行等待任务
        /// </summary>
        void ClearTimerDoWaitTask()
        {
            // The flag limits Timer.Clear to the case where a loop was started, and it makes
            // repeated calls from ClearDoTask and DoWaitTask harmless.
            if (hasTimerDoTask)
            {
                hasTimerDoTask = false;
                Timer.Clear(OnTimerDoWaitTask);
            }
        }

        /// <summary>
        /// 定时执行等待任务
        /// </summary>
        void OnTimerDoWaitTask()
        {
            // Each tick is a full DoWaitTask pass, so an interrupted move is retried no sooner
            // than 0.5 seconds later.
            DoWaitTask();
        }
        #endregion

        #region 检查执行任务
        /// <summary>
        /// 是否可以执行任务
        /// </summary>
        bool CanDoTask(int taskType, int taskId)
        {
            //逻辑等待
            if (!CanDoTaskWithLogicWait(taskType, taskId))
            {
                // The logic-wait check runs first; when it blocks, the leader check is skipped, so
                // no Scene_Finished watch is added for a task held back by logic wait. Either
                // check may store the task as the waiting one when it fails.
                return false;
            }
            //leader
            if (!CanDoTaskWithLeader(taskType, taskId))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 逻辑等待检查
        /// </summary>
        bool CanDoTaskWithLogicWait(int taskType, int taskId)
        {
            // MAIN tasks pass whatever logicWait is. A non-main task is always refused while
            // logicWait is on, but it is stored only when nothing is waiting or a same-type task
            // with a different id is waiting. With (DUNGEON, 5) stored, (DUNGEON, 6) replaces it,
            // (DUNGEON, 5) leaves it as is, and a task of another type is refused without being
            // stored.
            if (logicWait && taskType != TaskType.MAIN)
            {
                if (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == 0 || (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == taskType && ManagedSingleton<TaskData>.Ins.WaitDoTaskId != taskId))
                {
                    ManagedSingleton<TaskData>.Ins.SetWaitDoTask(taskType, taskId);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// leader检查
        /// </summary>
        bool CanDoTaskWithLeader(int taskType, int taskId)
        {
            // Non-main tasks need SceneModule.MapInited; MAIN tasks never wait for the map. A
            // refused task is stored by the same rule as in the logic-wait check. Only when it is
            // stored is a Scene_Finished watch added, which retries it through OnSceneFinished.
            if (taskType != TaskType.MAIN && !Singleton<SceneModule>.Ins.MapInited)
            {
                if (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == 0 || (ManagedSingleton<TaskData>.Ins.WaitDoTaskType == taskType && ManagedSingleton<TaskData>.Ins.WaitDoTaskId != taskId))
                {
                    ManagedSingleton<TaskData>.Ins.SetWaitDoTask(taskType, taskId);

                    //等待本地服务器数据ready
                    Singleton<EventModule>.Ins.WatchEvent(Event.CoreEventCode.Scene_Finished, OnSceneFinished, 1);
                }
                return false;
            }
            return true;
        }
        #endregion

        #region 执行任务处理
        /// <summary>
        /// 执行任务目标
        /// </summary>
        bool DoTaskTarget(int taskType, int taskId, int targetType, int targetId = 0, int[] extraArg = null, TaskTargetInfo info = null)
        {
            // Each target type maps to exactly one handler. A true result tells DoTaskInfo the
            // target is handled and ends its loop over the dungeon task's targets; false moves on
            // to the next target. For MAIN tasks, InternalDoTask ignores the result.
            switch (targetType)
            {
                //武将出战
                case (int)MainTaskType.Fight: return DoActorIntoBattle(taskType, taskId, info);
                //对话
                case (int)MainTaskType.DailoguePlot: return DoActorSwitchCount(taskType);
                //装备穿戴 xx
                case (int)MainTaskType.EquipWear: return DoEquipWearCount(targetType, targetId);
                //技能释放
                case (int)MainTaskType.SkillRelease: return DoSkillRelease(targetId, extraArg);
                //训练等级
                case (int)MainTaskType.TrainLevel: return DoTrainLevel(targetType, targetId, info);
                //托管开启
                case (int)MainTaskType.TrusteeshipSet: return DoAutoModel(targetType);
                //击败怪物   see DBTargetTask.extraArg
                case (int)MainTaskType.KillMonster: return DoKillMonster(taskType, taskId, info);
                //功法 等级达到xx级
                case (int)MainTaskType.TalentTotalLevel: return DoTalentTotalLevel(targetType, targetId);
                //主线关卡挑战   see DBLevel.id val
                case (int)MainTaskType.MainDungeon: return DoMainDungeon(taskType, taskId, info);
                //日常副本挑战次数++
                case (int)MainTaskType.PassDungeonCount: return DoPassDungeonCount(targetType, targetId);
                //日常副本第n层
                case (int)MainTaskType.PassDungeonLayer: return DoPassDungeonLayer(targetType, targetId);
                //参拜次数
                case (int)MainTaskType.Call: return DoCall(targetType, targetId);
                //强化次数
                case (int)MainTaskType.StrengthenCount: return DoStrengthenCount(taskType, taskId, info);
                //日常任务完成次数
                case (int)MainTaskType.DailyTaskFinishCount: return DoDailyTaskFinishCount(targetType, targetId);
                //图鉴培养升级次数
                case (int)MainTaskType.IllustrationUpgradeCount: return DoIllustrationUpgradeCount(targetType, targetId);
                //女娲祈福次数
                case (int)MainTaskType.NvwaBlessingCount: return DoNvwaBlessingCount(taskType, taskId, info);
                //神明降临指定神明通过交谈降临
                case (int)MainTaskType.GodBlessingCome: return DoGodBlessingCome(taskType, taskId, info);
                //神明降临是否释放指定技能
                case (int)MainTaskType.GodBlessingSkillRelease: return DoGodBlessingSkillRelease(taskType, taskId, info);
                //参拜神明时长统计
                case (int)MainTaskType.CallHistoryTime: return DoCallHistoryTime(taskType, taskId, info);
                //宠物出战
                case (int)MainTaskType.PetIntoBattle: return DoPetIntoBattle(taskType, taskId, info);
                //首带英雄主动技能 总等级达到xx级
                case (int)MainTaskType.ActiveSkilTotalLevel: return DoActiveSkilTotalLevel(taskType, taskId, info);
                //首带英雄神明技能 总等级达到xx级
                case (int)MainTaskType.MasterSkillTotalLevel: return DoMasterSkillTotalLevel(taskType, taskId, info);
                //冥想次数
                case (int)MainTaskType.Meditation: return DoMeditation(taskType, taskId, info);
                //修炼次数
                case (int)MainTaskType.Cultivation: return DoCultivation(taskType, taskId, info);
                //点位训练
                case (int)MainTaskType.Train: return DoTrain(taskType, taskId, info);
                //到达目标点
                case (int)MainTaskType.ReachTargetPoint: return DoReachTargetPoint(taskType, taskId, info);
                //登陆天数 
                case (int)MainTaskType.LoginDayCount: return DoLoginDayCount(taskType, taskId, info);
                //角色等级
                case (int)MainTaskType.RoleLevel: return DoRoleLevel(taskType, taskId, info);
                //神明降临泓宸战斗
                case (int)MainTaskType.GodBlessingFight: return DoGodBlessingFight(taskType, taskId, info);
                //神明降临技能托管
                case (int)MainTaskType.GodBlessingSkillAutoReleaseSet: return DoGodBlessingSkillAutoReleaseSet(taskType, taskId, info);
                //神明降临技能升级
                case (int)MainTaskType.GodBlessingSkillUpgradeCount: return DoGodBlessingSkillUpgradeCount(taskType, taskId, info);
                //神明降临技能神赐
                case (int)MainTaskType.GodBlessingSkillDeityPracticeCount: return DoGodBlessingSkillDeityPracticeCount(taskType, taskId, info);
                //锤炼详情
                case (int)MainTaskType.PracticeTotleLevel: return DoPracticeTotleLevel(taskType, taskId, info);
                //阶突: 觉醒珠等级
                case (int)MainTaskType.StepAwakeningBeadReachLevel: return DoStepAwakeningBeadReachLevel(taskType, taskId, info);
                //阶突: 阶突+觉醒
                case (int)MainTaskType.StepAwakening: return DoStepAwakening(taskType, taskId, info);
                //神明降临技能使用
                case (int)MainTaskType.GodBlessingSkillReleaseCount: return DoGodBlessingSkillReleaseCount(taskType, taskId, info);
                //公会日常抽奖
                case (int)MainTaskType.GuildDailyLotteryFinish: return DoGuildDailyLotteryFinish(taskType, taskId, info);
                //公会抽奖
                case (int)MainTaskType.GuildLotteryCount: return DoGuildLotteryCount(taskType, taskId, info);
                //公会日常签到
                case (int)MainTaskType.GuildDailySignInFinish: return DoGuildDailySignInFinish(taskType, taskId, info);
                //工会签到
                case (int)MainTaskType.GuildSignInCount: return DoGuildSignInCount(taskType, taskId, info);
                //公会日常捐献
                case (int)MainTaskType.GuildDailyDonateFinish: return DoGuildDailyDonateFinish(taskType, taskId, info);
                //公会捐献
                case (int)MainTaskType.GuildDonateCount: return DoGuildDonateCount(taskType, taskId, info);
                //工会日常摇骰子
                case (int)MainTaskType.GuildDailyDrinkFinish: return DoGuildDailyDrinkFinish(taskType, taskId, info);
                //工会摇骰子
                case (int)MainTaskType.GuildDrinkCount: return DoGuildDrinkCount(taskType, taskId, info);
                //参加工会
                case (int)MainTaskType.JoinGuild: return DoJoinGuild(taskType, taskId, info);
                //宗门豪情1v1
                case (int)MainTaskType.OneVsOneCount: return DoOneVsOneCount(taskType, taskId, info);
                //商城购买
                case (int)MainTaskType.ShopBuyCount: return DoShopBuyCount(taskType, taskId, info);
                //开启女娲祈福
                case (int)MainTaskType.OpenNvWaBlessing: return DoOpenNvWaBlessing(taskType, taskId, info);
				//武将升级
				case (int)MainTaskType.ActorUpgradeCount: return DoActorUpgradeCount(taskType, taskId, info);
				//仙侠主角挑战
				case (int)MainTaskType.MainDungeonReward: return DoMainDungeonReward(taskType, taskId, info);
				//仙侠主角任务：指定武将出战
				case (int)MainTaskType.AppointActorIntoBattle: return DoAppointActorIntoBattle(taskType, taskId, info);
                //武将出战次数xx次
                case (int)MainTaskType.ActorIntoBattleCount: return DoActorIntoBattleCount(taskType, taskId, info);
				//斩将次数xx次
				case (int)MainTaskType.MainHireActorCount: return DoMainHireActorCount(taskType, taskId, info);
				//领取斩将奖励xx次
				case (int)MainTaskType.MainHireGetPrizeCount: return DoMainHireGetPrizeCount(taskType, taskId, info);
				//激活xx个主角宝物
				case (int)MainTaskType.MainTreasureActiveCount: return DoMainTreasureActiveCount(taskType, taskId, info);
				//主角宝物总等级达到xx级
				case (int)MainTaskType.MainTreasureTotalLevel: return DoMainTreasureTotalLevel(taskType, taskId, info);
				//vip直购
				case (int)MainTaskType.MainVipLevel: return DoMainVipLevel(taskType, taskId, info);
				//攻城挑战次数先xx次
				case (int)MainTaskType.MainConquerCount: return DoMainConquerCount(taskType, taskId, info);
				//征服挑战次数先xx次
				case (int)MainTaskType.MainDoormatCount: return DoMainDoormatCount(taskType, taskId, info);
				default:
                    // Unknown target types are logged and return false, so DoTaskInfo still tries
                    // the task's remaining targets.
                    LogUtil.LogError($"TaskModule.DoTaskTarget：执行任务目标异常：未定义的任务目标类型={targetType}");
                    return false;
            }
        }

        /// <summary>
        /// 武将出战
        /// </summary>
        private bool DoActorIntoBattle(int taskType, int taskId, TaskTargetInfo info) {
            // Returns false without acting, so DoTaskInfo moves on to a dungeon task's next
            // target.
            return false;
        }
		
        /// <summary>
        /// 对话剧情次数
        /// </summary>
        private bool DoActorSwitchCount(int taskType)
        {
            // Returns true without acting, which ends DoTaskInfo's loop at this target.
            return true;
        }
		
        /// <summary>
        /// xxx武将装备xx装备，通过穿戴界面完成装备
        /// </summary>
        private bool DoEquipWearCount(int taskType, int targetId) {
            return false;
        }
		
        /// <summary>
        /// 技能释放
        /// </summary>
        private bool DoSkillRelease(int targetId, int[] extraArg)
        {
            return true;
        }

        /// <summary>
        /// 训练等级 模块id,任务id
        /// </summary>
        private bool DoTrainLevel(int targetType, int targetId, TaskTargetInfo info)
        {
            return true;
        }

		/// <summary>
		/// 托管开启
		/// </summary>
		private bool DoAutoModel(int targetId)
        {
            return true;
        }

		/// <summary>
		/// 杀怪
		/// </summary>
		private bool DoKillMonster(int taskType, int taskId, TaskTargetInfo info)
        {
            // A MAIN task shows its description text, looked up through Lang.DBGet, as a tip. A
            // DUNGEON task starts the Escrower, the same singleton that DoReachTargetPoint stops
            // before moving. Either way the target counts as handled.
            switch (taskType)
            {
                //主线任务
                case TaskType.MAIN: TipsUtils.OpenTips(Singleton<Lang>.Ins.DBGet(ManagedSingleton<TaskData>.Ins.MainTask.Db.des)); break;
                //地下城任务
                case TaskType.DUNGEON: Singleton<Escrower>.Ins.Start(); break;
            }

            return true;
        }

        /// <summary>
        /// 功法 等级达到xx级
        /// </summary>
        private bool DoTalentTotalLevel(int targetType, int targetId)
        {
            return true;
        }

        /// <summary>
        /// 主线关卡挑战
        /// </summary>
        private bool DoMainDungeon(int taskType, int taskId, TaskTargetInfo info)
        {
            // Shows the main task's description from MainTask.Db whatever taskType is, and reports
            // the target as handled.
            TipsUtils.OpenTips(Singleton<Lang>.Ins.DBGet(ManagedSingleton<TaskData>.Ins.MainTask.Db.des));
            return true;
        }

        /// <summary>
        /// 日常副本挑战次数
        /// </summary>
        private bool DoPassDungeonCount(int targetType, int targetId)
        {
            return true;
        }

        /// <summary>
        /// 日常副本挑战层数
        /// </summary>
        private bool DoPassDungeonLayer(int targetType, int targetId)
        {
            return true;
        }

        /// <summary>
        /// 参拜
        /// </summary>
        private bool DoCall(int targetType, int targetId)
        {
            return true;
        }

        /// <summary>
        /// 强化次数
        /// </summary>
        private bool DoStrengthenCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 日常任务完成次数
        /// </summary>
        private bool DoDailyTaskFinishCount(int targetType, int targetId)
        {
            return true;
        }

        //图鉴培养潜能升级次数
        private bool DoIllustrationUpgradeCount(int targetType, int targetId)
        {
            return false;
        }

        /// <summary>
        /// 女娲祈福次数
        /// </summary>
        private bool DoNvwaBlessingCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临指定神皇降临
        /// </summary>
        private bool DoGodBlessingCome(int taskType, int taskId, TaskTargetInfo info)
        {
            // This target type is logged as unexpected and returns false, so DoTaskInfo goes on to
            // the other targets.
            LogUtil.LogError($"错误的任务目标类型：taskType={taskType}，taskId={taskId}");
            return false;
        }

        /// <summary>
        /// 神明降临是否释放过指定技能
        /// </summary>
        private bool DoGodBlessingSkillRelease(int taskType, int taskId, TaskTargetInfo info)
        {
            return false;
        }

        /// <summary>
        /// 参拜神明时长统计
        /// </summary>
        private bool DoCallHistoryTime(int taskType, int taskId, TaskTargetInfo info)
        {
            return false;
        }

        /// <summary>
        /// 宠物出战
        /// </summary>
        private bool DoPetIntoBattle(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 首战英雄主动技能总等级达到xx级
        /// </summary>
        private bool DoActiveSkilTotalLevel(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 首战英雄神明技能总等级达到xx级
        /// </summary>
        private bool DoMasterSkillTotalLevel(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 冥想次数
        /// </summary>
        private bool DoMeditation(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 修炼次数
        /// </summary>
        private bool DoCultivation(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 训练
        /// </summary>
        private bool DoTrain(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 到达目标点
        /// </summary>
        private bool DoReachTargetPoint(int taskType, int taskId, TaskTargetInfo info)
        {
            // While LeaderUtils reports a scene transition, the task is stored and later resumed
            // by OnSceneTransitionComplete. Unlike the CanDoTask checks, SetWaitDoTask here
            // overwrites any task already waiting. Returning true stops DoTaskInfo from trying
            // later targets in the meantime.
            if (LeaderUtils.SceneTransiting)
            {
                ManagedSingleton<TaskData>.Ins.SetWaitDoTask(taskType, taskId);

                //等待场景变换完成
                Singleton<EventModule>.Ins.WatchEvent(Event.CoreEventCode.Scene_TransitionComplete, OnSceneTransitionComplete, 1);
                return true;
            }
            // During a forced guide the task is stored with no event watch. OnGuideForceFinish
            // restarts it only for a dungeon task whose first target is a reach-point target; any
            // other case waits for some other DoWaitTask call.
            if (Singleton<GuideMgr>.Ins.IsForceGuideing)
            {
                ManagedSingleton<TaskData>.Ins.SetWaitDoTask(taskType, taskId);

                //强制引导中，等引导完成后能进行任何任务目标
                return true;
            }
            // x and y give the target cell. The main task keeps them in Db.targetCount and
            // extraArg[0], and dungeon targets use the same fields of their own Db, so extraArg
            // needs at least two entries. extraArg[1] goes through MapTools.GetClientDistance and
            // is reduced by 1 to give the arrival distance. info is non-null only for dungeon
            // targets, which is why MAIN reads MainTask instead.
            int x, y;
            float stopDistance;
            if (taskType == TaskType.MAIN)
            {
                x = ManagedSingleton<TaskData>.Ins.MainTask.Db.targetCount;
                y = ManagedSingleton<TaskData>.Ins.MainTask.Db.extraArg[0];
                stopDistance = MapTools.GetClientDistance(ManagedSingleton<TaskData>.Ins.MainTask.Db.extraArg[1]) - 1f;
            }
            else
            {
                x = info.Db.targetCount;
                y = info.Db.extraArg[0];
                stopDistance = MapTools.GetClientDistance(info.Db.extraArg[1]) - 1f;
            }

            //关闭主界面Fight
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false);

            //停止杀怪
            Singleton<Escrower>.Ins.Stop();
            // Worked example: with stopDistance 4 and the leader 10 units away, the move target
            // lies on the line from the target cell toward the leader, 4 - 2 = 2 units from the
            // cell. That point is within stopDistance, so the leader arrives in range. Within 4
            // units no move is made and the server is asked at once.
            UnityEngine.Vector2 targetPos = MapTools.CoordToPosition(new Point(x, y));
            UnityEngine.Vector2 selfPos = GlobalModule.SelfData.Unit.Body.Position2D;
            if (UnityEngine.Vector2.Distance(selfPos, targetPos) <= stopDistance)
            {
                // ReachPoint asks the server to confirm arrival; TaskResponser handles the reply
                // by calling ReachTargetPointSucceed or ReachTargetPointFailed.
                BaseRequester<TaskRequester>.Ins.ReachPoint();
            }
            else
            {
                // After a completed move the server is asked to confirm arrival. After an
                // interrupted one the task goes to LoopDoWaitTask, whose 0.5-second loop reruns
                // this handler from the leader's new position.
                LeaderUtils.Move((selfPos - targetPos).normalized * (stopDistance - 2f) + targetPos, 0, 0, false, false, (interrupt, data) =>
                {
                    if (!interrupt)
                    {
                        BaseRequester<TaskRequester>.Ins.ReachPoint();
                    }
                    else
                    {
                        //等待打断后继续，继续寻路执行任务
                        LoopDoWaitTask(taskType, taskId);
                    }
                });
            }

            // Once the move or the request has started, the target is handled, so DoTaskInfo stops
            // here.
            return true;
        }

        /// <summary>
        /// 登陆天数
        /// </summary>
        private bool DoLoginDayCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 角色等级
        /// </summary>
        private bool DoRoleLevel(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临泓宸战斗
        /// </summary>
        private bool DoGodBlessingFight(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临技能托管
        /// </summary>
        private bool DoGodBlessingSkillAutoReleaseSet(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临技能升级
        /// </summary>
        private bool DoGodBlessingSkillUpgradeCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临技能神赐
        /// </summary>
        private bool DoGodBlessingSkillDeityPracticeCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 锤炼详情
        /// </summary>
        private bool DoPracticeTotleLevel(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        //阶突: 觉醒珠等级
        private bool DoStepAwakeningBeadReachLevel(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 阶突: 阶突+觉醒
        /// </summary>
        private bool DoStepAwakening(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 神明降临技能使用
        /// </summary>
        private bool DoGodBlessingSkillReleaseCount(int taskType, int taskId, TaskTargetInfo info) {
            // Logged as an unexpected target type; returning false lets the task's other targets
            // run.
            LogUtil.LogError($"错误的任务目标类型：taskType={taskType}，taskId={taskId}");
            return false;
        }

        /// <summary>
        /// 公会日常抽奖
        /// </summary>
        private bool DoGuildDailyLotteryFinish(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 公会抽奖
        /// </summary>
        private bool DoGuildLotteryCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 公会日常签到
        /// </summary>
        private bool DoGuildDailySignInFinish(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 工会签到
        /// </summary>
        private bool DoGuildSignInCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 公会日常捐献
        /// </summary>
        private bool DoGuildDailyDonateFinish(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 公会捐献
        /// </summary>
        private bool DoGuildDonateCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 工会日常摇骰子
        /// </summary>
        private bool DoGuildDailyDrinkFinish(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 工会摇骰子
        /// </summary>
        private bool DoGuildDrinkCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 参加工会
        /// </summary>
        private bool DoJoinGuild(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 宗门豪情1v1
        /// </summary>
        private bool DoOneVsOneCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 商城购买
        /// </summary>
        private bool DoShopBuyCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

        /// <summary>
        /// 开启女娲祈福
        /// </summary>
        private bool DoOpenNvWaBlessing(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }

		/// <summary>
		/// 武将升级
		/// </summary>
		private bool DoActorUpgradeCount(int taskType, int taskId, TaskTargetInfo info) {
			// Returns false without acting, so a dungeon task falls through to its next target.
			return false;
		}

		/// <summary>
		/// 仙侠主角任务指定武将出战
		/// </summary>
		private bool DoAppointActorIntoBattle(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

        /// <summary>
        /// 武将出战次数
        /// </summary>
        private bool DoActorIntoBattleCount(int taskType, int taskId, TaskTargetInfo info) {
            return false;
        }
        
		/// <summary>
		/// 仙侠主角挑战
		/// </summary>
		private bool DoMainDungeonReward(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}		
		
		/// <summary>
		/// 斩将次数
		/// </summary>
		private bool DoMainHireActorCount(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// 领取斩将奖励次数
		/// </summary>
		private bool DoMainHireGetPrizeCount(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// 激活xx个主角宝物
		/// </summary>
		private bool DoMainTreasureActiveCount(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// 主角宝物总等级达到xx级
		/// </summary>
		private bool DoMainTreasureTotalLevel(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// vip直购
		/// </summary>
		private bool DoMainVipLevel(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// 攻城挑战次数
		/// </summary>
		private bool DoMainConquerCount(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		/// <summary>
		/// 征服挑战次数
		/// </summary>
		private bool DoMainDoormatCount(int taskType, int taskId, TaskTargetInfo info) {
			return false;
		}

		#endregion

		#region 控制接口

		/// <summary>
		/// 到达目的点失败
		/// </summary>
		public void ReachTargetPointFailed(int x, int y)
        {
            // The server sends back its own cell for the leader. If the client position differs by
            // EqualLimit, the unit is placed on the server position and the view is refreshed when
            // the unit is focused; equal positions are only logged. Either way,
            // DoTask(TaskType.DUNGEON) reruns the current dungeon task through the usual checks
            // from that position.
            UnityEngine.Vector2 target = MapTools.CoordToPosition(x, y);
            if (!GlobalModule.SelfData.Unit.Body.Position2D.EqualLimit(target))
            {
                GlobalModule.SelfData.Unit.Body.SetPostion(target);
                if (GlobalModule.SelfData.Unit.Focused)
                {
                    Singleton<SceneController>.Ins.ValidateView();
                }
            }
            else
            {
                LogUtil.LogError($"到达任务目标点失败：客户端当前就在服务器的坐标点上？？？");
            }
            DoTask(TaskType.DUNGEON);
        }

        /// <summary>
        /// 到达目的点成功
        /// </summary>
        public void ReachTargetPointSucceed()
        {
            // Arrival ends the run: ClearDoTask drops any waiting task, logic wait and the retry
            // timer. Then the fight control that DoReachTargetPoint disabled is enabled again.
            ClearDoTask();

            //开启主界面Fight
            Singleton<EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true);
        }

        /// <summary>
        /// 注册杀怪回调
        /// </summary>
        public void AddKillMonsterHandle(System.Action<int, int> handle)
        {
            // Duplicates are found by delegate equality, so the same method on the same target
            // instance is refused and logged rather than called twice per kill.
            if (killMonsterHandles.Contains(handle))
            {
                LogUtil.LogError("重复添加同一个函数处理杀怪");
            }
            else
            {
                killMonsterHandles.Add(handle);
            }
        }

        /// <summary>
        /// 删除杀怪回调
        /// </summary>
        public void RemoveKillMonsterHandle(System.Action<int, int> handle)
        {
            // Removing a handle that was never added does nothing, since List.Remove just returns
            // false.
            killMonsterHandles.Remove(handle);
        }
        #endregion
    }
}

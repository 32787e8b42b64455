/*
 * Runs the new-player guide. Check and TryDoGuide decide whether a configured GuideDB step runs
 * now, waits in a queue, or is parked until a window closes, all windows close, or the player
 * stops moving. DoGuide makes the step current, and FindTarget polls for its target UI object,
 * hooks its click to NextGuide and, for forced steps, lifts the object onto its own Canvas.
 * NextGuide follows the chain through GetNextStep until FinishGuide records the chain's first id
 * as done and starts the next queued guide, while StopGuide abandons a step without recording it.
 * Event listeners registered in Initialize drive the resumption of parked steps.
 */
#region using
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using Object = UnityEngine.Object;

#endregion

namespace HotUpdate.Play
{
    /// <summary>
    /// 新手引导系统逻辑
    /// </summary>
    public class GuideMgr : Singleton<GuideMgr>
    {
        #region 初始化和清理

        //等待执行的引导
        private readonly List<WaitingGuideInfo> waitingGuideDBs = new List<WaitingGuideInfo>();

        //等待检查新手引导
        private readonly List<WaitingCheckGuide> waitingCheckGuides = new List<WaitingCheckGuide>();

        //新手引导链条的起始id
        private int firstStepId;

        /// <summary>
        /// Target object of the current step once OnFindTarget has found it. While set, it carries
        /// the NextGuide click hook and, for forced steps, the temporary Canvas changes that
        /// ClearTargetGO undoes.
        /// </summary>
        private GameObject targetGO;

        private Transform leakageArea;

        /// <summary>
        /// Server time when the current forced step started; CheckRelease ends the step once 15 *
        /// ONE_SEC_MS has passed since this value.
        /// </summary>
        private long checkTime;

        private GuideView guideView;

        private GuideTargetArea guideTargetArea;

        public override void Initialize()
        {
            base.Initialize();
            // Until FirstCheck sets this back to true, Check only queues its requests into
            // waitingCheckGuides.
            inited = false;
            // The views are created only once, so a later Initialize call keeps the existing ones.
            if (guideView == null)
                guideView = new GuideView();
            if (guideTargetArea == null)
                guideTargetArea = new GuideTargetArea();

            // Clean removes each handler registered here, using the same event id and method.
            EventModule.Ins.WatchEvent(CoreEventCode.View_Close, ListenWindowClose);
            EventModule.Ins.WatchEvent(CoreEventCode.View_Open, ListenWindowOpen);
            EventModule.Ins.WatchEvent(EventId.Actor_Change_Ok, ListenActorChange);
            EventModule.Ins.WatchEvent(EventId.Task_Finished, ListenTaskFinished);
            EventModule.Ins.WatchEvent(LoadEvent.Load_Start, ListenLoadStart);
            EventModule.Ins.WatchEvent(CoreEventCode.Scene_Inited, OnInitedMap);
            
            // FirstCheck is registered as the Guide entry of the enter-game trigger logic, and the
            // queued checks replay from there.
            GameStateModule.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.Guide,FirstCheck);
        }

        public override void Clean()
        {
            base.Clean();
            // Pending check requests are emptied, but waitingGuideDBs and the parked
            // configurations are left as they are.
            waitingCheckGuides.Clear();
            Timer.Clear(OnFindTarget);
            EventModule.Ins.RemoveEvent(CoreEventCode.View_Close, ListenWindowClose);
            EventModule.Ins.RemoveEvent(CoreEventCode.View_Open, ListenWindowOpen);
            EventModule.Ins.RemoveEvent(EventId.Actor_Change_Ok, ListenActorChange);
            EventModule.Ins.RemoveEvent(EventId.Task_Finished, ListenTaskFinished);
            EventModule.Ins.RemoveEvent(LoadEvent.Load_Start, ListenLoadStart);
            EventModule.Ins.RemoveEvent(CoreEventCode.Scene_Inited, OnInitedMap);
        }

        private void FirstCheck()
        {
            // inited becomes true even when the unit is missing. In that case the queued checks
            // stay in the list, while later Check calls run directly.
            inited = true;
            if (GlobalModule.SelfData.Unit != null)
            {
                // Queued requests replay in the order they were made. The list is cleared
                // afterwards, since Check adds to it only while inited is false.
                foreach (var check in waitingCheckGuides)
                {
                    Check(check.guideType, check.param);
                }

                waitingCheckGuides.Clear();
            }
            else
            {
                LogUtil.LogError("角色还没进入场景，无法触发新手引导");
            }
        }

        #endregion

        #region 指引

        /// <summary>
        /// 要同时进行的引导
        ///
        /// 强制镂空区域会阻止玩家绝大多数操作
        /// </summary>
        public GuideDB CurCfg { get; set; }

        /// <summary>
        /// 储存下一次引导，用于任务自动前往造成的引导暂停和恢复
        /// </summary>
        public GuideDB WaitInEffectiveCfg { get; set; }

        /// <summary>
        /// 监听窗口关闭配置
        /// </summary>
        public GuideDB ListenWinCloseCfg { get; set; }

        /// <summary>
        /// 监听全窗口关闭配置
        /// </summary>
        public GuideDB ListenAllCloseCfg { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string GuideTips { get; set; }

        /// <summary>
        /// 是否正在强制指引中
        /// </summary>
        public bool IsForce => CurCfg != null && CurCfg.force;

        private bool _IsGuideing;

        /// <summary>
        /// 是否正在指引中
        ///
        /// 恢复指引时不要设置这个值
        /// </summary>
        public bool IsGuideing
        {
            get { return _IsGuideing; }
            set { _IsGuideing = value; }
        }

        /// <summary>
        /// 当前步骤是否是强力指引
        /// </summary>
        public bool IsForceGuideing => IsGuideing && CurCfg != null && CurCfg.force;

        #endregion

        #region 检查是否触发指引

        /// <summary>
        /// 需要等待页面的引导检查结果
        ///
        /// 如退出战斗的引导需要等到页面资源加载完毕后限制
        /// 可以这样指定待检查的类型和参数，在页面资源加载完毕后检查结果
        /// </summary>
        /// <param name="triggerType">触发类型</param>
        /// <param name="param">参数</param>
        public void Check(GuideType triggerType, params object[] param)
        {
            /// <summary>
            /// 检查新手引导
            /// 1.该进度指引是否可触发（是否有符合当前进度和级别或者ID显示的配置）
            /// 2.已经完成过的ID指引/ID已经接下,不再重新触发(因为指引可能是和ID绑定的不会重新触发)
            /// 3.没有做其他指引时触发
            /// </summary>

            if (!inited)
            {
                // Requests made before FirstCheck are stored with their parameters, and FirstCheck
                // replays them in order.
                waitingCheckGuides.Add(new WaitingCheckGuide(triggerType, param));
                return;
            }

            // Trigger types that have no configuration stop here, before any lookup with param.
            if (!GuideData.Ins.CheckHasGuideByType(triggerType))
                return;

            GuideDB db = GuideData.Ins.GetCfg(triggerType, param);

            if (db != null)
            {
                // A re-trigger of the step that is already current is ignored, so repeated events
                // do not restart it.
                if (CurCfg == db)
                    return;

                // Ids already marked done are skipped. FinishGuide marks a chain by its first
                // step's id (firstStepId), so a trigger that resolves to that first step stops
                // here.
                if (GuideData.Ins.CheckIdsHasFinsh(db.id))
                    return;

                if (db.delayTime > 0)
                {
                    // The closure captures db, so the delayed attempt runs TryDoGuide on the same
                    // configuration without checking CurCfg or the done list again.
                    Timer.Once(db.delayTime, () => { TryDoGuide(db); });
                    return;
                }

                TryDoGuide(db);
            }
        }

        #endregion

        #region 引导条件判断

        /// <summary>
        /// 尝试指引
        ///
        /// 当前的指引可以中断
        /// </summary>
        private void TryDoGuide(GuideDB db)
        {
            // A mapLimit 1 guide is held in waitingGuideDBs while the player is in an instance
            // zone or a team dungeon. A mapLimit 3 guide is held while the player is outside a
            // team dungeon. OnInitedMap and FinishGuide retry the head of this queue.
            if (db.mapLimit == 1 && (SceneModule.Ins.IsInstanceZones ||
                SceneModule.Ins.MapType == (int) MapType.TEAM_DUNGEON))
            {
                waitingGuideDBs.Add(new WaitingGuideInfo(db));
                return;
            }

            if (db.mapLimit == 1 && SceneModule.Ins.IsInstanceZones)
            {
                waitingGuideDBs.Add(new WaitingGuideInfo(db));
                return;
            }

            if (db.mapLimit == 3 && SceneModule.Ins.MapType != (int) MapType.TEAM_DUNGEON)
            {
                waitingGuideDBs.Add(new WaitingGuideInfo(db));
                return;
            }

            // The waiting conditions are tested in this order, and only the first match applies: a
            // named window must close, any shown window must close, or a forced navigate-limited
            // step must wait while the unit is moving.
            if (!String.IsNullOrEmpty(db.windowCloseLimit)) //需要窗口关闭
            {
                ListenWinCloseCfg = db;
            }else if (db.isAllWindowClose && UIController.Ins.ExistShowedWindow) //需要全窗口关闭
            {
                ListenAllCloseCfg = db;
            }
            else if (db.force && db.navigateLimit == 1 && GlobalModule.SelfData.Unit.State.IsMoving)
            {
                WaitInEffectiveCfg = db;
                // OnSelfStateInEffective retries the parked step. WaitInEffectiveCfg holds a
                // single step, so a second parked step replaces the first.
                EventModule.Ins.WatchEvent(Events.Self_StateInEffective, OnSelfStateInEffective, 1);
            }
            else if (IsForceGuideing)
            {
                // A forced step never interrupts another forced step: a new forced step is queued,
                // and a non-forced one is dropped.
                if (db.force)
                {
                    waitingGuideDBs.Add(new WaitingGuideInfo(db));
                }
            }
            else
            {
                // A running non-forced step is stopped without being marked done, and then the new
                // step starts.
                if (IsGuideing)
                {
                    StopGuide();
                }

                DoGuide(db);
            }
        }

        #endregion

        #region 指引核心逻辑

        /// <summary>
        /// 新手引导
        /// 1.根据指定id新手步骤设置要指引的目标控件
        /// 2.步骤ui动态加载 【下一步骤】
        /// 3.缓存当前指引步骤对象
        /// 4.打开指引界面，指引遮罩（如果当前已经打开有相关说明界面 点击会下一步骤）
        /// 4.(ui完成时）检出控件 根据指定的目标控件，查找并缓存到目标区域 执行镂空功能
        /// </summary>
        public void DoGuide(GuideDB db)
        {
            // CurCfg is set first because NextGuide, ShowGuide and the special handling below all
            // read it.
            CurCfg = db;
            IsGuideing = true;
            EventModule.Ins.TriggerEvent(EventId.Guide_Execute);

            if (CurCfg.force) //强制性 阻挡全屏幕点击
            {
                // checkTime and the CheckRelease loop put a time limit on a forced step;
                // NextGuide, FinishGuide and StopGuide clear the loop.
                checkTime = ServerTime.Ins.Time;
                Timer.FrameLoop(15, CheckRelease);
            }

            // Step 1 of a chain records its id here, and FinishGuide later adds this id to the
            // done list.
            if (CurCfg.guideID == 1)
                firstStepId = CurCfg.id;

            //判断是否有一开始就有展开界面
            if (!String.IsNullOrEmpty(CurCfg.targetWindow))
            {
                // If the step's window is already shown in either window system, the step counts
                // as done and the chain moves on.
                if (WindowManager.Ins.GetShowed(CurCfg.targetWindow) != null)
                {
                    NextGuide();
                    return;
                }

                if (ViewManager.Ins.GetShowed(CurCfg.targetWindow) != null)
                {
                    NextGuide();
                    return;
                }
            }

            #region 特殊指引处理

            if (CurCfg.specialType != (int) SpecialType.None)
            {
                switch ((SpecialType) CurCfg.specialType)
                {
                    #region 主线副本指引

                    case SpecialType.MainDungeon:
                    {
                        // specialParam holds two object paths separated by '=', as in
                        // "PathA=PathB". PathA becomes the target if it exists and is active,
                        // otherwise PathB does. If neither is usable, GuideTips is shown and the
                        // step is stopped.
                        string[] temp = CurCfg.specialParam.Split('=');
                        GameObject tempObj = GameObject.Find(temp[0]);
                        if (tempObj != null && tempObj.activeSelf)
                        {
                            CurCfg.targetTF = temp[0];
                        }
                        else
                        {
                            GameObject tempObj2 = GameObject.Find(temp[1]);
                            if (tempObj2 != null && tempObj2.activeSelf)
                            {
                                CurCfg.targetTF = temp[1];
                            }
                            else
                            {
                                TipsUtils.OpenTips(GuideTips);
                                StopGuide();
                                return;
                            }
                        }

                        break;
                    }

                    #endregion

                    #region 技能指引

                    //这里是为处理在多个地方释放技能时不能匹配正确职业的控件指引
                    case SpecialType.Skill:
                    {
                        // When the main actor's race already equals the number in specialParam,
                        // the step is skipped through NextGuide; otherwise the configured target
                        // is used.
                        if (!string.IsNullOrEmpty(CurCfg.specialParam) &&
                            ManagedSingleton<ActorData>.Ins.MainActor.db.race == int.Parse(CurCfg.specialParam))
                        {
                            NextGuide();
                            return;
                        }

                        break;
                    }

                    #endregion

                    #region 切换职业

                    case SpecialType.SwitchRace:
                    {
                        // Picks the team slot after the main actor, wrapping over three slots, and
                        // skips one empty slot. For example, cellId 0 gives slot 1, or slot 2 if
                        // slot 1 is empty; cellId 2 gives slot 0, or slot 1 if slot 0 is empty.
                        int cfgID = (ManagedSingleton<ActorData>.Ins.MainActor.cellId + 1) % 3;
                        if (ManagedSingleton<ActorData>.Ins.MainTeam[cfgID] == null)
                        {
                            cfgID = (cfgID + 1) % 3;
                        }

                        // The slot index selects one of the three paths in mainActorItemPath.
                        CurCfg.targetTF = mainActorItemPath[cfgID];
                        break;
                    }

                    #endregion

                    default:
                        // Unknown special types are only logged, and the step still goes on to
                        // ShowGuide.
                        LogUtil.LogError($"未定义特殊类型，id={CurCfg.id}");
                        break;
                }
            }

            #endregion

            // Without the view objects from Initialize, nothing is shown, but the step stays
            // current.
            if (guideView == null || guideTargetArea == null)
                return;

            #region 指引

            ShowGuide();

            #endregion
        }

        /// <summary>
        /// 显示指引
        /// </summary>
        public void ShowGuide()
        {
            // Steps without targetTF get no target search, so nothing here hooks NextGuide for
            // them. The mask view appears only for forced steps, and the rocker tip only for
            // rocker steps.
            if (!String.IsNullOrEmpty(CurCfg.targetTF))
                FindTarget();

            if (IsForce)
                guideView.ShowView();

            if (CurCfg.isRockerGuide)
            {
                ViewManager.Ins.Open<GuideTipView>(UIRootType.Top, CurCfg);
            }
        }

        /// <summary>
        /// Returns the step after the current one. It first tries guideID + 1 in the same group,
        /// and when the group ends it tries step 1 of the group in next. For example, group 5 step
        /// 2 with next 7 tries group 5 step 3, then group 7 step 1. Null means the chain has ended.
        /// </summary>
        public GuideDB GetNextStep()
        {
            if (CurCfg == null || !IsGuideing)
                return null;

            GuideDB nextCfg =
                GuideData.Ins.GetCfg((GuideType) CurCfg.openType, CurCfg.group, CurCfg.guideID + 1);

            if (nextCfg == null && CurCfg.next != 0)
            {
                nextCfg = GuideData.Ins.GetCfg((GuideType) CurCfg.openType, CurCfg.next, 1);
            }

            return nextCfg;
        }

        private long findTargetTime;

        /// <summary>
        /// 查找目标
        /// 定时查找目标组件 通过另一个 后面如果找到目标变回收定时器
        /// 如果超时停止指引
        /// </summary>
        public void FindTarget()
        {
            // The start time limits how long OnFindTarget keeps polling. Polling runs on a frame
            // loop with interval GameConst.TICK_FRAME_5 until the target is found or the timeout
            // passes.
            findTargetTime = ServerTime.Ins.Time;
            Timer.FrameLoop(GameConst.TICK_FRAME_5, OnFindTarget);
        }

        private void OnFindTarget()
        {
            // After 3000 units of ServerTime.Ins.Time without a target, the step is stopped rather
            // than finished, so it is not marked done.
            if (ServerTime.Ins.Time - findTargetTime > 3000)
            {
                LogUtil.LogError(
                    $"寻找目标控件超时id={CurCfg.id}, targetTF={CurCfg.targetTF} loopScrollOffset={CurCfg.loopScrollOffset} offset={CurCfg.offset}");
                Timer.Clear(OnFindTarget);
                StopGuide();
                return;
            }

            // targetTF is looked up by full hierarchy path. Once the target is found, the poll
            // timer is cleared, so the code below runs once per step.
            targetGO = GameObject.Find(CurCfg.targetTF);
            if (targetGO != null)
            {
                Timer.Clear(OnFindTarget);
                if (!targetGO.activeSelf || CurCfg == null)
                {
                    FinishGuide();
                    return;
                }

                #region 目标事件

                // Plain steps register NextGuide, except the first step of a chain whose target
                // path contains Task_Btn. Special steps register it too, except Skill steps with a
                // specialParam, which advance through ListenActorChange instead.
                if (CurCfg.specialType == (int)SpecialType.None)
                {
                    if (!CurCfg.targetTF.Contains("Task_Btn"))
                    {
                        RegisterClickEvent(targetGO, true);
                    }
                    else if (CurCfg.targetTF.Contains("Task_Btn") && CurCfg.guideID != 1)
                    {
                        RegisterClickEvent(targetGO, true);
                    }
                }
                else if (CurCfg.specialType != (int) SpecialType.Skill || CurCfg.specialType == (int) SpecialType.Skill && String.IsNullOrEmpty(CurCfg.specialParam))
                {
                    RegisterClickEvent(targetGO, true);
                }

                #endregion

                #region 指引组件节点偏移
                
                if (!String.IsNullOrEmpty(CurCfg.offset))
                {
                    // offset has the form path=x=y, and the object at path gets anchoredPosition
                    // (x, y). For example, "Panel=0=120" moves Panel to (0, 120). A missing path
                    // is logged and the step continues.
                    string[] temp = CurCfg.offset.Split('=');
                    GameObject moveTarget = GameObject.Find(temp[0]);
                    if (moveTarget == null)
                    {
                        LogUtil.LogError("找不到控件偏移父类组件path=" + temp[0]);
                    }
                    else
                    {
                        moveTarget.transform.GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(float.Parse(temp[1]), float.Parse(temp[2]));
                    }
                }

                #endregion

                #region 指引处理

                if (IsForce) //强制指引
                {
                    // An existing Canvas keeps its sortingOrder and overrideSorting in
                    // targetGOLayer and targetGOOverride for ClearTargetGO to restore. Otherwise
                    // targetGOLayer is set to -1, which marks that the Canvas and GraphicRaycaster
                    // were added here and must be destroyed later.
                    if (targetGO.TryGetComponent(out Canvas c))
                    {
                        targetGOLayer = c.sortingOrder; //临时储存层级，指引结束后还原
                        targetGOOverride = c.overrideSorting;
                    }
                    else
                    {
                        targetGOLayer = -1;

                        c = targetGO.AddComponent<Canvas>(); //增加一个Canvas
                        // The raycaster lets the object receive UI clicks through its own Canvas.
                        targetGO.AddComponent<GraphicRaycaster>(); //增加一个射线检测组件
                    }

                    c.overrideSorting = true;
                    c.additionalShaderChannels = AdditionalCanvasShaderChannels.Normal |
                                                 AdditionalCanvasShaderChannels.TexCoord1 |
                                                 AdditionalCanvasShaderChannels.TexCoord2 |
                                                 AdditionalCanvasShaderChannels.TexCoord3 |
                                                 AdditionalCanvasShaderChannels.Tangent;
                    // The target sorts 10 above the Top UI root's canvas, for example at 110 when
                    // that canvas is at 100.
                    c.sortingOrder = Container.GetCanvas(UIRootType.Top).GetComponent<Canvas>().sortingOrder +
                                     10;

                    // Both branches hand the target to guideTargetArea; only forced steps change
                    // its Canvas.
                    guideTargetArea.SetTarGo(targetGO.transform);
                }
                else
                {
                    guideTargetArea.SetTarGo(targetGO.transform);
                }

                #endregion
            }
            else //无目标组件
            {
                // For a target under this main tab path, a missing object just returns and keeps
                // polling until it is found or the timeout passes, without scrolling any list.
                string skipPath = "UI/MainTopUI/CallMain(Clone)/BotContainer/Tabs/Viewport/Content/"; //点击主界面指引需要跳过,开启标签可以指定
                if (CurCfg.targetTF.Contains(skipPath)) return;

                if (!String.IsNullOrEmpty(CurCfg.loopScrollOffset))
                {
                    // loopScrollOffset has the form path=kind=index. Kind "0" scrolls a
                    // LoopScrollCellList to the index aligned to the top, and any other kind moves
                    // a LoopListView2 to that index. For example, "List=0=4" brings cell 4 into
                    // view so that a later poll can find the target inside it.
                    string[] temp = CurCfg.loopScrollOffset.Split('=');
                    GameObject loopObj = GameObject.Find(temp[0]);
                    if (loopObj == null) return;
                    if ("0".Equals(temp[1]))
                    {
                        if (loopObj.TryGetComponent(out LoopScrollCellList loop))
                        {
                            loop.MoveToCell(int.Parse(temp[2]), Alignment.Top);
                        }
                    }
                    else
                    {
                        if (loopObj.TryGetComponent(out LoopListView2 loop))
                        {
                            loop.MovePanelToItemIndex(int.Parse(temp[2]), 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 查找镂空区域
        /// </summary>
        public void FindLeakageArea()
        {
            // Uses the same 3000-unit timeout as FindTarget and stops the step when it expires.
            findLeakageTime = ServerTime.Ins.Time;
            Timer.FrameLoop(GameConst.TICK_FRAME_5, OnFindLeakageArea);
        }

        private long findLeakageTime;

        private void OnFindLeakageArea()
        {
            if (ServerTime.Ins.Time - findLeakageTime > 3000)
            {
                LogUtil.LogError($"寻找镂空区域超时id={CurCfg.id}, leakageArea={CurCfg.leakageArea}");
                Timer.Clear(OnFindLeakageArea);
                StopGuide();
                return;
            }

            if (!String.IsNullOrEmpty(CurCfg.window))
            {
                Window win = WindowManager.Ins.GetShowed(CurCfg.window);
            }
        }

        /// <summary>
        /// 进行下一步
        /// </summary>
        public void NextGuide()
        {
            // The target is cleared while CurCfg still refers to the step being left, because
            // ClearTargetGO uses IsForce to decide how to undo the Canvas changes.
            if (targetGO != null)
            {
                ClearTargetGO();
            }

            Timer.Clear(CheckRelease);

            guideView?.Clear();
            guideTargetArea?.Clear();

            // GetNextStep reads CurCfg, so it must run before DoGuide or StopGuide replaces or
            // clears it.
            GuideDB nextCfg = GetNextStep();

            // At the end of the chain, FinishGuide marks it done and starts a queued guide.
            if (nextCfg == null)
            {
                FinishGuide();
                return;
            }

            // A next step that needs a window closed stops the chain here and parks that step;
            // ListenWindowClose resumes it later.
            if (!String.IsNullOrEmpty(nextCfg.windowCloseLimit)) //需要窗口关闭
            {
                StopGuide();
                ListenWinCloseCfg = nextCfg;
                return;
            }

            DoGuide(nextCfg);
        }

        #endregion

        #region 结束和停止指引

        /// <summary>
        /// 完成自己的指引，设置完成指引操作
        /// </summary>
        private void FinishGuide()
        {
            // Guide_ForceFinish fires before CurCfg is cleared, because IsForceGuideing reads
            // CurCfg.
            if (IsForceGuideing)
            {
                EventModule.Ins.TriggerEvent(EventId.Guide_ForceFinish);
            }
            if (CurCfg == null) return;
            if (CurCfg.isRockerGuide)
            {
                ViewManager.Ins.Close<GuideTipView>();
            }

            // Chains of type GuideTask are not added to the done list, so they can trigger again;
            // all other chains save firstStepId.
            if (CurCfg.type != (int) TaskCategory.GuideTask)
            {
                GuideData.Ins.DoneIdList.Add(firstStepId);
                GuideData.Ins.SaveIds();
            }


            IsGuideing = false;
            CurCfg = null;
            guideView?.Clear();
            guideTargetArea?.Clear();

            Timer.Clear(CheckRelease);
            Timer.Clear(OnFindTarget);
            // Unlike StopGuide, finishing pulls the next queued guide.
            CheckWaitingGuide();
        }

        /// <summary>
        /// 主动终止自动指引
        /// </summary>
        private void CheckRelease()
        {
            //一段时间未清除，强制清除
            if (ServerTime.Ins.Time - checkTime > 15 * GameConst.ONE_SEC_MS)
            {
                // After 15 * ONE_SEC_MS in the same forced step, the step is ended through
                // FinishGuide, which records it the same way as a normal completion.
                if (targetGO != null)
                {
                    ClearTargetGO();
                }

                Timer.Clear(OnFindTarget);
                FinishGuide();
                return;
            }

            // On each later tick, if the target's Canvas has overrideSorting turned off, it is
            // switched back on so the raised sortingOrder takes effect again.
            if (targetGO != null && targetGO.TryGetComponent(out Canvas c))
            {
                if (c.overrideSorting)
                {
                    return;
                }

                //修复某个地方使用canvas而使这个canvas失效
                c.overrideSorting = true;
            }
        }

        /// <summary>
        /// 停止指引
        /// </summary>
        public void StopGuide()
        {
            // Stopping neither adds to the done list nor pulls a queued guide, so the same trigger
            // can start the step again.
            if (IsForceGuideing)
            {
                EventModule.Ins.TriggerEvent(EventId.Guide_ForceFinish);
            }
            if (CurCfg != null && CurCfg.isRockerGuide)
            {
                ViewManager.Ins.Close<GuideTipView>();
            }
            
            IsGuideing = false;

            // ClearTargetGO runs before CurCfg is cleared because it reads IsForce.
            if (targetGO != null)
            {
                ClearTargetGO();
            }

            CurCfg = null;

            Timer.Clear(OnFindTarget);
            Timer.Clear(CheckRelease);

            guideView?.Clear();
            guideTargetArea?.Clear();
        }

        /// <summary>
        /// -1 means no Canvas state is saved; any other value is the sortingOrder to restore.
        /// </summary>
        private int targetGOLayer = -1;

        private bool targetGOOverride;

        /// <summary>
        /// 清除临时处理的区域节点
        /// </summary>
        public void ClearTargetGO()
        {
            // Forced steps either restore the saved Canvas values or destroy the Canvas and
            // GraphicRaycaster added by OnFindTarget. DestroyImmediate removes them at once, and
            // the raycaster is removed before the Canvas it requires.
            if (IsForce)
            {
                if (targetGOLayer != -1)
                {
                    targetGO.GetComponent<Canvas>().sortingOrder = targetGOLayer;
                    targetGO.GetComponent<Canvas>().overrideSorting = targetGOOverride;
                    targetGOLayer = -1;
                }
                else
                {
                    Object.DestroyImmediate(targetGO.GetComponent<GraphicRaycaster>());
                    Object.DestroyImmediate(targetGO.GetComponent<Canvas>());
                }
            }

            // Non-forced targets skip the Canvas work but still get the off-on toggle and have
            // their click hook removed.
            GameObjectUtil.SetActive(targetGO, false);
            GameObjectUtil.SetActive(targetGO, true);
            RegisterClickEvent(targetGO, false);
            // Callers check targetGO for null first, because every line above dereferences it.
            targetGO = null;
        }

        #endregion

        #region 事件注册

        /// <summary>
        /// 注册控件点击事件
        /// </summary>
        private void RegisterClickEvent(GameObject target, bool isRegister)
        {
            // Registering makes an inactive target active so the player can use it.
            if (!target.activeSelf && isRegister)
                target.SetActive(true);

            // Rocker steps advance on a drag start instead of a click.
            if (CurCfg != null && CurCfg.isRockerGuide)
            {
                if (isRegister)
                {
                    SceneController.Ins.InputDetection.DragStartDelegate += NextGuide;
                }
                else
                {
                    SceneController.Ins.InputDetection.DragStartDelegate -= NextGuide;
                }

                return;
            }
            S3Button bc;
            ToggleEX toggle;
            PointEvent point;
            // Only the first of S3Button, ToggleEX and PointEvent found on the target is used. A
            // target with none of them is logged and gets no hook, so the step must end some other
            // way.
            if ((bc = target.GetComponent<S3Button>()) != null)
            {
                if (isRegister)
                {
                    // ContainsDelegate stops NextGuide from being added twice, which would advance
                    // two steps per click.
                    if (!ContainsDelegate(bc.OnClickEvent, NextGuide))
                        bc.OnClickEvent += NextGuide;
                }
                else
                {
                    bc.OnClickEvent -= NextGuide;
                }
            }
            else if ((toggle = target.GetComponent<ToggleEX>()) != null)
            {
                if (isRegister)
                {
                    if (!ContainsDelegate(toggle.OnClickEvent,NextGuide))
                          toggle.OnClickEvent += NextGuide;
                }
                else
                {
                    toggle.OnClickEvent -= NextGuide;
                }
            }else if ((point = target.GetComponent<PointEvent>()) != null)
            {
                if (isRegister)
                {
                    if (!ContainsDelegate(point.OnClickEvent,NextGuide))
                        point.OnClickEvent += NextGuide;
                }
                else
                {
                    point.OnClickEvent -= NextGuide;
                }
            }
            else
            {
                LogUtil.LogError($"目标组件非点击组件 id={CurCfg.id}, target={target.name}");
            }
        }
        /// <summary>
        /// 指导类型里判断是否重复注册
        /// </summary>
        private bool ContainsDelegate(Action action, Action methodToCheck)
        {
            // Delegate equality compares target and method, so a new NextGuide delegate equals one
            // already in the invocation list. A null event has no handlers.
            if (action == null) return false;

            foreach (var d in action.GetInvocationList())
            {
                if (d == (Delegate)methodToCheck)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 监听

        /// <summary>
        /// 监听窗口关闭事件
        /// </summary>
        private void ListenWindowClose(object data)
        {
            // The all-windows condition is checked first, and only once no window is shown and the
            // map is initialized. During a forced step only a forced config takes over; otherwise
            // the config stays parked.
            if (ListenAllCloseCfg != null) //监听全窗口关闭事件,当有窗口界面时不触发
            {
                if (!UIController.Ins.ExistShowedWindow && SceneModule.Ins.MapInited)
                {
                    if (IsForceGuideing)
                    {
                        if (ListenAllCloseCfg.force)
                        {
                            StopGuide();
                            TryDoGuide(ListenAllCloseCfg);
                            ListenAllCloseCfg = null;
                            return;
                        }
                    }
                    else
                    {
                        if (IsGuideing)
                        {
                            StopGuide();
                        }

                        TryDoGuide(ListenAllCloseCfg);
                        ListenAllCloseCfg = null;
                        return;
                    }
                }
            }

            // Close events without a view only serve the all-windows check above.
            if (data == null)
                return;

            BaseView win = data as BaseView;
            if (ListenWinCloseCfg != null) //监听窗口关闭事件
            {
                // A named-window config starts when that window closes. During a forced step it
                // goes through TryDoGuide; otherwise DoGuide runs it directly, skipping the map
                // and waiting checks.
                if (win.Name == ListenWinCloseCfg.windowCloseLimit)
                {
                    if (IsForceGuideing)
                    {
                        if (ListenWinCloseCfg.force)
                        {
                            StopGuide();
                            TryDoGuide(ListenWinCloseCfg);
                            ListenWinCloseCfg = null;
                            return;
                        }
                    }
                    else
                    {
                        if (IsGuideing)
                        {
                            StopGuide();
                        }

                        DoGuide(ListenWinCloseCfg);
                        ListenWinCloseCfg = null;
                        return;
                    }
                }
            }

            // Closing the window that the current step belongs to (CurCfg.window) stops that step.
            if (IsGuideing)
            {
                if (win.Name == CurCfg.window)
                {
                    StopGuide();
                }
            }
        }

        /// <summary>
        /// 监听窗口打开事件
        /// </summary>
        private void ListenWindowOpen(object data)
        {
        }

        private void ListenLoadStart(object data)
        {
            // Only a load start whose data is true stops the current step.
            if ((bool) data)
            {
                StopGuide();
            }
        }

        /// <summary>
        /// 监听任务完成，任务指引自动推进
        /// </summary>
        private void ListenTaskFinished(object data)
        {
            // Any task-finished event completes a current GuideTask step, and FinishGuide does not
            // mark GuideTask chains done.
            if (IsGuideing)
            {
                if (CurCfg != null && CurCfg.type == (int)TaskCategory.GuideTask)
                {
                    if (targetGO != null)
                    {
                        ClearTargetGO();
                    }

                    FinishGuide();
                }
            }
        }

        private void ListenActorChange()
        {
            // Only Skill special steps react here. An empty specialParam stops the step, and a
            // main actor whose race equals specialParam advances the chain.
            if (IsGuideing && CurCfg != null && CurCfg.specialType != (int) SpecialType.None)
            {
                if (CurCfg.specialType == (int) SpecialType.Skill) //替换英雄再次寻找
                {
                    if (String.IsNullOrEmpty(CurCfg.specialParam))
                    {
                        StopGuide();
                    }
                    else
                    {
                        if (int.Parse(CurCfg.specialParam) ==
                            ManagedSingleton<ActorData>.Ins.MainActor.db.race)
                        {
                            NextGuide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 监听状态变化
        ///
        /// 再次检查需要输入导致引导触发失败的引导
        /// </summary>
        private void OnSelfStateInEffective()
        {
            // While a forced step runs, the parked config goes to the queue only if it is forced
            // itself. Otherwise it is retried through TryDoGuide, which may park it again. The
            // slot is cleared in both cases.
            if (WaitInEffectiveCfg != null)
            {
                if (IsForceGuideing)
                {
                    if (WaitInEffectiveCfg.force)
                    {
                        waitingGuideDBs.Add(new WaitingGuideInfo(WaitInEffectiveCfg));
                    }
                }
                else
                {
                    if (IsGuideing)
                    {
                        StopGuide();
                    }

                    TryDoGuide(WaitInEffectiveCfg);
                }

                WaitInEffectiveCfg = null;
            }
        }

        private void OnInitedMap()
        {
            // Map initialization retries the head of waitingGuideDBs, which includes the
            // map-limited guides.
            CheckWaitingGuide();
        }

        #endregion

        #region 判断是否存在等待的引导步骤

        /// <summary>
        /// 判断是否存在等待的引导步骤
        /// </summary>
        private void CheckWaitingGuide()
        {
            // Pulls one guide at a time, oldest first; TryDoGuide may add it back at the end if it
            // is still blocked.
            if (waitingGuideDBs.Count > 0)
            {
                WaitingGuideInfo info = waitingGuideDBs[0];
                waitingGuideDBs.RemoveAt(0);
                TryDoGuide(info.guideDB);
            }
        }

        #endregion

        /// <summary>
        /// Projects tf's world position to the screen with the UI camera, then converts that screen
        /// point into parent's local rect space.
        /// </summary>
        public Vector2 GetRelativePos(RectTransform parent, Transform tf)
        {
            Vector2 local = RectTransformUtility.WorldToScreenPoint(UIController.Ins.UiCamera, tf.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, local, UIController.Ins.UiCamera, out var pos);
            return pos;
        }

        /// <summary>
        /// Indexed by the team slot chosen for SwitchRace steps, from 0 to 2.
        /// </summary>
        private readonly List<string> mainActorItemPath = new List<string>
        {
            "UI/MainUI/MainSkill(Clone)/MainActorGroup/MainActorItem1/ActorBg/Info/ActorIcon",
            "UI/MainUI/MainSkill(Clone)/MainActorGroup/MainActorItem2/ActorBg/Info/ActorIcon",
            "UI/MainUI/MainSkill(Clone)/MainActorGroup/MainActorItem3/ActorBg/Info/ActorIcon"
        };
    }
}

/*
 * Plays a full-screen summon scene in which the player drags one finger across five balls on a
 * compass model, drawing line segments from ball to ball, and lifting the finger sends the summon
 * request. OnInited builds the view and starts three UI unit models, and their load callbacks
 * later fill in the ball transforms and the hand transforms. Each frame OnUpdate reads the first
 * touch: a move goes through MoveToPoint, then AddLine, then OnPointDown and SyncLine, all sharing
 * moveLineIndex and lineRenders; a release goes to OnPointUp. The Call_Ok event sets callState,
 * which unlocks the skip button, and OnHide releases every cached effect and resets state for the
 * next opening.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CallActorDrawEffectWindow : Window
    {
        /// <summary>
        /// Built in OnInited from the window's Transform; SwitchView, OnFixedLanguage and the touch
        /// code all read it, so they need OnInited to have run first.
        /// </summary>
        CallActorDrawEffectComponent component;
        private UIUnit nvwaUnit;
        private UIUnit luopanUnit;
        private UIUnit luopanEffectUnit;
        private Sequence guideSequence;
        
        // 用来缓存按钮的背景球的向上的动画预制体和滑动时光环的预制体
        Dictionary<Transform, Effect> ballUpEffect;
        /// <summary>
        /// Keyed by ball transform, like ballUpEffect; Clear walks this one only when ballUpEffect
        /// is non-null.
        /// </summary>
        Dictionary<Transform, Effect> ballGlowEffect;
        // 缓存每个球激活的特效ID
        int[] selectStateEffectIds;
        // 激活的特效Key1visibleList内
        readonly List<Effect> selectEffects = new List<Effect>(8);
        // 球的状态变换
        Effect[] selectStateEffects;
        // 轨迹链接特效
        Transform lineConnectTransform;
        /// <summary>
        /// Slot i belongs to the segment between ball i and ball (i+1)%5; ShowLineConnectEffect
        /// fills the slots asynchronously.
        /// </summary>
        int[] lineEffectIds;
        List<Effect> lineEffects;

        // 循环的特效
        readonly List<Effect> loopEffects = new List<Effect>(4);

        // 玩家当前手指触点的坐标转换到世界空间之后的坐标我们认为是一个拟线段的终点
        Vector3 currentTouchWorldPoint = Vector3.zero;
        /// <summary>
        /// Picked by the first callback of the guide sequence and reset to null by its onKill
        /// handler.
        /// </summary>
        Transform guideStart;
        Transform guideEnd;

        // 当前轨迹列表，里面的list表示序列数
        readonly List<int> moveLineIndex = new List<int>(5);
        // 能调用的球坐标
        Transform[] ballTransforms;
        // 球的父级
        Transform ballParent;
        // 女娲的左右手
        Transform nvwaLHand;
        /// <summary>
        /// Found in OnNvwaLoaded; LoadNvwaModelEffect skips a hand that is still null, so the hand
        /// effects wait for the model to load.
        /// </summary>
        Transform nvwaRHand;
        // 轨迹线段列表
        readonly List<LineRenderer> lineRenders = new List<LineRenderer>(5);
        // 触点坐标转世界坐标
        float worldZ;
        /// <summary>
        /// Taken at the first touch of each drag, so every later touch point and line point is
        /// projected onto one depth plane.
        /// </summary>
        float screenZ;
        // 动画播完状态，防止重复播放
        bool isShowEffect;
        // 防止重复弹出窗口
        bool isPopUp;
        // 请求抽卡成功
        bool callState;
        // 开序列的次数
        private int count = 0;

        public CallActorDrawEffectWindow()
        {
            LoadViewPrefab("Call/CallActorDrawEffect.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int, or the unboxing throws; OnPointUp sends this value as the
            // summon count.
            count = (int)data;
            callState = false;
            nvwaUnit.Body.SetActive(true);
            luopanUnit.Body.SetActive(true);
            luopanEffectUnit.Body.SetActive(false);
            // On a reopen the hands are already found, so the hand effects replay here; on the
            // first open the hands may still be null and OnNvwaLoaded plays them instead.
            LoadNvwaModelEffect();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = Singleton<Lang>.Ins.Get("跳过");
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            // Must come before LoadModel, since the units are parented under component.mTransform.
            component = new CallActorDrawEffectComponent(Transform);
            // Stays hidden until the timer in OnPointUp shows it after the finger is lifted.
            GameObjectUtil.SetActive(component.quitBtn, false);
            component.quitBtn.OnClickEvent = OnQuit;
            LoadModel();
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok,CallOk);
            // OnUnRegister removes both handlers, so no touch input is processed while the window
            // is unregistered.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok,CallOk);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Lets OnUpdate accept touches again after OnFinish blocked them.
            isPopUp = false;
            GameObjectUtil.SetActive(component.bg,true);
        }

        protected override void DoOpen()
        {
            base.DoOpen();
        }

        protected override void OnHide()
        {
            base.OnHide();
            isShowEffect = false;
            ShowOrHideOther(true);
            
            // Cancels a pending OnFinish so it cannot fire after the window is hidden.
            Timer.Clear(OnFinish);
            
            if (guideSequence != null)
            {
                guideSequence.Kill();
                guideSequence = null;
            }

            // Clear runs before the caches are nulled, because it only releases the per-ball
            // effects while ballUpEffect is still set.
            Clear();
            ballUpEffect = null;
            ballGlowEffect = null;
            selectStateEffectIds = null;
            selectStateEffects = null;
            lineConnectTransform = null;
            lineEffectIds = null;
            lineEffects = null;
            callState = false;
            GameObjectUtil.SetActive(component.quitBtn, false);
            Singleton<UIScene>.Ins.Hide(this);
        }

        // 具体写在Close方法
        protected override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// The skip button does nothing until Call_Ok has arrived; after that it closes the window
        /// and queues the result windows.
        /// </summary>
        void OnQuit()
        {
            // 如果请求成功就关闭了
            if (callState)
            {
                Close();
                CheckHasShowPet();
            }
        }

        // 加载胎体和加载特效之类的
        void LoadModel()
        {
            // 女娲相关
            if (nvwaUnit == null)
            {
                // Each unit is created once per window instance; the null checks keep a later
                // LoadModel from loading duplicate models.
                nvwaUnit =Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                nvwaUnit.SetParent(component.mTransform);
                nvwaUnit.Body.SetPostion(Vector3.zero);
                nvwaUnit.doShow = true;
                nvwaUnit.LoadHeroModel(110001, OnNvwaLoaded);
            }
            // 罗盘
            if (luopanUnit == null)
            {
                luopanUnit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                luopanUnit.SetParent(component.mTransform);
                luopanUnit.Body.SetPostion(Vector3.zero);
                luopanUnit.doShow = true;
                luopanUnit.LoadHeroModel(600201, OnLuopanLoaded);
            }
            // 连线
            if (luopanEffectUnit == null)
            {
                luopanEffectUnit =Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                luopanEffectUnit.SetParent(component.mTransform);
                luopanEffectUnit.Body.SetPostion(Vector3.zero);
                luopanEffectUnit.doShow = true;
                // No load callback is passed here; SwitchView keeps this unit hidden.
                luopanEffectUnit.LoadHeroModel(600202, null);
            }
        }

        void OnNvwaLoaded()
        {
            // 找到手
            nvwaLHand = nvwaUnit.Body.Trans.Find("BP_L_Hand");
            nvwaRHand = nvwaUnit.Body.Trans.Find("BP_R_Hand");
            // The hands only exist once the model is loaded, so their effects are started from
            // here.
            LoadNvwaModelEffect();
        }
        
        // 罗盘的特效
        void OnLuopanLoaded()
        {
            // The index order sets the ring used for adjacency: ball i neighbours ball (i+1)%5, so
            // balls 4 and 0 also count as adjacent.
            ballTransforms = new Transform[5];
            // 获取预制体和球列表
            ballParent = luopanUnit.Body.Trans.Find("BP_Step");
            ballTransforms[0] = luopanUnit.Body.Trans.Find("BP_Step/BP_chengse");
            ballTransforms[1] = luopanUnit.Body.Trans.Find("BP_Step/BP_hongse");
            ballTransforms[2] = luopanUnit.Body.Trans.Find("BP_Step/BP_huangse");
            ballTransforms[3] = luopanUnit.Body.Trans.Find("BP_Step/BP_lanse");
            ballTransforms[4] = luopanUnit.Body.Trans.Find("BP_Step/BP_lvse");
        }
        
        void LoadNvwaModelEffect()
        {
            //动画播包括 加载特效加载完 并且 进入画面前
            if (nvwaRHand != null)
            {
                EffectUtils.PlayEffecting(2100107, nvwaRHand, Vector3.zero);
                EffectUtils.PlayEffecting(2100109, nvwaRHand, Vector3.zero);
            }

            if (nvwaLHand != null)
            {
                EffectUtils.PlayEffecting(2100108, nvwaLHand, Vector3.zero);
                EffectUtils.PlayEffecting(2100110, nvwaLHand, Vector3.zero);
            }
        }

        // 确认特效是否已经加载完毕了
        void EffectLoadedStateClear(Effect eff)
        {
            // Effects that failed to load or lost their transform are ignored; the others are
            // reset to the parent origin and kept, so ClearStateEffect or Clear can release them.
            if (eff != null && eff.EffTrans != null)
            {
                eff.EffTrans.localPosition = Vector3.zero;
                selectEffects.Add(eff);
            }
        }

        // 清空已加载或加载中的透明状态特效
        void ClearStateEffect()
        {
            int i = 0;
            int len = selectEffects.Count;
            for (; i < len; i++)
            {
                // Every entry is released before the list is emptied, so the list never holds
                // released effects.
                selectEffects[i].Release();
            }

            selectEffects.Clear();
        }

        // 显示持续特效
        void ShowOrHideLoopEffect(bool visible)
        {
            int i = 0;
            int len = loopEffects.Count;
            for (; i < len; i++)
            {
                // Entries whose transform is gone are skipped, so a destroyed effect does not
                // throw here.
                if (loopEffects[i].EffTrans)
                {
                    GameObjectUtil.SetActive(loopEffects[i].EffTrans.gameObject, visible);
                }
            }
        }

        // 链接线段的特效
        void ShowLineConnectEffect()
        {
            // This only tests whether both ends are in the path and ignores their order. For
            // example, the path [0,4] gives i=4, j=(4+1)%5=0, both present, so segment effect 4
            // plays.
            int ballLen = ballTransforms.Length;
            for (int i = 0; i < ballLen; i++)
            {
                if (moveLineIndex.IndexOf(i) <= -1)
                    continue;
                
                // i+1表示目标点
                int j = (i + 1) % ballLen;
                if (moveLineIndex.IndexOf(j) <= -1)
                    continue;
                // A for-loop variable is shared across iterations, so without this copy the
                // callback would see whatever value i ended on.
                int index = i;
                if(lineEffects[index] == null)
                {
                    EffectUtils.PlayEffecting(lineEffectIds[i], lineConnectTransform,
                        lineConnectTransform.position, effect =>
                        {
                            // The load callback can get null or an effect whose transform is
                            // already destroyed, and then it leaves the slot empty.
                            if (effect == null || !effect.EffTrans)
                            {
                                return;
                            }
                            effect.EffTrans.localPosition = Vector3.zero;
                            lineEffects[index] = effect;
                        });
                }
            }
        }

        void OnPointDown(int id)
        {
            // id is the ball that AddLine has just appended to moveLineIndex.
            Transform ball = ballTransforms[id];

            Effect effectUp;
            // 往上移动的效果
            if (!ballUpEffect.TryGetValue(ball, out effectUp))
            {
                // A ball with no cached rise effect stops here, so no glow and no line effect fire
                // for it.
                return;
            }

            effectUp?.EffTrans?.gameObject?.SetActive(true);

            // 如果播放了自由引导动画需要把他们都释放掉
            if (guideSequence != null)
            {
                // Touching any ball stops the guide animation and triggers its onKill cleanup.
                guideSequence.Kill();
                guideSequence = null;
            }

            // 轨迹长度
            int sum = ballTransforms.Length;
            // 每次生成轨迹，先判断里面有没有连着，然后再判断位置有没有连着
            if (moveLineIndex.Count > 1)
            {
                // AddLine has already appended id, so the entry at Count-2 is the ball before it.
                int start = moveLineIndex[moveLineIndex.Count - 2];
                int min = start > id ? id : start;
                int max = start < id ? id : start;
                // A wrap-around pair counts as adjacent. For example, start=4 and id=0 give min=0
                // and max=4, (4+1)%5==0, so maxState is true; start=1 and id=3 give neither
                // condition, so no glow.
                bool maxState = (max + 1) % sum == 0 && min == 0;
                if (max == min + 1 || maxState)
                {
                    if (ballGlowEffect.ContainsKey(ball))
                    {
                        Effect ballSelect = ballGlowEffect[ball];
                        if (ballSelect != null)
                        {
                            GameObjectUtil.SetActive(ballSelect.EffTrans, true);
                        }
                    }

                    // ball is reused for the previous ball so that both ends of an adjacent pair
                    // glow.
                    ball = ballTransforms[start];
                    if (ballGlowEffect.ContainsKey(ball))
                    {
                        Effect ballSelect = ballGlowEffect[ball];
                        if (ballSelect != null)
                        {
                            GameObjectUtil.SetActive(ballSelect.EffTrans, true);
                        }
                    }
                }

                // Runs for every path of two or more balls; ShowLineConnectEffect does its own
                // adjacency check.
                ShowLineConnectEffect();
            }
        }

        // 释放手指的时候执行
        void OnPointUp()
        {
            // Zero is the "no touch" value that SyncLine checks for.
            currentTouchWorldPoint = Vector3.zero;
            foreach (var item in lineRenders)
            {
                // Unity destroys the components at the end of the frame, and the list is cleared
                // right away.
                UnityEngine.Object.Destroy(item);
            }

            lineRenders.Clear();
            moveLineIndex.Clear();
            // The skip button appears 0.5 s after release; OnQuit still waits for callState.
            Timer.Once(0.5f, () =>
            {
                GameObjectUtil.SetActive(component.quitBtn, true);
            });
            // 无论如何都通过服务器返回开启效果
            BaseRequester<CallRequester>.Ins.OnCall(0, count);
            End();
        }

        // 释放完图标闪烁
        void ShowOrHideOther(bool visible)
        {
            ClearStateEffect();
            ShowOrHideLoopEffect(visible);
        }

        void End()
        {
        }

        // 看看这是哪个角落，这是在结束检验的时候生成的
        int GetCurPoint(Vector3 screenPos)
        {
            return 0;
        }

        // 传入的参数是世界坐标，返回一个没有连线的球
        int GetNextPoint(Vector3 touchWorldPos, int start)
        {
            // Both vectors are flattened to z=0. A ball qualifies when the touch is at least as
            // far from start as the ball is, and the two directions differ by 10° or less. For
            // example, start (0,0), ball (1,0) and touch (1.2,0.1) give |line|²=1.45≥1 and about
            // 4.8°, so that ball is returned. Only start itself is skipped, the lowest matching
            // index wins, and -1 means none.
            int sum = ballTransforms.Length;
            Vector3 startWorldPos = ballTransforms[start].position;
            Vector3 line = startWorldPos - touchWorldPos;
            line.z = 0;
            Vector3 tLineDir = line.normalized;

            for (int i = 0; i < sum; i++)
            {
                if (i == start)
                {
                    continue;
                }

                // 靠经过的球的角度计算触点起始距离
                Vector3 vn = startWorldPos - ballTransforms[i].position;
                vn.z = 0;
                // The finger must have reached at least the ball's distance from start before the
                // ball connects.
                if (line.sqrMagnitude < vn.sqrMagnitude)
                {
                    continue;
                }

                // 两个向量的夹角，当夹角小于10就认定为是可以发生连线的效果
                if (Vector3.Angle(tLineDir, vn.normalized) > 10)
                {
                    continue;
                }

                return i;
            }

            return -1;
        }

        // 对于长按的处理其实是监听点击的距离，如果很小就播放长按的效果，反之则播放连续的效果，长按的判断是用累加的方案
        // 打击效果是一个边收缩边按下的效果，长按则播放一个长按的定时帧动画
        void OnUpdate()
        {
            // Only the first touch is read. Began and Moved both count as a move, so touching down
            // already starts a path, and Stationary or Canceled phases do nothing.
            bool touchEnd = false;
            bool touchMove = false;
            Vector3 curTouchPos = Vector3.zero;
            // 获取鼠标信息
            if (Input.touchCount > 0)
            {
                var tmpTouch = Input.GetTouch(0);
                if (tmpTouch.phase == TouchPhase.Began ||
                    tmpTouch.phase == TouchPhase.Moved)
                {
                    // 移动中
                    touchMove = true;
                    curTouchPos = tmpTouch.position;
                }
                else if (tmpTouch.phase == TouchPhase.Ended)
                {
                    touchEnd = true;
                    curTouchPos = tmpTouch.position;
                }
            }
            else
            {
                return;
            }

            // Set by OnFinish, this flag blocks all drawing until OnShow or TimerSetPopUp clears
            // it.
            if (isPopUp)
            {
                return;
            }

            if (touchMove)
            {
                MoveToPoint(curTouchPos);
            }
            else if (touchEnd && moveLineIndex.Count > 0 && !isShowEffect)
            {
                OnPointUp();
            }
        }

        // 同步线段
        void SyncLine()
        {
            // 获取线段个数
            int count = moveLineIndex.Count;
            // lineRenders needs at least as many entries as moveLineIndex. Segment i runs from
            // ball path[i] to ball path[i+1], and the last one runs from its ball to the finger;
            // for example, the path [0,1] gives ball 0 to ball 1, then ball 1 to the touch point.
            for (int i = 0; i < count; i++)
            {
                // 获取球的坐标
                int value = moveLineIndex[i];
                Transform ball = ballTransforms[value];
                LineRenderer line = lineRenders[i];
                // 线段首尾相等的点
                Vector3 tpos = ball.position;
                // Every point is forced to worldZ so that the lines lie on the touch plane.
                tpos.z = worldZ;
                // 设置线段起始位置
                line.SetPosition(0, tpos);
                if (i < count - 1)
                {
                    // 设置后一个线段为终点
                    Vector3 tendPos = ballTransforms[moveLineIndex[i + 1]].position;
                    tendPos.z = worldZ;
                    line.SetPosition(1, tendPos);
                }
            }

            // 如果有，检查线段数量正确就设置
            if (count > 0)
            {
                // 设置线段终点
                LineRenderer lastLine = lineRenders[count - 1];
                // With no touch point the last segment shrinks to zero length at its own start.
                lastLine.SetPosition(1,
                    currentTouchWorldPoint == Vector3.zero ? lastLine.GetPosition(0) : currentTouchWorldPoint);
            }
        }

        void MoveToPoint(Vector3 pos)
        {
            // The view camera is looked up on every call; it both projects and unprojects the
            // touch.
            Camera camera = component.camera.GetComponent<Camera>();
            // 触点开始事件
            if (moveLineIndex.Count <= 0)
            {
                // 第一次顶出来的效果reference to local object
                Vector3 localBallPosToScreen =
                    ballParent.TransformPoint(new Vector3(0, 0, 0.009f));
                // 世界坐标的z
                worldZ = localBallPosToScreen.z;
                screenZ = camera.WorldToScreenPoint(localBallPosToScreen).z;
                currentTouchWorldPoint = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, screenZ));
                currentTouchWorldPoint.z = worldZ;
                // GetCurPoint returns 0 for any position, so every drag starts at ball 0 and the
                // FixedUpdate sync is registered.
                int index = GetCurPoint(pos);
                if (index > -1)
                {
                    AddLine(index);
                    // 监听移动
                    Singleton<EventModule>.Ins.WatchEvent(EventUnityType.FixedUpdate, SyncLine);
                }
            }
            else
            {
                currentTouchWorldPoint = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, screenZ));
                currentTouchWorldPoint.z = worldZ;
                if (moveLineIndex.Count > 0)
                {
                    // 取下一个位置
                    int nextIndex = GetNextPoint(currentTouchWorldPoint, moveLineIndex[moveLineIndex.Count - 1]);
                    if (nextIndex > -1)
                    {
                        AddLine(nextIndex);
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: OnPointDown reads the entry before the new one, and SyncLine walks
        /// the updated list.
        /// </summary>
        void AddLine(int index)
        {
            // 增加命中的球体
            moveLineIndex.Add(index);
            // 操作球体
            OnPointDown(index);
            // 更新位置
            SyncLine();
        }

        void SetQualityBall()
        {
            // Only slot 0 is touched; selectStateEffects must be non-null here.
            Effect effSelect = selectStateEffects[0];
            if (effSelect != null && effSelect.EffTrans)
            {
                effSelect.EffTrans.localPosition = Vector3.zero;
            }
        }

        void TimerSetPopUp()
        {
            isPopUp = false;
        }

        void CallOk()
        {
            // Raised after CallResponser has stored the summon items, so CheckHasShowPet reads
            // fresh data after this.
            callState = true;
        }

        // 释放所有特效
        void Clear()
        {
            // Releases the effects in this order: selectEffects, loopEffects, then the ball
            // caches, state effects and line effects, and the last three only when ballUpEffect is
            // non-null.
            int i = 0;
            int len = selectEffects.Count;
            for (; i < len; i++)
            {
                selectEffects[i].Release();
            }

            selectEffects.Clear();

            i = 0;
            len = loopEffects.Count;
            for (; i < len; i++)
            {
                loopEffects[i].Release();
            }

            loopEffects.Clear();
            if (ballUpEffect != null)
            {
                foreach (var item in ballUpEffect)
                {
                    item.Value.Release();
                }

                ballUpEffect.Clear();

                foreach (var item in ballGlowEffect)
                {
                    item.Value.Release();
                }

                ballGlowEffect.Clear();

                if (selectStateEffects != null)
                {
                    i = 0;
                    len = selectStateEffects.Length;
                    for (; i < len; i++)
                    {
                        // Slots that never finished loading are null and are skipped.
                        selectStateEffects[i]?.Release();
                    }

                    selectStateEffects = null;
                }

                if (lineEffects != null)
                {
                    i = 0;
                    len = lineEffects.Count;
                    for (; i < len; i++)
                    {
                        lineEffects[i]?.Release();
                    }

                    // The list is only emptied here; OnHide then drops it.
                    lineEffects.Clear();
                }
            }
        }

        // 展示自由引导动画
        void ShowGuide()
        {
            if (guideSequence != null)
            {
                guideSequence.Kill();
                guideSequence = null;
            }

            // The guide loops forever: pick two balls, run a 0.2 s tween, pause 0.1 s, then run a
            // 1.5 s InOutQuart tween.
            guideSequence = DOTween.Sequence();
            // With auto-kill off the sequence outlives each pass, so it has to be killed by
            // ShowGuide, OnPointDown or OnHide.
            guideSequence.SetAutoKill(false);
            guideSequence.AppendCallback(() =>
            {
                int topIndex = UnityEngine.Random.Range(0, ballTransforms.Length);
                // Random.Range with ints excludes the upper bound, so offset is 1 to 4 and the end
                // ball never equals the start: for example, top 3 and offset 4 give end (3+4)%5=2.
                int offset = UnityEngine.Random.Range(1, ballTransforms.Length);
                guideStart = ballTransforms[topIndex];
                guideEnd = ballTransforms[(topIndex + offset) % ballTransforms.Length];
            });
            guideSequence.AppendCallback(() =>
            {
            });
            float tDown = 0;
            var good1 = DOTween.To(() => tDown, result =>
            {
                tDown = result;
                Vector3 start = new Vector3(guideStart.position.x, guideStart.position.y,
                    guideStart.position.z + 0.01f);
            }, 1, 0.2f);
            guideSequence.Append(good1);

            guideSequence.AppendCallback(() =>
            {
            });
            guideSequence.AppendInterval(0.1f);

            float tUp = 0;
            var good2 = DOTween.To(() => tUp, result =>
            {
                tUp = result;
                Vector3 start = guideStart.position;
                Vector3 end = guideEnd.position;
                Vector3 screenPoint = Vector3.Lerp(start, end, tUp);
            }, 1, 1.5f).SetEase(Ease.InOutQuart);
            guideSequence.Append(good2);

            guideSequence.SetLoops(-1);
            // 引导中断会走Kill
            guideSequence.onKill = () =>
            {
                guideStart = null;
                guideEnd = null;
            };
        }

        void OnFinish()
        {
            // Blocks touch input first, then queues the result windows, hides the loop effects and
            // closes.
            isPopUp = true;
            CheckHasShowPet();
            ShowOrHideOther(false);
            Close();
        }

        void CheckHasShowPet()
        {
            // 如果获得的物品中有很好看的宠物就飞一个出来
            List<Proto.ItemProto> items = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            List<ActorDB> actors = new List<ActorDB>();
            for (int i = 0; i < items.Count; i++)
            {
                if (DB.Get<AddActorItemDB>(items[i].Id) != null)
                {
                    int actorId = DB.Get<AddActorItemDB>(items[i].Id).actorId;
                    ActorInfo actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
                    // Only actors of quality 5 are collected; the actor lookup result is used
                    // without a null check.
                    if (actor.db.quality == 5)
                    {
                        actors.Add(actor.db);
                    }
                }
            }

            if (actors.Count > 0)
            {
                // One show window is queued per collected actor, and each one gets the whole list;
                // for example, two such actors queue two windows, each opened with both.
                foreach (var actor in actors)
                {
                    Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorShowWindow>(() =>
                    {
                        Singleton<WindowManager>.Ins.Open<CallActorShowWindow>(UIRootType.UI, actors);
                    });
                }
            }

            // The result window is always queued, after any actor show windows.
            Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorResultShowWindow>(() =>
            {
                Singleton<WindowManager>.Ins.Open<CallActorResultShowWindow>(UIRootType.UI);
            });
        }

        void DestoryModel()
        {
        }

        void OnModelLoaded()
        {
        }

        void InitPlayAnimation()
        {
        }

        void AssignModel(Transform bodyTransform)
        {
            // Resets the body to its parent's origin with no rotation and unit scale before
            // effects are loaded.
            bodyTransform.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
            bodyTransform.localScale = Vector3.one;
            LoadModelEffect();
        }

        void LoadModelEffect()
        {
        }

        void OnModelEffectLoaded(Effect effect)
        {
            // Null or destroyed effects are ignored; the others are reset to the parent origin and
            // start hidden.
            if (effect == null || !effect.EffTrans)
            {
                return;
            }

            effect.EffTrans.localPosition = Vector3.zero;
            GameObjectUtil.SetActive(effect.EffTrans.gameObject, false);
        }
    }
}

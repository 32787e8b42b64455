/*
 * Drives a touch-driven summon screen in which the player draws a path across the balls of a
 * star-shaped model and releasing the touch sends the summon request and starts the summon
 * animation. SwitchView builds a scene root that holds a dedicated camera, a pooled character unit
 * and scene effects. Once the model loads, the star prefab is loaded asynchronously; only then is
 * the per-frame touch handler subscribed. Touch input grows two parallel lists, the chosen ball
 * indices and one LineRenderer per index, which SyncLine redraws every LateUpdate. When the
 * animation timer fires, OnFinish queues the result windows and closes the screen, and OnHide
 * releases every effect and destroys the root.
 */
using AOT;
using DG.Tweening;
using UnityEngine;
using HotUpdate.Asset;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class CallDrawEffectWindow : Window
    {
        /// <summary>
        /// Passed to SwitchView as its data argument; callCount is forwarded to the summon request,
        /// and isAdvert skips drawing and jumps straight to the end animation.
        /// </summary>
        public class Data
        {
           public bool isAdvert;
           public int callCount;
        }

        CallDrawEffectComponent component;
        Camera uimapCamera;
        GameObject objectRoot;
        /// <summary>
        /// Handle of the asynchronous star prefab load; -1 means no load is held, so CreateLuoPan
        /// and DestoryLuoPan release it only when it is set.
        /// </summary>
        int luoPanAssetSerId = -1;

        CallModelComponent modelComponent;
        CallLuoPanComponent luoPanComponent;
        CallDrawComponent drawComponent;
        List<CallEffectComponent> effectComponents;

        UIUnit unit;
        Animator callModelCameraAnimator;
        Animator luoPanAnimator;
        Sequence guideSequence;

        /// <summary>
        /// Both maps are keyed by the EffectPoint transforms of the effect components, while
        /// OnPointDown looks them up with ballTransforms entries, so a ball lights up only when its
        /// transform is one of those EffectPoints.
        /// </summary>
        Dictionary<Transform, Effect> ballUpEffect;
        Dictionary<Transform, Effect> ballGlowEffect;
        int[] selectStateEffectIds;
        Effect[] selectStateEffects;
        /// <summary>
        /// Collects hand, light-pillar and select-state effects so that ClearStateEffect can
        /// release them all in one pass.
        /// </summary>
        readonly List<Effect> selectEffects = new List<Effect>(8);
        Transform selectStateTransforms;
        /// <summary>
        /// Maps each effect point to the pool ids that End plays on it when the summon animation
        /// starts.
        /// </summary>
        Dictionary<Transform, int[]> stateTwoEffects;
        Transform lineConnectTransform;
        int[] lineEffectIds;
        /// <summary>
        /// Slot i holds the line effect for the edge from ball i to ball (i + 1) mod the ball
        /// count; a null slot means that edge has not been lit yet.
        /// </summary>
        List<Effect> lineEffects;
        readonly List<Effect> loopEffects = new List<Effect>(4);

        Effect cameraEffect;

        Transform guideStart;
        Transform guideEnd;

        Transform[] ballTransforms;
        Transform ballParent;

        /// <summary>
        /// worldZ is the depth of the ball plane, and screenZ is that depth in camera screen space;
        /// together they turn touch positions into points on the plane.
        /// </summary>
        float worldZ;
        float screenZ;
        /// <summary>
        /// Set once End starts the animation, so that End runs only once and further touch moves no
        /// longer add lines.
        /// </summary>
        bool isShowEffect;
        bool isCanSkip;
        /// <summary>
        /// Set by OnFinish so that touch events arriving after the result windows are queued are
        /// ignored.
        /// </summary>
        bool isPopUp;
        /// <summary>
        /// Becomes true when the summon result event arrives or in the advert path, and only then
        /// does the quit button close the screen.
        /// </summary>
        bool callState;
        int count;
        bool isAdvert;

        /// <summary>
        /// Kept parallel: entry i of lineRenders starts at the ball whose index is entry i of
        /// moveLineIndex, and both are cleared together.
        /// </summary>
        readonly List<int> moveLineIndex = new List<int>(5);
        readonly List<LineRenderer> lineRenders = new List<LineRenderer>(5);
        /// <summary>
        /// Vector3.zero marks that no touch is active, and SyncLine then collapses the last line
        /// onto its own start point.
        /// </summary>
        Vector3 currentTouchWorldPoint = Vector3.zero;
        
        #region Init
        public CallDrawEffectWindow()
        {
            LoadViewPrefab("Call/CallDrawEffect.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The data must be a Data instance; any other value makes the cast null, and the next
            // line then throws.
            Data dataInfo = data as Data;
            count = dataInfo.callCount;
            isAdvert = dataInfo.isAdvert;
            callState = false;
            // Builds the scene contents for every switch, and OnHide destroys them again.
            OnSceneLoaded();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = Lang.Ins.Get("跳过");
        }

        protected override void OnInited()
        {
            base.OnInited();

            LogUtil.LogError("@@@@@初始化召唤界面");

            // The quit button stays hidden until a summon request has been sent or the advert path
            // runs.
            component = new CallDrawEffectComponent(Transform);
            GameObjectUtil.SetActive(component.quitBtn, false);
            component.quitBtn.OnClickEvent = OnQuit;

            drawComponent = FixFixtureLoader.FixAssignFixtureCache<CallDrawComponent>(Transform);
            drawComponent.BackButton.OnClickEvent = Close;
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok, CallOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            // TouchMove and SyncLine are subscribed later, in OnLuoPanLoaded and MoveToPoint, so
            // they are removed here as well as the event from OnRegister.
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, TouchMove);
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, SyncLine);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok, CallOk);
        }

        protected override void OnShow()
        {
            base.OnShow();

            isCanSkip = false;
            isPopUp = false;

            GameObjectUtil.SetActive(component.bg, true);
            GameObjectUtil.SetActive(drawComponent.BackButton, true);
            GameObjectUtil.SetActive(drawComponent.SkipGO, false);
        }

        protected override void DoOpen()
        {
            base.DoOpen();
           
        }
        
        protected override void OnHide()
        {
            base.OnHide();

            isShowEffect = false;

            // Restores the model, star and loop effects that OnFinish hid, and releases the state
            // effects before everything is torn down.
            ShowOrHideOther(true);

            Timer.Clear(OnFinish);

            // Killing the sequence runs its onKill handler, which destroys the guide markers.
            if (guideSequence != null)
            {
                guideSequence.Kill();
                guideSequence = null;
            }

            DestoryModel();
            DestoryLuoPan();

            // Undoes the UI-layer removal made in OnModelLoaded.
            Singleton<UIController>.Ins.UiCamera.cullingMask |= 1 << LayerMask.NameToLayer("UI");
            LogUtil.LogError("@@@@@召唤界面关闭，开启ui层");
            Clear();

            ballUpEffect = null;
            ballGlowEffect = null;
            selectStateEffectIds = null;
            selectStateEffects = null;
            selectStateTransforms = null;
            stateTwoEffects = null;
            lineConnectTransform = null;
            lineEffectIds = null;
            lineEffects = null;
            callState = false;
            isAdvert = false;

            // Destroying the root also removes the camera, the star instance and the line
            // renderers that were parented under it.
            UnityEngine.Object.Destroy(objectRoot);
            objectRoot = null;

            GameObjectUtil.SetActive(component.quitBtn, false);
            Singleton<UIScene>.Ins.Hide(this);
        }

        void OnQuit()
        {
            // Before the summon result arrives the button does nothing, so the result windows are
            // never queued without data.
            if (callState)
            {
                //当前召唤已经结束
                Close();
                CheckHasShowPet();
            }
        }

        void EffectLoadedStateClear(Effect eff)
        {
            // Effects that finish loading after OnHide destroyed the root are dropped; Unity's
            // overloaded bool reports a destroyed object as false.
            if (!objectRoot)
            {
                return;
            }

            // Effects collected here are released by ClearStateEffect, which ShowOrHideOther
            // calls, so the idle hand effects are released when End starts.
            if (eff != null && eff.EffTrans != null)
            {
                eff.EffTrans.localPosition = Vector3.zero;
                selectEffects.Add(eff);
            }
        }

        void ClearStateEffect()
        {
            // Releases every collected effect; selectStateEffects only points at effects also held
            // in selectEffects, so it is just emptied.
            for (int i = 0, count = selectEffects.Count; i < count; i++) selectEffects[i].Release();
            selectEffects.Clear();
            if (selectStateEffects != null) Array.Clear(selectStateEffects, 0, selectStateEffects.Length);
        }

        void ShowOrHideLoopEffect(bool visible)
        {
            for (int i = 0, count = loopEffects.Count; i < count; i++)
            {
                if (loopEffects[i].EffTrans)
                {
                    GameObjectUtil.SetActive(loopEffects[i].EffTrans.gameObject, visible);
                }
            }
        }
        #endregion

        #region Play
        void ShowLineConnectEffect()
        {
            // An edge lights when both of its end balls are in the drawn path, whatever order they
            // were drawn in.
            int length = ballTransforms.Length;
            for (int i = 0; i < length; i++)
            {
                if (moveLineIndex.IndexOf(i) > -1)
                {
                    int end = (i + 1) % length;
                    // The modulo wraps the last ball to ball 0; with six balls, index 5 pairs with
                    // index 0.
                    if (moveLineIndex.IndexOf(end) > -1)
                    {
                        // Copied so that the load callback writes the slot of this iteration and
                        // not a later value of the loop variable.
                        int tempIndex = i;

                        //线段特效
                        if (lineEffects[tempIndex] == null)
                        {
                            // The slot is filled only when the load finishes, so a null slot at
                            // this point means the effect is still loading or was never requested.
                            EffectUtils.PlayEffecting(lineEffectIds[i], lineConnectTransform, lineConnectTransform.position, (Effect effect) =>
                            {
                                if (!objectRoot)
                                {
                                    return;
                                }

                                if (effect == null || !effect.EffTrans) return;
                                effect.EffTrans.localPosition = Vector3.zero;
                                lineEffects[tempIndex] = effect;
                            });
                        }
                    }
                }
            }
        }

        void OnPointDown(int id)
        {
            Transform point = ballTransforms[id];

            // Balls without a point-on effect, or whose effect has not loaded yet, are ignored
            // entirely, including the guide kill and the line check below.
            if (!ballUpEffect.TryGetValue(point, out Effect effect)) return;

            if (!objectRoot)
            {
                return;
            }

            // Shows the point effect that LoadLuoPanEffect loaded hidden.
            effect?.EffTrans?.gameObject?.SetActive(true);
            //播放点特效

            if (guideSequence != null)
            {
                guideSequence.Kill();
                guideSequence = null;
            }
            int length = ballTransforms.Length;
            // Needs at least two points; the newly added index is the last entry and the one
            // before it is the previous point.
            if (moveLineIndex.Count > 1)
            {
                //有连线
                int last = moveLineIndex[moveLineIndex.Count - 2];
                // Sorting the pair lets a single test handle both drawing directions.
                int min = last > id ? id : last;
                int max = last < id ? id : last;
                // With six balls, last = 5 and id = 0 give min 0 and max 5, and (5 + 1) % 6 == 0,
                // so the wrap-around pair counts as neighbours.
                bool isSpec = (max + 1) % length == 0 && min == 0;
                if (max == min + 1 || isSpec)
                {
                    //发光
                    if (ballGlowEffect.ContainsKey(point))
                    {
                        Effect effect1 = ballGlowEffect[point];
                        if (effect1 != null) GameObjectUtil.SetActive(effect1.EffTrans, true);
                    }
                    // point is reused to light the glow on the previous ball as well as the new
                    // one.
                    point = ballTransforms[last];////每个点相连最多两条线
                    if (ballGlowEffect.ContainsKey(point))
                    {
                        Effect effect2 = ballGlowEffect[point];
                        if (effect2 != null) GameObjectUtil.SetActive(effect2.EffTrans, true);
                    }
                }

                // Runs on every added point, so every adjacent pair already in the path gets its
                // edge effect.
                ShowLineConnectEffect();
            }
        }

        void OnPointUp()
        {
            // Resetting to zero makes SyncLine collapse the trailing line if it runs again.
            currentTouchWorldPoint = Vector3.zero;

            foreach (var item in lineRenders)
            {
                // The line data is discarded before the request, so a second release finds an
                // empty path and does not call again.
                UnityEngine.Object.Destroy(item);
            }
            lineRenders.Clear();
            moveLineIndex.Clear();

            // The back button is hidden at once and the quit button appears half a second later;
            // then the summon request is sent with the count from Data, and End starts the
            // animation.
            GameObjectUtil.SetActive(drawComponent.BackButton, false);
            Timer.Once(0.5f, () =>
            {
                GameObjectUtil.SetActive(component.quitBtn, true);
            });
            //调用抽卡协议
            CallRequester.Ins.OnCall(0, count);
            //播放抽卡动效
            End();
        }

        void ShowOrHideOther(bool visible)
        {
            if (luoPanComponent != null && luoPanComponent.Fixture != null)
                GameObjectUtil.SetActive(luoPanComponent.Fixture.gameObject, visible);
            if (cameraEffect != null && cameraEffect.EffTrans != null)
                GameObjectUtil.SetActive(cameraEffect.EffTrans, visible);

            // Releases the state effects whether visible is true or false.
            ClearStateEffect();
            ShowOrHideLoopEffect(visible);

            if (modelComponent != null && modelComponent.Fixture != null)
            {
                // Only the renderers are toggled, so the model's objects and animators keep
                // running while it is hidden.
                SkinnedMeshRenderer[] smrs = modelComponent?.Fixture.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0, length = smrs.Length; i < length; i++) smrs[i].enabled = visible;
            }
        }
        #endregion

        #region Action
        void End()
        {
            // The guard keeps the animation, effects and finish timer from starting twice, as End
            // is reached both from the touch release and from the advert path.
            if (isShowEffect) return;

            // Copies the model camera's world pose onto the screen camera, as AssignModel does,
            // before the animation moves it.
            SyncUtils.SyncTransform(modelComponent.ModelCamera.transform, uimapCamera.transform, SyncType.WorldTransform);
            isShowEffect = true;

            // Also releases the idle hand effects through ClearStateEffect before the animation's
            // hand effects are loaded below.
            ShowOrHideOther(true);

            //播放模型动效
            unit.Animator?.Play("choujiang_01", true, 1);
            luoPanAnimator?.Play("choujiang_01", -1, 0);
            callModelCameraAnimator.Play("choujiang_01", -1, 0);

            //左右手特效
            EffectUtils.PlayEffecting(modelComponent.LHandEffectId2, modelComponent.LHand.transform, modelComponent.LHand.transform.position, EffectLoadedStateClear);
            EffectUtils.PlayEffecting(modelComponent.RHandEffectId2, modelComponent.RHand.transform, modelComponent.RHand.transform.position, EffectLoadedStateClear);

            //灯柱特效
            foreach (KeyValuePair<Transform, int[]> item in stateTwoEffects)
            {
                // Each entry plays all of its effect ids on its own transform; they go to
                // selectEffects and are released together later.
                int[] ints = item.Value;
                Transform transform = item.Key;
                for (int i = 0, length = ints.Length; i < length; i++)
                {
                    EffectUtils.PlayEffecting(ints[i], transform, transform.position, EffectLoadedStateClear);
                }
            }

            // A fresh array sized to the ids; callbacks fill it by index as each load completes,
            // in any order.
            selectStateEffects = new Effect[selectStateEffectIds.Length];
            for (int i = 0; i < selectStateEffectIds.Length; i++)
            {
                int poolId = selectStateEffectIds[i];
                int tempId = i;
                EffectUtils.PlayEffecting(poolId, selectStateTransforms, selectStateTransforms.position, (Effect effect) =>
                {
                    if (!objectRoot)
                    {
                        return;
                    }

                    if (effect != null && effect.EffTrans != null)
                    {
                        // Z 9999 places each select-state effect far along its parent's local z so
                        // it is out of view; only slot 0 is brought back, by SetQualityBall.
                        effect.EffTrans.localPosition = new Vector3(0f, 0f, 9999f);
                        selectStateEffects[tempId] = effect;
                        selectEffects.Add(effect);
                        // Runs after every load, so slot 0 is moved to the origin as soon as it
                        // has loaded, whichever load finishes last.
                        SetQualityBall();
                    }
                });
            }

            // 5.5 seconds is used when the star animator has no clip named choujiang_01; otherwise
            // the clip length is used.
            float t = 5.5f;
            AnimationClip[] acs = luoPanAnimator.runtimeAnimatorController.animationClips;
            for (int i = 0, length = acs.Length; i < length; i++)
            {
                if (acs[i].name == "choujiang_01")
                {
                    t = acs[i].length;
                    break;
                }
            }
            // Fires 0.05 seconds before the clip ends; with the 5.5 default that is 5.45 seconds.
            Timer.Once(t - 0.05f, OnFinish);//模型动效播放完毕
        }

        int GetCurPoint(Vector3 screenPos)
        {
            int length = ballTransforms.Length;
            for (int i = 0; i < length; i++)
            {
                // Compares screen positions in x and y only; 4096 is 64 squared, so a touch counts
                // within 64 pixels of a ball, and the lowest matching index wins.
                Vector3 dif = uimapCamera.WorldToScreenPoint(ballTransforms[i].position) - screenPos;
                dif.z = 0;
                if (dif.sqrMagnitude <= 4096f)
                    return i;
            }

            return -1;
        }

        int GetNextPoint(Vector3 touchWorldPos, int start)
        {
            int length = ballTransforms.Length;
            Vector3 startPoint = ballTransforms[start].position;
            // dirTmp points from the touch to the start ball, in the plane of the balls.
            Vector3 dirTmp = startPoint - touchWorldPos;
            dirTmp.z = 0;
            Vector3 dir = dirTmp.normalized;
            for (int i = 0; i < length; i++)
            {
                if (i == start) continue;

                // A ball matches when the touch is at least as far from the start as that ball and
                // the two directions differ by 10 degrees or less. Example: start at (0,0), ball
                // at (-2,0) and touch at (-3,0.2) give distances 2 and about 3.01 and an angle
                // near 3.8 degrees, so that ball is returned.
                Vector3 dif = startPoint - ballTransforms[i].position;
                dif.z = 0;
                //这个逻辑存在缺陷，因为线段可以从短线拉成长线
                if (dirTmp.sqrMagnitude >= dif.sqrMagnitude && Vector3.Angle(dir, dif.normalized) <= 10f)
                    return i;
            }

            return -1;
        }

        void TouchMove()
        {
            // Only the first touch is read; any other phase such as Stationary or Canceled sets
            // neither flag.
            bool isOut = false;
            bool isIn = false;
            Vector3 pos = Vector3.zero;
            // With no touches at all the frame ends before the pop-up check.
            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
                { isIn = true; pos = t.position; }

                else
                {
                    if (t.phase == TouchPhase.Ended)
                    { isOut = true; pos = t.position; }
                }
            }
            else return;

            // After OnFinish no touch input is handled.
            if (isPopUp) return;
            if (isIn)
            {
                if (!isShowEffect) MoveToPoint(pos);
            }
            else
            {
                if (isOut)
                {
                    // A release skips straight to the finish when skipping is allowed, clearing
                    // the pending timer first so OnFinish does not run twice.
                    if (isCanSkip)
                    {
                        Timer.Clear(OnFinish);
                        OnFinish();
                        return;
                    }

                    // A release with no drawn point, or after the animation has started, does
                    // nothing.
                    if (moveLineIndex.Count > 0 && !isShowEffect)
                    {
                        OnPointUp();
                    }
                }
            }
        }

        void SyncLine()
        {
            // Each line runs from its ball to the next ball in the path; the last line is finished
            // below.
            int length = moveLineIndex.Count;
            for (int i = 0; i < length; i++)
            {
                int p = moveLineIndex[i];
                Transform trs = ballTransforms[p];
                LineRenderer lr = lineRenders[i];

                // Every point is pinned to the ball plane's depth so the lines lie in one plane.
                Vector3 firstPos = trs.position;
                firstPos.z = worldZ;
                lr.SetPosition(0, firstPos);
                if (i < length - 1)
                {
                    Vector3 secPos = ballTransforms[moveLineIndex[i + 1]].position;
                    secPos.z = worldZ;
                    lr.SetPosition(1, secPos);
                }
            }
            //最后一条线段
            if (length > 0)
            {
                LineRenderer lastLine = lineRenders[length - 1];
                // The trailing line follows the finger; when the touch point was reset to zero it
                // ends on its own start, which draws nothing visible.
                lastLine.SetPosition(1, currentTouchWorldPoint == Vector3.zero ? lastLine.GetPosition(0) : currentTouchWorldPoint);
            }
        }

        void MoveToPoint(Vector3 pos)
        {
            if (moveLineIndex.Count <= 0)
            {
                //第一次先寻找一个旋转的点
                Vector3 screenPoint = ballParent.TransformPoint(new Vector3(0f, 0f, 0.009f));
                // The depth is taken at a point 0.009 along the ball parent's local z and is
                // reused until the next first touch.
                worldZ = screenPoint.z;
                screenZ = uimapCamera.WorldToScreenPoint(screenPoint).z;
                currentTouchWorldPoint = uimapCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, screenZ));
                currentTouchWorldPoint.z = worldZ;
                // The first ball has to be touched directly; a touch that misses every ball leaves
                // the path empty, and the next move tries again.
                int cur = GetCurPoint(pos);
                if (cur > -1)
                {
                    //找到了一个点
                    AddLine(cur);
                    // Subscribed on the first ball of each drawing so that the lines are synced
                    // after the balls move in the frame.
                    Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, SyncLine);//移动端有延迟，PC端虽会有Warning但是没延迟，因为LateUpdate的调用时机
                }

                return;
            }

            // Later moves reuse the depths found on the first touch.
            currentTouchWorldPoint = uimapCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, screenZ));
            currentTouchWorldPoint.z = worldZ;

            // The search starts from the last ball in the path, so the path can only grow from its
            // end, and an index may be added again.
            if (moveLineIndex.Count > 0)
            {
                //判断找到下一个点
                int next = GetNextPoint(currentTouchWorldPoint, moveLineIndex[moveLineIndex.Count - 1]);
                if (next > -1) AddLine(next);
            }
        }

        void AddLine(int index)
        {
            // Without a line prefab no index is added, so the path stays empty.
            if (drawComponent.PetDrawLine)
            {
                Transform trs = ballTransforms[index];
                // Lines are parented under the scene root, so destroying the root also removes
                // them.
                LineRenderer lineRenderer = UnityEngine.Object.Instantiate(drawComponent.PetDrawLine, objectRoot.transform, false).GetComponent<LineRenderer>();

                lineRenders.Add(lineRenderer);
                moveLineIndex.Add(index);

                // The index is added to the path before OnPointDown runs, which reads it as the
                // last entry.
                OnPointDown(index);

                // The start is set here and SyncLine then places the end right away, so the new
                // line is right before the next LateUpdate.
                lineRenderer.SetPosition(0, ballTransforms[index].position);
                SyncLine();//第一次立即执行
            }
        }

        void SetQualityBall()
        {
            // Slot 0 is the only select-state effect shown; the others stay at their far offset.
            Effect qualityBall = selectStateEffects[0];
            if (qualityBall != null && qualityBall.EffTrans) qualityBall.EffTrans.localPosition = Vector3.zero;
        }

        void CallOk()
        {
            // Enables the quit button's close path.
            callState = true;
        }
        #endregion

        #region Clear
        void Clear()
        {
            // Releases the state effects first, so selectStateEffects can be dropped below without
            // releasing its entries a second time.
            ClearStateEffect();

            int count = loopEffects.Count;
            for (int i = 0; i < count; i++) loopEffects[i].Release();
            loopEffects.Clear();

            if (ballUpEffect != null)
            {
                // ballUpEffect, ballGlowEffect and lineEffects are created together in
                // LoadLuoPanEffect, so this one null check covers all three.
                foreach (KeyValuePair<Transform, Effect> item in ballUpEffect) item.Value.Release();
                ballUpEffect.Clear();

                foreach (KeyValuePair<Transform, Effect> item in ballGlowEffect) item.Value.Release();
                ballGlowEffect.Clear();

                // Its effects were released through selectEffects by ClearStateEffect above.
                selectStateEffects = null;

                // Line slots that never loaded are null, hence the null-conditional release.
                count = lineEffects.Count;
                for (int i = 0; i < count; i++) lineEffects[i]?.Release();
                lineEffects.Clear();
            }

            // The camera effect is released apart from the others, as it is stored only in this
            // field.
            cameraEffect?.Release();
            cameraEffect = null;
        }
        #endregion

        #region Guide
        void ShowGuide()
        {
            // Instantiates the finger markers; the down marker shows the press and the up marker
            // the drag.
            GameObject down = UnityEngine.Object.Instantiate(drawComponent.GuideDown, objectRoot.transform);
            GameObjectUtil.SetActive(down, true);

            GameObject up = UnityEngine.Object.Instantiate(drawComponent.GuideUp, objectRoot.transform);
            GameObjectUtil.SetActive(up, false);

            if (guideSequence != null)
            {
                guideSequence.Kill();
                guideSequence = null;
            }

            // Auto-kill is off so the looping sequence lasts until OnPointDown or OnHide kills it.
            guideSequence = DOTween.Sequence().SetAutoKill(false);
            guideSequence.AppendCallback(delegate()
            {
                // The offset runs from 1 to length-1, so the end ball always differs from the
                // start; with six balls, start 4 and offset 3 give end (4 + 3) % 6 = 1.
                int point1 = UnityEngine.Random.Range(0, ballTransforms.Length);
                int disIndex = UnityEngine.Random.Range(1, ballTransforms.Length);
                guideStart = ballTransforms[point1];
                guideEnd = ballTransforms[(point1 + disIndex) % ballTransforms.Length];
            });
            guideSequence.AppendCallback(delegate ()
            {
                GameObjectUtil.SetActive(up, false);
                GameObjectUtil.SetActive(down, true);
            });
            float tDown = 0f;
            // The tween's value only drives the setter, which keeps both markers on the start ball
            // for 0.2 seconds even if the balls move.
            var tw1 = DOTween.To(delegate()
            {
                return tDown;
            }, delegate (float x)
            {
                tDown = x;
                Vector3 vector = new Vector3(guideStart.position.x, guideStart.position.y, guideStart.position.z + 0.01f);
                down.transform.position = vector;
                up.transform.position = vector;
            }, 1f, 0.2f).SetOptions(false).SetTarget(down);
            guideSequence.Append(tw1);
            guideSequence.AppendCallback(delegate ()
            {
                GameObjectUtil.SetActive(up, true);
                GameObjectUtil.SetActive(down, false);
            });
            // A 0.1 second pause separates the press from the drag.
            guideSequence.AppendInterval(0.1f);
            float tUp = 0f;
            // Moves the up marker from start to end over 1.5 seconds; positions are read each step
            // so moving balls are followed, and z is offset by 0.01 as for the press.
            var tw2 = DOTween.To(delegate ()
            {
                return tUp;
            }, delegate (float x)
            {
                tUp = x;
                Vector3 pos1 = guideStart.position;
                Vector3 pos2 = guideEnd.position;
                Vector3 pos = Vector3.Lerp(pos1, pos2, tUp);
                up.transform.position = new Vector3(pos.x, pos.y, pos.z + 0.01f);
            }, 1f, 1.5f).SetOptions(false).SetTarget(up).SetEase(Ease.InOutQuart);
            guideSequence.Append(tw2);
            // Loops without end, and a new random pair is chosen at the start of each loop.
            guideSequence.SetLoops(-1);
            // Runs on every kill, so the markers are destroyed wherever the sequence is stopped.
            guideSequence.onKill = delegate ()
            {
                UnityEngine.Object.Destroy(up);
                UnityEngine.Object.Destroy(down);
                guideStart = null;
                guideEnd = null;
            };
        }
        #endregion

        void OnFinish()
        {
            // isPopUp blocks TouchMove until the handler is removed a few lines later.
            isCanSkip = false;
            isPopUp = true;

            // The result windows are queued before the window closes.
            CheckHasShowPet();
            ShowOrHideOther(false);
            // Touch handling stops here, while SyncLine is removed only by OnUnRegister.
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, TouchMove);
            Close();
        }

        void CheckHasShowPet()
        {
            // Items with no AddActorItemDB entry are skipped; for the rest, the actor is looked up
            // by its actorId and must exist.
            var item = ManagedSingleton<CallData>.Ins.GetCallItemCache();
            List<ActorDB> has5StarPetInfos = new List<ActorDB>();
            for (int i = 0; i < item.Count;i++)
            {
                if(DB.Get<AddActorItemDB>(item[i].Id) == null)
                {
                    continue;
                }
                var actorId = DB.Get<AddActorItemDB>(item[i].Id).actorId;
                var actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
                // Only quality 5 actors get their own show window.
                if(actor.db.quality == 5)
                {
                    has5StarPetInfos.Add(actor.db);
                }
            }
            // Each 5-star actor gets one queued show window, and the result window is queued after
            // them all in every case, so with two 5-star actors three windows are queued in that
            // order.
            if (has5StarPetInfos.Count > 0)
            {
                foreach (var actor in has5StarPetInfos)
                {
                    //弹出单个宠物获得展示--公式动画
                    Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorShowWindow>(() =>
                    {
                        Singleton<WindowManager>.Ins.Open<CallActorShowWindow>(UIRootType.UI, actor);
                    });
                }
            }
            //弹出本次召唤宠物详情--可八位面板信息
            Singleton<QueueWindowModule>.Ins.OpenWindowByQueue<CallActorResultShowWindow>(() =>
            {
                Singleton<WindowManager>.Ins.Open<CallActorResultShowWindow>();
            });
        }

        void OnSceneLoaded()
        {
            GameObjectUtil.SetActive(component.bg, false);

            // All scene objects hang under this root, which is parked 500 units up, so they can be
            // destroyed together.
            objectRoot = new GameObject("zhaohuan");
            objectRoot.transform.SetParent(Container.SceneRoot, false);
            objectRoot.transform.position = new Vector3(0f, 500f, 0f);

            LogUtil.LogError("@@@@@场景加载完毕回调，添加摄像机");
            // A dedicated camera draws the scene; its pose is copied from the model camera in
            // AssignModel.
            uimapCamera = new GameObject("UIMapCamera").AddComponent<Camera>();
            uimapCamera.clearFlags = CameraClearFlags.SolidColor;
            uimapCamera.backgroundColor = Color.black;
            uimapCamera.fieldOfView = 27f;
            uimapCamera.depth = 2f;
            uimapCamera.transform.SetParent(objectRoot.transform);

            //召唤模型
            if (unit == null)
            {
                // The unit is taken from the factory only when none is held; DestoryModel returns
                // it and sets it to null.
                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(6);
                unit.SetParent(objectRoot.transform);
                unit.Body.SetLayer(26);
                unit.Body.SetPostion(Vector3.zero);
                unit.doShow = true;
            }
            // OnModelLoaded runs when loading is done and carries on the setup.
            unit.LoadUnitMode(102089, OnModelLoaded);
            

            //召唤特效
            foreach (int effId in drawComponent.SceneEffectID)
            {
                // Scene effects are kept in loopEffects, so Clear releases them and
                // ShowOrHideOther toggles them.
                EffectUtils.PlayEffecting(effId, objectRoot.transform, Transform.position, OnLoopEffectLoaded);
            }
        }

        void DestoryModel()
        {
            if (unit != null)
            {
                // Setting unit to null makes the next scene load take a fresh unit from the
                // factory.
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        void OnModelLoaded()
        {
            // When the body is not loaded or has no animator, setup stops here, and no star, touch
            // handler or hand effects follow.
            if (unit.Body.IsLoaded && unit.Animator != null)
            {
                unit.Body.SetForward(Vector3.forward);

                AssignModel(unit.Body.Trans);
                if(!isAdvert)
                {
                    // The idle animation starts two frames later; the advert path skips it because
                    // End plays the summon animation instead.
                    Timer.FrameOnce(2, InitPlayAnimation);
                }

                // Removes the UI layer from the UI camera so the summon scene is not covered;
                // OnHide adds it back.
                Singleton<UIController>.Ins.UiCamera.cullingMask &= ~(1 << LayerMask.NameToLayer("UI"));
                LogUtil.LogError("@@@@@召唤界面加载完毕，关闭ui层");
            }
        }

        void InitPlayAnimation()
        {
            unit.Animator?.Play("choujiang_idle", true, 1);
            callModelCameraAnimator.Play("choujiang_idle");
        }

        void AssignModel(Transform bodyTransform)
        {
            // Resets the body under its parent so that the component's anchors line up with the
            // scene.
            bodyTransform.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
            bodyTransform.localScale = Vector3.one;

            modelComponent = FixFixtureLoader.FixAssignFixtureCache<CallModelComponent>(bodyTransform);
            callModelCameraAnimator = modelComponent.Animator;
            GameObjectUtil.SetActive(callModelCameraAnimator.gameObject, true);

            // The screen camera copies the model camera's world pose, so it views the scene from
            // the model's camera.
            SyncUtils.SyncTransform(modelComponent.ModelCamera.transform, uimapCamera.transform, SyncType.WorldTransform);

            // The hand effects go to selectEffects and the camera effect to cameraEffect.
            LoadModelEffect();

            CreateLuoPan();
        }

        void LoadModelEffect()
        {
            //左右手特效
            EffectUtils.PlayEffecting(modelComponent.LHandEffectId, modelComponent.LHand, modelComponent.LHand.position, EffectLoadedStateClear);
            EffectUtils.PlayEffecting(modelComponent.RHandEffectId, modelComponent.RHand, modelComponent.RHand.position, EffectLoadedStateClear);

            //相机待机特效
            EffectUtils.PlayEffecting(modelComponent.CameraEffectId, modelComponent.ModelCamera.transform, modelComponent.ModelCamera.transform.position, OnModelEffectLoaded);
        }

        void OnModelEffectLoaded(Effect effect)
        {
            if (!objectRoot)
            {
                return;
            }

            if (effect == null || effect.EffTrans == null)
                return;

            effect.EffTrans.localPosition = Vector3.zero;
            // The camera effect is kept hidden until ShowOrHideOther turns it on at the start of
            // End.
            GameObjectUtil.SetActive(effect.EffTrans.gameObject, false);
            cameraEffect = effect;
        }

        /// <summary>
        /// 创建六角星模型
        /// </summary>
        void CreateLuoPan()
        {
            // Releases any earlier load before starting a new one so only one handle is held.
            if(luoPanAssetSerId != -1)
            {
                Singleton<AssetModule>.Ins.Release(luoPanAssetSerId);
            }
            // The returned handle is kept so DestoryLuoPan can release it.
            luoPanAssetSerId = Singleton<AssetModule>.Ins.LoadAsync<GameObject>("Model/Prefab/Scene/scene_choujiangluopan_model.prefab", OnLuoPanLoaded);
        }

        void DestoryLuoPan()
        {
            // Resetting to -1 keeps a later call from releasing the same handle twice.
            if (luoPanAssetSerId != -1)
            {
                Singleton<AssetModule>.Ins.Release(luoPanAssetSerId);
                luoPanAssetSerId = -1;
            }
        }

        void OnLuoPanLoaded(int serId, GameObject asset)
        {
            // A null asset leaves the star unbuilt, so the touch handler is never subscribed.
            if (asset != null)
            {
                GameObject luoPanModel = UnityEngine.Object.Instantiate(asset, objectRoot.transform);
                luoPanComponent = FixFixtureLoader.FixAssignFixtureCache<CallLuoPanComponent>(luoPanModel);
                ballTransforms = luoPanComponent.BallTransforms;

                // All balls are taken to share the first ball's parent, whose transform defines
                // the drawing plane in MoveToPoint.
                ballParent = ballTransforms[0].parent;

                luoPanModel.transform.localPosition = new Vector3(0f, 0f, 0f);
                luoPanModel.transform.localScale = Vector3.one;
                luoPanAnimator = luoPanModel.GetComponent<Animator>();

                // Clears any path left from an earlier drawing.
                moveLineIndex.Clear();
                lineRenders.Clear();

                effectComponents = new List<CallEffectComponent>();
                // Requires a child named codeex; each ComponentFixture under it that maps to a
                // CallEffectComponent is kept.
                ComponentFixture[] cfs = luoPanModel.transform.Find("codeex").GetComponentsInChildren<ComponentFixture>();
                for (int i = 0, length = cfs.Length; i < length; i++)
                {
                    CallEffectComponent temp = FixFixtureLoader.FixAssignFixtureCache<CallEffectComponent>(cfs[i].gameObject);
                    if (temp != null) effectComponents.Add(temp);
                }

                // Touch handling starts only once the balls exist, as GetCurPoint and GetNextPoint
                // read them.
                Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, TouchMove);
                LoadLuoPanEffect();
                
                // Without an account key the guide shows every time; with one it shows once per
                // account, as the flag key is saved after the first time.
                if(!isAdvert)
                {
                    if (PlayerPrefs.HasKey("LOCAL_ACCOUNT"))
                    {
                        string guideKey = PlayerPrefs.GetString("LOCAL_ACCOUNT") + "FIRST_JOIN_PET";
                        if (!PlayerPrefs.HasKey(guideKey))
                        {
                            ShowGuide();
                            PlayerPrefs.SetInt(guideKey, 1);
                        }
                    }
                    else
                    {
                        ShowGuide();
                    }
                }
                else
                {
                    // The advert path skips drawing: the back button is hidden, the quit button
                    // becomes usable at once, and End runs two frames later.
                    GameObjectUtil.SetActive(drawComponent.BackButton, false);
                    GameObjectUtil.SetActive(component.quitBtn, true);
                    callState = true;
                    //抽卡获得宠物跳过(没有动效)--跳过到最后
                    Timer.FrameOnce(2, End);
                }
            }
        }

        void LoadLuoPanEffect()
        {
            // Replaces any earlier maps; these hold the effects Clear releases and OnPointDown
            // lights.
            ballUpEffect = new Dictionary<Transform, Effect>();
            ballGlowEffect = new Dictionary<Transform, Effect>();
            stateTwoEffects = new Dictionary<Transform, int[]>();
            lineEffects = new List<Effect>(5);//一个六角星5条线

            int length = effectComponents.Count;
            for (int i = 0; i < length; i++)
            {
                CallEffectComponent component = effectComponents[i];
                // Loop effects play at once and are kept in loopEffects.
                if (component.LoopEffectId != null && component.LoopEffectId.Length > 0)
                {
                    int length2 = component.LoopEffectId.Length;
                    for (int j = 0; j < length2; j++)
                    {
                        //常驻特效
                        EffectUtils.PlayEffecting(component.LoopEffectId[j], component.EffectPoint, component.EffectPoint.position, OnLoopEffectLoaded);
                    }
                }

                if (component.StateTwoEffectId != null && component.StateTwoEffectId.Length > 0)
                {
                    // Dictionary.Add throws on a duplicate key, so each effect point may carry
                    // state-two ids only once.
                    stateTwoEffects.Add(component.EffectPoint, component.StateTwoEffectId);
                }

                // Point-on and glow effects are loaded hidden and shown by OnPointDown; an id of 0
                // or below means none.
                if (component.PointOnId > 0)
                {
                    //点亮点特效
                    int poolId = component.PointOnId;
                    Transform effectTransform = component.EffectPoint;
                    EffectUtils.PlayEffecting(poolId, effectTransform, effectTransform.position, (Effect effect) => 
                        {
                            if (!objectRoot)
                            {
                                return;
                            }

                            // The callback does not check the effect for null, unlike the other
                            // load callbacks.
                            GameObjectUtil.SetActive(effect.EffTrans.gameObject, false);
                            effect.EffTrans.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
                            effect.EffTrans.localScale = Vector3.one;
                            ballUpEffect.Add(effectTransform, effect);
                        });
                }

                if (component.PointGlowId > 0)
                {
                    //发光特效
                    Transform effectTransform = component.EffectPoint;
                    EffectUtils.PlayEffecting(component.PointGlowId, effectTransform, effectTransform.position, (Effect effect) =>
                        {
                            if (!objectRoot)
                            {
                                return;
                            }

                            GameObjectUtil.SetActive(effect.EffTrans.gameObject, false);
                            effect.EffTrans.SetLocalPositionAndRotation(Vector3.zero, Quaternion.identity);
                            effect.EffTrans.localScale = Vector3.one;
                            ballGlowEffect.Add(effectTransform, effect);
                        });
                }

                if (component.LineSelectId != null && component.LineSelectId.Length > 0)
                {
                    //线段特效
                    lineEffectIds = component.LineSelectId;
                    //一个六芒星最多五条线，如果以后点的数量超过6个可能就不适用了
                    lineConnectTransform = component.EffectPoint;
                    // One empty slot per line id; slots are filled as edges light up, and when
                    // several components carry line ids, the last one sets the ids and transform.
                    for (int j = 0; j < lineEffectIds.Length; j++) lineEffects.Add(null);
                }

                // When more than one component carries these ids, the last one sets the ids and
                // transform that End uses.
                if (component.StateTwoSelectEffectId != null && component.StateTwoSelectEffectId.Length > 0)
                {
                    //灯柱特效
                    selectStateEffectIds = component.StateTwoSelectEffectId;
                    selectStateTransforms = component.EffectPoint;
                }
            }
        }

        void OnLoopEffectLoaded(Effect eff)
        {
            // Effects arriving after the root was destroyed are dropped.
            if (!objectRoot)
            {
                return;
            }

            // Kept in loopEffects so that ShowOrHideOther can toggle them and Clear can release
            // them.
            if (eff != null && eff.EffTrans != null)
            {
                eff.EffTrans.localPosition = Vector3.zero;
                loopEffects.Add(eff);
            }
        }
    }

}

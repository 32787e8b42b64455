/*
 * Drives one reusable visual effect instance. A Play overload resolves an asset path or table
 * entry, then Load gets a GameObject, either by async load and instantiation or from
 * GameObjectPool. InitObject then parents it and applies the stored position, rotation, scale,
 * speed and unscaled-time settings. Setters store values in the m-fields while Released is false
 * and push them to the transform once one exists, so they work before or after the object arrives.
 * A positive Duration starts a one-shot timer whose OnTimeOut releases or stops the effect. Stop
 * tears down the object and load handle; Release resets every setting and hands the instance back
 * to EffectModule.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Play;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate
{
    /// <summary>
    /// params:
    /// <para>
    /// url: "testeffect31"。
    /// </para>
    /// <para>
    /// duration: 0 无限
    /// </para>
    /// <para>
    /// linker:
    /// 若连接2d界面上的节点,请在预制件节点上挂上 BinderExtension
    /// 一个节点包含多个名称,以;号分割 通过 ,号指定个数
    /// eg. LEFT,3; RIGHT,2
    /// </para>
    /// <para>
    /// addToEffectRoot:
    /// 仅当 linker 不为空是有效,是否将特效直接放入 EffectRoot
    /// </para>
    /// </summary>
    public class Effect : IEffect
    {
        /// <summary>
        /// Fallback lifetime in seconds: InitObject assigns it when AutoRelease is set but no
        /// positive Duration was given, so auto-released effects end on a timer.
        /// </summary>
        const float EFFECT_CACHE_TIME = 10f;

        /// <summary>
        /// Each construction takes the next value of the static counter, so Ids are 1, 2, 3 and so
        /// on in creation order. EffectModule keys its playing table by this Id, and a pooled
        /// instance keeps its Id across reuse.
        /// </summary>
        public Effect()
        {
            Id = ++ID;
        }

        /// <summary>
        /// Shared by all instances and only incremented by the constructor.
        /// </summary>
        private static int ID = 0;

        #region Speed

        /// <summary>
        /// Authored simulationSpeed of each non-looping ParticleSystem, keyed by instance id. It is
        /// captured the first time ValidateSpeed sees that system, so later multipliers apply to
        /// the authored value instead of compounding. It is set to null on release.
        /// </summary>
        Dictionary<int, float> psBaseSpeed;

        /// <summary>
        /// Dirty flags: ValidateSpeed does nothing unless speedChanged is set, and both flags are
        /// reset by DoRelease.
        /// </summary>
        bool scaleChanged, speedChanged;

        #endregion

        #region Fields abount load asset on unity game object.

        /// <summary>
        /// True while this effect owns the load handle in assetSer and must release it in
        /// ReleaseAssetCall. It is cleared when GameObjectPool.Initialize accepts the loaded asset.
        /// </summary>
        bool serEffective;

        /// <summary>
        /// Handle returned by AssetModule.LoadAsync, or -1 when this effect holds none.
        /// </summary>
        int assetSer = -1;

        Action<Effect> mOnInited;

        Action<Effect> mOnStopped;

        /// <summary>
        /// Optional hook called by DoDestroyObject; returning false keeps the GameObject instead of
        /// destroying or pooling it. It is cleared after one call.
        /// </summary>
        Func<Effect, bool> mOnDestroyObjectFunc;

        #endregion

        #region Timer

        /// <summary>
        /// Copied to every child ParticleSystem by ValidateUseUnscaledTime; Stop resets it to
        /// false.
        /// </summary>
        bool useUnscaledTime;
        /// <summary>
        /// Completion callback for a timed play: OnTimeOut invokes it once, while Stop drops it
        /// without calling it.
        /// </summary>
        Action playComplete;

        #endregion

        #region Protected

        /// <summary>
        /// The live instance's transform: null until InitObject runs and again after
        /// DoDestroyObject.
        /// </summary>
        protected Transform transform;

        /// <summary>
        /// World position requested while no Linker is set. A non-zero value wins over
        /// mLocalPosition in ValidateParent, and the LocalPosition setter zeroes it.
        /// </summary>
        protected Vector3 mPosition = Vector3.zero;

        protected Vector3 mLocalPosition = Vector3.zero;

        protected Vector3 mScale = Vector3.one;

        protected Quaternion mRotation = Quaternion.identity;

        protected float mSpeed = 1;

        protected Transform mParent;

        /// <summary>
        /// True while a Timer.Once registration for OnTimeOut is outstanding, so Stop knows to
        /// clear it.
        /// </summary>
        protected bool isTimer;

        protected int layer;

        /// <summary>
        /// Above zero, instances go through GameObjectPool keyed by Path instead of being
        /// instantiated and destroyed.
        /// </summary>
        protected int mReuse;

        /// <summary>
        /// Set by every Play overload so that Stop raises OnStop once per play, even when the play
        /// failed before any object appeared.
        /// </summary>
        protected bool doingPlay;

        /// <summary>
        /// Set by OnError, and Play returns its negation. A load that completes after Play has
        /// returned can set it too late to affect that return value.
        /// </summary>
        protected bool hasError;

        #endregion

        #region Public

        #region Read Properties

        public int Id { get; private set; }

        public bool Playing { get; private set; }

        /// <summary>
        /// Starts true, so a freshly constructed Effect ignores setters and Play until Awaken is
        /// called, as EffectModule.GetEffect does.
        /// </summary>
        public bool Released { get; protected set; } = true;

        /// <summary>
        /// Seconds until OnTimeOut. Zero or below means no timer unless AutoRelease forces
        /// EFFECT_CACHE_TIME.
        /// </summary>
        public float Duration { get; protected set; } = 0;

        /// <summary>
        /// Binder names resolved under Parent in ValidateParent. While it is set, the Position and
        /// LocalPosition setters are ignored because the binder decides placement.
        /// </summary>
        public string Linker { get; protected set; } = string.Empty;

        public string Path { get; private set; }

        /// <summary>
        /// When true, timeouts and errors end in Release, which returns the instance to
        /// EffectModule; otherwise they only Stop it.
        /// </summary>
        public bool AutoRelease { get; protected set; }

        public bool IsAddToEffectRoot { get; protected set; }

        #endregion

        #region Read and Write Properties

        public float Speed => mSpeed;

        public Transform EffTrans => transform;

        /// <summary>
        /// 对象释放后，该对象缓存的数量。
        /// </summary>
        public int Reuse
        {
            get => mReuse;
            // Ignored after release. Load and DoDestroyObject read it, so it has to be set before
            // Play to affect that play.
            set
            {
                if (Released)
                {
                    return;
                }

                mReuse = value;
            }
        }

        /// <summary>
        /// Applied as localRotation both here and in ValidateParent, so it is relative to the
        /// parent or binder.
        /// </summary>
        public Quaternion Rotation
        {
            get => mRotation;
            set
            {
                if (Released)
                {
                    return;
                }

                mRotation = value;

                if (transform)
                {
                    transform.localRotation = value;
                }
            }
        }

        public Vector3 Position
        {
            // Reads the live transform when one exists, otherwise the stored request.
            get => transform ? transform.position : mPosition;
            set
            {
                if (Released)
                {
                    return;
                }

                // Ignored while a Linker is set, and an unchanged value does not touch the
                // transform. Because mPosition starts at zero, setting Vector3.zero leaves it
                // zero, and ValidateParent then falls back to mLocalPosition.
                if (string.IsNullOrEmpty(Linker) && mPosition != value)
                {
                    mPosition = value;

                    if (transform)
                    {
                        transform.position = value;
                    }
                }
            }
        }

        public Vector3 LocalPosition
        {
            get => transform ? transform.localPosition : mLocalPosition;
            set
            {
                if (Released)
                {
                    return;
                }

                if (string.IsNullOrEmpty(Linker))
                {
                    // Zeroing mPosition makes ValidateParent apply this local position instead of
                    // a world one.
                    mPosition = Vector3.zero;
                    mLocalPosition = value;

                    if (transform)
                    {
                        transform.localPosition = value;
                    }
                }
            }
        }

        public Transform Parent
        {
            get => mParent;
            set
            {
                if (Released)
                {
                    return;
                }

                // Reparenting is applied at once only if the object already exists; otherwise
                // InitObject applies it.
                if (mParent != value)
                {
                    mParent = value;

                    if (transform)
                    {
                        ValidateParent();
                    }
                }
            }
        }

        /// <summary>
        /// This callback setter and the two below ignore writes after release, and DoRelease clears
        /// all three.
        /// </summary>
        public Action<Effect> OnStopped
        {
            get => mOnStopped;
            set
            {
                if (Released)
                {
                    return;
                }

                mOnStopped = value;
            }
        }

        public Action<Effect> OnInited
        {
            get => mOnInited;
            set
            {
                if (Released)
                {
                    return;
                }

                mOnInited = value;
            }
        }

        public Func<Effect, bool> OnDestroyObjectFunc
        {
            get => mOnDestroyObjectFunc;
            set
            {
                if (Released)
                {
                    return;
                }

                mOnDestroyObjectFunc = value;
            }
        }

        #endregion

        #region Methods

        /// <param name="url">eg: "Effect/Prefab/Gongneng/EF_djs_danhuangshen"</param>
        public static string GetEffectPath(string url)
        {
            // Adds the folder prefix and the extension only when they are missing. For example,
            // "testeffect31" becomes "Effect/Prefab/testeffect31.prefab", while a full path passes
            // through unchanged.
            if (!url.StartsWith("Effect/Prefab/"))
            {
                url = "Effect/Prefab/" + url;
            }

            if (!url.EndsWith(".prefab"))
            {
                url += ".prefab";
            }

            return url;
        }

        public void Awaken()
        {
            // Called by EffectModule.GetEffect on both new and pooled instances. It reopens the
            // instance without resetting anything, since DoRelease already restored the defaults.
            Released = false;
        }

        /// <summary>
        /// 重置特效Scale
        /// </summary>
        public void SetScale(Vector3 value)
        {
            if (Released)
            {
                return;
            }

            // Equal values are skipped. Otherwise the scale is stored and applied at once if an
            // object exists, or later by InitObject.
            if (mScale != value)
            {
                scaleChanged = true;
                mScale = value;
                ValidateScale();
            }
        }

        /// <summary>
        /// 重置特效Scale
        /// </summary>
        public void SetScale(float value)
        {
            // Uniform scale: for example, 2 becomes (2, 2, 2).
            SetScale(Vector3.one * value);
        }

        public void SetLayer(int layer)
        {
            if (Released)
            {
                return;
            }

            if (this.layer != layer)
            {
                this.layer = layer;
                ValidateLayer();
            }
        }

        public void SetSpeed(float speed)
        {
            if (Released)
            {
                return;
            }

            // Marks speedChanged so ValidateSpeed rescales Delay2 components, animators and
            // non-looping particles, now if an object exists or later in InitObject.
            if (mSpeed != speed)
            {
                speedChanged = true;
                mSpeed = speed;
                ValidateSpeed();
            }
        }

        #region Play

        /// <summary>
        /// 通过资源路径播放特效
        /// </summary>
        /// <param name="url">资源路径</param>
        /// <param name="duration">播放时间;小于0不自动销毁特效。</param>
        /// <param name="linker">连接的节点</param>
        /// <param name="addToEffectRoot">若 linker 不为空是有效,是否将特效直接放入 EffectRoot</param>
        /// <returns>是否成功</returns>
        public bool Play(string url, float duration, string linker = null, bool addToEffectRoot = false,
            bool autoRelease = false, bool useUnscaledTime = false, Action playComplete = null)
        {
            if (Released)
            {
                return false;
            }

            // Tears down any previous play first, which also clears playComplete and
            // useUnscaledTime, so the new values must be assigned after this call.
            Stop();

            this.playComplete = playComplete;
            this.useUnscaledTime = useUnscaledTime;

            doingPlay = true;
            AutoRelease = autoRelease;

            Duration = duration;

            // A timed effect must auto-release, otherwise Play throws before loading. For example,
            // Duration 3 with autoRelease false throws, while Duration 0 with autoRelease false
            // plays until stopped.
            if (Duration > 0 && !AutoRelease)
                throw new Exception("非循环动画须设置自动释放，且不能持有该特效");

            // An empty url goes through OnError, which releases or stops the effect depending on
            // AutoRelease, and Play then reports failure.
            if (string.IsNullOrEmpty(url))
            {
                OnError();
                return false;
            }

            Linker = linker;
            // IsAddToEffectRoot changes only when a linker is given; otherwise it keeps its
            // previous value, which DoRelease resets to false.
            if (!string.IsNullOrEmpty(linker))
            {
                IsAddToEffectRoot = addToEffectRoot;
            }

            Load(url);

            // True unless OnError ran during Load; a failure in a later load callback is not
            // reflected here.
            return !hasError;
        }

        /// <summary>
        /// Same flow as the url overload, but the asset and an optional scale come from the
        /// EffectDB row for id.
        /// </summary>
        public bool Play(int id, float duration, string linker = null, bool addToEffectRoot = false,
            bool autoRelease = false, bool useUnscaledTime = false, Action playComplete = null)
        {
            if (Released)
            {
                return false;
            }

            Stop();

            this.playComplete = playComplete;
            this.useUnscaledTime = useUnscaledTime;

            doingPlay = true;
            AutoRelease = autoRelease;

            Duration = duration;

            if (Duration > 0 && !AutoRelease)
                throw new Exception("非循环动画须设置自动释放，且不能持有该特效");

            // A missing row or an empty asset name fails the same way as an empty url.
            EffectDB data = DB.Get<EffectDB>(id);
            if (data == null || string.IsNullOrEmpty(data.asset))
            {
                OnError();
                return false;
            }

            //覆盖特效缩放
            if (data.scale > 0)
            {
                // A positive table scale replaces mScale and is applied by ValidateScale in
                // InitObject. Zero or below keeps any value set earlier with SetScale.
                scaleChanged = true;
                mScale = data.scale * Vector3.one;
            }

            Linker = linker;
            if (!string.IsNullOrEmpty(linker))
            {
                IsAddToEffectRoot = addToEffectRoot;
            }

            Load(data.asset);

            return !hasError;
        }

        /// <summary>
        /// Unlike the other id overload, the duration comes from the table row, so the auto-release
        /// check can only run after the lookup.
        /// </summary>
        public bool Play(int id, string linker = null, bool addToEffectRoot = false, bool autoRelease = false,
            bool useUnscaledTime = false, Action playComplete = null)
        {
            if (Released)
            {
                return false;
            }

            Stop();

            this.playComplete = playComplete;
            this.useUnscaledTime = useUnscaledTime;

            doingPlay = true;
            AutoRelease = autoRelease;

            EffectDB data = DB.Get<EffectDB>(id);
            if (data == null || string.IsNullOrEmpty(data.asset))
            {
                OnError();
                return false;
            }

            Duration = data.duration;
            if (Duration > 0 && !autoRelease)
                throw new Exception("非循环特效须设置自动释放，且不能持有该特效");

            //覆盖特效缩放
            if (data.scale > 0)
            {
                scaleChanged = true;
                mScale = data.scale * Vector3.one;
            }

            Linker = linker;
            if (!string.IsNullOrEmpty(linker))
            {
                IsAddToEffectRoot = addToEffectRoot;
            }

            Load(data.asset);

            return !hasError;
        }

        /// <summary>
        /// 使用外部特效播放
        /// </summary>
        public bool Play(GameObject go, float duration, string linker = null, bool addToEffectRoot = false,
            bool autoRelease = false, bool useUnscaledTime = false)
        {
            if (Released)
            {
                return false;
            }

            Stop();

            // Checked before any field is set, so a throw leaves the instance stopped with no play
            // in progress.
            if (duration > 0 && !autoRelease)
            {
                //由于缓存特效资源时，特效对象没有播放完成，需设置自动释放
                throw new Exception("非循环特效须设置自动释放，且不能持有该特效");
            }

            // This overload takes no completion callback; Stop has already cleared playComplete,
            // so a timeout here calls none.
            this.useUnscaledTime = useUnscaledTime;

            doingPlay = true;
            AutoRelease = autoRelease;
            Duration = duration;

            // A missing or destroyed GameObject fails through OnError.
            if (!go)
            {
                OnError();
                return false;
            }

            Linker = linker;
            if (!string.IsNullOrEmpty(linker))
            {
                IsAddToEffectRoot = addToEffectRoot;
            }

            // Skips Load: the given object is adopted directly and goes through the same
            // InitObject and DoDestroyObject steps as a loaded one.
            InitObject(go);

            // Returns true without checking hasError, even if ValidateParent raised an error
            // inside InitObject.
            return true;
        }

        #endregion

        /// <summary>
        /// 不销毁特效，但断开节点特效。
        /// </summary>
        public void Stop()
        {
            // Releases the load handle this effect still owns, whether or not an object has
            // arrived.
            ReleaseAssetCall();

            // Playing is only true after InitObject, so object teardown and timer clearing run
            // only once an instance exists.
            if (Playing)
            {
                Playing = false;

                DoDestroyObject();

                if (isTimer)
                {
                    isTimer = false;
                    Timer.Clear(OnTimeOut);
                }
            }

            playComplete = null;
            useUnscaledTime = false;

            Duration = 0;
            Path = string.Empty;

            // OnStopped fires at most once per Play call, including when the play ended in an
            // error before any object appeared.
            if (doingPlay)
            {
                doingPlay = false;

                OnStop();
            }
        }

        public virtual void Release()
        {
            // Repeated calls are ignored.
            if (Released)
            {
                return;
            }

            DoRelease();
        }

        #endregion

        #endregion

        protected void DoRelease()
        {
            // Released is set before Stop, so any callback fired from Stop cannot change settings
            // through the guarded setters. Every setting then returns to its default before
            // Recover pools the instance.
            Released = true;

            Stop();

            mParent = null;

            Linker = null;
            IsAddToEffectRoot = false;

            mPosition = mLocalPosition = Vector3.zero;

            mScale = Vector3.one;

            speedChanged = scaleChanged = false;
            mSpeed = 1;

            mRotation = Quaternion.identity;

            layer = 0;

            AutoRelease = false;

            mOnStopped = null;
            mOnInited = null;

            mOnDestroyObjectFunc = null;

            psBaseSpeed = null;

            mReuse = 0;

            // Recover acts only while this Id is still in the playing table, so the instance is
            // pooled at most once per Take.
            EffectModule.Ins.Recover(this);
        }

        #region Private Methods

        protected void Load(string url)
        {
            hasError = false;

            Path = GetEffectPath(url);
            // With Reuse zero or below, the prefab is loaded and a fresh copy is instantiated for
            // this play.
            if (mReuse <= 0)
            {
                serEffective = true;
                assetSer = AssetModule.Ins.LoadAsync<GameObject>(Path, (id, asset) =>
                {
                    if (asset != null)
                    {
                        InitObject(Object.Instantiate(asset));
                    }
                    else
                    {
                        OnError();
                    }
                });

                // Path is cleared on this branch, since DoDestroyObject reads it only for pooled
                // objects.
                Path = string.Empty;
            }
            else
            {
                // With Reuse above zero, a pooled instance under Path is used if GameObjectPool
                // has one; otherwise the asset is loaded and registered with the pool first.
                var assetObj = GameObjectPool.Take(Path);
                if (assetObj == null)
                {
                    serEffective = true;
                    assetSer = AssetModule.Ins.LoadAsync<GameObject>(Path, (id, asset) =>
                    {
                        if (asset != null)
                        {
                            // When GameObjectPool.Initialize returns true, serEffective is cleared
                            // so ReleaseAssetCall leaves this load handle alone. Either way, an
                            // instance is then taken from the pool.
                            if (GameObjectPool.Initialize(Path, id, asset, mReuse))
                            {
                                serEffective = false;
                            }

                            var assObj = GameObjectPool.Take(Path);
                            // A Unity object destroyed elsewhere compares false, which is what
                            // this check catches.
                            if (!assObj)
                            {
                                LogUtil.LogError($"缓存的object己销毁:{Path},");
                                OnError();
                                return;
                            }

                            InitObject(assObj);
                        }
                        else
                        {
                            OnError();
                        }
                    });
                }
                else
                {
                    // Same destroyed-object check for an instance that came straight from the
                    // pool.
                    if (!assetObj)
                    {
                        LogUtil.LogError($"缓存的object己销毁:{url}");
                        OnError();
                        return;
                    }

                    InitObject(assetObj);
                }
            }
        }

        protected virtual void InitObject(GameObject asset)
        {
            // Set before parenting because ValidateParent can call OnError, which stops the effect
            // and clears Playing. The check below then skips the rest of the setup.
            Playing = true;

            transform = asset.transform;

            asset.SetActive(true);
            ValidateParent();

            ValidateUseUnscaledTime();

            if (Playing)
            {
                ValidateLayer();
                ValidateScale();
                // A new object starts at authored speed, so a non-default speed is applied again.
                if (mSpeed != 1)
                {
                    speedChanged = true;
                }
                ValidateSpeed();

                // Example: AutoRelease with Duration 0 gets EFFECT_CACHE_TIME, so the object is
                // torn down after 10 seconds.
                if (AutoRelease && Duration <= 0)
                {
                    Duration = EFFECT_CACHE_TIME;
                }

                if (Duration > 0)
                {
                    isTimer = true;
                    Timer.Once(Duration, OnTimeOut);
                }

                // OnInited runs last, after the object has been placed, scaled, sped up or slowed
                // and timed.
                mOnInited?.Invoke(this);
            }
        }

        #region Release

        protected void ReleaseAssetCall()
        {
            // The handle is reset even when serEffective is false, so each handle is released at
            // most once.
            if (assetSer != -1)
            {
                if (serEffective)
                {
                    AssetModule.Ins.Release(assetSer, false);
                }

                assetSer = -1;

                serEffective = false;
            }
        }

        protected void DoDestroyObject()
        {
            // A transform whose object was destroyed elsewhere compares false; the reference is
            // dropped without touching the pool.
            if (!transform)
            {
                transform = null;

                return;
            }

            var flag = true;

            // The hook can veto destruction, and it is consumed by this call.
            if (mOnDestroyObjectFunc != null)
            {
                flag = mOnDestroyObjectFunc(this);

                mOnDestroyObjectFunc = null;
            }

            if (flag)
            {
                // Pooled objects go back at speed 1 and unit scale so the next user starts from
                // authored values. ValidateSpeed resets non-looping particles to their cached base
                // speed.
                if (mReuse > 0)
                {
                    if (mSpeed != 1)
                    {
                        mSpeed = 1;

                        speedChanged = true;

                        ValidateSpeed();
                    }

                    if (mScale != Vector3.one)
                    {
                        transform.localScale = Vector3.one;
                    }

                    GameObjectPool.Restore(Path, transform.gameObject);
                }
                else
                {
                    Object.Destroy(transform.gameObject);
                }
            }
            else if (mSpeed != 1)
            {
                mSpeed = 1;

                speedChanged = true;

                ValidateSpeed();
            }

            transform = null;
        }

        protected virtual void OnStop()
        {
            mOnStopped?.Invoke(this);
        }

        protected virtual void OnError()
        {
            // Marks the failure, then ends the play: auto-released effects go back to
            // EffectModule, and others only stop and stay usable.
            hasError = true;

            if (AutoRelease)
            {
                Release();
            }
            else
            {
                Stop();
            }
        }

        #endregion

        protected virtual void OnTimeOut()
        {
            isTimer = false;

            // The completion callback runs once, before the object is torn down.
            playComplete?.Invoke();
            playComplete = null;

            if (AutoRelease)
            {
                Release();
            }
            else
            {
                Stop();
            }
        }

        #endregion

        #region Validate

        protected void ValidateParent()
        {
            if (transform == null)
            {
                return;
            }

            // With no parent, the object is parked under Container.HideLayer.
            if (mParent == null)
            {
                transform.SetParent(Container.HideLayer);

                return;
            }

            // HideLayer as parent is applied plainly, ignoring Linker and the stored positions.
            if (mParent == Container.HideLayer)
            {
                transform.SetParent(mParent);

                return;
            }

            if (!string.IsNullOrEmpty(Linker))
            {
                // GetBinder resolves the Linker names under the parent; a missing binder fails the
                // play through OnError.
                Transform binder = mParent.GetBinder(Linker);
                if (binder)
                {
                    // With IsAddToEffectRoot, the effect goes under EffectRoot at the binder's
                    // current world position and facing, so it does not move with the binder
                    // afterwards.
                    if (IsAddToEffectRoot)
                    {
                        transform.SetParent(Container.EffectRoot);

                        var position = binder.position;
                        // A NaN binder position falls back to the origin of EffectRoot.
                        if (float.IsNaN(position.x) || float.IsNaN(position.y) || float.IsNaN(position.z))
                        {
                            transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            transform.position = position;
                        }

                        // Binders tagged SpineBP take the parent's facing instead of their own.
                        if (binder.CompareTag("SpineBP"))
                        {
                            transform.forward = mParent.forward;
                        }
                        else
                        {
                            transform.forward = binder.forward;
                        }
                    }
                    else
                    {
                        // Otherwise the effect becomes a child of the binder at its origin, with
                        // mRotation and unit scale. ValidateScale in InitObject runs afterwards
                        // and applies mScale.
                        transform.SetParent(binder);
                        transform.localPosition = Vector3.zero;
                        transform.localRotation = mRotation;
                        transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    OnError();
                }
            }
            else
            {
                transform.SetParent(mParent);

                if (mPosition != Vector3.zero)
                {
                    transform.position = mPosition;
                }
                else
                {
                    transform.localPosition = mLocalPosition;
                }

                transform.localRotation = mRotation;
            }
        }

        protected void ValidateLayer()
        {
            if (!transform)
            {
                return;
            }
        }

        protected void ValidateScale()
        {
            if (transform)
            {
                if (scaleChanged)
                {
                    transform.localScale = mScale;

                    scaleChanged = false;
                }
                else
                {
                    transform.localScale = mScale;
                }
            }
        }

        protected void ValidateSpeed()
        {
            if (!transform || !speedChanged)
            {
                return;
            }

            // Cleared first, so the speed is applied again only after another change marks it.
            speedChanged = false;

            var delays = transform.GetComponentsInChildren<Delay2>();
            for (int i = delays.Length - 1; i >= 0; i--)
            {
                delays[i].speed = mSpeed;
            }

            var animators = transform.GetComponentsInChildren<Animator>();
            for (int i = animators.Length - 1; i >= 0; i--)
            {
                animators[i].speed = mSpeed;
            }

            var particleSystems = transform.GetComponentsInChildren<ParticleSystem>();

            if (particleSystems.Length != 0)
            {
                if (psBaseSpeed == null)
                {
                    psBaseSpeed = new Dictionary<int, float>();
                }

                int _ID;
                ParticleSystem.MainModule main;

                for (int i = particleSystems.Length - 1; i >= 0; i--)
                {
                    main = particleSystems[i].main;
                    // Only non-looping particle systems are scaled. Example: a base of 1.5 with
                    // mSpeed 2 gives 3, and a later mSpeed of 0.5 gives 0.75 from the cached 1.5,
                    // not from 3.
                    if (!main.loop)
                    {
                        _ID = particleSystems[i].GetInstanceID();
                        if (!psBaseSpeed.ContainsKey(_ID))
                        {
                            psBaseSpeed[_ID] = main.simulationSpeed;
                        }

                        main.simulationSpeed = mSpeed * psBaseSpeed[_ID];
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every InitObject, so a pooled object picks up the current play's setting.
        /// </summary>
        private void ValidateUseUnscaledTime()
        {
            if (!transform)
            {
                return;
            }

            var particleSystems = transform.GetComponentsInChildren<ParticleSystem>();

            if (particleSystems.Length != 0)
            {
                ParticleSystem.MainModule main;

                for (int i = particleSystems.Length - 1; i >= 0; i--)
                {
                    main = particleSystems[i].main;
                    main.useUnscaledTime = useUnscaledTime;
                }
            }
        }

        #endregion
    }
}

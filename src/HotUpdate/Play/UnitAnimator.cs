/*
 * Drives a unit's animation through one of three back ends. These are a Unity Animator with a
 * RuntimeAnimatorController, a Spine SkeletonMecanim that still plays through the Animator, or a
 * Spine SkeletonGraphic for UI that plays through its AnimationState. Init attaches the unit. Bind
 * finds the components and either uses the controller already on the Animator or loads one, and
 * DoInited then marks it ready and replays any clip requested earlier. Playback speed is a global
 * speed times a per-clip speed. UnLoad and Release clear the loaded state and release the asset
 * handle.
 */
using AOT;
using HotUpdate.Asset;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotUpdate.Play
{
    public class UnitAnimator : IUnitAnimator, IUnitComponent
    {
        public UnitBase Unit { get; private set; }

        public bool Inited { get; private set; }

        /// <summary>
        /// Last requested clip name. It is kept even before initialization so DoInited and
        /// ValidateActive can replay it; empty means none.
        /// </summary>
        public string Clip { get; private set; } = string.Empty;

        private SkeletonGraphic skeletonGraphic;
        private SkeletonMecanim skeletonMecanim;

        /// <summary>
        /// Callback for the current SkeletonGraphic clip. It is replaced on each forced Play and
        /// invoked from the AnimationState Complete event, so only the most recently passed
        /// callback fires.
        /// </summary>
        private Action skeletonGraphicAnimCompleted;

        /// <summary>
        /// 消融组件
        /// </summary>
        protected DeadDissolve dissolve;

        /// <summary>
        /// Handle of the asynchronously loaded controller; UnLoad releases values above 0.
        /// </summary>
        protected int ser = -1;

        /// <summary>
        /// 角色动作信息
        /// </summary>
        private Dictionary<string, ClipInfo> infos = null;

        /// <summary>
        /// 动画组件
        /// </summary>
        protected Animator animator;

        /// <summary>
        /// 控制器
        /// </summary>
        protected RuntimeAnimatorController controller;

        /// <summary>
        /// 是否是Spine资源
        /// </summary>
        bool isSpine;

        /// <summary>
        /// Spine资源是否使用UGUI专用渲染器 SkeletonGraphic
        /// </summary>
        bool isUI;

        /// <summary>
        /// Returns true when the model has a dissolve behaviour.
        /// </summary>
        public bool HasDissolve => dissolve != null;

        public bool Enabled
        {
            // Reports true when there is no Animator.
            get => animator ? animator.enabled : true;
            set
            {
                if (animator != null)
                {
                    animator.enabled = value;
                }

                // The mount's animation follows the same enabled flag.
                if (Unit.Mount != null && Unit.Mount.Inited)
                {
                    Unit.Mount.SetAnimaEnabled(value);
                }
            }
        }

        protected float mSpeed = 1f;

        /// <summary>
        /// 动画组件加速
        /// </summary>
        public float Speed
        {
            get => mSpeed;
            set
            {
                // The Animator, the mount and the SkeletonGraphic only receive the new value when
                // an Animator exists. Either way the stored speed is used by the next Play through
                // FixedSpeed.
                if (mSpeed != value)
                {
                    mSpeed = value;
                    if (animator != null)
                    {
                        // The value pushed out is the product with clipSpeed; for example, speed 2
                        // and clip speed 1.5 give 3.
                        value = FixedSpeed;
                        if (animator != null)
                        {
                            animator.speed = value;
                        }
                        if (Unit.Mount != null)
                        {
                            Unit.Mount.SetAnimaSpeed(value);
                        }
                        SetSkeletonGraphicTimeScale(value);
                    }
                }
            }
        }

        protected float clipSpeed = 1f;

        /// <summary>
        /// 动作倍速
        /// </summary>
        public float ClipSpeed
        {
            get => clipSpeed;
            set
            {
                // Zero or negative values are ignored and the previous clip speed stays.
                if (clipSpeed != value && value > 0f)
                {
                    clipSpeed = value;
                    value = FixedSpeed;
                    if (animator != null)
                    {
                        animator.speed = value;
                    }
                    if (Unit.Mount != null)
                    {
                        Unit.Mount.SetAnimaSpeed(value);
                    }
                    SetSkeletonGraphicTimeScale(value);
                }
            }
        }

        /// <summary>
        /// 固定速度
        /// </summary>
        public float FixedSpeed => mSpeed * clipSpeed;

        /// <summary>
        /// 得到动画组件
        /// </summary>
        public Animator GetAnimator()
        {
            return animator;
        }

        /// <summary>
        /// 获取当前播放的动作信息
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo()
        {
            // A default AnimatorStateInfo is returned before initialization or when no Animator is
            // bound.
            if (Inited && animator != null)
            {
                return animator.GetCurrentAnimatorStateInfo(0);
            }
            return new AnimatorStateInfo();
        }

        /// <summary>
        /// 获取动作集合
        /// </summary>
        public ClipInfo[] GetClips()
        {
            if (Inited)
            {
                // Clip info is built lazily on the first query and cached until UnLoad clears it.
                InitClipInfo();
                return infos.Values.ToArray();
            }
            return null;
        }

        /// <summary>
        /// 获取动作信息
        /// </summary>
        public ClipInfo GetClipInfo(string name)
        {
            ClipInfo clip = null;
            if (!Inited)
            {
                return clip;
            }

            InitClipInfo();
            infos?.TryGetValue(name, out clip);
            return clip;
        }

        /// <summary>
        /// 获取动作长度
        /// </summary>
        public float GetClipLength(string name)
        {
            if (!Inited)
            {
                return 0f;
            }
            InitClipInfo();
            if (infos != null && infos.TryGetValue(name, out ClipInfo clip))
            {
                return clip.Length;
            }
            return 0f;
        }

        /// <summary>
        /// 是否有该动作
        /// </summary>
        public bool HasClip(string name)
        {
            if (!Inited)
            {
                return false;
            }

            InitClipInfo();
            return infos != null && infos.ContainsKey(name);
        }

        /// <summary>
        /// 设置动画组件中的参数
        /// </summary>
        public void SetFloat(string name, float value)
        {
            // HasClip is the guard, so a parameter is only set when a clip of the same name
            // exists. Spine models skip this entirely.
            if (!isSpine && Inited && HasClip(name))
            {
                animator.SetFloat(name, value);
            }
        }

        /// <summary>
        /// 获取显示对象材质
        /// </summary>
        public Material GetSpineMaterial()
        {
            if (skeletonMecanim != null)
            {
                // Returns the first atlas asset's primary material; SkeletonMecanim is checked
                // before SkeletonGraphic.
                return skeletonMecanim.SkeletonDataAsset.atlasAssets[0].PrimaryMaterial;
            }
            else if (skeletonGraphic != null)
            {
                return skeletonGraphic.SkeletonDataAsset.atlasAssets[0].PrimaryMaterial;
            }

            return null;
        }

        /// <summary>
        /// 替换Spine替换材质
        /// </summary>
        public void ModifySpineMaterial(Material material, Material replaceMaterial)
        {
            if (skeletonMecanim != null)
            {
                // Mecanim overrides are keyed by material, while the SkeletonGraphic overload
                // below is keyed by texture. Each does nothing when its component is absent.
                skeletonMecanim.CustomMaterialOverride[material] = replaceMaterial;
            }
        }

        /// <summary>
        /// 替换Spine替换材质
        /// </summary>
        public void ModifySpineMaterial(Texture texture, Material replaceMaterial)
        {
            if (skeletonGraphic != null)
            {
                skeletonGraphic.CustomMaterialOverride[texture] = replaceMaterial;
            }
        }

        /// <summary>
        /// 激活有效性判断  描述：当单位已经激活且已完成初始化，单位如果行为，不在激活动作列表中则不跑动作，并确保今跑过其他动作，默认跑idle
        /// 不激活时就释放一下资源
        /// </summary>
        public void ValidateActive()
        {
            // An active, initialized unit replays its last clip with force, which restores the
            // Animator state. An inactive unit drops its controller when the body asks for that.
            if (Unit.Actived)
            {
                if (Inited)
                {
                    if (!string.IsNullOrEmpty(Clip))
                    {
                        Play(Clip, true, clipSpeed);
                    }
                }
            }
            else
            {
                if (Unit.Body.ReleaseAssetAtInactive)
                {
                    UnLoad();
                    // The Animator is also dropped, so the next Bind looks it up again.
                    animator = null;
                }
            }
        }

        /// <summary>
        /// 初始化单位时模型材质球消融
        /// </summary>
        public void Dissolve()
        {
            dissolve?.SetActive(true);
        }

        /// <summary>
        /// 绑定动画组件
        /// </summary>
        /// <param name="transform">角色或MOB或NPC或载具挂点</param>
        /// <param name="path">资源路径</param>
        /// <param name="onLoaded">加载完毕事件</param>
        public void Bind(Transform transform, string path, Action onLoaded, bool isSpine = false, bool isUI = false)
        {
            // The flags are stored first so that InitClipInfo and DoInited branch on the new kind
            // of model.
            this.isSpine = isSpine;
            this.isUI = isUI;

            // Clears the previous controller, clip cache and handle, so a rebind starts
            // uninitialized.
            UnLoad();

            if (isSpine)
            {
                if (isUI)
                {
                    if (skeletonGraphic != null && !skeletonGraphic.Equals(null))
                    {
                        // Unhooks from the previous SkeletonGraphic before replacing it, so its
                        // Complete event stops calling back here. The Equals(null) test also skips
                        // a component whose object Unity has destroyed.
                        skeletonGraphic.AnimationState.Complete -= SkeletonGraphicAnimPlayCompleted;
                    }

                    skeletonGraphic = transform.GetComponentInChildren<SkeletonGraphic>();

                    if (skeletonGraphic != null && !skeletonGraphic.Equals(null))
                    {
                        skeletonGraphic.AnimationState.Complete += SkeletonGraphicAnimPlayCompleted;
                    }
                }
                else
                {
                    skeletonMecanim = transform.GetComponentInChildren<SkeletonMecanim>();
                }

                // When neither Spine field holds a component, Bind stops here uninitialized and
                // onLoaded is not called.
                if (skeletonGraphic == null && skeletonMecanim == null)
                {
                    return;
                }
            }

            // Plain models and Mecanim Spine both need an Animator. A controller already on it
            // avoids loading; otherwise the path is loaded below.
            if (isSpine == false || (isSpine && isUI == false))
            {
                animator = transform.GetComponentInChildren<Animator>();
                if (animator == null)
                {
                    // Without an Animator there is no initialization, and onLoaded is not invoked.
                    return;
                }

                if (animator.runtimeAnimatorController != null)
                {
                    controller = animator.runtimeAnimatorController;
                    DoInited();
                    onLoaded?.Invoke();
                    return;
                }
            }
            else if (isSpine == true && isUI == true)
            {
                // Spine UI needs no controller, so it initializes at once.
                DoInited();
                onLoaded?.Invoke();
                return;
            }

            Load(path, onLoaded);
        }

        /// <summary>
        /// 解除动画组件绑定
        /// </summary>
        public void UnBind()
        {
            // Restores the Animator's culling mode and enabled flag before letting go of it, since
            // the component stays on the model after unbinding.
            UnLoad();
            if (animator != null)
            {
                animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
                animator.enabled = true;
                animator = null;
            }
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        /// <param name="clipName">动作名字</param>
        /// <param name="forceSet">是否强制跑动作</param>
        /// <param name="speed">倍速</param>
        /// <param name="fadeTime">融入时间</param>
        /// <param name="layer">动画层</param>
        /// <param name="normalizedTimeOffset">动作开始位置偏移</param>
        public bool Play(string clipName, bool forceSet = false, float speed = 1f, float fadeTime = 0.05f, int layer = 0, float normalizedTimeOffset = 0f, bool reset = false, bool loop = true, Action completed = null)
        {
            if (Unit == null || string.IsNullOrEmpty(clipName))
            {
                return false;
            }

            // The clip speed is set even when the call later returns false; a non-positive speed
            // falls back to 1.
            clipSpeed = speed > 0 ? speed : 1;
            if (Inited == false)
            {
                // Before initialization only the name is remembered; DoInited plays it with force
                // once ready.
                Clip = clipName;
                return false;
            }

            // For the same clip, the call is skipped unless it is forced or reset. For a different
            // clip, SkeletonGraphic is always forced because it only starts clips on a forced
            // call. Otherwise forceSet is cleared, so on the Animator it only triggers Update(0)
            // when the clip is unchanged.
            if (Clip == clipName)
            {
                if (reset)
                {
                    forceSet = true;
                }
                else if (!forceSet)
                {
                    return false;
                }
            }
            else if (skeletonGraphic)//SpinUI必须要强制播
            {
                forceSet = true;
            }
            else
            {
                forceSet = false;
            }

            Clip = clipName;

            if (Unit.Mount != null && Unit.Mount.Inited)
            {
                // The mount only gets run or idle. For example, attack plays idle on the mount
                // and, when the mount has a transform, qicheng_idle on the rider, while Clip still
                // records attack.
                if (clipName != "run" && clipName != "idle")
                {
                    clipName = "idle";
                }
                Unit.Mount.PlayAnima(clipName, forceSet, FixedSpeed, fadeTime);
                if (Unit.Mount.Trans != null)
                {
                    clipName = "qicheng_" + clipName;
                }
            }

            if (skeletonGraphic != null)
            {
                if (forceSet)
                {
                    if (!SkeletonGraphicHasClip(clipName))
                    {
                        // A missing Spine UI clip returns false, even though Clip was already
                        // updated to the new name.
                        return false;
                    }
                    SetSkeletonGraphicTimeScale(FixedSpeed);
                    skeletonGraphicAnimCompleted = completed;
                    skeletonGraphic.AnimationState.SetAnimation(0, clipName, loop);
                }
            }
            else
            {
                // Speed is reapplied on every play so a changed clip speed takes effect.
                animator.speed = FixedSpeed;

                // An inactive object's Animator is not asked to play; Clip still holds the name
                // for a later replay.
                if (animator.gameObject != null && animator.gameObject.activeInHierarchy)
                {
                    // Spine Mecanim always restarts from time 0 without blending. Other models
                    // cross-fade, with the fade time and start offset clamped to 0..1; a fade of
                    // 1.5, for example, becomes 1.
                    if (isSpine)
                    {
                        animator.Play(clipName, layer, 0);
                    }
                    else
                    {
                        animator.CrossFade(clipName, Mathf.Clamp(fadeTime, 0f, 1f), layer, Mathf.Clamp(normalizedTimeOffset, 0f, 1f));
                    }
                    if (forceSet)
                    {
                        // Evaluating with a zero delta applies the new state in the same frame.
                        animator.Update(0f);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 组件初始化  写定子在最前面  定子的初始化函数在单位的初始化函数之前
        /// </summary>
        /// <param name="unit">单位</param>
        public void Init(UnitBase unit)
        {
            // A second Init without Release only logs an error and still replaces the unit.
            if (Unit != null)
            {
                LogUtil.LogError("此UnitComponent未进行释放");
            }

            Unit = unit;
        }

        /// <summary>
        /// 组件销毁
        /// </summary>
        public bool Release()
        {
            // Once Unit is cleared, a further Release does nothing and returns false.
            if (Unit == null)
            {
                return false;
            }

            UnLoad();
            Clip = string.Empty;
            animator = null;
            mSpeed = 1f;
            clipSpeed = 1f;
            Unit = null; // 只有这行代码表明可以多次调用  在外部用作了安全处理  不需再调用

            return true;
        }

        /// <summary>
        /// 初始化动作信息
        /// </summary>
        private void InitClipInfo()
        {
            if (infos == null)
            {
                // Spine UI builds entries from the skeleton's animation list, using each duration
                // as the length. Other models get entries from Clips.Set for the current
                // controller. An empty Spine animation list leaves infos null, so every lookup
                // reports no clip.
                if (isSpine && isUI)
                {
                    var arr = skeletonGraphic.SkeletonData.Animations.Items;
                    if (arr.Length > 0)
                    {
                        infos = new Dictionary<string, ClipInfo>(arr.Length);
                        for (int i = 0, j = arr.Length; i < j; i++)
                        {
                            var hit = arr[i];
                            infos.Add(hit.Name, new ClipInfo(hit.Duration, false, hit.Name));
                        }
                    }
                }
                else if (infos == null)
                {
                    infos = Clips.Set(Unit, animator.runtimeAnimatorController);
                }
            }
        }

        private void RefreshAnima(object active)
        {
            if ((bool)active)
            {
                Play(Clip, true, clipSpeed);
            }
        }

        /// <summary>
        /// 加载动画控制器
        /// </summary>
        private void Load(string path, Action onLoaded)
        {
            if (string.IsNullOrEmpty(path))
            {
                onLoaded?.Invoke();
                return;
            }
            if (!path.EndsWith(".controller"))
            {
                path += ".controller";
            }

            ser = Singleton<AssetModule>.Ins.LoadAsync<RuntimeAnimatorController>("Model/Controller/" + path,
            (id, asset) =>
            {
                if (asset != null)
                {
                    controller = asset;
                    DoInited();
                }

                onLoaded?.Invoke();
            });
        }

        /// <summary>
        /// 销毁资源
        /// </summary>
        private void UnLoad()
        {
            // Inited becomes false first, so a Play after this only records the clip name.
            Inited = false;
            controller = null;
            infos = null;
            if (animator != null)
            {
                // The controller is detached, but the Animator component stays in place for a
                // later bind.
                animator.runtimeAnimatorController = null;
            }

            if (ser > 0)
            {
                Singleton<AssetModule>.Ins.Release(ser);//调用release为了把资源释放
                ser = -1;
            }
        }

        /// <summary>
        /// 在加载完角色动作资源与绑定完动画组件之后，状态初始化
        /// </summary>
        private void DoInited()
        {
            // Calling this again while already initialized does nothing.
            if (Inited)
            {
                return;
            }

            if (isSpine && isUI)
            {
                Inited = true;
                return;
            }

            // Both a controller and an Animator are needed; otherwise the component stays
            // uninitialized.
            Inited = controller != null && animator != null;
            if (Inited)
            {
                animator.runtimeAnimatorController = controller;
                // These unit types keep animating when off screen; all others skip transform
                // updates while culled.
                if (Unit.Type == UnitType.Self || Unit.Type == UnitType.Hero || Unit.Type == UnitType.Monster || Unit.Type == UnitType.Pet || Unit.Type == UnitType.BossPet)
                {
                    animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                }
                else
                {
                    animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
                }
                // If the controller has a DeadDissolve state behaviour, it is switched off here
                // and turned on later by Dissolve.
                dissolve = animator.GetBehaviour<DeadDissolve>();//获取模型材质球消融组件
                dissolve?.SetActive(false);//不管材质球消融组件有没有为了一些人模型材质球消融一次

                // Replays the clip that was requested before initialization finished.
                if (!string.IsNullOrEmpty(Clip))
                {
                    Play(Clip, true, clipSpeed);
                }
            }
        }

        private Vector3 spineForward = new Vector3(-1, 1, 1);

        //设置SpineUI播放速度
        private void SetSkeletonGraphicTimeScale(float value)
        {
            if (skeletonGraphic != null)
            { skeletonGraphic.timeScale = value; }
        }

        private void SkeletonGraphicAnimPlayCompleted(TrackEntry trackEntry)
        {
            skeletonGraphicAnimCompleted?.Invoke();
        }

        /// <summary>
        /// Scans the skeleton's animations for an exact name match.
        /// </summary>
        private bool SkeletonGraphicHasClip(string clipName)
        {
            if (skeletonGraphic != null)
            {
                foreach (var item in skeletonGraphic.SkeletonData.Animations)
                {
                    if (item != null && item.Name == clipName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

/*
 * Wraps a Unity Animator so callers can ask for clips before a controller is ready. Bind attaches
 * an animator and either uses the controller it already has or loads one asynchronously through
 * AssetModule. Until the wrapper is initialised, Play only remembers the requested clip. DoInited
 * then plays that clip with force once a controller is in place. UnLoad and Clear release the
 * loaded asset handle and reset the state, so a wrapper can be rebound.
 */
using HotUpdate.Asset;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
	public class AnimatorWrapper
	{
		/// <summary>
		/// Load handle from AssetModule. A positive value means there is a load to release; UnLoad
		/// sets it to -1 afterwards.
		/// </summary>
		private int ser;
		/// <summary>
		/// 动画
		/// </summary>
		protected Animator animator;
		/// <summary>
		/// 播放速度
		/// </summary>
		protected float speed;

		/// <summary>
		/// 动画控制器禁用
		/// </summary>
		public bool Enabled
		{
			get
			{
                // With no animator bound, this reports enabled.
                if (!animator)
				{
					return true;
                }
				return animator.enabled;
			}
			set
            {
                if (animator != null)
                {
					animator.enabled = value;
				}
			}
		}
		/// <summary>
		/// 动画名
		/// </summary>
		public string Clip { get; private set; }
		/// <summary>
		/// 是否已经初始化
		/// </summary>
		public bool Inited { get; protected set; }
		/// <summary>
		/// 动画速度
		/// </summary>
		public float Speed
		{
			get
			{
				return speed;
            }
			set
			{
				// Zero or negative speeds are ignored, and so is a repeat of the current speed.
				if (speed != value&&value>0)
				{
					speed = value;
					if (animator != null)
					{
						animator.speed = value;
					}
				}
			}
		}
		/// <summary>
		/// 绑定animator动画器
		/// </summary>
		/// <param name="anima"></param>
		/// <param name="controller"></param>
		public void Bind(Animator anima, string controller)
		{
			// UnLoad runs first, so the previous handle is released and Inited is cleared before
			// the new animator is taken.
			UnLoad();
			animator = anima;
			if (animator != null)
			{
				animator.applyRootMotion = false;
				if (animator.runtimeAnimatorController != null)
				{
					DoInited();
				}
				else
				{
					Load(controller);
				}
			}
		}
		/// <summary>
		/// 播放动画
		/// </summary>
		/// <param name="clipName">动画名字</param>
		/// <param name="forceSet">是否强制播放</param>
		/// <param name="speed">播放速度</param>
		/// <param name="fadeTime">融合时间</param>
		/// <param name="layer">动画层</param>
		/// <returns></returns>
		public bool Play(string clipName, bool forceSet = false, float speed = 1, float fadeTime = 0.05f, int layer = 0)
		{
			// A non-positive speed is stored as 1, but animator.speed below still receives the raw
			// argument.
			this.speed = speed > 0 ? speed : 1f;
            // Before initialisation the clip is only recorded; DoInited plays it later with
            // forceSet set to true.
            if (animator == null||!Inited)
			{
				this.Clip = clipName;
				return false;
            }
			animator.speed = speed;
			if (this.Clip == clipName && !forceSet)
			{
				return false;
			}
			this.Clip = clipName;
			// CrossFade is skipped on an inactive object, but Clip is still updated and true
			// returned.
			if (animator.gameObject.activeInHierarchy)
            {
				animator.CrossFade(clipName, fadeTime, layer, 0, 0);
			}
			return true;
		}
		/// <summary>
		/// 卸载动画器
		/// </summary>
		public void Clear()
		{
			UnLoad();

			this.Clip = string.Empty;
            if (animator != null)
            {
				animator.enabled = true;
				animator = null;
            }
			speed = 1;
		}

		private void Load(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			if (!path.EndsWith(".controller"))
			{
				// A bare name gets the extension, so "Hero" loads
				// "Model/Controller/Hero.controller".
				path += ".controller";
			}
			ser = HotUpdate.Asset.AssetModule.Ins.LoadAsync<RuntimeAnimatorController>("Model/Controller/" + path, (int id, RuntimeAnimatorController asset) =>
			{
				// A null asset leaves Inited false, so Play keeps only recording clip names.
				if (asset != null)
				{
					animator.runtimeAnimatorController = asset;
					DoInited();
				}
			});
		}

		private void UnLoad()
		{
			if (ser > 0)
			{
				HotUpdate.Asset.AssetModule.Ins.Release(ser);
				ser = -1;
			}
			if (animator != null)
			{
				animator.runtimeAnimatorController = null;
			}
			Inited = false;
		}

		private void DoInited()
		{
			this.Inited = true;
			if (!string.IsNullOrEmpty(this.Clip))
			{
				Play(this.Clip, true, speed, 0.05f);
			}
		}
	}
}

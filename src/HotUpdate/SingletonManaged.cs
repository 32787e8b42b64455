using System;
using AOT;
using UnityEngine;

namespace HotUpdate
{
	/// <summary>
	/// 单例托管基类
	/// </summary>
	public abstract class ManagedSingleton<T> : ISingleton where T : class, new()
	{
		/// <summary>
		/// 单例是否已初始化
		/// </summary>
		protected bool inited;

		/// <summary>
		/// 单例是否已初始化
		/// </summary>
		public bool Inited
		{
			get
			{
				return inited;
			}
		}

		public bool OnInited { get; private set; }

		/// <summary>
		/// 单例实例
		/// </summary>
		public static T Ins { get; private set; } = Activator.CreateInstance<T>();

		public ManagedSingleton()
		{
			Singleton<SingletonManager>.Ins.RegisterSingleton(this);
		}

		/// <summary>
		/// 初始化接口
		/// </summary>
		public virtual void Initialize()
		{
			inited = true;
		}

		public virtual void OnInitialize()
		{
			OnInited = true;
		}

		/// <summary>
		/// 清理接口
		/// </summary>
		public virtual void Clean()
		{
			inited = false;
			OnInited = false;
		}

		/// <summary>
		/// 释放接口
		/// </summary>
		public virtual void Dispose()
		{
			Clean();

			// After Dispose, Ins stays null and is not rebuilt.
			Ins = default(T);
		}
	}

	/// <summary>
	/// 单例托管基类（Unity）
	/// </summary>
	public abstract class ManagedSingletonMono<T> : MonoBehaviour, ISingleton where T : MonoBehaviour
	{
		/// <summary>
		/// 单例实例
		/// </summary>
		private static T ins = null;

		/// <summary>
		/// 是否是托管创建的单例
		/// </summary>
		private static bool isCreate = false;

		/// <summary>
		/// 单例实例
		/// </summary>
		public static T Ins
		{
			get
			{
				// Reading Ins creates a new GameObject with this component when no instance
				// exists. That also means a read after Dispose brings it back.
				CreateInstance(null);

				return ins;
			}
		}

		/// <summary>
		/// 单例是否已初始化
		/// </summary>
		protected bool inited = false;

		/// <summary>
		/// 初始化接口
		/// </summary>
		public virtual void Initialize()
		{
			inited = true;
		}

		/// <summary>
		/// 清理接口
		/// </summary>
		public virtual void Clean()
		{
			inited = false;
		}

		/// <summary>
		/// 释放接口
		/// </summary>
		public virtual void Dispose()
		{
			Clean();

			// Only singletons built here by Ins destroy their GameObject. Those placed in a scene
			// keep theirs.
			if (isCreate)
			{
				GameObject.DestroyImmediate(gameObject);
			}

			ins = null;
		}

		/// <summary>
		/// 创建主体
		/// </summary>
		protected virtual void Awake()
		{
			// Awake runs on a component placed in a scene and takes it as the instance, unless one
			// already exists.
			CreateInstance(gameObject);

			Singleton<SingletonManager>.Ins.RegisterSingleton(this);

			Initialize();
		}

		/// <summary>
		/// 创建单例实例
		/// </summary>
		private static void CreateInstance(GameObject go)
		{
			if (ins == null)
			{
				if (go == null)
				{
					isCreate = true;
					go = new GameObject(TypeUtil.GetTypeName(typeof(T)));
					GameObject.DontDestroyOnLoad(go);
					ins = go.AddComponent<T>();
					return;
				}

				ins = go.GetComponent<T>();
			}
		}
	}
}

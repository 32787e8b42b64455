/*
 * Keeps a list of registered singletons so they can be cleaned or disposed together. Clean on the
 * manager itself disposes every registered singleton rather than only cleaning them.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace HotUpdate
{
	/// <summary>
	/// 单例托管管理类
	/// </summary>
	public class SingletonManager : Singleton<SingletonManager>
	{
		/// <summary>
		/// 单例托管集
		/// </summary>
		private readonly List<ISingleton> singletons = new List<ISingleton>();

		/// <summary>
		/// 清理单例
		/// </summary>
		public override void Clean()
		{
			DisposeAllSingleton();
		}

		/// <summary>
		/// 注册被托管的单例
		/// </summary>
		/// <param name="singleton">单例</param>
		public void RegisterSingleton(ISingleton singleton)
		{
			// Contains uses Equals, so an instance that registers twice is logged and ignored.
			if (singletons.Contains(singleton))
			{
				string msg = $"已存在被管理的单例：{singleton.GetType().Name}";
				LogUtil.LogError(msg);

				return;
			}

			singletons.Add(singleton);
		}

		/// <summary>
		/// 清理所有单例
		/// </summary>
		public void CleanAllSingleton()
		{
			// Enumerated with foreach, so a Clean that registers or disposes a singleton would
			// change the list mid-loop and throw.
			foreach (var singleton in singletons)
			{
				singleton.Clean();
			}
		}

		/// <summary>
		/// 释放单例（F5强制退出时执行该函数）
		/// </summary>
		/// <param name="singleton">单例</param>
		public void DisposeSingleton(ISingleton singleton)
		{
			if (singletons.Contains(singleton))
			{
				// Removed before Dispose, so a Dispose that calls back into DisposeSingleton finds
				// nothing left to remove.
				singletons.Remove(singleton);
				{
					singleton.Dispose();
				}
			}
		}

		/// <summary>
		/// 释放所有单例，F5强制退出时执行该函数
		/// </summary>
		public void DisposeAllSingleton()
		{
			// Disposes in reverse registration order, removing each entry before its Dispose runs.
			for (int i = singletons.Count - 1; i >= 0; i--)
			{
				var singleton = singletons[i];

				singletons.RemoveAt(i);
				{
					singleton.Dispose();
				}
			}

			singletons.TrimExcess();
		}
	}
}

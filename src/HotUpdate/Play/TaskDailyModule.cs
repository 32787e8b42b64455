/*
 * Brings up the daily target task feature. Initialize sets the system id and starts system setup,
 * and OnInitSystem loads three DB tables. FinishDBLoaded then registers TargetDailyResponser,
 * initializes TaskDailyData and TargetDailyRequester in that order, and watches the daily reset
 * event. Clean removes the listeners before base.Clean runs.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play {
	/// <summary>
	/// 每日目标任务系统
	/// </summary>
	public class TaskDailyModule : SystemSingleton<TaskDailyModule>
	{
		#region 系统方法

		/// <summary>
		/// 初始化
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			systemId = 8;
			InitSystem();
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		public override void Clean()
		{
			RemoveEventOnSystemFunctionOpen();
			RemoveEventOnDailyResetSystem();
			base.Clean();
		}

		/// <summary>
		/// 功能开启成功
		/// </summary>
		protected override void OnInitSystem()
		{
			base.OnInitSystem();
			LoadDB();
		}

		/// <summary>
		/// 加载DB配置
		/// </summary>
		protected override void LoadDB()
		{
			LoadDB<TargetDailyTaskDB>("Db/targetDailyTask.bytes", false, 10); //加载DB数据库
			LoadDB<TargetLoopTaskDB>("Db/targetLoopTask.bytes", false, 10);//加载DB数据库
			LoadDB<TargetDailyScoreAwardDB>("Db/targetDailyScoreAward.bytes", false, 10);//加载DB数据库
		}

		/// <summary>
		/// DB加载结束
		/// </summary>
		protected override void FinishDBLoaded()
		{
			//==>在数据君初始化前注册协议模块
			Singleton<SocketModule>.Ins.AddResponser<TargetDailyResponser>();
			//==> 数据君初始化
			ManagedSingleton<TaskDailyData>.Ins.Initialize();
			//==>初始化请求模块
			BaseRequester<TargetDailyRequester>.Ins.Initialize();

			Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
		}
		
		/// <summary>
		/// 隔日重置
		/// </summary>
		protected override void OnDailyResetSystem() {
			base.OnDailyResetSystem();
			// The reset reaches TaskDailyData only when the system is open; otherwise only the
			// base reset runs.
			if (systemOpened)
			{
				ManagedSingleton<TaskDailyData>.Ins.DailyUpdate();
			}
		}
		#endregion
	}
}

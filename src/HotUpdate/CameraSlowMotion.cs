/*
 * Applies a reduced time scale through TimeScaleUtil and ends it after a duration measured in
 * unscaled time, checked each LateUpdate. Stop undoes the scale and raises Camera_SlowMotionStop.
 */
using UnityEngine;
using AOT;
using HotUpdate.Event;
namespace HotUpdate
{

	// 相机慢动作效果
	public class CameraSlowMotion
	{
		// 运行结束时间
		private float endTime;

		private const float TIMER_DURATION = 30;

		// 是否正在运行
		public bool Running { get; private set; }

		// 开启
		public void Start(float timeScale, float duration)
		{
			if (Running)
			{
				return;
			}
			Running = true;

			// TimeScaleUtil gets the fixed TIMER_DURATION, while the effective end is the endTime
			// checked in OnLateUpdate.
			TimeScaleUtil.Scale(timeScale, TIMER_DURATION);
			// 记录结束时间
			endTime = Time.unscaledTime + duration;

			Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
		}

		// 重开
		public void Restart(float timeScale, float duration)
        { 
			// Restart also works when stopped, hooking the handler itself, and always replaces the
			// scale and the end time.
			if(!Running)
            {
				Running = true;
				Singleton<EventModule>.Ins.WatchEvent(EventUnityType.LateUpdate, OnLateUpdate);
			}
			TimeScaleUtil.Scale(timeScale, TIMER_DURATION);
			endTime = Time.unscaledTime + duration;
		}

		// 关闭
		public void Stop()
		{
			if (!Running)
			{
				return;
			}
			Running = false;

			Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.LateUpdate, OnLateUpdate);

			TimeScaleUtil.Stop();

			Singleton<EventModule>.Ins.TriggerEvent(CoreEventCode.Camera_SlowMotionStop);
		}

        // 每帧调用
        private void OnLateUpdate()
        {
			if(Time.unscaledTime > endTime)
            {
				Stop();
			}
        }

    }
}

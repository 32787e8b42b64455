/*
 * Shakes a camera by moving its local position between random points within a changing amplitude,
 * once per Update, until the duration plus 0.1 seconds has passed. Each step eases from the last
 * point to the next over half a cosine period. The amplitude rises during the first third of the
 * duration and decays afterwards. Stop puts the camera back at local zero.
 */
using UnityEngine;
using AOT;
namespace HotUpdate
{

	// 相机震动
	internal class CameraShake
	{
		private readonly Camera camera;

		// 设置的振幅
		private float amplitude;
		// 设置的频率
		private float frequency;
		// 震动持续时长
		private float duration;

		// 当前振幅
		private float currAmp;
		// 开始时间
		private float startTime;
		// 记录的时间
		private float recordTime;
		// 上一个点
		private Vector3 lastPoint;
		// 下一个点
		private Vector3 nextPoint;

		// 是否正在运行
		public bool Running { get; private set; }

		// 构造
		public CameraShake(Camera camera)
		{
			this.camera = camera;
		}

		// 开启震动
		// amplitude：振幅
		// frequency：频率
		// duration：震动时长
		public void Start(float amplitude, float frequency, float duration)
		{
			if (Running)
			{
				return;
			}
			Running = true;

			this.amplitude = amplitude;
			this.frequency = frequency;
			this.duration = duration;

			currAmp = 0;
			// Scaled Time.time is used, so the shake slows down with the time scale.
			recordTime = startTime = Time.time;
			lastPoint = Vector3.zero;
			// The first target sits at a tenth of the full amplitude, while currAmp starts at 0.
			nextPoint = GetRandomPoint(0.1f * amplitude);

			Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(HotUpdate.Event.EventUnityType.Update, OnUpdate);
		}

		// 关闭震动
		public void Stop()
		{
			if (Running)
			{
				Running = false;

				Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(HotUpdate.Event.EventUnityType.Update, OnUpdate);

				camera.transform.localPosition = Vector3.zero;
			}
		}

		// 每帧的抖动
		private void OnUpdate()
		{
			// 当前时间
			float currTime = Time.time;

			// 判断是否已经震动完
			if (currTime > startTime + duration + 0.1f)
			{
				Stop();
				return;
			}

			// 幅度衰减
			UpdateAmp(currTime);

			// 记录时间间隔
			float interval = currTime - recordTime;

			// 判断是否需要更新目标位置
			if (interval * frequency > Mathf.PI)
			{
				recordTime += Mathf.PI / frequency;
				lastPoint = nextPoint;
				nextPoint = GetRandomPoint(currAmp);

				interval = currTime - recordTime;
			}

			// 计算插值比例
			float f = 1 - (Mathf.Cos(interval * frequency) + 1) / 2f;

			// 插值到该坐标
			camera.transform.localPosition = Vector3.Lerp(lastPoint, nextPoint, f);
		}

		// 随机获得一个振幅内的随机方向
		private Vector3 GetRandomPoint(float amp)
        {
			// Below 0.001 the point is the origin, so the shake settles at rest.
			if (amp < 0.001f)
			{
				return Vector3.zero;
			}

			Vector3 trans = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			trans.Normalize();
			return trans * amp;
		}

		// 衰减振幅
		private void UpdateAmp(float time)
        {
			if (time < startTime + duration * 0.33f)
			{
				// The lerp factor is deltaTime * 5 / duration * 0.33. With deltaTime 0.02 and
				// duration 1 that is 0.033, so currAmp moves about 3% toward the amplitude each
				// frame.
				currAmp = Mathf.Lerp(currAmp, this.amplitude, Time.deltaTime * 5f / this.duration * 0.33f);
			}
			else if (time < startTime + duration)
			{
				currAmp = Mathf.Lerp(currAmp, 0, Time.deltaTime * 5f / this.duration * 0.66f);
			}
			else
			{
				currAmp = 0;
			}
		}
	}
}

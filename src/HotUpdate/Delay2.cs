/*
 * On every enable, hides the GameObject's original children and disables its Animator. Each Update
 * checks whether delayTime/speed seconds of Time.time have passed and, once they have, turns them
 * back on; for example, delayTime 1 and speed 2 restore them after half a second.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
	/// <summary>
	/// 延时激活/失活 子物体 /Animator
	///
	/// 由于unity原来延时功能太差,不能延时到deltaTime+timex(小于,实际上是跳帧执行了),而Scene界面如果完全依赖上层的语言的延时,
	/// 又多一份数据隔离的工作，因此写了这个脚本作为统一的解决方案.
	/// </summary>
	public class Delay2 : MonoBehaviour
	{
		public float delayTime = 1;    // 延迟时间
		[HideInInspector] public float speed = 1; // 速度

		private Animator animator;
		private float lastTime = 0;
		private bool wait = false;
		/// <summary>
		/// Captured once in Awake, so children added later are neither hidden nor restored;
		/// destroyed ones are skipped.
		/// </summary>
		private readonly List<GameObject> children = new();
		private void Awake()
		{
			animator = GetComponent<Animator>();
			for (int i = 0; i < transform.childCount; i++)
				children.Add(transform.GetChild(i).gameObject);
		}

		public void Update()
		{
			if (wait && Time.time > (lastTime + delayTime / speed))
			{
				wait = false;
				ChangeActive(true);
			}
		}

		private void OnEnable()
		{
			lastTime = Time.time;
			wait = true;
			ChangeActive(false);
		}

		private void ChangeActive(bool active)
		{
			foreach (var obj in children)
			{
				if (obj)
					obj.SetActive(active);
			}
			
			if (animator != null)
				animator.enabled = active;
		}

	}
}

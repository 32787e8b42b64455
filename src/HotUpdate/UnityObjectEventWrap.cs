/*
 * Forwards one GameObject's Unity lifecycle callbacks to registered plain objects, calling only
 * the callbacks whose interface each object implements. Register calls Init once per object, and
 * UnRegister calls Reset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
	public class UnityObjectEventWrap : MonoBehaviour
	{
		private List<IUnityObjectEvent> list = new List<IUnityObjectEvent>();

		/// <summary>
		/// Update's copy of list, reused every frame.
		/// </summary>
		private readonly List<IUnityObjectEvent> snapshot = new List<IUnityObjectEvent>();

		private void OnEnable()
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				(list[i] as IUEventSimple)?.OnEnable();
			}
		}

		private void OnDisable()
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				(list[i] as IUEventSimple)?.OnDisable();
			}
		}

		private void Start()
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				(list[i] as IUEventStart)?.Start();
			}
		}

		private void Update()
		{
			// Iterates a copy so handlers may register or unregister during Update. Objects
			// removed mid-frame are skipped by the Contains check, and newly added ones first
			// update on the next frame.
			snapshot.Clear();
			snapshot.AddRange(list);
			for (int i = 0, n = snapshot.Count; i < n; i++)
			{
				if (list.Contains(snapshot[i]))
				{
					(snapshot[i] as IUEventUpdate)?.Update();
				}
			}
		}

		private void LateUpdate()
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				(list[i] as IUEventLateUpdate)?.LateUpdate();
			}
		}

		private void OnDestroy()
		{
			for (int i = 0, n = list.Count; i < n; i++)
			{
				(list[i] as IUEventSimple)?.OnDestroy();
			}

			list.Clear();
			list = null;
		}

		public void Register(IUnityObjectEvent e)
		{
			// Duplicates are ignored, so Init runs once per registration.
			if (!list.Contains(e))
			{
				list.Add(e);
				e.Init();
			}
		}

		public void UnRegister(IUnityObjectEvent e)
		{
			if (list.Contains(e))
			{
				list.Remove(e);
				e.Reset();
			}
		}
	}
}

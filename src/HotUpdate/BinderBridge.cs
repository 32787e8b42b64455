/*
 * Finds descendant Transforms by name, ignoring case, for Unity objects. GetBinderBridge adds a
 * BinderBridge to a transform on first use and stores every transform under it at that moment;
 * GetBinder builds an upper-cased name lookup from that list on its first call and, when
 * IncludeChildren is on, asks nested bridges for names it lacks. GetTransformBinder instead walks
 * the hierarchy again on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
	public static class BinderExtension
	{
		public static Transform GetBinder(this Transform @this, string name)
		{
			return @this.GetBinderBridge().GetBinder(name);
		}

		public static Transform GetTransformBinder(this Transform @this, string name)
		{
			transformQueue.Enqueue(@this);
			while (transformQueue.Count > 0)
			{
				var t = transformQueue.Dequeue();
				if (name.Equals(t.name, StringComparison.OrdinalIgnoreCase))
				{
					transformQueue.Clear();
					return t;
				}

				var count = t.childCount;
				for (int i = 0; i < count; i++)
				{
					var child = t.GetChild(i);
					transformQueue.Enqueue(child);
				}
			}

			return @this;
		}

		#region 静态方法

		public static Transform[] GetTransformsInChildren(this Transform @this)
		{
			return @this.GetBinderBridge().transformsInChildren;
		}

		public static BinderBridge GetBinderBridge(this Transform @this)
		{
			var bridge = @this.GetComponent<BinderBridge>();
			if (bridge == null)
			{
				bridge = @this.gameObject.AddComponent<BinderBridge>();
				// The list is fixed here, so transforms added later never reach GetBinder or
				// SetLayer.
				bridge.transformsInChildren = bridge.GetComponentsInChildren<Transform>();
			}

			return bridge;
		}

		public static void SetLayer(this Transform @this, int layer)
		{
			// Only the root's layer is checked, so descendants keep their layers whenever the root
			// already has this one.
			if (@this.gameObject.layer == layer) return;
			var trans = @this.GetTransformsInChildren();
			for (int i = 0; i < trans.Length; ++i)
			{
				if (!trans[i])
					continue;
				trans[i].gameObject.layer = layer;
			}
		}

		public static void ClearChildBinderBridge(this Transform @this)
		{
			@this.GetBinderBridge().ClearChildBridge();
		}

		public static void SetIncludeChildrenInSearchBinder(this Transform @this, bool value)
		{
			@this.GetBinderBridge().IncludeChildren = value;
		}
		#endregion

		/// <summary>
		/// Shared by every call; a match clears it and a miss drains it, so it is empty between
		/// calls.
		/// </summary>
		private static Queue<Transform> transformQueue = new Queue<Transform>();
	}

	public class BinderBridge : MonoBehaviour
	{
		public Transform[] transformsInChildren;
		private Dictionary<string, Transform> transformsInChildrenDic;
		private bool includeChildren;
		public bool IncludeChildren
		{
			set
			{
				if (this.includeChildren != value)
				{
					this.includeChildren = value;
					if (!value)
						this.childs = null;
				}
			}
			get { return this.includeChildren; }
		}

		private BinderBridge[] childs;

		public Transform GetBinder(string name)
		{
			if (this.transformsInChildrenDic == null)
			{
				this.transformsInChildrenDic = new Dictionary<string, Transform>();
				for (int i = 0; i < this.transformsInChildren.Length; i++)
				{
					if (this.transformsInChildren[i])
					{
						var key = this.transformsInChildren[i].name.ToUpper();
						// When several transforms share an upper-cased name, the first one wins.
						if (!this.transformsInChildrenDic.ContainsKey(key))
							this.transformsInChildrenDic.Add(key, this.transformsInChildren[i]);
					}
				}
			}

			name = name.ToUpper();
			if (!this.transformsInChildrenDic.TryGetValue(name, out var ret))
			{
				if (this.IncludeChildren)
				{
					if (this.childs == null)
						this.childs = base.GetComponentsInChildren<BinderBridge>();
					if (this.childs.Length > 1)
					{
						// Starts at 1 to skip this object's own bridge, which
						// GetComponentsInChildren returns first; the first child bridge with a
						// match wins.
						for (int i = 1; i < childs.Length; i++)
						{
							ret = this.childs[i].GetBinder(name);
							if (ret)
								break;
						}
					}
				}
			}

			return ret;
		}

		public void ClearChildBridge()
		{
			this.childs = null;
		}
	}
}

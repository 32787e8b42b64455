/*
 * Finds the scene's UI canvases and scene root objects once at startup and exposes them as static
 * lookups. Initialize must run first. It finds each named canvas under the "UI" object and records
 * its Transform, its starting sortingOrder and, for nine of the twelve layers, its
 * GraphicRaycaster. It then sets every CanvasScaler's reference resolution. The raycaster methods
 * toggle input per layer or across all recorded layers. AddCanvasSort and RemoveCanvasSort keep a
 * per-layer list of CanvasSort components whose sorting orders chain from the layer's running
 * value.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;

namespace HotUpdate
{
	
	/// <summary>
	/// UI层级
	/// </summary>
	public static class Container
	{
		// UI的层级
		public static Transform UIRoot { get; private set; }
		public static Transform HideLayer { get; private set; }
		public static Transform NameBarLayer { get; private set; }
		public static Transform HurtLayer { get; private set; }
		
		/// <summary>
		/// Filled only by Initialize; once it is non-empty, a second Initialize call is blocked.
		/// </summary>
		private static readonly Dictionary<UIRootType, Transform> canvas = new Dictionary<UIRootType, Transform>();
		/// <summary>
		/// Top, Tip and SceneUI get no entry here, so the raycaster methods never touch those
		/// layers.
		/// </summary>
		private static readonly Dictionary<UIRootType, GraphicRaycaster> raycasters = new Dictionary<UIRootType, GraphicRaycaster>();
		/// <summary>
		/// Running sorting order per layer. It starts at the canvas's own sortingOrder and advances
		/// with each CanvasSort added to that layer.
		/// </summary>
		private static readonly Dictionary<UIRootType, int> canvasSortingOrders = new Dictionary<UIRootType, int>();
		private static readonly Dictionary<UIRootType, List<CanvasSort>> canvasSorts = new Dictionary<UIRootType, List<CanvasSort>>();
		/// <summary>
		/// 统一设计的UI适配尺寸
		/// </summary>
		public const float DESIGN_UI_WIDTH = 750f, DESIGN_UI_HEIGHT = 1334f;
		private static Vector2 mUISzie;
		/// <summary>
		/// Read lazily from the SceneUI canvas RectTransform and then cached. Reading before
		/// Initialize throws because the dictionary has no SceneUI entry, and a zero size is
		/// re-read on every access.
		/// </summary>
		public static Vector2 UISize
		{
			get
			{
				if (mUISzie == Vector2.zero)
					mUISzie = canvas[UIRootType.SceneUI].GetComponent<RectTransform>().sizeDelta;
				return mUISzie;
			}
		}

		// 场景层级
		public static Transform SceneRoot { get; private set; }
		public static Transform UnitRoot { get; private set; }
		public static Transform ItemRoot { get; private set; }
		public static Transform EffectRoot { get; private set; }

		public static void Initialize()
		{
			// Without this guard, a second call would fail partway through on the Dictionary.Add
			// calls below.
			if (canvas.Count > 0) throw new Exception("repeat init");
			UIRoot = GameObject.Find("UI").transform;

			Transform tmp;

			tmp = UIRoot.Find("SpecialTop");
			canvas.Add(UIRootType.SpecialTop, tmp);
			canvasSortingOrders.Add(UIRootType.SpecialTop, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.SpecialTop, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("Top");
			canvas.Add(UIRootType.Top, tmp);
			canvasSortingOrders.Add(UIRootType.Top, tmp.GetComponent<Canvas>().sortingOrder);
			
			tmp = UIRoot.Find("Tip");
			canvas.Add(UIRootType.Tip, tmp);
			canvasSortingOrders.Add(UIRootType.Tip, tmp.GetComponent<Canvas>().sortingOrder);
			
			tmp = UIRoot.Find("AfficheUI");
			canvas.Add(UIRootType.AfficheUI, tmp);
			canvasSortingOrders.Add(UIRootType.AfficheUI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.AfficheUI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("NoticeUI");
			canvas.Add(UIRootType.NoticeUI, tmp);
			canvasSortingOrders.Add(UIRootType.NoticeUI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.NoticeUI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("PopUI");
			canvas.Add(UIRootType.PopUI, tmp);
			canvasSortingOrders.Add(UIRootType.PopUI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.PopUI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("Special2");
			canvas.Add(UIRootType.Special2, tmp);
			canvasSortingOrders.Add(UIRootType.Special2, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.Special2, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("Special");
			canvas.Add(UIRootType.Special, tmp);
			canvasSortingOrders.Add(UIRootType.Special, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.Special, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("UI");
			canvas.Add(UIRootType.UI, tmp);
			canvasSortingOrders.Add(UIRootType.UI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.UI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("MainTopUI");
			canvas.Add(UIRootType.MainTopUI, tmp);
			canvasSortingOrders.Add(UIRootType.MainTopUI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.MainTopUI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("MainUI");
			canvas.Add(UIRootType.MainUI, tmp);
			canvasSortingOrders.Add(UIRootType.MainUI, tmp.GetComponent<Canvas>().sortingOrder);
			raycasters.Add(UIRootType.MainUI, tmp.GetComponent<GraphicRaycaster>());
			
			tmp = UIRoot.Find("SceneUI");
			canvas.Add(UIRootType.SceneUI, tmp);
			canvasSortingOrders.Add(UIRootType.SceneUI, tmp.GetComponent<Canvas>().sortingOrder);

			// Must run after every canvas is registered, because it iterates the dictionary; each
			// canvas must carry a CanvasScaler.
			AdaptCanvas();
			
			NameBarLayer = UIRoot.Find("NameBar");
			HideLayer = UIRoot.Find("Hide");
			HurtLayer = UIRoot.Find("Hurt");

			SceneRoot = GameObject.Find("Scene").transform;
			// Each scene root is reused if it already exists under Scene; otherwise it is created
			// and parented there.
			GameObject unitRootGo = GameObject.Find("Scene/UnitRoot");
			if (unitRootGo == null)
			{
				unitRootGo = new GameObject("UnitRoot");
				unitRootGo.transform.SetParent(SceneRoot);
			}
			UnitRoot = unitRootGo.transform;

			GameObject itemRootGo = GameObject.Find("Scene/ItemRoot");
			if (itemRootGo == null)
			{
				itemRootGo = new GameObject("ItemRoot");
				itemRootGo.transform.SetParent(SceneRoot);
			}
			ItemRoot = itemRootGo.transform;

			GameObject effectRootGo = GameObject.Find("Scene/EffectRoot");
			if (effectRootGo == null)
			{
				effectRootGo = new GameObject("EffectRoot");
				effectRootGo.transform.SetParent(SceneRoot);
			}
			EffectRoot = effectRootGo.transform;
		}

		/// <summary>
		/// 调整画布参数
		/// </summary>
		private static void AdaptCanvas()
		{
			float width = DESIGN_UI_WIDTH;
			// The reference height adds both notch insets to the design height; for example, top
			// 60 and bottom 0 give 750x1394.
			float height = DESIGN_UI_HEIGHT + Device.NotchTopHeight + Device.NotchBotHeight;
			foreach (var kv in canvas)
			{
				CanvasScaler scaler = kv.Value.GetComponent<CanvasScaler>();
				scaler.referenceResolution = new Vector2(width, height);
			}
		}

		public static Transform GetCanvas(UIRootType type)
		{
			// Returns null for a layer that was not registered.
			canvas.TryGetValue(type, out var transform);
			return transform;
		}

		public static void SetRaycasterEnabled(UIRootType type, bool enabled)
		{
			if (raycasters.TryGetValue(type, out var raycaster))
			{
				raycaster.enabled = enabled;
			}
		}
		/// <summary>
		/// 全局UI射线设置
		/// </summary>
		public static void SetRaycasterEnabled(bool enabled)
		{
			foreach (var item in raycasters)
			{
				item.Value.enabled = enabled;
			}
		}
		
		/// <summary>
		/// 除了指定的UI射线取反设置
		/// </summary>
		/// <param name="type"></param>
		/// <param name="enabled"></param>
		public static void SetRaycasterEnabledByExclude(UIRootType type, bool enabled)
		{
			// The given layer gets enabled and every other recorded layer gets the opposite. For
			// example, (PopUI, true) leaves only PopUI raycasting, while a type with no raycaster
			// just sets all others to !enabled.
			foreach (var item in raycasters)
			{
				if (item.Key == type)
				{
					item.Value.enabled = enabled;
				}
				else
				{
					item.Value.enabled = !enabled;
				}
			}
		}
		
		/// <summary>
		/// 全局UI射线设置
		/// </summary>
		public static void SetSpecialRaycasterEnabled(bool enabled)
		{
			// Uses the indexer, so it throws if called before Initialize.
			raycasters[UIRootType.Special].enabled = enabled;
			raycasters[UIRootType.Special2].enabled = enabled;
			raycasters[UIRootType.SpecialTop].enabled = enabled;
		}
		
		public static void AddCanvasSort(UIRootType type, CanvasSort canvasSort)
		{
			if (!canvasSorts.TryGetValue(type, out var canvasSortList))
			{
				canvasSorts.Add(type, new List<CanvasSort>() { canvasSort });
			}
			else
			{
				if (canvasSortList.Contains(canvasSort))
				{
					LogUtil.LogError("添加了同一个Canvas排序组件");
					return;
				}
				canvasSortList.Add(canvasSort);
			}
			// The new component receives the layer's current order and returns the next one, which
			// becomes the starting point for the following add, so components stack in the order
			// they are added.
			canvasSortingOrders[type] = canvasSort.RefreshSortingOrder(canvasSortingOrders[type]);
		}
		
		public static void RemoveCanvasSort(UIRootType type, CanvasSort canvasSort)
		{
			if (canvasSorts.TryGetValue(type, out var canvasSortList))
			{
				int index = canvasSortList.IndexOf(canvasSort);
				if (index == -1) return;
				canvasSortList.RemoveAt(index);
				
				// Recomputes from the removed component's BeforeSortingOrder by refreshing each
				// later component in turn. The last returned value, or BeforeSortingOrder itself
				// if none follow, becomes the layer's running order.
				int sortingOrder = canvasSort.BeforeSortingOrder;
				if (canvasSortList.Count > 0)
				{
					for (int i = index; i < canvasSortList.Count; i++)
					{
						sortingOrder = canvasSortList[i].RefreshSortingOrder(sortingOrder);
					}
				}
				canvasSortingOrders[type] = sortingOrder;
				return;
			}
			// Reached only when nothing was ever added for this layer; removing an unknown
			// component from a known layer returns silently instead.
			LogUtil.LogError($"没有添加过该UI类型的Canvas排序组件：{type}");
		}
	}
}

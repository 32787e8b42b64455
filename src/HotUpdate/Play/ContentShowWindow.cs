/*
 * Popup that shows a title and a scrollable body text taken from ContentShowWindowData, and closes
 * when the mask is clicked. SwitchView stores the data, and DoOpen then calls Refresh, which fills
 * the texts and moves the content back to the top. Every other method reads component, which
 * OnInited creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class ContentShowWindow : DoWindow
	{
		///////////////////////////////////////////////////Window!Start///////////////////////////////////////////////////
		private ContentShowComponent component;
		public ContentShowWindow()
		{
			Disposable = true;
			LoadViewPrefab("EnterGame/ContentShow.prefab");
		}
		public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
		{
			areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
		}
		///////////////////////////////////////////////////Window!End/////////////////////////////////////////////////////

		private ScrollRect content_scroll;
		private RectTransform content_rect;

		private ContentShowWindowData data;

		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);
			this.data = data as ContentShowWindowData;
		}

		protected override void OnInited()
		{
			base.OnInited();
			component = new ContentShowComponent(Transform);
			content_scroll = component.content_scroll.GetComponent<ScrollRect>();
			content_rect = component.content.GetComponent<RectTransform>();
			BindBtn();
		}
		protected override void DoOpen()
		{
			base.DoOpen();
			Refresh();
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.close_txt.text = Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
		}

		private void Refresh()
		{
			// Without data, the texts left from the previous showing stay on screen, but the
			// scroll position is still reset.
			if (data != null)
			{
				component.title_txt.text = data.title;
				component.content.text = data.content;
			}
			// Stops any scroll motion left from before, then sets the content's anchored y back to
			// 0 and keeps its x.
			content_scroll.velocity = Vector2.zero;
			content_rect.anchoredPosition = new Vector2(content_rect.anchoredPosition.x, 0);
		}

		private void BindBtn()
		{
			component.mask_img.OnClickEvent = OnBtnClose;
		}

		private void OnBtnClose()
		{
			// The callback runs after Close, and only when both data and its closeCallback are
			// set.
			Close();
			data?.closeCallback?.Invoke();
		}
	}

	public class ContentShowWindowData
	{
		public string title;
		public string content;
		public Action closeCallback;
	}
}

/*
 * Shows one notice in a popup. SwitchView casts its data to MailNoticeInfo, and Refresh writes the
 * title, time and content. Refresh then stops any scrolling and moves the content back to the top,
 * so a reused popup never opens mid-text. Clicking the mask, the close button or the read button
 * closes the popup.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play{
	//Window name:NoticePop
	public class NoticePopWindow : DoWindow {
		private NoticePopComponent component;
		private ScrollRect content_scroll;
		private RectTransform content_rect;

		public NoticePopWindow() {
			LoadViewPrefab("Mail/NoticePop.prefab");
		}

		public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, UnityEngine.RectTransform> areas){
			// Reads component, so this must run after OnInited has created it.
			areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
		}

		public override void SwitchView(int systemId, object data = null) {
			base.SwitchView(systemId, data);
			// data must be a MailNoticeInfo; for any other value the as cast gives null and
			// Refresh throws.
			Refresh(data as MailNoticeInfo);
		}
		protected override void OnInited() {
			base.OnInited();
			component = new NoticePopComponent(Transform);
			content_scroll = component.content_scroll.GetComponent<ScrollRect>();
			content_rect = component.content.GetComponent<RectTransform>();
			BindBtn();
		}

		protected override void OnFixedLanguage(){
			base.OnFixedLanguage();
			component.read_tex.text = Singleton<Lang>.Ins.Get("阅读");
			component.close_txt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
		}

		private void Refresh(MailNoticeInfo info){
			component.title_txt.text = info.title;
			component.time_tex.text = info.time;
			component.content.text = info.content;
			content_scroll.velocity = Vector2.zero;
			content_rect.anchoredPosition = new Vector2(content_rect.anchoredPosition.x, 0);
		}

		private void BindBtn(){
			component.mask_img.OnClickEvent = Close;
			component.close_btn.OnClickEvent = Close;
			component.read_btn.OnClickEvent = Close;
		}
	}
}

/*
 * Login entry screen. It shows the current server and offers a notice button, a change-server
 * button, a start button and an optional privacy-agreement toggle. OnShow reads a backstage
 * setting that hides or shows the toggle and picks its default, then draws the server name and
 * status icon from ServerData.ServerInfo. Start enters the server only while accepted is true.
 * Changing the toggle stores the choice in PlayerPrefs under PRIVACY_ACCEPT_STATUS. A
 * LoginEvent.SelectServer event, watched between OnRegister and OnUnRegister, redraws the server
 * line.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class EnterGameView : UIView
	{
		///////////////////////////////////////////////////View!Start/////////////////////////////////////////////////////
		private EnterGameComponent component;
		public EnterGameView()
		{
			Disposable = true;
			LoadViewPrefab("EnterGame/EnterGame.prefab");
		}
		///////////////////////////////////////////////////View!End///////////////////////////////////////////////////////

		public static string[] serverStatusImg = new string[] { "bg_denglu_weihu.png", "bg_denglu_liuchang.png", "bg_denglu_baoman.png" };

		private HotUpdate.UIExtern.ToggleEX privacy_toggle;
		private HyperlinkText privacy_txt;
		/// <summary>
		/// Starts true. OnShow's case 0 does not touch it, so with the toggle hidden, start is not
		/// blocked by it.
		/// </summary>
		private bool accepted = true;

		protected override void OnInited()
		{
			base.OnInited();
			component = new EnterGameComponent(Transform);
			privacy_toggle = component.privacy_toggle.GetComponent<HotUpdate.UIExtern.ToggleEX>();
			privacy_txt = component.privacy_txt.GetComponent<HyperlinkText>();
			Bind();
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.notice_txt.text = Singleton<Lang>.Ins.Get("公告");
			component.change_server_txt.text = Singleton<Lang>.Ins.Get("更换");
			component.start_txt.text = Singleton<Lang>.Ins.Get("开始游戏");
		}

		protected override void OnShow()
		{
			base.OnShow();
			// 0 hides the toggle. 1 and 2 show it, and a saved choice always wins. With nothing
			// saved, 1 defaults to not accepted and 2 to accepted. Any other value leaves both the
			// toggle and accepted as they were.
			switch (Singleton<BackstageModule>.Ins.ClientExtend_GetInt("privacy_and_user_policy"))
			{
				case 0:
					GameObjectUtil.SetActive(privacy_toggle, false);
					break;
				case 1:
					if (PlayerPrefs.HasKey("PRIVACY_ACCEPT_STATUS"))
						accepted = PlayerPrefsEX.GetBool("PRIVACY_ACCEPT_STATUS", false);
					else
						accepted = false;
					GameObjectUtil.SetActive(privacy_toggle, true);
					privacy_toggle.isOn = accepted;
					break;
				case 2:
					if (PlayerPrefs.HasKey("PRIVACY_ACCEPT_STATUS"))
						accepted = PlayerPrefsEX.GetBool("PRIVACY_ACCEPT_STATUS", false);
					else
						accepted = true;
					GameObjectUtil.SetActive(privacy_toggle, true);
					privacy_toggle.isOn = accepted;
					break;
			}
			RefreshServer();
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			Singleton<EventModule>.Ins.WatchEvent(LoginEvent.SelectServer, OnEnterGameSelectServer);
		}
		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(LoginEvent.SelectServer, OnEnterGameSelectServer);
		}

		private void RefreshServer()
		{
			component.server_name_txt.text = ServerData.ServerInfo.name;
			// The status value picks the icon file, e.g. status 1 loads the second name in
			// serverStatusImg.
			LoadTex2d(UIAssetDefine.AtLoadCommon + serverStatusImg[ServerData.ServerInfo.status], component.server_status_img);
		}

		private void Bind()
		{
			component.notice_btn.OnClickEvent = OnBtnNotice;
			component.change_server_btn.OnClickEvent = OnBtnChangeServer;
			component.start_btn.OnClickEvent = OnBtnStart;
			privacy_toggle.OnValueChangeEvent = OnTogglePrivacy;
			privacy_txt.OnClickHyperlink = OnHyperlinkPrivacy;
		}

		private void OnBtnNotice()
		{
			Singleton<EnterGameModule>.Ins.BackstageGetDefaultNotice();
		}
		private void OnBtnChangeServer()
		{
			Singleton<EnterGameModule>.Ins.BackstageGetServerList();
		}
		private void OnBtnStart()
		{
			if (accepted)
			{
				Singleton<EnterGameModule>.Ins.EnterServer();
			}
			else
			{
				TipsUtils.OpenLangTips("请先同意用户协议和隐私协议");
			}
		}
		private void OnTogglePrivacy(bool state)
		{
			accepted = state;
			PlayerPrefsEX.SetBool("PRIVACY_ACCEPT_STATUS", state);
		}
		private void OnHyperlinkPrivacy(string link)
		{
			// The hyperlink's text is used as a backstage key, and the URL it maps to is opened
			// only when it is non-empty.
			var url = Singleton<BackstageModule>.Ins.ClientExtend_GetString(link);
			if (string.IsNullOrEmpty(url))
				return;
			Application.OpenURL(url);
		}

		private void OnEnterGameSelectServer()
		{
			RefreshServer();
		}
	}
}

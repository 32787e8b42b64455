/*
 * One cell of the server list. Initialize finds the children by path, binds the click and sets the
 * "new" label. SetData stores the ServerInfo and redraws. The owning ServerListWindow's
 * selectAreaId decides the layout: -1 shows style1 with the player's head, role name and level,
 * and any other value shows style2 with a new badge and a status icon. A click makes the cell's
 * server the current ServerData.ServerInfo, raises SelectServer and calls EnterServer. When
 * already in game, it first closes the socket and returns to login, and applies the choice only
 * once the socket reports closed.
 */
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public class ServerItem : LoopScrollCellItemDelegate
	{
		private ServerListWindow window;
		private S3Button itemBtn;
		private GameObject style1;
		private Image head_img;
		private Text style1_server_name_txt;
		private Text role_name_txt;
		private Text layer_txt;
		private GameObject style2;
		private GameObject new_img;
		private Text new_txt;
		private Image status_img;
		private Text style2_server_name_txt;
		private ServerInfo info;

		public ServerItem(ServerListWindow window)
		{
			this.window = window;
		}

		public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			FindComponent(transform);
			BindBtn();
			new_txt.text = Singleton<Lang>.Ins.Get("新");
		}

		public override void SetData(object data)
		{
			base.SetData(data);
			info = data as ServerInfo;
			Refresh();
		}

		private void FindComponent(Transform transform)
		{
			itemBtn = transform.GetComponent<S3Button>();
			style1 = transform.Find("style1").gameObject;
			head_img = style1.transform.Find("head_img").GetComponent<Image>();
			style1_server_name_txt = style1.transform.Find("server_name_txt").GetComponent<Text>();
			role_name_txt = style1.transform.Find("role_name_txt").GetComponent<Text>();
			layer_txt = style1.transform.Find("layer_txt").GetComponent<Text>();
			style2 = transform.Find("style2").gameObject;
			new_img = style2.transform.Find("new_img").gameObject;
			new_txt = new_img.transform.Find("new_txt").GetComponent<Text>();
			status_img = style2.transform.Find("status_img").GetComponent<Image>();
			style2_server_name_txt = style2.transform.Find("server_name_txt").GetComponent<Text>();
		}

		private void Refresh()
		{
			if (window.selectAreaId == -1)
			{
				window.LoadTex2d(UIConfigure.GetHeadIcon(info.faceId), head_img);
				style1_server_name_txt.text = info.name;
				role_name_txt.text = info.roleName;
				// The level number is followed by the localized level word.
				layer_txt.text = info.layer + Singleton<Lang>.Ins.Get("关卡");
				GameObjectUtil.SetActive(style1, true);
				GameObjectUtil.SetActive(style2, false);
			}
			else
			{
				GameObjectUtil.SetActive(new_img, info.isNew);
				style2_server_name_txt.text = info.name;
				// info.status indexes EnterGameView.serverStatusImg, so it must be 0, 1 or 2.
				window.LoadTex2d(UIAssetDefine.AtLoadCommon + EnterGameView.serverStatusImg[info.status], status_img);
				GameObjectUtil.SetActive(style2, true);
				GameObjectUtil.SetActive(style1, false);
			}
		}

		private void BindBtn()
		{
			itemBtn.OnClickEvent = OnBtnItem;
		}

		private void OnBtnItem()
		{
			if (Singleton<GameStateModule>.Ins.State == GameState.Game)
			{
				// Choosing the server already in use while in game does nothing.
				if (ServerData.ServerInfo.id == info.id)
					return;
				Singleton<SocketConnecter>.Ins.Close();
				Singleton<GameStateModule>.Ins.IntoState(GameState.Login);
				Singleton<HomePage>.Ins.Show();
				Singleton<HomePage>.Ins.ShowFinish();
				// The selection and EnterServer run inside the Closed handler, so the new server
				// is entered only after the old connection reports it has closed.
				Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Closed, () =>
				{
					ServerData.ServerInfo.id = info.id;
					ServerData.ServerInfo.name = info.name;
					ServerData.ServerInfo.status = info.status;
					Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.SelectServer, null, null, false);
					Singleton<EnterGameModule>.Ins.EnterServer(info);
				}, 1);
				return;
			}
			// Outside the game state, the same three fields, event and EnterServer call happen at
			// once.
			ServerData.ServerInfo.id = info.id;
			ServerData.ServerInfo.name = info.name;
			ServerData.ServerInfo.status = info.status;
			Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.SelectServer, null, null, false);
			Singleton<EnterGameModule>.Ins.EnterServer(info);
		}
	}
}

/*
 * Main window for the stronghold contest, driven by the activity item fetched on show and by
 * stronghold data requested from the server. When StrongholdGetOk arrives, OnDataGet fills the
 * rank, time, status and button UI, draws the map cells in view and starts a one-second countdown.
 * The map is drawn lazily: each scroll tests every grid cell against an enlarged viewport and
 * draws new cells only once. Drawing uses pooled Images, tracked in mapItem and loadedCell so
 * OnHide can return them all. The activity state decides the status text, the look of the sign-up
 * button and what a click on it does.
 */
using Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play {
	public class StrongholdMainWindow:DoWindow {

		private StrongholdMainComponent component;
		
		/// <summary>
		/// Every Image taken from the pool goes in here, icons and overlays alike, so OnHide can
		/// give each one back.
		/// </summary>
		private List<Image> mapItem = new List<Image>();
		public RectTransform content;
		public RectTransform viewport;
		private ObjectPool<Image> mapItemPool;

		private LimitActivityItem activityItem;

		/// <summary>
		/// Cells already drawn. This stops a cell from being drawn twice when scrolling brings it
		/// back into view.
		/// </summary>
		private List<StrongholdCell> loadedCell = new List<StrongholdCell>();
		
		public StrongholdMainWindow() {
			LoadViewPrefab("Stronghold/StrongholdMain.prefab");
		}

		public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
			// Registers the window's own RectTransform as its main area.
			areas.Add(AreaType.MainArea,RectTransform);
		}

		protected override void OnInited() {
			base.OnInited();

			component = new StrongholdMainComponent(Transform);
			
			var scroll = component.map.GetComponent<ScrollRect>();
			scroll.onValueChanged.AddListener(OnValueChanged);
			
			content = scroll.content;
			viewport = scroll.viewport;

			component.quitBtn.OnClickEvent = Close;
			component.ruleBtn.OnClickEvent = OnClickOpenRule;
			component.signUpBtn.OnClickEvent = OnClickSignUp;
			component.curRankBtn.OnClickEvent = OnClickCurRank;
			component.perRankBtn.OnClickEvent = OnClickPerRank;
			
			if (mapItemPool == null) {
				// Built only once per window instance. CreateMapItem makes new items, Take
				// activates an item and Restore deactivates it.
				mapItemPool = new ObjectPool<Image>(CreateMapItem,0,500,null,x=>GameObjectUtil.SetActive(x,true),x=>GameObjectUtil.SetActive(x,false));
			}
		}

		protected override void OnShow() {
			base.OnShow();
			
			// The reply arrives as the StrongholdGetOk event, which OnDataGet handles.
			BaseRequester<StrongholdRequester>.Ins.OnStrongholdGet();
			// Every state check in this window reads this item.
			this.activityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(12);
		}

		protected override void OnHide() {
			base.OnHide();
			
			// Stops the countdown, forgets the drawn cells and returns all pooled images, so the
			// next show redraws the map from scratch.
			Timer.Clear(Countdown);
			loadedCell.Clear();
			foreach (var item in mapItem) {
				mapItemPool.Restore(item);
			}
			mapItem.Clear();
		}

		protected override void OnRegister() {
			base.OnRegister();
			
			Singleton<EventModule>.Ins.WatchEvent(EventId.Activity_State_Changed, OnActivityChange,-1);
			Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdSignUp, OnSignUp,-1);
			Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdGetOk, OnDataGet,-1);
			Singleton<EventModule>.Ins.WatchEvent(EventId.OnLastRankGetOk, OnLastRankGet,-1);
			Singleton<EventModule>.Ins.WatchEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet,-1);
			Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdBattleGuildRankGet, OnStrongholdRankGet,-1);
		}

		protected override void OnUnRegister() {
			base.OnUnRegister();
			
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Activity_State_Changed, OnActivityChange);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdSignUp, OnSignUp);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdGetOk, OnDataGet);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLastRankGetOk, OnLastRankGet);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdBattleGuildRankGet, OnStrongholdRankGet);
		}

		protected override void OnFixedLanguage() {
			base.OnFixedLanguage();

			component.ruleTxt.text = Singleton<Lang>.Ins.Get("规则详情");
			component.situationTxt.text = Singleton<Lang>.Ins.Get("战场实况");
			component.tips.text = Singleton<Lang>.Ins.Get("门主，副盟主可报名");
			component.perRankTxt.text = Singleton<Lang>.Ins.Get("上届排名");
			component.curRankTxt.text = Singleton<Lang>.Ins.Get("当前排名");
			component.title.text = Singleton<Lang>.Ins.Get("据点争夺战");
			component.guildRank.text = Singleton<Lang>.Ins.Get("门派排名：");
			component.personRank.text = Singleton<Lang>.Ins.Get("个人排名：");
			component.state.text = Singleton<Lang>.Ins.Get("当前：");
		}

		void LoadCom() {
			// The rank panel and the current-rank button show once stronghold data exists or the
			// fight has started.
			var rankBtnState = ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Count > 0 || activityItem.State == EActivityState.Start;
			
			GameObjectUtil.SetActive(component.rankBg, rankBtnState);
			GameObjectUtil.SetActive(component.curRankBtn, rankBtnState);

			if (rankBtnState) {
				RankInfo info = null;

				// The guild rank source depends on state: StrongholdData after the end, the
				// ranking list during the fight, and none in other states, which shows the
				// localized "none" text.
				if (activityItem.State == EActivityState.End) {
					info = ManagedSingleton<StrongholdData>.Ins.GetCurGuildRankInfo();
				}else if(activityItem.State == EActivityState.Start) {
					info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdGuild);
				}
				
				if (info != null && info.selfRank != null) {
					component.guildRankTxt.text = info.selfRank.Rank.ToString();
				}
				else {
					component.guildRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
                
				// The personal rank always comes from the ranking list.
				info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdPerson);
				if (info != null && info.selfRank != null) {
					component.personRankTxt.text = info.selfRank.Rank.ToString();
				}
				else {
					component.personRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
			}
			
			// Only the first entry of each time array is shown.
			component.signTxt.text = string.Format(Singleton<Lang>.Ins.Get("报名时间：{0}"),TimeUtil.FormatTime6(activityItem.signUpTime[0])+"-"+TimeUtil.FormatTime6(activityItem.signUpEndTime[0]));
			component.beginTxt.text = string.Format(Singleton<Lang>.Ins.Get("开赛时间：{0}"),TimeUtil.FormatTime6(activityItem.startTime[0])+"-"+TimeUtil.FormatTime6(activityItem.endTime[0]));
			
			LoadState();
			LoadButton();
		}

		/// <summary>
		/// Priority: the fight in progress, then the end of the fight, then the guild's sign-up
		/// flag for all other states.
		/// </summary>
		private void LoadState() {
			if (activityItem.State == EActivityState.Start) {
				component.stateTxt.text = "<color=#33a41c>"+Singleton<Lang>.Ins.Get("战斗进行中") +"</color>";
				return;
			}

			if (activityItem.State == EActivityState.End) {
				component.stateTxt.text = "<color=#48a4d9>"+Singleton<Lang>.Ins.Get("清理战场中")+"</color>";
				return;
			}
			
			if (ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
				component.stateTxt.text = "<color=#43c32f>"+Singleton<Lang>.Ins.Get("已报名")+"</color>";
			}
			else {
				component.stateTxt.text = "<color=#f13e2c>"+Singleton<Lang>.Ins.Get("未报名")+"</color>";
			}
		}

		private void LoadButton() {
			if (activityItem.State == EActivityState.Notice) {
				component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("报名参战");
				component.tips.text = Singleton<Lang>.Ins.Get("门主，副门主可进行报名");
				
				if (ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("等待开战");
					LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Orange), component.signUpBtn.image);
				}
				else {
					component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("报名参战");
					// Guild positions 1 and 2 get an active button and everyone else a gray one,
					// matching the check in OnClickSignUp.
					if (ManagedSingleton<GuildInfoData>.Ins.ID != null && (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 1 ||
					    ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos == 2)) {
						component.signUpBtn.SetDefault();
					}
					else {
						component.signUpBtn.SetGray(false);
					}
					LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Blue), component.signUpBtn.image);
				}
			}
			else if (activityItem.State == EActivityState.SignUpEnd) {
				component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("等待开战");
				component.signUpBtn.SetGray(true);

				if (ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					component.tips.text = Singleton<Lang>.Ins.Get("门主，副门主可进行报名");
				}
				else {
					component.tips.text = Singleton<Lang>.Ins.Get("您所在的门派未报名参战");
				}
				
				LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Orange), component.signUpBtn.image);
			}
			else if (activityItem.State == EActivityState.Start) {
				component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("进入战场");
				if (ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					component.signUpBtn.SetDefault();
					component.tips.text = Singleton<Lang>.Ins.Get("战场可随进随出");
				}
				else {
					component.signUpBtn.SetGray(true);
					component.tips.text = Singleton<Lang>.Ins.Get("您所在的门派未报名参战");
				}
				LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Green), component.signUpBtn.image);
			}else if (activityItem.State == EActivityState.End) {
				
				// After the end, entry needs both a current season and a sign-up, which is the
				// same rule OnClickSignUp applies.
				if (ManagedSingleton<StrongholdData>.Ins.HasCurSeason && ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					component.signUpBtn.SetDefault();
				}else
					component.signUpBtn.SetGray(true);

				component.signUpBtnTxt.text = Singleton<Lang>.Ins.Get("进入战场");
				component.tips.text = Singleton<Lang>.Ins.Get("战场可随进随出");
				LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Green), component.signUpBtn.image);
			}
		}
		
		void OnValueChanged(Vector2 v2) {
			// Scroll events before the data has arrived, or while the window is not showing, draw
			// nothing.
			if (State == ViewState.Showing && ManagedSingleton<StrongholdData>.Ins.InitedData) {
				LoadVisibleItems();
			}
		}

		void LoadVisibleItems() {
			float viewportHeight = viewport.rect.height;
			float viewportWidth = viewport.rect.width;

			for (int i = 0; i < Singleton<StrongholdGridMgr>.Ins.Cells.Count; i++) {
				StrongholdCell cell = Singleton<StrongholdGridMgr>.Ins.Cells[i];
				// Converts the cell into viewport space by scaling its local position and adding
				// the content offset. IsInViewport then compares it with ± half the viewport,
				// treating (0,0) as the viewport centre.
				Vector2 position = cell.GetLocalPosition()*content.localScale.x + content.anchoredPosition;
				
				// The viewport is widened by one overlay size (130) times the scale. For example,
				// at scale 0.5 a 1000-wide viewport tests x in (-532.5, 532.5). Cells are never
				// unloaded when they scroll away.
				if (IsInViewport(position,viewportWidth+130*content.localScale.x,viewportHeight+130*content.localScale.x) && IsShow(cell)) {
					if (!loadedCell.Contains(cell)) {
						loadedCell.Add(cell);
						LoadMapItem(cell);
					}
				}
			}
		}

		void LoadMapItem(StrongholdCell cell) {
			// Cells of type 0 draw nothing. Other cells get an icon, and occupied cells also get
			// one tinted overlay per neighbour plus one for themselves, so six neighbours means
			// seven overlays.
			if (cell.db.type != 0) {
				var item = mapItemPool.Take();
				// Resets the tint, because a pooled image may last have been used as a coloured
				// overlay.
				item.color = Color.white;
				mapItem.Add(item);
				((RectTransform)item.transform).anchoredPosition = cell.GetMapPosition();
				LoadTex2dAndSetNative(UIAssetDefine.AtLoadStronghold + ManagedSingleton<StrongholdData>.Ins.GetStrongholdIcon(cell.db.type), item);

				if (cell.info != null && cell.info.occupyGuildId.ToLong() != 0) {
					var color = ManagedSingleton<StrongholdData>.Ins.GetGuildColor(cell.info.occupyGuildId);
					var neighbours = cell.GetNeighbours();
					foreach (var c in neighbours) {
						item = mapItemPool.Take();
						mapItem.Add(item);
						LoadColorItem(item,c, color);
					}

					item = mapItemPool.Take();
					mapItem.Add(item);
					LoadColorItem(item,cell,color);
				}
			}
		}

		Image CreateMapItem() {
			GameObject go = new GameObject("MapItem");
			Image image = go.AddComponent<Image>();
			// New items are placed under the map content so they scroll with it.
			go.transform.SetParent(component.content.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			return image;
		}

		void LoadColorItem(Image image, StrongholdCell cell,Color color) {
			image.color = color;
			image.transform.SetParent(component.content.transform);
			// Moving the overlay to the first sibling makes it render behind the cell icons.
			image.transform.SetAsFirstSibling();
			image.transform.localScale = Vector3.one;
			LoadTex2d(UIAssetDefine.AtLoadStronghold+"icon_jdz_53.png",image);
			var tf = image.GetComponent<RectTransform>();
			tf.anchoredPosition3D = cell.GetLocalPosition()+new Vector2(0,15);
			// The overlay sits 15 units above the cell and has a fixed 130×110 size, the same 130
			// used as the visibility margin.
			tf.sizeDelta = new Vector2(130,110);
		}

		bool IsShow(StrongholdCell cell) {
			// Once stronghold data exists, only cells with info are shown; before that, any cell
			// with a non-zero type is shown.
			if (ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Count > 0) {
				
				return cell.info!=null;
			}else
				return cell.db.type != 0;
		}

		bool IsInViewport(Vector2 position, float viewportWidth, float viewportHeight) {
			return position.x > -viewportWidth / 2 && position.x < viewportWidth / 2
			                                       && position.y > -viewportHeight / 2 && position.y < viewportHeight / 2;
		}

		void StartCountdown() {
			// Runs once at once so the text fills straight away, then every second.
			Countdown();
			Timer.Loop(1,Countdown);
		}
		
		private void OnClickOpenRule() {
			Singleton<WindowManager>.Ins.Open<StrongholdRuleWindow>(UIRootType.PopUI);
		}

		private void OnClickSignUp() {
			if (activityItem.State == EActivityState.Notice) {
				if (ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					return;
				}

				if (ManagedSingleton<GuildInfoData>.Ins.ID == null) {
					TipsUtils.OpenLangTips("请先加入门派");
					return;
				}

				if (ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos != 1 && ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos != 2) {
					TipsUtils.OpenTips("门主或副门主才可进行报名");
					return;
				}

				BaseRequester<StrongholdRequester>.Ins.OnStrongholdSignUpCountGet();
			}
			else if (activityItem.State == EActivityState.Start || ManagedSingleton<StrongholdData>.Ins.HasCurSeason && activityItem.State == EActivityState.End) {
				if (!ManagedSingleton<StrongholdData>.Ins.IsSignUp) {
					return;
				}
				
				if (ManagedSingleton<GuildInfoData>.Ins.ID == null) {
					TipsUtils.OpenLangTips("请先加入门派");
					return;
				}

				TipsUtils.OpenBlinkMask(() => {
					Close();
					// Closes this window behind a blink mask and then opens the battlefield
					// window.
					Singleton<WindowManager>.Ins.Open<StrongholdWindow>(UIRootType.UI, null,null,()=>SystemId.Open(144));
				});
			}
		}

		private void OnClickCurRank() {
			// The bool picks the current ranking (false) or the previous one (true).
			Singleton<WindowManager>.Ins.Open<StrongholdRankWindow>(UIRootType.UI, false,null,null);
		}

		private void OnClickPerRank() {
			Singleton<WindowManager>.Ins.Open<StrongholdRankWindow>(UIRootType.UI,true, null,null);
		}

		private void OnSignUp() {
			LoadCom();
		}

		void OnDataGet() {
			activityItem = activityItem;
			// Refreshes the labels and buttons, draws the visible cells and then starts the
			// countdown, in that order.
			LoadCom();
			LoadVisibleItems();
			StartCountdown();
		}

		void OnActivityChange(object data) {
			// Only an activity change whose payload is 8 refreshes the labels and buttons.
			if ((int) data == 8) {
				LoadCom();
			}
		}

		void OnLastRankGet(object data) {
			RankingType rankingType = (RankingType)data;
		}

		void OnCurrentRankGet(object data) {
			// The payload says which ranking arrived, and only the matching label is updated.
			if ((RankingType)data == RankingType.StrongholdGuild) {
				RankInfo info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdGuild);
				if (info != null && info.selfRank != null) {
					component.guildRankTxt.text = info.selfRank.Rank.ToString();
				}
				else {
					component.guildRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
			}
			
			if ((RankingType)data == RankingType.StrongholdPerson) {
				RankInfo info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdPerson);
				if (info != null && info.selfRank != null) {
					component.personRankTxt.text = info.selfRank.Rank.ToString();
				}
				else {
					component.personRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
			}
		}

		void OnStrongholdRankGet(object data) {
			// A true payload shows the current guild rank, and false shows the previous one.
			if ((bool)data) {
				RankInfo info = ManagedSingleton<StrongholdData>.Ins.GetCurGuildRankInfo();
				if (info != null && info.selfRank!=null) {
					component.guildRankTxt.text = info.selfRank.Rank.ToString();
				}else{
					component.guildRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
			}else {
				RankInfo info = ManagedSingleton<StrongholdData>.Ins.GetLastGuildRankInfo();
				if (info != null && info.selfRank!=null) {
					component.guildRankTxt.text = info.selfRank.Rank.ToString();
				}else {
					component.guildRankTxt.text = Singleton<Lang>.Ins.Get("无");
				}
			}
		}

		void Countdown() {
			// Times are in milliseconds. The difference is cast to int and then divided by 1000,
			// so 90,500 ms left shows as 90 seconds.
			if (this.activityItem.State == EActivityState.End) {
				component.timeDownTxt.text = "";
				component.timeTxt.text = "<color=#48a4d9>"+Singleton<Lang>.Ins.Get("活动已结束")+"</color>";
			}
			else if (activityItem.State == EActivityState.SignUpEnd || activityItem.State == EActivityState.Notice || activityItem.State == EActivityState.End) {
				// Before the fight this counts down to the start; during the fight the next branch
				// counts down to the end.
				int time = (int)(this.activityItem.GetCurStartTime() - Singleton<ServerTime>.Ins.Time)/1000;
				component.timeTxt.text = Singleton<Lang>.Ins.Get("距离开赛还有：");
				component.timeDownTxt.text = "<color=#43c32f>"+TimeUtil.FormatTime3(time)+"</color>";
			}
			else if (activityItem.State == EActivityState.Start) {
				int time = (int)(activityItem.GetCurEndTime() - Singleton<ServerTime>.Ins.Time)/1000;
				component.timeTxt.text = Singleton<Lang>.Ins.Get("距离结束还有：");
				component.timeDownTxt.text = "<color=#eb8500>"+TimeUtil.FormatTime3(time)+"</color>";
			}
		}
	}
}

/*
 * Drives the mail window's two tabs and its sliding bottom bar of one-key buttons. A tab switch
 * from the toggle group goes through OnChildSwitch into SwitchTab, which binds the mail list or
 * the notice list and then calls RefreshBotPopState. When no notices are cached, SwitchTab first
 * fetches them from the backstage module. RefreshBotPopState asks MailData whether the bar should
 * show, lets ShowOneKeyBtn or HideOneKeyBtn pick the buttons, run the slide and set showed, and
 * then lays out the lists from that flag. The award, new-mail and delete events re-enter this same
 * refresh path.
 */
using AOT;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;


namespace HotUpdate.Play{
	public partial class MailWindow : DoWindow {
		/// <summary>
		/// Selected tab: 0 is mail, 1 is notices, -1 means none chosen yet. RefreshBotPopState
		/// treats -1 the same as the mail tab.
		/// </summary>
		private int curSubId = -1;

		protected override void OnFixedLanguage(){
			base.OnFixedLanguage();
			component.ToggleEX1TxtT.text = Singleton<Lang>.Ins.Get("邮件");
			component.ToggleEX2TxtT.text = Singleton<Lang>.Ins.Get("公告");
			component.txt.text = Singleton<Lang>.Ins.Get("一键清理");
			component.GetAllBtnTxtT.text = Singleton<Lang>.Ins.Get("一键领取");
		}
		/// <summary>
		/// Rebinds the list after a deletion and shows the empty background once no mail remains.
		/// The bar is refreshed because the remaining mail may no longer allow a one-key action.
		/// </summary>
		private void OnDeleteMail(){
			mailItemGrp.SetDataList<MailInfo>(ManagedSingleton<MailData>.Ins.GetMailDateInfos());
			RefreshBotPopState();
			if(ManagedSingleton<MailData>.Ins.GetMailDateInfos().Count == 0){
				GameObjectUtil.SetActive(component.mailBackGround_Iam.gameObject, true);
			}
		}
		/// <summary>
		/// Redraws the existing cells in place instead of rebinding the list, then re-checks which
		/// one-key buttons fit.
		/// </summary>
		private void OnMailRecver(){
			var grp = mailItemGrp.GetAllChildCellItemDelegate();
			foreach(var s in grp){
				mailItemGrp.RefreshItem(s);
			}
			RefreshBotPopState();
		}
		
		/// <summary>
		/// Rebinds the whole list, which redraws every visible cell, so the new mail is listed and
		/// the empty background follows the count.
		/// </summary>
		private void OnNewMail(){
			mailItemGrp.SetDataList<MailInfo>(ManagedSingleton<MailData>.Ins.GetMailDateInfos());
			GameObjectUtil.SetActive(component.mailBackGround_Iam.gameObject, ManagedSingleton<MailData>.Ins.GetMailDateInfos().Count == 0);
		}

		protected override void OnRegisterHD(){
			base.OnRegisterHD();
			// Ties the HD child of the first toggle to id 46 and that of the second toggle to id
			// 47. The same ids are released in OnUnRegisterHD, and id 47 is read again by
			// PriorSelectTab and SwitchTab.
			Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(46L), labelToggleGroup.childs[0].transform.Find("HD").gameObject);
			Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(47L), labelToggleGroup.childs[1].transform.Find("HD").gameObject);
		}

		protected override void OnUnRegisterHD(){
			base.OnUnRegisterHD();
			Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(46L), false);
			Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(47L), false);
		}

		private void InitCom(){
			mailItemGrp = component.mailBox_Grp.GetComponent<LoopScrollCellList>();
			mailItemGrp.SetItemLogicDelegate(() => new MailBoxItem());
			noticeGrp = component.gongGao_Grp.GetComponent<LoopScrollCellList>();
			noticeGrp.SetItemLogicDelegate(() => new NoticeItem());
			labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<UIExtern.SliderToggleGroupEX>();
			labelToggleGroup.onChildSwitch = OnChildSwitch;
		}

		private void OnChildSwitch(int index, bool isOn, object d){
			// Re-selecting the current tab and every off event are ignored, so a tab is rebuilt
			// only when the selection actually changes.
			if(index == curSubId && isOn) return;
			if(isOn){
				curSubId = index;
				SwitchTab();
			}
		}
		
		private void SwitchTab(){
			switch (curSubId) {
				case 0:
					component.group_Txt.text = Singleton<Lang>.Ins.Get("邮件");
					component.mailBoxContainer.SetActive(true);
					component.gongGaoContainer.SetActive(false);
					if (ManagedSingleton<MailData>.Ins.GetMailDateInfos().Count == 0){
						GameObjectUtil.SetActive(component.mailBackGround_Iam.gameObject, true);
						return;
					}
					GameObjectUtil.SetActive(component.mailBackGround_Iam.gameObject, false);
					mailItemGrp.SetDataList<MailInfo>(ManagedSingleton<MailData>.Ins.GetMailDateInfos());
					break;
				case 1:
					// Opening the notice tab sets the id 47 HD node's state to false; the ?.
					// operator skips this when no node is registered.
					Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(47L), false)?.SetState(false);
					component.group_Txt.text = Singleton<Lang>.Ins.Get("公告");
					component.mailBoxContainer.SetActive(false);
					component.gongGaoContainer.SetActive(true);
					var gongguao = ManagedSingleton<MailData>.Ins.GetNoticeInfo();
					// Cached notices are bound at once. The request only runs while the cache is
					// empty, and a successful fetch fills the cache, so later visits reuse it.
					if (gongguao.Count > 0){
						noticeGrp.SetDataList<MailNoticeInfo>(gongguao);
					}else{
						TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("获取游戏公告列表中"));
						// The callback runs after SwitchTab has already returned, and it closes
						// the wait tip first on both outcomes.
						Singleton<BackstageModule>.Ins.GameNoticeList((success, msg) =>{
							TipsUtils.CloseWaitTip();
							if(success){
								var data = JsonMapper.ToObject(msg);
								// The reply is a JSON array. Each element's id, title, content and
								// updatetime are cast and stored, and the list is then bound from
								// MailData, not from the parsed JSON.
								for(int i = 0, len = data.Count; i < len; i++){
									var noticeJson = data[i];
									ManagedSingleton<MailData>.Ins.AddNoticeInfo((int)noticeJson["id"], (string)noticeJson["title"], (string)noticeJson["content"], (int)noticeJson["updatetime"]);
								}
								noticeGrp.SetDataList<MailNoticeInfo>(ManagedSingleton<MailData>.Ins.GetNoticeInfo());
							}
							else{
								LogUtil.LogError($"获取游戏公告列表异常：{msg}");
								TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("获取游戏公告列表失败"));
							}
						});
					}
					break;
				default:
					break;
			}
			RefreshBotPopState();
		}

		private void RefreshBotPopState(){
			// The bar is offered only on the mail tab, or before any tab is chosen, and only when
			// MailData allows a one-key action.
			if (curSubId == 0 || curSubId == -1){
				if(ManagedSingleton<MailData>.Ins.IsOpenOneKey()){
					ShowOneKeyBtn();
				}else{
					HideOneKeyBtn();
				}
			}else{
				HideOneKeyBtn();
			}
			// Layout runs last because it reads showed, which the show or hide call above has just
			// updated.
			UpdateGroupLayout();
		}

		private void UpdateGroupLayout(){
			var grpRect = component.mailBoxContainer.GetComponent<RectTransform>();
			var mailRect = component.mailBox_Grp.GetComponent<RectTransform>();
			var gongRect = component.gongGaoContainer.GetComponent<RectTransform>();
			var botRect = component.botContainer.GetComponent<RectTransform>();
			// topY is the height available to the mail list: the container height plus the list's
			// anchored y. For example, a container 900 high with y -100 gives 800, so the list is
			// 730 high while the bar shows (800 minus POP_HEIGHT of 70) and 800 otherwise.
			var topY = grpRect.rect.height + mailRect.anchoredPosition.y;
			if(showed){
				mailRect.sizeDelta = new Vector2(mailRect.sizeDelta.x, topY - POP_HEIGHT);
				// The notice container's bottom edge sits at the bottom bar's height while the bar
				// shows, and 70 lower while it is hidden.
				gongRect.offsetMin = new Vector2(gongRect.offsetMin.x, botRect.rect.height);
			}
			else{
				mailRect.sizeDelta = new Vector2(mailRect.sizeDelta.x, topY);
				gongRect.offsetMin = new Vector2(gongRect.offsetMin.x, botRect.rect.height - POP_HEIGHT);
			}
		}

		private void InitBtnEvents(){
			component.goBack_Btn.OnClickEvent = Close;
			component.clearAllBtn.OnClickEvent = OnBtnClearAll;
			component.getAllBtn.OnClickEvent = OnBtnGetAll;
			component.help_Btn.OnClickEvent = OnOpenRulePop;
		}

		protected override void OnShow(){
			base.OnShow();
			// Both buttons start inactive, and the flags are reset so that ShowOneKeyBtn animates
			// again instead of returning early.
			GameObjectUtil.SetActive(component.getAllBtn.gameObject, false);
			GameObjectUtil.SetActive(component.clearAllBtn.gameObject, false);
			showed = false;
			cleared = false;
			// PriorSelectTab already reaches RefreshBotPopState through SwitchTab. This second
			// call does not repeat the slide, because the show and hide methods return early once
			// the flags match.
			PriorSelectTab();
			RefreshBotPopState();
		}
		protected override void OnHide(){
			base.OnHide();
			// The tweens are killed and dropped, so the next showing builds fresh ones instead of
			// resuming old ones.
			if(showTweener != null){
				showTweener.Kill();
				showTweener = null;
			}
			if(hideTweener != null){
				hideTweener.Kill();
				hideTweener = null;
			}
		}

		private void PriorSelectTab(){
			var index = 0;
			var hd2 = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(47L), false);
			// The notice tab is preselected when the id 47 HD node is active; otherwise the mail
			// tab is.
			if(hd2 != null && hd2.State){
				index = 1;
			}
			labelToggleGroup.childs[index].isOn = true;
			// Calling OnChildSwitch directly builds the tab even if setting isOn raised no
			// callback. If it did raise one, the guard in OnChildSwitch turns this call into a
			// no-op.
			OnChildSwitch(index, true, index);
		}

		private void OnOpenRulePop(){
			TipsUtils.OpenCommonRulePop(curSubId == 0 ? 10 : 33);
		}

		// 点击领取
		private void OnBtnGetAll(){
			ManagedSingleton<MailData>.Ins.GetAllMaill();
		}

		// 点击清理
		private void OnBtnClearAll(){
			ManagedSingleton<MailData>.Ins.ClearMail();
			GameObjectUtil.SetActive(component.clearAllBtn.gameObject, false);
		}

		private void ShowOneKeyBtn(){
			var state = ManagedSingleton<MailData>.Ins.IsRecived();
			// State 0 shows only get-all, 1 shows both buttons and 2 shows only clear. Any other
			// value leaves the buttons unchanged.
			switch(state){
				case 0:
					GetAllBtn();
					CloseClearBtn();
					break;
				case 1:
					GetAllBtn();
					ClearAllBtn();
					break;
				case 2:
					ClearAllBtn();
					CloseAllBtn();
					break;
				default:
					break;
			}
			// The buttons are updated on every call, but the slide starts only when the bar is not
			// already up.
			if(showed && cleared) return;
			showed = true;
			cleared = true;
			// Completing any running hide tween first keeps two tweens from driving popView at
			// once. The show tween is created once with auto-kill off and afterwards replayed with
			// Restart.
			DoTweenUtil.Complete(hideTweener);
			if(showTweener == null){
				var rect = component.popView.GetComponent<RectTransform>();
				showTweener = DOTween.To(() => rect.anchoredPosition, (v) => { rect.anchoredPosition = v; }, new Vector2(0, POP_HEIGHT), 0.3f)
					.SetAutoKill(false);
			}
			else{
				DoTweenUtil.Complete(showTweener);
				showTweener.Restart();
			}
		}

		private void HideOneKeyBtn(){
			if(!showed && !cleared) return;
			showed = false;
			cleared = false;
			// The button components are disabled at once so they cannot be clicked during the
			// slide. Their objects are deactivated only when the slide ends, in
			// OnHideAnimComplete.
			component.getAllBtn.enabled = false;
			component.clearAllBtn.enabled = false;
			var rect = component.popView.GetComponent<RectTransform>();
			DoTweenUtil.Complete(showTweener);
			if(hideTweener == null){
				hideTweener = DOTween.To(() => rect.anchoredPosition, (v) => { rect.anchoredPosition = v; }, Vector2.zero, 0.3f)
					.SetAutoKill(false)
					.OnComplete(OnHideAnimComplete);
			}
			else{
				DoTweenUtil.Complete(hideTweener);
				hideTweener.OnComplete(OnHideAnimComplete);
				hideTweener.Restart();
			}
		}

		private void OnHideAnimComplete(){
			GameObjectUtil.SetActive(component.getAllBtn.gameObject, false);
			GameObjectUtil.SetActive(component.clearAllBtn.gameObject, false);
		}

		private void GetAllBtn(){
			// The component is re-enabled as well as the object, because HideOneKeyBtn disables
			// only the component.
			component.getAllBtn.enabled = true;
			GameObjectUtil.SetActive(component.getAllBtn.gameObject, true);
		}

		private void ClearAllBtn(){
			component.clearAllBtn.enabled = true;
			GameObjectUtil.SetActive(component.clearAllBtn.gameObject, true);
		}

		private void CloseAllBtn(){
			// Only the get-all button is affected here; it is disabled and deactivated if it is
			// currently active.
			if(component.getAllBtn.gameObject.activeSelf){
				component.getAllBtn.enabled = false;
				GameObjectUtil.SetActive(component.getAllBtn.gameObject, false);
			}
		}

		private void CloseClearBtn(){
			if(component.clearAllBtn.gameObject.activeSelf){
				component.clearAllBtn.enabled = false;
				GameObjectUtil.SetActive(component.clearAllBtn.gameObject, false);
				GameObjectUtil.SetActive(component.clearAllBtn.gameObject, false);
			}
		}
	}
}

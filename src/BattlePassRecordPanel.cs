/*
 * Shows the battle pass reward list with its claim-all and VIP-activate buttons, and reacts to
 * reward, unlock and experience events. Awake resolves the data providers and builds the level
 * list, which Start hands to RefreshView to fill the scroll view before wiring events and buttons.
 * Every subscription goes into one CompositeDisposable that OnDestroy disposes. Claimed rewards
 * are marked in the provider, granted as items, saved and then logged as a game event.
 */
using GameCore;
using Newtonsoft.Json;
using System;
using UnityEngine;
using PlayFab;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UniRx;
using UnityEngine.EventSystems;
using asap.core;
using game;

public class BattlePassRecordPanel : MonoBehaviour
{
	[Range(0, 2f)]
	[SerializeField] private float waveWaitTimer = 1.2f;
	[SerializeField] private 	BPRewardBar		speicalBar;
	[SerializeField] private 	BPRewardBar		pfb_bar;
	[SerializeField] private 	GameObject		go_cashBox;
	[SerializeField] private 	Transform		tran_barParent;
	[SerializeField] private 	Button		btn_GetAllReward;
	[SerializeField] private 	Button		btn_activateBattlePass;
	[SerializeField] private PanelScroll	sr_bars;
	[SerializeField] private TMP_Text		txt_bpRedeemCount;
	[SerializeField] private	TMP_Text	txt_cashBox;
	[SerializeField] private 	TMP_Text	text_num_icon_money;
	[SerializeField] private	float		maxLevelOffsetY = -200f;
	
	private BattlePassDataProvider	_dataProvider;
	private PlayerItemData			_playerItemData;
	/// <summary>
	/// Holds level numbers 1 to BPMaxLevel and is filled once in Awake; for a max level of 30 it
	/// holds 1 through 30.
	/// </summary>
	private List<int>				rewardBarDatas = new List<int>();
	private Dictionary<int,BPRewardBar> dic_bars = new Dictionary<int, BPRewardBar>();
	private int _curSpeicalIndex;
	CompositeDisposable disposables = new CompositeDisposable();

	public void Awake()
	{
		_dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
		_playerItemData = GContext.container.Resolve<PlayerItemData>();

		for(int i = 0; i < _dataProvider.BPMaxLevel; i++)
		{
			rewardBarDatas.Add(i + 1);
		}
	}

	
	public void Start()
	{
		RefreshView();
		GContext.OnEvent<GetBattlePassRewardEvent>().Subscribe(OnGetBPReward).AddTo(disposables);
		GContext.OnEvent<BpVipUnlock>().Subscribe(async _ =>
		{
			// The particle is looked up by name under the scroll view on each unlock event.
			var particle_unlock = sr_bars.transform.Find("particle_jiesuo").gameObject;
			particle_unlock.SetActive(true);
			await new WaitForSeconds(waveWaitTimer);
			RefreshVipBtn();
			await new WaitForSeconds(waveWaitTimer);
			// The object may have been destroyed during the two waits, so the particle is only
			// hidden if this component still exists.
			if (transform != null) particle_unlock.SetActive(false);
		}).AddTo(disposables);
		GContext.OnEvent<BpGetExp>().Subscribe(_ => { RefreshGetAllBtn(); }).AddTo(disposables);
		txt_bpRedeemCount.text = "100";
		text_num_icon_money.text = _playerItemData.GetExtraCoinMag(_dataProvider.curPassMain.ExpToCash).ToString();

		btn_GetAllReward.OnClickAsObservable().Subscribe(x => { OnGetAllReward(); }).AddTo(disposables);
		btn_activateBattlePass.OnClickAsObservable().Subscribe(x => { OnActivateBP(); }).AddTo(disposables);
		sr_bars.OnValueChangedAsObservable().Subscribe(x => { OnBarSlide(); }).AddTo(disposables);
	}
	


	public void Open()
	{
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 刷新整个界面
	/// </summary>
	public void RefreshView()
	{
		_dataProvider.CheckIfRefreshBattblePass();

		pfb_bar.gameObject.SetActive(false);
		dic_bars.Clear();
		// Counts down to index 2, so the first two children under the bar parent are kept and
		// every later bar is destroyed.
		for (int i = tran_barParent.childCount - 1; i >= 2; i--)
			Destroy(tran_barParent.GetChild(i).gameObject);

		// Bars are addressed one past the provider's default position; a default of 5 gives 6.
		int defPos = _dataProvider.GetBarsDefaultPos() + 1;
		// At max level the list starts at the last level and is scrolled to the bottom (normalized
		// position 0). Otherwise it starts one before the default position and jumps to defPos,
		// with offset 0 when defPos is 2 (default 1) and a third of a bar's height otherwise.
		if (_dataProvider.GetBPCurLevel == _dataProvider.BPMaxLevel) {
			sr_bars.Init<BPRewardBar, int>(pfb_bar.rectTransform.rect.height, pfb_bar.gameObject, null, rewardBarDatas,false,_dataProvider.BPMaxLevel,2);
			sr_bars.verticalNormalizedPosition = 0;
		}
		else {
			sr_bars.Init<BPRewardBar, int>(pfb_bar.rectTransform.rect.height, pfb_bar.gameObject, null, rewardBarDatas,false,_dataProvider.GetBarsDefaultPos() - 1,2);
			sr_bars.JumpToTarget(defPos, (defPos == 2 ? 0 :pfb_bar.rectTransform.rect.height / 3));
		}
		
		RefreshGetAllBtn();
		RefreshVipBtn();
	}
	
	public void OnBarSlide()
	{

	}

	private void RefreshGetAllBtn()
	{
		txt_cashBox.text = ConvertTools.GetNumberString(_playerItemData.GetExtraCoinMag(_dataProvider.GetCashBoxCount()));
		// The button's parent is shown only while at least one reward can be claimed.
		btn_GetAllReward.transform.parent.gameObject.SetActive(_dataProvider.GetAllToGetRewardCount()>=1);
	}

	void OnGetBPReward(GetBattlePassRewardEvent data)
	{
		// Normal levels are read with true and VIP levels with false. Their drop IDs are collected
		// in that order and added as items in one call before the record is saved.
		var _dropIDList = new List<int>();
		for (var i = 0; i < data.NormalLevels.Count; i++)
		{
			_dropIDList.Add(_dataProvider.GetSlotDropID(data.NormalLevels[i], true));
			_dataProvider.SetLevelRewardGet(data.NormalLevels[i], true);
		}

		for (var i = 0; i < data.VipLevels.Count; i++)
		{
			_dropIDList.Add(_dataProvider.GetSlotDropID(data.VipLevels[i], false));
			_dataProvider.SetLevelRewardGet(data.VipLevels[i], false);
		}
		
		var items = _playerItemData.AddItemByDropList(_dropIDList);
		GContext.Publish(new ShowData());
		_dataProvider.Data.SaveBattlePassRecord();
		// The game event is built inside a using block, so it is disposed only after the level,
		// drop list and reward counts are added.
		using (var gEvent = GEvent.GameEvent("bp_level_reward", false))
		{
			gEvent.AddContent("bp_level", _dataProvider.GetBPCurLevel)
				.AddContent("drop_id_list", JsonConvert.SerializeObject(_dropIDList));
			if (items != null && items.Count > 0)
			{
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i].id == 1001)
					{
						gEvent.AddContent("reward_hook", items[i].count);
					}else if (items[i].id == 1002)
					{
						gEvent.AddContent("reward_cash", items[i].count);
					}
				}
			}
		}
		RefreshGetAllBtn();
	}

	void RefreshVipBtn()
	{
		// The activate button's parent stays visible only while the record's IsUnlockVip value is
		// 0.
		btn_activateBattlePass.transform.parent.gameObject.SetActive(_dataProvider.Data.BattlePassRecord.IsUnlockVip == 0);
	}

	private async void OnGetAllReward()
	{
		_dataProvider.GetAllBpRewards();
		RefreshGetAllBtn();
		GContext.Publish(new ShowData());
		GContext.Publish(new GetAllBPRewards());
		sr_bars.JumpToTarget(_dataProvider.GetBarsDefaultPos() + 1);
	}
	
	private async void OnActivateBP()
	{
		if (_dataProvider.IsUnlockVip)
		{
			return;
		}
		// The button stays disabled until the popup's ShowUI task completes, so it cannot open the
		// popup again meanwhile.
		btn_activateBattlePass.enabled = false;
		await UIManager.Instance.ShowUI(UITypes.BattlePassActivePopupPanel);
		btn_activateBattlePass.enabled = true;
	}

	private void OnDestroy()
	{
		disposables.Dispose();
	}
}

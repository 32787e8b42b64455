/*
 * Shows an event leaderboard popup in one of two modes, chosen once in Start by whether
 * LeadboardData still holds rankItemDatas from a finished event. In the live mode it draws the
 * milestone progress bar from FishingEventData, runs a countdown that closes the panel at the rank
 * end time, and rebuilds the ranking list on each EventRankData event. In the ended mode it draws
 * the same bar and list from the last event's stored score and rank response, and closing hands
 * off to the reward queue, sometimes through a top-rank view first. Awake has to run before Start
 * because every later method uses the children it looks up.
 */
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
///   <para>Event排行榜奖励界面</para>
/// </summary>
public class EventRankPopupPanel : MonoBehaviour
{
	private List<BarItemTips> barItemTips = new List<BarItemTips>();

	private FishingEventData _fishingEventData;

	private LeadboardData _leadboardData;

	private cfg.Tables _tables;

	private Button btn_close;

	/// <summary>
	/// Rows handed to scrollRect.Init; SetRankData clears it before refilling, while InitReward
	/// only appends because it runs once.
	/// </summary>
	private List<EventLeadboardItemData> datas = new List<EventLeadboardItemData>();

	private GameObject rewardPanel;

	private Button get_reward;

	private Button btn_mask;

	private Image bg;

	private Button btn_questionmark;

	private Image bar;

	private RewardItemNew require;

	private TMP_Text text_info;

	private GameObject text_complete;

	private GameObject layout_reward;

	private GameObject btn_reward;

	private RewardItemNew reward1;

	private RewardItemNew reward2;

	private RewardItemNew reward;

	private TMP_Text text_title;

	private TMP_Text text_time;

	private GameObject text_end;

	private Timer timer;

	private GameObject rankRoot;

	private PanelScroll scrollRect;

	private Transform content;

	private GameObject item;

	private EventLeadboardItem selfItem;

	private GameObject rank;

	private GameObject bar_layout;

	private GameObject unlock;

	private GameObject toprank;

	private TMP_Text text_unlock_conditions;

	private RankTargets targetReward1;

	private RankTargets targetReward2;

	private RankTargets targetReward3;

	private ItemData itemData1;

	private ItemData itemData2;

	private ItemData itemData3;

	private int targetCount1;

	private int targetCount2;

	private int targetCount3;

	private Image icon_unlock_conditions;

	private bool isOpenRank = false;

	/// <summary>
	/// Index of the player's row within datas, not the rank value; -1 means the player has no row,
	/// which keeps the pinned self row hidden.
	/// </summary>
	private int curSelfRank = -1;

	/// <summary>
	/// Height of the template row, measured in Start before SetState so scrollRect.Init and
	/// SetSelfItem get the real row height.
	/// </summary>
	private float itemHigh = 0f;

	private List<EventLeadboardItem> items = new List<EventLeadboardItem>();

	private GameObject p_text;

	private GameObject text_continue;

	private TMP_Text top_text_rank;

	private Head top_icon_head;

	private TMP_Text top_text_title;

	private RewardItemNew[] top_reward1;

	private BgDownload bgDownload;

	/// <summary>
	/// Rank at or below which the ended-mode close path shows the top-rank view; 20 unless
	/// InitReward replaces it with the last event's SpecialShow.
	/// </summary>
	private int SpecialShow = 20;

	/// <summary>
	/// Holds the question-mark, EventRankData and RewardPanelClose subscriptions so OnDestroy can
	/// end them together with the panel.
	/// </summary>
	protected CompositeDisposable disposables = new CompositeDisposable();

	private void Awake()
	{
		_fishingEventData = GContext.container.Resolve<FishingEventData>();
		_leadboardData = GContext.container.Resolve<LeadboardData>();
		btn_close = base.transform.Find("btn_close").GetComponent<Button>();
		rewardPanel = base.transform.Find("reward").gameObject;
		get_reward = base.transform.Find("reward/btn_play/btn_green").GetComponent<Button>();
		btn_mask = base.transform.Find("mask").GetComponent<Button>();
		btn_questionmark = base.transform.Find("root/rank/btn_questionmark").GetComponent<Button>();
		bg = base.transform.Find("root/bg").GetComponent<Image>();
		bar = base.transform.Find("root/bar_layout/bg_bar/bar").GetComponent<Image>();
		require = base.transform.Find("root/bar_layout/btn_icon/reward").GetComponent<RewardItemNew>();
		text_info = base.transform.Find("root/bar_layout/bg_info/text_info").GetComponent<TMP_Text>();
		layout_reward = base.transform.Find("root/bar_layout/bg_bar/layout_reward").gameObject;
		text_complete = base.transform.Find("root/bar_layout/bg_bar/text_complete").gameObject;
		reward1 = base.transform.Find("root/bar_layout/bg_bar/layout_reward/reward1").GetComponent<RewardItemNew>();
		reward2 = base.transform.Find("root/bar_layout/bg_bar/layout_reward/reward2").GetComponent<RewardItemNew>();
		btn_reward = base.transform.Find("root/bar_layout/btn_reward").gameObject;
		reward = base.transform.Find("root/bar_layout/btn_reward/reward").GetComponent<RewardItemNew>();
		text_title = base.transform.Find("root/text_title").GetComponent<TMP_Text>();
		text_time = base.transform.Find("root/text_time").GetComponent<TMP_Text>();
		text_end = base.transform.Find("root/text_end").gameObject;
		rankRoot = base.transform.Find("root/rank").gameObject;
		scrollRect = base.transform.Find("root/rank/ScrollView").GetComponent<PanelScroll>();
		content = base.transform.Find("root/rank/ScrollView/Viewport/Content").GetComponent<Transform>();
		selfItem = base.transform.Find("root/rank/ScrollView/Viewport/Item").GetComponent<EventLeadboardItem>();
		item = base.transform.Find("root/rank/ScrollView/Viewport/Content/Item").gameObject;
		rank = base.transform.Find("root/rank").gameObject;
		unlock = base.transform.Find("root/unlock").gameObject;
		toprank = base.transform.Find("root/toprank").gameObject;
		bar_layout = base.transform.Find("root/bar_layout").gameObject;
		text_unlock_conditions = base.transform.Find("root/unlock/unlock_conditions/text_unlock_conditions").GetComponent<TMP_Text>();
		icon_unlock_conditions = base.transform.Find("root/unlock/unlock_conditions/text_unlock_conditions/icon").GetComponent<Image>();
		_tables = GContext.container.Resolve<cfg.Tables>();
		barItemTips.Add(base.transform.Find("root/EventRankTips1").GetComponent<BarItemTips>());
		barItemTips.Add(base.transform.Find("root/EventRankTips2").GetComponent<BarItemTips>());
		barItemTips.Add(base.transform.Find("root/EventRankTips3").GetComponent<BarItemTips>());
		p_text = base.transform.Find("reward/btn_play/btn_green/Ani_Container/p_text").gameObject;
		text_continue = base.transform.Find("reward/btn_play/btn_green/Ani_Container/text_continue").gameObject;
		top_text_rank = base.transform.Find("root/toprank/text_rank").GetComponent<TMP_Text>();
		top_icon_head = base.transform.Find("root/toprank/btn_head").GetComponent<Head>();
		top_text_title = base.transform.Find("root/toprank/text_title").GetComponent<TMP_Text>();
		top_reward1 = base.transform.Find("root/toprank/reward_layout").GetComponentsInChildren<RewardItemNew>();
		bgDownload = base.transform.Find("root/download").GetComponent<BgDownload>();
	}

	protected void Start()
	{
		btn_close.onClick.AddListener(OnClose);
		btn_mask.onClick.AddListener(OnClose);
		// The button is disabled while the info popup is awaited, so repeated taps cannot open it
		// again before the first ShowUI finishes.
		btn_questionmark.OnClickAsObservable().Subscribe(async delegate
		{
			btn_questionmark.enabled = false;
			await UIManager.Instance.ShowUI(UITypes.EventRankInfoPopupPanel);
			btn_questionmark.enabled = true;
		}).AddTo(disposables);
		// The template row is hidden; scrollRect.Init receives it as the prefab for the visible
		// rows.
		item.SetActive(false);
		itemHigh = item.GetComponent<RectTransform>().rect.height;
		scrollRect.loop = false;
		get_reward.onClick.AddListener(OnClose);
		SetState();
	}

	private void OnClickReward(int index)
	{
		barItemTips[index].gameObject.SetActive(true);
	}

	private void SetState()
	{
		// A non-empty rankItemDatas marks rewards pending from a finished event and selects the
		// ended mode: no countdown, no close button, and the reward panel with its claim button
		// shown.
		bool hasEnded = _leadboardData.rankItemDatas != null && _leadboardData.rankItemDatas.Count > 0;
		text_time.gameObject.SetActive(!hasEnded);
		btn_close.gameObject.SetActive(!hasEnded);
		text_end.SetActive(hasEnded);
		rewardPanel.SetActive(hasEnded);
		// In ended mode the ranking is shown even if the live event has not opened it.
		isOpenRank = _fishingEventData.IsOpenRank() || hasEnded;
		IsRank();
		if (hasEnded)
		{
			InitReward();
			return;
		}
		// The tip handlers are wired only in live mode; ended mode still fills the tips in
		// SetReward but nothing opens them.
		Init();
		reward1.btn_click.onClick.AddListener(delegate
		{
			OnClickReward(0);
		});
		reward2.btn_click.onClick.AddListener(delegate
		{
			OnClickReward(1);
		});
		reward.btn_click.onClick.AddListener(delegate
		{
			OnClickReward(2);
		});
	}

	private void OnCloseToprank()
	{
		// The published CurRewardQCount is read back afterward, so its count reflects whatever
		// subscribers set; with zero the panel is destroyed instead of publishing ShowData.
		CurRewardQCount curRewardQCount = new CurRewardQCount();
		GContext.Publish(curRewardQCount);
		if (curRewardQCount.count > 0)
		{
			GContext.Publish(default(ShowData));
		}
		else
		{
			UIManager.Instance.DestroyUI(UITypes.EventRankPopupPanel);
		}
	}

	private void SetToprank(List<ItemData> itemDatas)
	{
		// Listeners are cleared first so the claim and mask buttons stop calling OnClose and call
		// only OnCloseToprank; the close button is left with no listener.
		get_reward.onClick.RemoveAllListeners();
		btn_close.onClick.RemoveAllListeners();
		btn_mask.onClick.RemoveAllListeners();
		text_continue.SetActive(false);
		p_text.SetActive(true);
		rank.SetActive(false);
		bar_layout.SetActive(false);
		toprank.SetActive(true);
		top_text_rank.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_12", selfItem.data.rank);
		top_text_title.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_20", SpecialShow);
		top_icon_head.SetData(GContext.container.Resolve<IUserService>().AvatarUrl);
		// Reward slots beyond itemDatas.Count are hidden, and items beyond the number of slots are
		// not shown.
		for (int i = 0; i < top_reward1.Length; i++)
		{
			if (i < itemDatas.Count)
			{
				top_reward1[i].gameObject.SetActive(true);
				top_reward1[i].SetData(itemDatas[i]);
			}
			else
			{
				top_reward1[i].gameObject.SetActive(false);
			}
		}
		get_reward.onClick.AddListener(OnCloseToprank);
		btn_mask.onClick.AddListener(OnCloseToprank);
	}

	private void OnClose()
	{
		// Same ended-mode test as SetState; in live mode closing just destroys the panel.
		if (_leadboardData.rankItemDatas != null && _leadboardData.rankItemDatas.Count > 0)
		{
			(GContext.container.ResolveStage("FishingStage") as FishingStage).NextToQueue(LeadboardData.NextQueueKey);
			CurRewardQCount curRewardQCount = new CurRewardQCount();
			GContext.Publish(curRewardQCount);
			// With queued rewards the panel stays alive until a RewardPanelClose event destroys
			// it; a player ranked at or below SpecialShow first sees the top-rank view, others go
			// straight to ShowData.
			if (curRewardQCount.count > 0)
			{
				GContext.OnEvent<RewardPanelClose>().Subscribe(delegate
				{
					UIManager.Instance.DestroyUI(UITypes.EventRankPopupPanel);
				}).AddTo(disposables);
				// selfItem.data stays null when the player had no row in the last rank response,
				// which sends them to ShowData.
				if (selfItem.data != null && selfItem.data.rank <= SpecialShow)
				{
					SetToprank(_leadboardData.rankItemDatas);
				}
				else
				{
					GContext.Publish(default(ShowData));
				}
			}
			else
			{
				UIManager.Instance.DestroyUI(UITypes.EventRankPopupPanel);
			}
			// Cleared only after SetToprank has read the list, so a later close or a newly opened
			// panel takes the live-mode path.
			_leadboardData.rankItemDatas = null;
		}
		else
		{
			UIManager.Instance.DestroyUI(UITypes.EventRankPopupPanel);
		}
	}

	private void IsRank()
	{
		rankRoot.SetActive(isOpenRank);
		unlock.gameObject.SetActive(!isOpenRank);
	}

	private void Init()
	{
		selfItem.gameObject.SetActive(false);
		RankTargets rankTarget = _fishingEventData.rankTarget;
		// Without a current rank target nothing is drawn and no countdown starts.
		if (rankTarget != null)
		{
			SetReward(rankTarget, _fishingEventData.GetCurRankTarget(), _fishingEventData.rankInit);
			SetEndTime();
			if (isOpenRank)
			{
				// Each EventRankData event rebuilds the list; the direct call after subscribing
				// draws any data already held.
				GContext.OnEvent<EventRankData>().Subscribe(delegate
				{
					SetRankData();
				}).AddTo(disposables);
				SetRankData();
			}
		}
	}

	private bool isLoading = false;

	private async void LoadBg(string BgTitle)
	{
		// isLoading links this method to ShowLoad and OnDestroy: the download indicator appears
		// only if loading takes over a second, and OnLoadSucceed is skipped when OnDestroy cleared
		// the flag during the await.
		isLoading = true;
		ShowLoad();
		await GContext.container.Resolve<IUIService>().SetImageSprite(bg, BgTitle, "HomePanel");
		if (isLoading)
		{
			bgDownload.OnLoadSucceed();
		}
		isLoading = false;
	}

	private async void ShowLoad()
	{
		bgDownload.gameObject.SetActive(value: false);
		await Awaiters.Seconds(1f);
		if (isLoading)
		{
			bgDownload.gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// The bar is split into three equal thirds, one per milestone; the fill treats curCount as
	/// progress against the current target's TokenRequired, and the three reward slots show the
	/// milestones around the current one plus the final target of rankInit.TargetList.
	/// </summary>
	private void SetReward(RankTargets rankTarget, int curCount, RankInit rankInit)
	{
		Item item = _tables.TbItem[rankInit.TokenID];
		GContext.container.Resolve<IUIService>().SetImageSprite(icon_unlock_conditions, item.Icon, "HomePanel");
		text_unlock_conditions.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_1", rankInit.UnlockPoint);
		LoadBg(rankInit.BgTitle);
		PlayerItemData playerItemData = GContext.container.Resolve<PlayerItemData>();
		text_title.text = LocalizationMgr.GetText(rankInit.Title_l10n_key);
		require.SetData(item, 1f, true);
		require.text_num.gameObject.SetActive(false);
		List<int> targetList = rankInit.TargetList;
		int targetIndex = targetList.IndexOf(rankTarget.TaskID);
		// targetIndex is the zero-based position of the current target, passed together with the
		// list length.
		text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_2", targetIndex, targetList.Count);
		// NextTarget <= 0 marks the final target; reaching its TokenRequired shows the completed
		// state and skips all reward setup below.
		if (rankTarget.NextTarget <= 0)
		{
			if (curCount >= rankTarget.TokenRequired)
			{
				layout_reward.SetActive(false);
				text_complete.SetActive(true);
				btn_reward.SetActive(false);
				bar.fillAmount = 1f;
				text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_2", targetList.Count, targetList.Count);
				return;
			}
			// On the final target the first two slots show the third- and second-to-last targets,
			// so TargetList needs at least three entries; the bar starts at two thirds, e.g. 150
			// of 300 tokens gives 150/900 + 0.666 ≈ 0.833.
			targetReward1 = _tables.TbRankTargets.GetOrDefault(targetList[targetList.Count - 3]);
			targetReward2 = _tables.TbRankTargets.GetOrDefault(targetList[targetList.Count - 2]);
			bar.fillAmount = (float)curCount / ((float)rankTarget.TokenRequired * 3f) + 0.666f;
		}
		else if (rankTarget.TaskID == targetList[0])
		{
			targetReward1 = rankTarget;
			targetReward2 = _tables.TbRankTargets.GetOrDefault(rankTarget.NextTarget);
			// On the first target the bar fills only its first third, e.g. 50 of 100 tokens gives
			// 50/300 ≈ 0.167.
			bar.fillAmount = (float)curCount / ((float)rankTarget.TokenRequired * 3f);
		}
		else
		{
			// On a middle target slot one shows the previous target and slot two the current one,
			// with the bar offset by one third.
			targetReward1 = _tables.TbRankTargets.GetOrDefault(targetList[targetIndex - 1]);
			targetReward2 = rankTarget;
			bar.fillAmount = (float)curCount / ((float)rankTarget.TokenRequired * 3f) + 0.333f;
		}
		itemData1 = playerItemData.GetItemDataOne(targetReward1.DropID);
		reward1.SetData(itemData1);
		itemData2 = playerItemData.GetItemDataOne(targetReward2.DropID);
		reward2.SetData(itemData2);
		RankTargets lastTarget = _tables.TbRankTargets.GetOrDefault(targetList[targetList.Count - 1]);
		targetReward3 = lastTarget;
		itemData3 = playerItemData.GetItemDataOne(lastTarget.DropID);
		reward.SetData(itemData3);
		// Slot one is marked received once the player is past the first target, and slot two once
		// they are on the final target, since those milestones are behind them.
		if (rankTarget.TaskID != targetList[0])
		{
			reward1.SetReceived(true);
			reward1.btn_click.enabled = false;
		}
		if (rankTarget.NextTarget <= 0)
		{
			reward2.SetReceived(true);
			reward2.btn_click.enabled = false;
		}
		// tokenTotal is a running sum of TokenRequired along TargetList, so each slot's count is
		// the cumulative tokens through its target; requirements of 100, 200 and 300 give 100, 300
		// and 600.
		int tokenTotal = 0;
		for (int i = 0; i < targetList.Count; i++)
		{
			RankTargets listTarget = _tables.TbRankTargets.GetOrDefault(targetList[i]);
			if (listTarget != null)
			{
				tokenTotal += listTarget.TokenRequired;
			}
			// listTarget is read even when the lookup returned null, so every id in TargetList is
			// expected to exist in TbRankTargets.
			if (listTarget.TaskID == targetReward1.TaskID)
			{
				targetCount1 = tokenTotal;
			}
			if (listTarget.TaskID == targetReward2.TaskID)
			{
				targetCount2 = tokenTotal;
			}
			if (listTarget.TaskID == targetReward3.TaskID)
			{
				targetCount3 = tokenTotal;
			}
		}
		reward1.id = 0;
		reward2.id = 0;
		reward.id = 0;
		// Each tip gets its slot's reward, the token icon, the cumulative goal for that slot and
		// the value from GetAllRankTarget.
		int allRankTarget = _fishingEventData.GetAllRankTarget();
		barItemTips[0].Init(itemData1, item.Icon, targetCount1, allRankTarget);
		barItemTips[1].Init(itemData2, item.Icon, targetCount2, allRankTarget);
		barItemTips[2].Init(itemData3, item.Icon, targetCount3, allRankTarget);
	}

	private void InitReward()
	{
		selfItem.gameObject.SetActive(false);
		RankTargets rankTarget = _leadboardData.rankTarget;
		if (rankTarget != null)
		{
			// SpecialShow is taken from the last event's config before any rows are built, because
			// the row loop compares the player's rank with it.
			SpecialShow = _leadboardData.lastEventRank.SpecialShow;
			SetReward(rankTarget, _leadboardData.lastScore, _leadboardData.lastEventRank);
			IUserService iUserService = GContext.container.Resolve<IUserService>();
			List<RankFormula> dataList = _tables.TbRankFormula.DataList;
			List<int> list = new List<int>();
			RewardData eventRankReward = _leadboardData.eventRankReward;
			// The reward list is picked by matching RankTier to the response's rankLevel; if none
			// matches, the list stays empty and no row gets reward items.
			for (int i = 0; i < dataList.Count; i++)
			{
				if (dataList[i].RankTier == eventRankReward.rankLevel)
				{
					list = dataList[i].RewardList;
					break;
				}
			}
			int count = list.Count;
			curSelfRank = -1;
			for (int j = 0; j < eventRankReward.ranks.Length; j++)
			{
				EventLeadboardItemData eventLeadboardItemData = new EventLeadboardItemData();
				eventLeadboardItemData.value = new ItemData
				{
					id = _leadboardData.lastEventRank.TokenID,
					count = Mathf.Floor(eventRankReward.ranks[j].score)
				};
				eventLeadboardItemData.playFabId = eventRankReward.ranks[j].id;
				eventLeadboardItemData.isMe = eventRankReward.ranks[j].isMe;
				eventLeadboardItemData.rank = eventRankReward.ranks[j].rank;
				// Rewards go by row position: row j gets the reward id at RewardList[j], and rows
				// past the end of that list get none.
				if (count > j)
				{
					RankReward rankReward = _tables.TbRankReward.GetOrDefault(list[j]);
					if (rankReward != null)
					{
						eventLeadboardItemData.itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(rankReward.DropID);
					}
				}
				// The player's row uses their own user id and lastAllScore instead of the response
				// values, feeds the pinned self row, and a rank at or below SpecialShow switches
				// which of the two claim-button labels is shown.
				if (eventRankReward.ranks[j].isMe)
				{
					curSelfRank = j;
					eventLeadboardItemData.playFabId = iUserService.UserId;
					eventLeadboardItemData.value.count = _leadboardData.lastAllScore;
					selfItem.data = eventLeadboardItemData;
					selfItem.OnInit();
					text_continue.SetActive(eventLeadboardItemData.rank <= SpecialShow);
					p_text.SetActive(eventLeadboardItemData.rank > SpecialShow);
				}
				datas.Add(eventLeadboardItemData);
			}
			scrollRect.Init<EventLeadboardItem, EventLeadboardItemData>(itemHigh, item, null, datas);
			SetSelfItem();
		}
	}

	public void SetRankData()
	{
		// Called from Init and on each EventRankData event; it returns without change until the
		// ranking is open and a current leaderboard response exists.
		if (!isOpenRank || GContext.container.Resolve<LeadboardData>().curEventRank == null)
		{
			return;
		}
		IUserService iUserService = GContext.container.Resolve<IUserService>();
		GetLeaderboardsResp curEventRank = GContext.container.Resolve<LeadboardData>().curEventRank;
		List<RankFormula> dataList = _tables.TbRankFormula.DataList;
		List<int> list = new List<int>();
		for (int i = 0; i < dataList.Count; i++)
		{
			if (dataList[i].RankTier == curEventRank.rankLevel)
			{
				list = dataList[i].RewardList;
				break;
			}
		}
		int count = list.Count;
		curSelfRank = -1;
		// Cleared because this runs repeatedly and each call rebuilds the whole list from the
		// newest response.
		datas.Clear();
		for (int j = 0; j < curEventRank.data.Length; j++)
		{
			EventLeadboardItemData eventLeadboardItemData = new EventLeadboardItemData();
			eventLeadboardItemData.value = new ItemData
			{
				id = _fishingEventData.rankInit.TokenID,
				count = Mathf.Floor(curEventRank.data[j].score)
			};
			eventLeadboardItemData.playFabId = curEventRank.data[j].id;
			eventLeadboardItemData.isMe = curEventRank.data[j].isMe;
			eventLeadboardItemData.rank = curEventRank.data[j].rank;
			if (count > j)
			{
				RankReward rankReward = _tables.TbRankReward.GetOrDefault(list[j]);
				if (rankReward != null)
				{
					eventLeadboardItemData.itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(rankReward.DropID);
				}
			}
			if (curEventRank.data[j].isMe)
			{
				curSelfRank = j;
				eventLeadboardItemData.playFabId = iUserService.UserId;
				// The player's shown score comes from GetAllRankTarget rather than the response's
				// score.
				eventLeadboardItemData.value.count = _fishingEventData.GetAllRankTarget();
				selfItem.data = eventLeadboardItemData;
				selfItem.OnInit();
			}
			datas.Add(eventLeadboardItemData);
		}
		scrollRect.Init<EventLeadboardItem, EventLeadboardItemData>(itemHigh, item, null, datas);
		SetSelfItem();
	}

	private void SetSelfItem()
	{
		// selfPos is the content offset at which the bottom of the player's row meets the viewport
		// bottom; with rows 100 high, row index 10 and a 500 high viewport it is 1000 - 500 + 100
		// = 600, and the pinned copy shows while the offset is below that, when the real row is
		// still under the visible area.
		float selfPos = itemHigh * (float)curSelfRank - scrollRect.viewport.rect.height + itemHigh;
		selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos && curSelfRank >= 0);
		if (curSelfRank >= 0)
		{
			// The listener captures the selfPos computed in this call.
			scrollRect.onValueChanged.AddListener(delegate
			{
				selfItem.gameObject.SetActive(scrollRect.content.anchoredPosition.y < selfPos);
			});
		}
	}

	private void SetEndTime()
	{
		// The timer is created once: it runs for the seconds left until GetRankEndTime, destroys
		// the panel when it runs out, and on each update recomputes the remaining time for the
		// countdown text.
		if (timer == null)
		{
			DateTime endTime = _fishingEventData.GetRankEndTime();
			TimeSpan timeSpan = endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
			double totalSeconds = timeSpan.TotalSeconds;
			timer = this.AttachTimer((float)totalSeconds, delegate
			{
				UIManager.Instance.DestroyUI(UITypes.EventRankPopupPanel);
			}, delegate
			{
				TimeSpan timeSpan2 = endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
				text_time.text = ConvertTools.ConvertTime2(timeSpan2.Days, timeSpan2.Hours, timeSpan2.Minutes, timeSpan2.Seconds);
			});
		}
	}

	private void OnDestroy()
	{
		disposables?.Dispose();
		disposables = null;
		// Clearing isLoading keeps a background load still in flight from calling OnLoadSucceed or
		// showing the download indicator.
		isLoading = false;
	}
}

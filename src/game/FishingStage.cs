/*
 * Runs the fishing stage. StartAsync moves the loading bar while it sets up sound, player data and
 * resources, subscribes to events, and then starts the first act. ShowData events drive a reward
 * popup queue. Most items are queued, or parked under a key while IsNextQueue is set. An Open
 * event starts showing the head item, and a Destroy event drops it and shows the next. Act change
 * events show a transition panel before the named act loads, and Stop unregisters services and
 * disposes every subscription.
 */
using asap.core;
using cfg;
using Game;
using GameCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UniRx;
using UnityEngine.AddressableAssets;
using Cysharp.Threading.Tasks;

namespace game
{
	public class FishingStage : AStage
	{
		/// <summary>
		/// Fish box opening held back because other rewards were already queued; id &gt; 0 means
		/// one is held, and it joins the queue when the current popup closes.
		/// </summary>
		private ShowData fishBoxOpen;
		/// <summary>
		/// While true, incoming items go to the pending queue for NextQueueKey instead of the shown
		/// queue; NextToQueue later moves them over.
		/// </summary>
		public bool IsNextQueue;
		public string NextQueueKey;
		public List<TargetAddData> q_TargetAddData = new List<TargetAddData>();
		private FishingStageData stageData;
		private bool rewardShowing;
		/// <summary>
		/// Rewards waiting for the popup; the head is the item currently shown and is dequeued only
		/// when that popup is destroyed.
		/// </summary>
		private Queue<ShowData> itemDatasQueue = new Queue<ShowData>();
		private Dictionary<string, Queue<ShowData>> itemDatasQueueNextDic = new Dictionary<string, Queue<ShowData>>();
		/// <summary>
		/// Last Open request; ShowPeek counts its id down once per popup shown.
		/// </summary>
		private ShowData showData;
		private CompositeDisposable disposable = new CompositeDisposable();
        /// <summary>
        /// Id of the act last requested, so a repeated request for the same act is ignored.
        /// </summary>
        private string actName = "";
        private float transitionTime = 0.5f;
        private UIType _transitionPanel;
        public override async Task StartAsync()
		{
			// The loading bar runs from 0.54 to 1.0, with sound filling 0.55 to 0.75 and resources
			// 0.77 to 0.90; sound progress 0.5 shows 0.55 + 0.1 = 0.65.
			LoadingScreen.SetProgress(0.54f, 0.0f);

			if (Container.Resolve<IConfig>().Get<string>("DEBUG", "0") == "1")
			{
				await Addressables.InstantiateAsync("IngameDebugConsole", null, false, true);
			}

			await Container.Resolve<SoundMgr>().Init((progress) => 
				LoadingScreen.SetProgress(0.55f + progress * 0.2f, 0.0f));
			
			stageData = new FishingStageData();
			LoadingScreen.SetProgress(0.75f, 0);
			InitData();
			Container.RegisterInstance<IStageData>(stageData);
			Container.Register<SurveyService>().AsSingleton();
			OnEvent<TargetAddData>().Subscribe(OnAddTarget).AddTo(disposable);
			OnEvent<ShowData>().Where(a => a.rewardType != RewardType.Open && a.rewardType != RewardType.Destroy).Subscribe(OnAddItem).AddTo(disposable);
			OnEvent<ShowData>().Where(a => a.rewardType == RewardType.Open).Subscribe(ShowReward).AddTo(disposable);
			OnEvent<ShowData>().Where(a => a.rewardType == RewardType.Destroy).Subscribe(OnDestroyUI).AddTo(disposable);
			// The handler answers the query by writing the count into the event object.
			OnEvent<CurRewardQCount>().Subscribe(GetShowDataCount).AddTo(disposable);
			OnEvent<UnloadActToNextAct>().Subscribe(ToFishingStageAct).AddTo(disposable);
			OnEvent<UnauthorizedEvt>().Subscribe(OnUnauthorized).AddTo(disposable);
            await Container.Resolve<IUIService>().LoadAtlas();
			LoadingScreen.SetProgress(0.77f, 0);
            await Container.Resolve<PlayerShopData>().GetReplenishmentData();
            MapData mapData = Container.Resolve<PlayerData>().GetCurrentMapData();
			ILoadResourceService loadResourceService = Container.Resolve<ILoadResourceService>();
			var res = new List<string> { mapData.EnvName };
			res.AddRange(Container.Resolve<CampData>().AllPrefabs);
			await loadResourceService.Loading(res, (progress) =>
				LoadingScreen.SetProgress(0.77f + progress * 0.13f, 0.0f));
            LoadingScreen.SetLoadingInfo(Boostrapi18n.Instance.GetText("msg_loadingfinishing"));
            Container.Resolve<LeadboardData>().SetLvData();
			// base.StartAsync starts the act named here: the fishing scene with the home panel.
			startActId = "FishingAct";
			await base.StartAsync();
			Container.Resolve<PlayerData>().LoadNewMap();
            LoadingScreen.SetProgress(1.0f, 0.0f);
			Container.Resolve<SurveyService>().PostSurveyMatchlist();
			AiHelpManager.Instance.Login();
			Container.Register<IRewardStashService, RewardStashService>().AsSingleton();
			InitEvent();
		}

		private void InitEvent()
		{
		    Container.Resolve<IRTService>().OnEvent<NotifyFriendInvitedCount>(notify => {
				Container.Resolve<FriendService>().GetInvitedListCount();
			}).AddTo(disposable);
			// Fetches the count once now as well, since the subscription only covers later
			// notifications.
			Container.Resolve<FriendService>().GetInvitedListCount();
		}

		private void InitData()
		{
			Container.Resolve<CampData>().Init();
			Container.Resolve<PlayerData>().Init();
			Container.Resolve<FishingEventData>().Init();
			Container.Resolve<AlbumData>().Init();
			Container.Resolve<PlayerFishData>().Init();
            Container.Resolve<GuideDataCenter>().Init();
            Container.Resolve<PlayerShopData>().Init();
            Container.Resolve<TriggerPackData>().Init();
            Container.Resolve<FishingChallengeCenter>().Init();
            Container.Resolve<ClubService>().Init();
            Container.Resolve<FishingBoxDataProvier>().Init();
            Container.Resolve<AchievementDataManager>().Init();
			Container.Resolve<SmallGameData>().Init();

			// Publishes one login day condition after each data set above is initialised.
			GContext.Publish(new ConditionTypeEvent { type = ConditionType.LoginDays, count = 1 });
		}
		
		private void OnAddTarget(TargetAddData data)
		{
			q_TargetAddData.Add( data );
		}
		
		private void GetShowDataCount(CurRewardQCount curRewardQCount)
		{
			curRewardQCount.count = itemDatasQueue.Count;
			// A held fish box is not in the queue yet, so it adds one to the reported count.
			if (fishBoxOpen.id > 0)
			{
				curRewardQCount.count++;
			}
		}

		private void OnAddItem(ShowData showData)
		{
			if (IsNextQueue)
			{
				if (!itemDatasQueueNextDic.TryGetValue(NextQueueKey, out var queue))
				{
					queue = new Queue<ShowData>();
					itemDatasQueueNextDic.Add(NextQueueKey, queue);
				}
				queue.Enqueue(showData);
				return;
			} 
			// A fish box opening goes straight in only when nothing is queued; otherwise it is
			// held in fishBoxOpen and replaces any box already held.
			if (showData.rewardType == RewardType.FishBoxOpen)
			{
				if (itemDatasQueue.Count == 0)
				{
					itemDatasQueue.Enqueue(showData);
				}
				else
				{
					fishBoxOpen = showData;
				}
			}
			else
			{
				itemDatasQueue.Enqueue(showData);
			}
		}


		/// <summary>
		/// Moves every pending item for the key, in order, to the end of the shown queue and drops
		/// the key; unknown keys are ignored.
		/// </summary>
		public void NextToQueue(string nextQueueKey)
		{
			if (itemDatasQueueNextDic.ContainsKey(nextQueueKey))
			{
				var queue = itemDatasQueueNextDic[nextQueueKey];
				if (queue.Count > 0)
				{
					while (queue.Count > 0)
					{
						itemDatasQueue.Enqueue(queue.Dequeue());
					}
				}

				itemDatasQueueNextDic.Remove(nextQueueKey);
			}
		}
		private void ShowReward(ShowData showData)
		{
			this.showData = showData;
			// The request is stored even when no popup starts, so its countdown and text key apply
			// to later ShowPeek calls.
			if (itemDatasQueue.Count == 0 || rewardShowing) return;
			ShowPeek();
		}

		private void OnDestroyUI(ShowData showData)
		{
			rewardShowing = false;
			// The held fish box goes behind the remaining items before the closed head is
			// dequeued, so it is shown after them.
			if (fishBoxOpen.id > 0)
			{
				itemDatasQueue.Enqueue(fishBoxOpen);
				fishBoxOpen = default;
			}

			if (itemDatasQueue.Count > 0)
			{
				itemDatasQueue.Dequeue();
				ShowPeek();
				return;
			}
			UIManager.Instance.DestroyUI(UITypes.RewardPopupPanel);
			GContext.Publish(new RewardPanelClose());
		}
		
		private async void ShowPeek()
		{
			// showData.id limits the count: starting at 3, the checks see 3 and 2 and show two
			// popups, then stop at 1. An id of 0 or less never reaches 1, so only an empty queue
			// stops it.
			if ( itemDatasQueue.Count == 0 || showData.id == 1 )
			{
				rewardShowing = false;
				UIManager.Instance.DestroyUI(UITypes.RewardPopupPanel);
				GContext.Publish(new RewardPanelClose());
				return;
			}
			
			rewardShowing = true;
			showData.id--;
			// Peek, not Dequeue: the item stays at the head until its popup is destroyed.
			var curShowData = itemDatasQueue.Peek();
			var ui = await UIManager.Instance.ShowUI(UITypes.RewardPopupPanel);
			var panel = ui.GetComponent<RewardPopupPanel>();
			panel.ShowPanel(curShowData,showData.textKey);
		}
		
		private void ToFishingStageAct(UnloadActToNextAct toFishingStageAct)
		{
			if (this.actName == toFishingStageAct.actId )
				return;
			actName = toFishingStageAct.actId;
			_transitionPanel = toFishingStageAct.TransitionPanel;
            transitionTime = toFishingStageAct.time;
            CloudTransitionPanel();
        }

        private async void CloudTransitionPanel()
        {
            // Falls back to the cloud transition when the event names no panel.
            var transitionpaner = _transitionPanel ?? UITypes.CloudTransitionPanel;
            await UIManager.Instance.ShowUI(transitionpaner);
            await Awaiters.Seconds(transitionTime);
			UIManager.Instance.DestroyUI(UITypes.LackOfResourcePopupPanel);
            await LoadActAsync(actName);
           
        }

        private async void OnUnauthorized(UnauthorizedEvt evt)
        {
            var ui = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
            NoticeConfirmPopupPanel panel = ui.GetComponent<NoticeConfirmPopupPanel>();
            string title = LocalizationMgr.GetText("UI_NoticePopupPanel_3");
            string content = LocalizationMgr.GetText("UI_NoticePopupPanel_4");
            string confirm = LocalizationMgr.GetText("UI_COMMON_confirm");
            // Both callbacks given to the notice are RootCtx.ExitGame.
            panel.Init(1, title, content, RootCtx.ExitGame, null, RootCtx.ExitGame, confirm);
        }

        public override async Task Stop()
		{
			Container.Unregister<IStageData>();
			Container.Unregister<SurveyService>();
			// Its subscriptions are disposed before the service is unregistered.
			Container.Resolve<IRewardStashService>()?.DisposeSubscriptions();
			Container.Unregister<IRewardStashService>();
			disposable.Dispose();
			disposable = null;
			await base.Stop();
		}

		protected override void OnDestroy()
		{
		}
		
		protected override async Task OnActLoaded(IAct act)
		{
			Publish(new EndTransition());
			await base.OnActLoaded(act);
			// The loading screen stays up for half a second of real time after the act loads.
			await Awaiters.SecondsRealtime(0.5f);
			LoadingScreen.Hide();
		}
        protected override async Task RequestNextAct(string actId) { }

    }
}

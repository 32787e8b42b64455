/*
 * Drives the home-screen potion event button. The "Home.Potion" red dot follows the data manager,
 * and the button hides unless a matching fishing event with a limited end time has more than two
 * seconds left. A countdown label refreshes every second, and clicking loads a fixed pair of
 * resources before switching to the potion act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
	public class HomeBtnPotion : MonoBehaviour
	{
		[SerializeField] private TMP_Text textTimer;
		private Button btn_potion;
		private DateTime endDateTime;


		private void Awake()
		{
			btn_potion = GetComponent<Button>();
		}

		private void Start()
		{
			var dataManager = GContext.container.Resolve<EventPotionDataManager>();
			dataManager.Init();
			if (dataManager != null)
			{
				if (dataManager.IsRedDotDisplayed())
				{
					RedPointManager.Instance.SetRedPointState("Home.Potion", true);
				}
				else
				{
					RedPointManager.Instance.SetRedPointState("Home.Potion", false);
				}
			}
			else
			{
				RedPointManager.Instance.SetRedPointState("Home.Potion", false);
			}

			FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
			int refreshEventIndex = fishingEventData.GetEvent(4, 5);
			// No matching event gives a negative index, which hides the button and skips the timer
			// and click setup.
			if (refreshEventIndex < 0)
			{
				gameObject.SetActive(false);
				return;
			}

			FishingEvent refreshEventConfig = GContext.container.Resolve<Tables>().TbFishingEvent[refreshEventIndex];
			LimitedTime limitedTime = refreshEventConfig.TimeDefinition as LimitedTime;
			endDateTime = DateTime.Parse(limitedTime?.EndTime);
			var remainingTime = GetRemainingTime(endDateTime);
			// Example: 10 s remaining gives subTime 9, so the coroutine hides the button after 9
			// s. Anything at or under 2 s hides it immediately.
			double subTime = remainingTime.TotalSeconds - 1;
			if (subTime < 1)
			{
				gameObject.SetActive(false);
				return;
			}

			StartCoroutine(AttachTimer((float)subTime));
			textTimer.text = ConvertTools.ConvertTime2(remainingTime);
			// The tick also hides the button once the span reaches zero, covering drift between
			// the coroutine and the clock.
			Observable.Interval(TimeSpan.FromSeconds(1))
				.Subscribe(_ =>
				{
					var timeSpan = GetRemainingTime(endDateTime);
					textTimer.text = ConvertTools.ConvertTime2(timeSpan);
					if (timeSpan.TotalSeconds <= 0)
					{
						gameObject.SetActive(false);
					}
				}).AddTo(this);


			btn_potion.onClick.AddListener(async () =>
			{
				// Unlike the pinball button, nothing here depends on saved progress: the act and
				// "potion" are always the two loads.
				List<string> loadList = new List<string> { "FishingPotionAct", "potion" };
				var result = await GContext.container.Resolve<ILoadResourceService>().Loads(loadList);
				if (result)
				{
					GContext.Publish(new UnloadActToNextAct("FishingPotionAct", null, 0.5f));
				}
				else
				{
					GameObject uiCloudTransitionPanel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
					uiCloudTransitionPanel.GetComponent<CloudTransitionPanel>().SetBtn(true, () =>
					{
						GContext.Publish(new UnloadActToNextAct("FishingPotionAct", null, 0.5f));
						return;
					}, null, "");
				}
			});
		}

		private TimeSpan GetRemainingTime(DateTime endDateTime)
		{
			DateTime currentTime = ZZTimeHelper.UtcNow();
			return endDateTime - currentTime;
		}

		private IEnumerator AttachTimer(float time)
		{
			yield return new WaitForSeconds(time);
			gameObject.SetActive(false);
		}
	}
}

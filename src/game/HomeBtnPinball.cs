/*
 * Drives the home-screen pinball event button. Start sets the "Home.Pinball" red dot from the data
 * manager's state, hides the button unless a matching fishing event with a limited end time still
 * has time left, and shows a countdown label that refreshes every second. Clicking loads the
 * pinball act plus the continued game's addressables and background music, then switches acts. The
 * button is hidden by whichever fires first: the one-shot coroutine or the per-second tick.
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
	public class HomeBtnPinball : MonoBehaviour
	{

		[SerializeField] private TMP_Text textTimer;
		private Button btn;
		private DateTime endDateTime;
		private EventPinballDataManager m_DataManager;


		private void Awake()
		{
			btn = GetComponent<Button>();
		}

		private void Start()
		{
			m_DataManager = GContext.container.Resolve<EventPinballDataManager>();
			m_DataManager.Init();
			if (m_DataManager != null)
			{
				if (m_DataManager.IsRedDotDisplayed())
				{
					RedPointManager.Instance.SetRedPointState("Home.Pinball", true);
				}
				else
				{
					RedPointManager.Instance.SetRedPointState("Home.Pinball", false);
				}
			}
			else
			{
				RedPointManager.Instance.SetRedPointState("Home.Pinball", false);
			}

			FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
			// A negative index means no matching event was found, so the button is hidden and none
			// of the timer or click setup runs.
			int refreshEventIndex = fishingEventData.GetEvent(4, 6);
			if (refreshEventIndex < 0)
			{
				gameObject.SetActive(false);
				return;
			}

			FishingEvent refreshEventConfig = GContext.container.Resolve<Tables>().TbFishingEvent[refreshEventIndex];
			LimitedTime limitedTime = refreshEventConfig.TimeDefinition as LimitedTime;
			endDateTime = DateTime.Parse(limitedTime?.EndTime);


			var remainingTime = GetRemainingTime(endDateTime);
			// Example: with 90.4 s remaining, subTime is 89.4, so the coroutine hides the button
			// after 89.4 s. With 1.5 s remaining, subTime is 0.5 and the button hides at once, so
			// it only appears with more than 2 s left.
			double subTime = remainingTime.TotalSeconds - 1;
			if (subTime < 1)
			{
				gameObject.SetActive(false);
				return;
			}

			StartCoroutine(AttachTimer((float)subTime));
			textTimer.text = ConvertTools.ConvertTime2(remainingTime);
			// AddTo(this) ties the subscription to this component, so the ticker is disposed when
			// the component is destroyed.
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


			btn.onClick.AddListener(async () =>
			{
				var eventEntityPinballMain = m_DataManager.ContinueGame();
				string actName = "FishingPinballAct";
				List<string> loadList = new List<string>();
				loadList.Add(actName);
				// A null result means there is no game to continue, so only the act itself is
				// loaded.
				if (eventEntityPinballMain != null)
				{
					loadList.AddRange(eventEntityPinballMain.Addressable);
					if (!string.IsNullOrEmpty(eventEntityPinballMain.Bgm))
					{
						loadList.Add(eventEntityPinballMain.Bgm);
					}
				}

				var result = await GContext.container.Resolve<ILoadResourceService>().Loads(loadList);
				if (result)
				{
					GContext.Publish(new UnloadActToNextAct(actName, null, 0.5f));
				}
				else
				{
					GameObject uiCloudTransitionPanel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
					uiCloudTransitionPanel.GetComponent<CloudTransitionPanel>().SetBtn(true, () =>
					{
						GContext.Publish(new UnloadActToNextAct(actName, null, 0.5f));
						return;
					},null, "");
				}

			});

			// ContinueGame is queried again here. The icon keeps its default sprite when it
			// returns null.
			var eventEntityPinballMainEvent = m_DataManager.ContinueGame();
			if (eventEntityPinballMainEvent != null)
			{
				var mImg=transform.Find("icon").GetComponent<Image>();
				GContext.container.Resolve<IUIService>().SetImageSprite(mImg, eventEntityPinballMainEvent.Icon,
					"HomePanel");
			}
		}

		private TimeSpan GetRemainingTime(DateTime endDateTime)
		{
			// The parsed end time is subtracted from ZZTimeHelper's UTC clock as is. A negative
			// span means the end time has passed.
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

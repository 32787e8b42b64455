/*
 * Sets up the home button for the washing event. Awake initialises the event data manager, sets
 * the icon and the Home.Washing red dot, and hides the button unless the FishingYacht event exists
 * with more than a second or so left. While shown, a one-second interval counts down to the end
 * time, and a coroutine hides the button just before it. Clicking preloads the FishingYachtAct
 * resources and switches to that act. If Loads returns false, a cloud transition panel appears
 * instead, and its button performs the switch.
 */
using cfg;
using GameCore;
using game;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class HomeBtnWashing : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector rather than looked up in Awake.
    /// </summary>
    [SerializeField]
    private TMP_Text textTimer;

    private Button btn_washing;

    /// <summary>
    /// End of the event, compared against ZZTimeHelper.UtcNow; parsed once in Awake and read by
    /// every tick.
    /// </summary>
    private System.DateTime endDateTime;

    private void Awake()
    {
        btn_washing = GetComponent<Button>();

        game.EventWashingDataManager eventWashingDataManager = GContext.container.Resolve<game.EventWashingDataManager>();
        eventWashingDataManager.Init();
        eventWashingDataManager.InitGameData();

        EventWashing eventWashing = eventWashingDataManager.GetCurrentEventWashing();
        if (eventWashing != null)
        {
            Image Img_button = transform.Find("icon").GetComponent<Image>();
            GContext.container.Resolve<IUIService>().SetImageSprite(Img_button, eventWashing.IconID);
        }

        if (eventWashingDataManager != null)
        {
            // Mirrors the manager's red-dot flag into the Home.Washing red point.
            if (eventWashingDataManager.IsRedDotDisplayed())
            {
                RedPointManager.Instance.SetRedPointState("Home.Washing", true);
            }
            else
            {
                RedPointManager.Instance.SetRedPointState("Home.Washing", false);
            }
        }
        else
        {
            RedPointManager.Instance.SetRedPointState("Home.Washing", false);
        }

        // A negative ID means no FishingYacht event is running, so the button is hidden.
        int eventId = GContext.container.Resolve<FishingEventData>().GetEvent((int)EventFuncType.FishingYacht);
        if (eventId < 0)
        {
            gameObject.SetActive(false);
            return;
        }
        var eventData = GContext.container.Resolve<Tables>().TbFishingEvent[eventId];
        // Takes EndTime from a LimitedTime definition; the as-cast gives null for any other kind
        // of time definition.
        endDateTime = System.DateTime.Parse((eventData.TimeDefinition as LimitedTime)?.EndTime);
        var remaining = GetRemainingTime(endDateTime);
        // One second is subtracted, and anything left under one second hides the button at once.
        // Example: 90.5 s remaining schedules the hide after 89.5 s.
        var time = remaining.TotalSeconds - 1;
        if (time < 1)
        {
            gameObject.SetActive(false);
            return;
        }

        // The coroutine hides the button a second before the end, while the interval below also
        // hides it once the remaining time reaches zero.
        StartCoroutine(AttachTimer((float)time));
        textTimer.text = ConvertTools.ConvertTime2(remaining);
        Observable.Interval(System.TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            var ts = GetRemainingTime(endDateTime);
            textTimer.text = ConvertTools.ConvertTime2(ts);
            if (ts.TotalSeconds <= 0)
            {
                gameObject.SetActive(false);
            }
        }).AddTo(this);
    }

    private System.TimeSpan GetRemainingTime(System.DateTime endDateTime)
    {
        return endDateTime - ZZTimeHelper.UtcNow();
    }

    private IEnumerator AttachTimer(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }

    private void Start()
    {
        this.btn_washing.onClick.AddListener(async () =>
        {
            game.EventWashingDataManager eventWashingDataManager = GContext.container.Resolve<game.EventWashingDataManager>();
            eventWashingDataManager.Init();
            string preloadStepResName = eventWashingDataManager.GetPreLoadStepResName();
            // Resources loaded before entering the act; the step resource name comes from the
            // manager after Init.
            var list = new List<string>
            {
                "FishingYachtAct",
                "audio_eventwashing_bgm",
                "Garage",
                preloadStepResName
            };
            var lrs = GContext.container.Resolve<ILoadResourceService>();
            // When Loads returns true the act switches immediately. Otherwise the cloud transition
            // panel is shown, and the switch waits for its button callback.
            if (await lrs.Loads(list))
            {
                GContext.Publish(
                    new UnloadActToNextAct("FishingYachtAct", null)
                );
            }
            else
            {
                var panel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
                var cloudTransitionPanel = panel.GetComponent<CloudTransitionPanel>();
                System.Action feedback = () =>
                {
                    GContext.Publish(
                        new UnloadActToNextAct("FishingYachtAct", null)
                    );
                };
                cloudTransitionPanel.SetBtn(true, feedback);
            }
        }
        );
    }
}

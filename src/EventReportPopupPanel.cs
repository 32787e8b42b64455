/*
 * Sets up the event report popup on top of ReportPopupPanel. Awake fills the inherited fields
 * (club service, empty text, scroll view, template item, content root) before base.Start runs. A
 * reward block is shown when the club service reports a positive energy add count. Every button
 * calls Close, which publishes the reward once and destroys the panel.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EventReportPopupPanel : ReportPopupPanel
{
    private Button btn_close;
    private Button btn_enter;
    private GameObject reward;
    private Button btn_green;
    private int energyAddCount = 0;

	private void Awake()
	{
        clubService = GContext.container.Resolve<game.ClubService>();
        text_empty = transform.Find("root/text_empty").gameObject;
        panelScroll = transform.Find("root/ScrollView").gameObject;
        eventReportPopupItem = transform.Find("root/ScrollView/Viewport/Content/Item1").gameObject;
		// The template row is hidden so only the rows created from it are shown.
		eventReportPopupItem.SetActive(false);
        Content = transform.Find("root/ScrollView/Viewport/Content");
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_enter = transform.Find("root/btn_enter/btn_green").GetComponent<Button>();
        reward = transform.Find("reward").gameObject;
        btn_green = transform.Find("reward/btn_play/btn_green").GetComponent<Button>();
        // Read once here; Close sets it to zero, so the reward is published at most once per
        // panel.
        energyAddCount = clubService.GetEnergyAddCount();
        reward.SetActive(energyAddCount > 0);
    }

    protected override void Start()
    {
        btn_close.onClick.AddListener(Close);
        btn_enter.onClick.AddListener(Close);
        btn_green.onClick.AddListener(Close);
        base.Start();
    }

    private void Close()
    {
        if(energyAddCount > 0)
        {
            energyAddCount = 0;
            // Item 1001 is granted in the amount of ClubLureDonateReward from the global config;
            // an empty ShowData is published right after.
            GContext.Publish(new ShowData(new ItemData() { id = 1001, count = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubLureDonateReward }));
            GContext.Publish(new ShowData());
        }
        UIManager.Instance.DestroyUI(UITypes.EventReportPopupPanel);
    }
}

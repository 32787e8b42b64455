/*
 * Failure panel whose buttons publish events instead of acting directly. Awake finds the buttons
 * and cost text, and Init stores the aggregator and shows the formatted reset cost. Init has to
 * run before any click, because every handler publishes through the stored aggregator.
 */
using cfg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;

public class CampSettlementPanel : BasePanel
{
    private Button _btnClose;
    private Button _btnRetry;
    private Button _btnAlign;
    private TMP_Text _textAlignCost;
    private IEventAggregator _eventAggregator;
    private void Awake()
    {
        _btnClose = transform.Find("root_fail/btn_close").GetComponent<Button>();
        _btnRetry = transform.Find("root_fail/station_advert/btn_retry/btn_green").GetComponent<Button>();
        _btnAlign = transform.Find("root_fail/station_advert/btn_fix/btn_green").GetComponent<Button>();
        _textAlignCost = transform.Find("root_fail/station_advert/btn_fix/cost/text_num").GetComponent<TMP_Text>();
    }

    public void Init(IEventAggregator ea)
    {
        _eventAggregator = ea;
        _textAlignCost.text = ConvertTools.GetNumberString(ContainerExtensions.Resolve<Tables>(GContext.container).TbConstructionInfiniteConfig.ResetCost);
    }
    protected override void Start()
    {
        // Close and retry publish the same retry event, so both lead to the same reaction.
        _btnClose.onClick.AddListener(() =>
        {
            _eventAggregator.Publish(new EventInfiniteBuildingRetry());
        });
        _btnRetry.onClick.AddListener(() =>
        {
            _eventAggregator.Publish(new EventInfiniteBuildingRetry());
        });
        _btnAlign.onClick.AddListener(() =>
        {
            _eventAggregator.Publish(new EventInfiniteBuildingAlign());
        });
        // Listeners are added before base.Start runs.
        base.Start();
    }
}

/*
 * Shows the poker event's point reward progress and scoring rules. Awake caches services and text
 * fields. Start either marks the reward as received when TaskID is 0, or shows the current task's
 * drop with Score/TaskTarget on the bar. It writes the time left and refreshes it every second
 * with a UniRx interval. It fills the three rule texts from the point config and the extra rewards
 * of play rows 6 and 7. Closing disposes the interval before destroying the panel.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventShowDownRewardPopupPanel : MonoBehaviour
{
    private TMP_Text text_time;

    private TMP_Text text_progress;

    private TMP_Text _textScorePerChip;

    private TMP_Text _textScoreFor6Wins;

    private TMP_Text _textScoreFor7Wins;

    private Button btn_sure;
    private Button btn_close;

    private Timer timer;

    private RewardItemNew _rewardItem;

    private PlayerItemData _pid;

    private PokerScoreData _pokerScoreData;

    private Tables _tables;

    private int curRedirectID = 0;

    private Image _bar;

    private IDisposable _timer;

    SmallGameData smallGameData;
    void Awake()
    {
        smallGameData = GContext.container.Resolve<SmallGameData>();
        curRedirectID = GContext.container.Resolve<IFaceUIService>()
            .curRedirectID;
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();

        btn_close = transform.Find("btn_close").GetComponent<Button>();
        _rewardItem = transform.Find("root/btn_reward").GetComponent<RewardItemNew>();

        _pid = GContext.container.Resolve<PlayerItemData>();
        _tables = GContext.container.Resolve<Tables>();
        _pokerScoreData = GContext.container.Resolve<PokerScoreData>();

        text_progress = transform.Find("root/bg_bar/text_progress").GetComponent<TMP_Text>();
        _bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();

        _textScorePerChip = transform.Find("root/event_layout/event1/text_num").GetComponent<TMP_Text>();
        _textScoreFor6Wins = transform.Find("root/event_layout/event2/text_num").GetComponent<TMP_Text>();
        _textScoreFor7Wins = transform.Find("root/event_layout/event3/text_num").GetComponent<TMP_Text>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);

        // TaskID 0 is treated as finished: the item's icon and count are hidden, the received mark
        // is shown and the bar is full.
        if (_pokerScoreData.TaskID == 0)
        {
            _rewardItem.transform.Find("icon").gameObject.SetActive(false);
            _rewardItem.transform.Find("text_num").gameObject.SetActive(false);
            _rewardItem.transform.Find("received").gameObject.SetActive(true);
            text_progress.text = LocalizationMgr.GetText("UI_FishingPanel_101007");
            _bar.fillAmount = 1f;
        }
        else
        {
            // Only the first item of the task's drop is displayed.
            _rewardItem.SetData(
                _pid.GetItemDataByDropId(_tables.TbPokerPointReward.DataMap[_pokerScoreData.TaskID].DropID)[0],
                false, false, false);
            text_progress.text = _pokerScoreData.Score.ToString() + "/" + _pokerScoreData.TaskTarget.ToString();
            // The cast makes this float division: 30 / 120 gives 0.25, not 0.
            _bar.fillAmount = (float)_pokerScoreData.Score / _pokerScoreData.TaskTarget;
        }

        var endTime = smallGameData.GetEndTime();
        var all = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(all));

        // Kept in _timer so OnClickClose can stop the per-second updates.
        _timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            all = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();

            text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(all));
        });
        
        // Points per chip come from the first config row only.
        var eventScore = _tables.TbPokerPointConfig.DataList[0].PointCount;
        _textScorePerChip.text = "+" + eventScore;

        // Rows 6 and 7 are looked up by key, and the first item count of each ExtraReward drop is
        // shown.
        var scoreFor6 = _pid.GetItemDataByDropId(_tables.TbPokerNumberGamePlay.DataMap[6].ExtraReward)[0].count;
        _textScoreFor6Wins.text= "+"+scoreFor6;
        
        var scoreFor7 = _pid.GetItemDataByDropId(_tables.TbPokerNumberGamePlay.DataMap[7].ExtraReward)[0].count;
        _textScoreFor7Wins.text= "+"+scoreFor7;
    }

    private void OnClickClose()
    {
        _timer?.Dispose();
        UIManager.Instance.DestroyUI(UITypes.EventShowDownRewardPopupPanel);
    }
}

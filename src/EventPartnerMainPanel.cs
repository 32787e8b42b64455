/*
 * Drives the event's main screen. Init pulls the tables and data from the event context, fills one
 * character slot per component, the ticket icon and count, and the reward target bar. It also
 * grants the building reward once. Start wires the info, ticket and application buttons,
 * subscribes to match, robot-score, invitation and hide-application events, and refreshes the end
 * timer every second. The timer and handlers read _data, so Init must have run before they fire.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using Castle.Core.Internal;
using cfg;
using game;
using GameCore;
using Newtonsoft.Json.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class EventPartnerMainPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text _textTimer;
    [SerializeField] private TMP_Text _textAreaInfo;
    [SerializeField] private TMP_Text _textProgress;
    [SerializeField] private TMP_Text _textTicketCount;
    [SerializeField] private Image[] _targetBars;
    [SerializeField] private RewardItemNew[] _rewardItems;
    [SerializeField] private Image _iconTicket;
    [SerializeField] private EventPartnerCharaSlot[] _characters;
    [SerializeField] private GameObject finishedGo;
    [SerializeField] private GameObject ticketGo;
    [SerializeField] private Button btnInfo;
    [SerializeField] private Button btnTicket;
    [SerializeField] private Button btnApplication;
    [SerializeField] private EventPartnerMainPanelMatchTip matchTip;
    [SerializeField] private EventPartnerTips tips;
    /// <summary>
    /// The one target bar chosen in InitializeTarget whose fill shows component progress.
    /// </summary>
    private Image _activeBar;
    private PlayerItemData _playerItemData;
    private EventPartnerData _data;
    private Tables _tables;
    private TbEventPartnerMain _tableMain;

    private void Start()
    {
        btnInfo.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.EventPartnerInfoPopupPanel);
        });
        btnTicket.onClick.AddListener(tips.ShowMainTip);
        btnApplication.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.EventPartnerInvitedPanel);
        });
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerMatchSuccess>().Subscribe(OnNewMatch).AddTo(this);
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerRobotAddScore>().Subscribe(OnScoreAdd).AddTo(this);
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerOnInvited>().Subscribe(_ =>
        {
            OnInvited();
        }).AddTo(this);
        // The tick stops when the GameObject is destroyed, through AddTo.
        Observable.Interval(TimeSpan.FromSeconds(1d)).Subscribe(_ =>
        {
            _textTimer.text =
                LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(_data.RemainingTime));
        }).AddTo(this);
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerHideApplicationBtn>().Subscribe(e =>
        {
            // Hides the button's parent so the whole container disappears.
            btnApplication.transform.parent.gameObject.SetActive(false);
        }).AddTo(this);
    }
    public void Init()
    {
        var ctx = EventPartnerAct.Ctx;
        _tables = ctx.Tables;
        _tableMain = _tables.TbEventPartnerMain;
        _playerItemData = GContext.container.Resolve<PlayerItemData>();
        _data = ctx.Data;
        // Slot i shows component i, so Components needs at least as many entries as _characters.
        for (var i = 0; i < _characters.Length; i++)
        {
            _characters[i].Init(_data.Components[i]);
        }

        _textTimer.text =
            LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(_data.RemainingTime));
        InitializeTarget();
        // The icon is taken from the item whose id is the WheelTicket of the main-table row for
        // RedirectId.
        GContext.container.Resolve<IUIService>().SetImageSprite(_iconTicket, _tables.TbItem[_tableMain[_data.RedirectId].WheelTicket].Icon);
        _textTicketCount.text = _data.TicketCount.ToString();
        // The finished marker and the ticket area are shown exclusively.
        finishedGo.SetActive(_data.IsBuildingCompleted);
        ticketGo.SetActive(!_data.IsBuildingCompleted);

        //领取建筑完成
        if (_data.IsBuildingCompleted && !_data.IsBuildingRewardCollected)
        {
            {
                // The reward is granted only while the collected flag is false. The flag is set
                // and saved below, so later Init calls skip this block.
                var dropId = _tableMain[_data.RedirectId].Reward;
                // Not awaited, so the items are added locally before the server replies.
                SendCheck();
                _playerItemData.AddItemByDrop(dropId, false);
                GContext.Publish(new ShowData(_playerItemData.GetItemDataByDropId(dropId, -1), RewardType.Normal, 0));
                GContext.Publish<game.ShowData>(default);

                int stage_id = 99;
                int reward_list = dropId;
               
                int reward_hook = 0;
                int reward_cash = 0;
                // Counts for drop ids 1001 and 1002 go into reward_hook and reward_cash, and stay
                // 0 if absent. For example, ids [1001, 1002] with counts [5, 200] give hook 5 and
                // cash 200.
                var dropInfo = this._tables.TbDrop[dropId].DropList;
                var dropIDList = dropInfo.DropIDList;

                for (int i = 0; i < dropIDList.Count; i++)
                {
                    if (dropIDList[i] == 1001)
                    {
                        reward_hook = dropInfo.DropCountList[i];
                    }
                    
                    if (dropIDList[i] == 1002)
                    {
                        reward_cash = dropInfo.DropCountList[i];
                    }
                }
                
                using (GEvent e = GEvent.GameEvent("event_partners_rewards"))
                    e.AddContent("stage_id", stage_id).AddContent("reward_list", reward_list).AddContent("reward_hook",reward_hook).AddContent("reward_cash",reward_cash);
              
            }
             

            _data.IsBuildingRewardCollected = true;
            _data.SaveData();
        }
        // Shown only when requests are pending and the player is not fully matched.
        btnApplication.transform.parent.gameObject.SetActive(!_data.RequestPartners.IsNullOrEmpty() && !_data.IsFullyMatched);
    }

    private async void SendCheck()
    {
        var sv = GContext.container.Resolve<ICustomServerMgr>();
        var resp = await sv.EventPartnerRequest<EventPartnerData.EventBuildRewardStatusResp>("set-reward-collected", null);
        Debug.Log($"<color=#c191ff>full reward res: {resp.State}, {resp.Message}, {resp.IsRewardCollected}</color>");
    }

    /// <summary>
    /// The bar index is 3 minus the reward count: 3 rewards pick bar 0 and 1 reward picks bar 2. A
    /// count outside 1 to 3 picks no bar. Progress is finished components over all components, so 2
    /// of 4 gives a 0.5 fill and "2/4".
    /// </summary>
    private void InitializeTarget()
    {
        var drop = _tables.TbDrop[_tableMain[_data.RedirectId].Reward];
        var length = drop.DropList.DropIDList.Count;
        for (var i = 0; i < 3; i++)
        {
            _targetBars[i].gameObject.SetActive(3 - length == i);
            if(3 - length == i){
                _activeBar = _targetBars[i];
            }

            _rewardItems[i].gameObject.SetActive(i < length);
        }
        
        var items = _playerItemData.GetItemDataByDropId(drop.ID);
        for (var i = 0; i < length; i++)
        {
            _rewardItems[i].SetData(items[i]);
        }

        var finishedCount = _data.Components.Count(t => t.IsFinished);
        _activeBar.fillAmount = (float)finishedCount / _data.Components.Count;
        _textProgress.text =
            LocalizationMgr.GetFormatTextValue("UI_CampPanel_9",
                $"{finishedCount}/{_data.Components.Count}");
    }

    public void SetMatchTip(string namePartner, string iconPartner, string nameComponent, bool doShowPanelTips)
    {
        if (!doShowPanelTips)
        {
            matchTip.gameObject.SetActive(false);
            return;
        }
        // Switched off and then on, so the tip is enabled afresh even if it is already showing.
        matchTip.Show(namePartner, iconPartner, nameComponent);
        matchTip.gameObject.SetActive(false);
        matchTip.gameObject.SetActive(true);
    }

    private async void OnNewMatch(EventPartnerMatchSuccess e)
    {
        // Partner ids ending in 'R' wait a random time between RobotAgreeTime[0] and [1] seconds
        // before the tip appears.
        if (e.PartnerId.EndsWith('R'))
        {
            var delay = Random.Range(_tables.TbEventPartnerConfig.RobotAgreeTime[0],
                _tables.TbEventPartnerConfig.RobotAgreeTime[1]);
            Debug.Log($"<color=#c191ff>[EventPartner]Delay: {delay} seconds.</color>");
            await Task.Delay(TimeSpan.FromSeconds(delay));
        }
        SetMatchTip(e.NamePartner, e.IconPartner, e.NameComponent, true);
        // Only the matched slot is refreshed from its component.
        _characters[e.SlotId].Init(_data.Components[e.SlotId]);
    }

    private async void OnInvited()
    {
        // Waits one frame before showing the application button.
        await Awaiters.NextFrame;
        btnApplication.transform.parent.gameObject.SetActive(true);
    }

    private async void OnScoreAdd(EventPartnerRobotAddScore a)
    {
        await Awaiters.NextFrame;
        // Every slot is refreshed from the current component data a frame after the event.
        for (int i = 0; i < _data.Components.Count; i++)
        {
            _characters[i].Init(_data.Components[i]);
        }
    }
}

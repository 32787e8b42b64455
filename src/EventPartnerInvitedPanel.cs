/*
 * Lists pending partner requests in a scroller and lets the player accept or ignore each one.
 * Start wires the close button, then builds the rows from the request list before subscribing to
 * the accept and ignore click events. Accept and ignore each call the custom server, then remove
 * the player from the rows, the invited-by cache and the request list, save, and reload the
 * scroller. Accept does this after any server reply, while ignore does it only when the state is
 * 0. The panel destroys itself and publishes the hide-button event when no rows are left, or after
 * an accept once fully matched.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using EnhancedUI.EnhancedScroller;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public partial class EventPartnerInvitedPanel : MonoBehaviour , IEnhancedScrollerDelegate
{
    [SerializeField] private Button btnClose;
    [SerializeField] private EnhancedScroller scrollView;
    /// <summary>
    /// Every row uses this one height, whatever its index.
    /// </summary>
    [SerializeField] private float jiandaItemHeight = 150f;
    [SerializeField] private EventPartnerScrollViewItem scrollViewItemPrefab;
    /// <summary>
    /// These services are resolved from the container when the component is constructed, not in
    /// Start.
    /// </summary>
    private readonly ICustomServerMgr _customServerMgr = GContext.container.Resolve<ICustomServerMgr>();
    private readonly EventPartnerData _eventPartnerData = GContext.container.Resolve<EventPartnerData>();
    private readonly IUserService _userService = GContext.container.Resolve<IUserService>();
    /// <summary>
    /// Toast shown when the local player is already fully matched and cannot accept more.
    /// </summary>
    private readonly string PlayerFullKey = "UI_ToastPanel_80";
    /// <summary>
    /// Toast shown when the server rejects an accept.
    /// </summary>
    private readonly string PartnerFullKey = "UI_ToastPanel_99";
    /// <summary>
    /// Rows backing the scroller; a scroller dataIndex indexes straight into this list.
    /// </summary>
    private List<EventPartnerScrollViewItem.ScrollViewItemInfo> _itemInfos = new List<EventPartnerScrollViewItem.ScrollViewItemInfo>();

    /// <summary>
    /// Subscriptions are made only after InitScrollView finishes, so click events published before
    /// then are not handled. AddTo ties them to this GameObject's lifetime.
    /// </summary>
    private async void Start()
    {
        btnClose.onClick.AddListener(OnClickClose);
        await InitScrollView();
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerClickAccept>().Subscribe(e =>
        {
            OnAccept(e.Info);
        }).AddTo(this);
        EventPartnerAct.Ctx.EventAggregator.GetEvent<EventPartnerClickIgnore>().Subscribe(e =>
        {
            OnIgnore(e.Info.PlayfabId);
        }).AddTo(this);
    }

    /// <summary>
    /// The main panel reacts to this event by hiding its application button container.
    /// </summary>
    private void HideBtn()
    {
        EventPartnerAct.Ctx.EventAggregator.Publish(new EventPartnerHideApplicationBtn());
    }

    private void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventPartnerInvitedPanel);
    }

    private async Task InitScrollView()
    {
        await RequestItemInfo();
        var partners = _eventPartnerData.RequestPartners.ToList();
        // The delegate is set after the rows are built, so ReloadData's count and cell queries see
        // the filled list.
        scrollView.Delegate = this;
        scrollView.ReloadData();
    }

    /// <summary>
    /// One row per pending request. A player already in the invited-by cache is taken from there;
    /// the others get their name, avatar and level from the user service and are cached.
    /// </summary>
    private async Task RequestItemInfo()
    {
        // Cleared first so a repeated call does not duplicate rows.
        _itemInfos.Clear();
        // Loops over a snapshot of the request list.
        foreach (var partnerId in _eventPartnerData.RequestPartners.ToList())
        {
            var info = _eventPartnerData.Cache.ListInvitedBy.FirstOrDefault(i => i.PlayfabId == partnerId);
            if (info == null)
            {
                var playInfo = _userService.GetPlayInfo(partnerId);
                // Name and avatar come back at once, but the level needs an awaited lookup.
                var (_, lv) = await _userService.GetPlayLv(partnerId);
                info = new EventPartnerScrollViewItem.ScrollViewItemInfo()
                {
                    Type = EventPartnerScrollViewItem.EScrollViewType.Partner2Accept,
                    PlayfabId = partnerId,
                    DisplayName = playInfo.name,
                    AvatarUrl = playInfo.avatarUrl,
                    Level = lv,
                };
                _eventPartnerData.Cache.ListInvitedBy.Add(info);
            }
            _itemInfos.Add(info);
        }
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _itemInfos.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return jiandaItemHeight;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var info = _itemInfos[dataIndex];
        // If the pooled view cannot be cast to the item type, the failure is logged and null is
        // returned.
        if (scroller.GetCellView(scrollViewItemPrefab) is not EventPartnerScrollViewItem cellViewItem)
        {
            Debug.Log("<color=red>[EventPartner] Cell view is null.</color>");
            return null;
        }
        
        cellViewItem.Init(info);
        return cellViewItem;
    }

    /// <summary>
    /// Checks the fully-matched flag before calling the server. If the server state is non-zero, a
    /// toast is shown; if it is 0, the partner is placed in the returned slot. In both cases the
    /// row is then removed.
    /// </summary>
    private async Task OnAccept(EventPartnerScrollViewItem.ScrollViewItemInfo info)
    {
        if (_eventPartnerData.IsFullyMatched)
        {
            Debug.Log("<color=#c191ff>[EventPartner]Cannot accept. Fully matched.</color>");
            ToastPanel.Show(LocalizationMgr.GetText(PlayerFullKey));
            return;
        }
        var req = new EventPartnerData.EventBuildPartnerRequest
        {
            PartnerId = info.PlayfabId
        };

        try
        {
            var resp = await _customServerMgr.EventPartnerRequest<EventPartnerData.EventBuildOperationResp>("accept", req);
            if (resp.State != 0)
            {
                Debug.Log($"<color=#c191ff>[EventPartner]{resp.State}: {resp.ErrorMessage}</color>");
                //队伍已满，提示。客户端提示>
                ToastPanel.Show(LocalizationMgr.GetText(PartnerFullKey));
            }
            else
            {
                // A success reply without a slot id throws. The catch below then logs it, so the
                // row, cache and request entries stay in place.
                var slotId = resp.SlotId ?? throw new System.Exception("Null slot id for " + info.DisplayName);
                // SlotId indexes the component list directly.
                _eventPartnerData.Components[slotId].SetComponent(info);
                EventPartnerAct.Ctx.ShowMainPanel(true, info.DisplayName, info.AvatarUrl, _eventPartnerData.Components[slotId].GetComponentName());
                
            }
            
            // Only the first row with this id is removed.
            for (int i = 0; i < _itemInfos.Count; i++)
            {
                if (_itemInfos[i].PlayfabId == info.PlayfabId)
                {
                    _itemInfos.RemoveAt(i);
                    break;
                }
            }
            // Rebuilt with Where, so every cache entry with this id is dropped, not just the
            // first.
            _eventPartnerData.Cache.ListInvitedBy = _eventPartnerData.Cache.ListInvitedBy
                .Where(i => i.PlayfabId != info.PlayfabId).ToList();
            _eventPartnerData.RequestPartners.Remove(info.PlayfabId);
            // Saving keeps the cache and request list consistent on the next open.
            _eventPartnerData.SaveData();
            
            scrollView.ReloadData();
            
            
            
        }
        catch (System.Exception e)
        {
            Debug.Log("<color=#c191ff>[EventPartner]" + e.Message + "</color>");
        }

        // Runs after a success, a refusal or an exception. For example, accepting the last row
        // leaves a count of 0, so the panel closes and the application button is hidden.
        if (_itemInfos.Count <= 0 || _eventPartnerData.IsFullyMatched)
        {
            OnClickClose();
            HideBtn();
        }
    }

    /// <summary>
    /// Sends the refuse action. A non-zero state is only logged and the row stays.
    /// </summary>
    private async Task OnIgnore(string partnerId)
    {
        var req = new EventPartnerData.EventBuildPartnerRequest
        {
            PartnerId = partnerId
        };

        try
        {
            var resp = await _customServerMgr.EventPartnerRequest<EventPartnerData.EventBuildOperationResp>("refuse", req);
            if (resp.State != 0)
            {
                Debug.Log($"<color=#c191ff>[EventPartner]{resp.State}: {resp.ErrorMessage}</color>");
            }
            else
            {
                for (int i = 0; i < _itemInfos.Count; i++)
                {
                    if (_itemInfos[i].PlayfabId == partnerId)
                    {
                        _itemInfos.RemoveAt(i);
                        break;
                    }
                }
                _eventPartnerData.Cache.ListInvitedBy = _eventPartnerData.Cache.ListInvitedBy
                    .Where(info => info.PlayfabId != partnerId).ToList();
                _eventPartnerData.RequestPartners.Remove(partnerId);
                _eventPartnerData.SaveData();
                scrollView.ReloadData();
            }
            
        }
        catch (System.Exception e)
        {
            Debug.Log("<color=#c191ff>[EventPartner]" + e.Message + "</color>");
        }
        
        // Unlike accept, only an empty list closes the panel here.
        if (_itemInfos.Count <= 0)
        {
            OnClickClose();
            HideBtn();
        }
    }
}

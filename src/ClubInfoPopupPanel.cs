/*
 * Shows a club's detail popup and lets the viewer manage its members. Awake finds the child
 * widgets by hierarchy path and subscribes to club state events. Start wires the buttons, fills
 * the header from the service's current ClubItemData, then awaits the member list and fills one of
 * two scroll lists, depending on whether the player has joined. Clicking a row stores it in
 * curSocialInfoItemData and opens a floating menu whose buttons depend on the viewer's role and
 * the member's role. Promote, demote and kick go through a popup, then update the service, the
 * stored row and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using game;
using GameCore;
using asap.core;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class ClubInfoPopupPanel : MonoBehaviour
{
    /// <summary>
    /// Resolved service that supplies the shown club (ClubItemData), the join and apply state, the
    /// viewer's memberRole, and the calls for details, apply, promote, demote and kick.
    /// </summary>
    private ClubService _socialData;

    private Button btn_close;
    private Button btn_mask;
    private Button btn_apply;
    private Button btn_apply_gray;
    private TMPro.TMP_Text text_name;
    private TMPro.TMP_Text text_desc;
    private TMPro.TMP_Text text_country;
    private TMPro.TMP_Text text_type;
    private TMPro.TMP_Text text_required;
    private ClubHead icon_club;
    private TMPro.TMP_Text text_people_num;
    private TMPro.TMP_Text text_club_trophy;
    private GameObject item;
    private PanelScroll scrollRect;

    private GameObject club_info;

    private GameObject club_apply;
    private GameObject item_apply;
    private PanelScroll scrollRect_apply;

    private GameObject more_tips;
    private Button more_buttonClose;
    private Button btn_demote;
    private Button btn_promote;
    private Button btn_leave;
    private Button btn_kickout;

    /// <summary>
    /// Row height, read from the joined-list template in Start and passed to both scroll lists.
    /// </summary>
    private float itemHigh;
    /// <summary>
    /// Cleared in OnDestroy so that Start, resuming after its await, skips ShowPanel when the panel
    /// was destroyed in the meantime.
    /// </summary>
    private bool isEnable = true;
    
    /// <summary>
    /// Every path must exist under this transform; Find returns null for a missing child, and the
    /// following GetComponent call then throws.
    /// </summary>
    private void Awake()
    {
        _socialData = GContext.container.Resolve<ClubService>();
        
        btn_close = this.transform.Find("btn_close").GetComponent<Button>();
        btn_mask = this.transform.Find("mask").GetComponent<Button>();
        
        btn_apply = this.transform.Find("root/club_apply/btn_apply/btn_green").GetComponent<Button>();
        btn_apply_gray = this.transform.Find("root/club_apply/btn_apply_gray/btn_green").GetComponent<Button>();
        text_name = this.transform.Find("root/text_title").GetComponent<TMPro.TMP_Text>();
        text_desc = this.transform.Find("root/description/text").GetComponent<TMPro.TMP_Text>();
        
        text_country = this.transform.Find("root/head/country/text").GetComponent<TMPro.TMP_Text>();
        text_type = this.transform.Find("root/head/type/text").GetComponent<TMPro.TMP_Text>();
        text_required = this.transform.Find("root/head/required/text").GetComponent<TMPro.TMP_Text>();
        icon_club = this.transform.Find("root/head/btn_head").GetComponent<ClubHead>();
        
        text_people_num = this.transform.Find("root/info/text_people_num").GetComponent<TMPro.TMP_Text>();
        text_club_trophy = this.transform.Find("root/info/text_club_trophy").GetComponent<TMPro.TMP_Text>();

        club_info = transform.Find("root/club_info").gameObject;
        club_apply = transform.Find("root/club_apply").gameObject;
        item = this.transform.Find("root/club_info/ScrollView/Viewport/Content/Item").gameObject;
        item_apply = this.transform.Find("root/club_apply/ScrollView/Viewport/Content/Item").gameObject;
        scrollRect = this.transform.Find("root/club_info/ScrollView").GetComponent<PanelScroll>();
        scrollRect_apply = this.transform.Find("root/club_apply/ScrollView").GetComponent<PanelScroll>();

        more_tips             = this.transform.Find("root/more_tips").gameObject;
        more_buttonClose = transform.Find("root/more_tips/ButtonClose").GetComponent<Button>();
        btn_demote         = this.transform.Find("root/more_tips/bg/btn_demote/btn_green_c").GetComponent<Button>();
        btn_promote         = this.transform.Find("root/more_tips/bg/btn_promote/btn_green_c").GetComponent<Button>();
        btn_leave         = this.transform.Find("root/more_tips/bg/btn_leave/btn_green_c").GetComponent<Button>();
        btn_kickout         = this.transform.Find("root/more_tips/bg/btn_kickout/btn_green_c").GetComponent<Button>();

        // AddTo ties the subscription to this GameObject, so it is disposed when the panel is
        // destroyed.
        GContext.OnEvent<ClubStateChangeEvent>().Subscribe(OnChangeJoinedState).AddTo(this);
    }

    async void Start()
    {
        more_buttonClose.onClick.AddListener(()=>
        {
            more_tips.SetActive(false);
        });
        btn_leave.onClick.AddListener(OnClickLeave);
        btn_kickout.onClick.AddListener(OnClickKickout);
        btn_demote.onClick.AddListener(OnClickDemote);
        btn_promote.onClick.AddListener(OnClickPromote);
        btn_close.onClick.AddListener(Close);
        btn_mask.onClick.AddListener(Close);
        btn_apply.onClick.AddListener(OnClickApply);
        btn_apply_gray.onClick.AddListener(()=> ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_44")));
        
        scrollRect.loop = false;
        // Read before the template is deactivated; this one height is used for both lists.
        itemHigh        = item.GetComponent<RectTransform>().sizeDelta.y;
        
        // Templates are hidden so they never appear as rows themselves; PanelScroll.Init receives
        // them as the row prefabs.
        item.SetActive(false);
        item_apply.SetActive(false);

        text_name.text           = _socialData.ClubItemData.name;
        // An empty or null description falls back to a localized placeholder text.
        text_desc.text           = string.IsNullOrEmpty(_socialData.ClubItemData.desc)? LocalizationMgr.GetText("UI_FishingSocialPanel_27"): _socialData.ClubItemData.desc;
        text_type.text           = LocalizationMgr.GetText(_socialData.ClubItemData.type.ToString());
        text_required.text       = _socialData.ClubItemData.required.ToString();
        // Shown as current over limit, e.g. 12 members of 30 gives "12/30".
        text_people_num.text = string.Format("{0}/{1}", _socialData.ClubItemData.memberCount, _socialData.ClubItemData.memberLimit);
        text_club_trophy.text    = _socialData.ClubItemData.trophy.ToString();
        icon_club.SetData(_socialData.ClubItemData.icon);

        var isJoined = _socialData.IsClubJoined();
        club_info.SetActive(isJoined);
        club_apply.SetActive(!isJoined);

        // Both apply buttons stay hidden until the details arrive; ShowPanel then shows exactly
        // one of them when the player has not joined.
        btn_apply.gameObject.SetActive(false);
        btn_apply_gray.gameObject.SetActive(false);
        // The second argument is true only when the viewer has not joined a club.
        data = await _socialData.GetClubDetails(_socialData.ClubItemData.id, !isJoined);
        if (isEnable)
        {
            ShowPanel();
        }
    }

    /// <summary>
    /// Re-reads the join state, sets the apply buttons, then marks and ranks each member row and
    /// builds the matching list.
    /// </summary>
    void ShowPanel()
    {
        var isJoined = _socialData.IsClubJoined();

        if (!isJoined)
        {
            btn_apply.gameObject.SetActive(!_socialData.ApplyState);
            btn_apply_gray.gameObject.SetActive(_socialData.ApplyState);
        }
        
        // Returns only after the apply buttons are set, so an empty member list still shows apply
        // or applied.
        if (data == null || data.Count == 0)
        {
            return;
        }

        // Row menus can be enabled only when the player has joined, the service's CanAccepted flag
        // is set, and the shown club is the player's own club.
        bool baseCanAccepted = isJoined && _socialData.CanAccepted && _socialData.ClubItemData.id == _socialData.myClubInfo.id;
        // 拿到自己的数据
        var userService = GContext.container.Resolve<IUserService>();
        for (int i = 0; i < data.Count; i++)
        {
            var canAccepted = baseCanAccepted;
            // The player's own row keeps the base flag. For other rows, a Vice may act only on
            // Elder or Member rows, and an Elder only on Member rows. Other viewer roles keep the
            // base flag.
            if (data[i].playFabId != userService.UserId)
            {
                // 判断权限
                if (_socialData.memberRole == EMemberRole.Vice)
                {
                    canAccepted &= (data[i].role == EMemberRole.Elder || data[i].role == EMemberRole.Member);
                }
                else if (_socialData.memberRole == EMemberRole.Elder)
                {
                    canAccepted &= data[i].role == EMemberRole.Member;
                }
            }

            data[i].showMore = canAccepted;
            // Rank is the 1-based position in the list returned by GetClubDetails, so the
            // service's order defines the ranking.
            data[i].rank = i + 1;
        }

        // Joined viewers get the club_info list; others get the apply list with its own template.
        // Both route row clicks to OnClickItem.
        if (isJoined)
        {
            scrollRect.Init<SocialInfoItem, SocialInfoItemData>(itemHigh, item, OnClickItem, data);
        }
        else
        {
            scrollRect_apply.Init<SocialInfoItem, SocialInfoItemData>(itemHigh, item_apply, OnClickItem, data);
        }
    }

    /// <summary>
    /// Linear scan of the loaded members by id. It is false before the details load and when the
    /// list is empty.
    /// </summary>
    public bool IsInClub(string playfabID)
    {
        if (data == null || data.Count < 1)
            return false;
        
        foreach (var item in data)
        {
            if (item.playFabId.Equals(playfabID))
                return true;
        }

        return false;
    }

    public void OnClickItem(SocialInfoItem memberItem)
    {
        // Stored for the leave, kick, promote and demote handlers, which all act on this row.
        curSocialInfoItemData = memberItem.data;
        // 拿到自己的数据
        var userService = GContext.container.Resolve<IUserService>();
        // The menu is moved to the clicked row's more button, so it opens next to that row.
        more_tips.transform.position = memberItem.btn_more.transform.position;
        more_tips.SetActive(true);
        // Leave is offered only on the viewer's own row.
        btn_leave.transform.parent.gameObject.SetActive(curSocialInfoItemData.playFabId == userService.UserId);
        // Kick starts allowed for every row except the viewer's own, then the viewer's role
        // narrows it. A Leader clicking an Elder gets kick, promote and demote. A Vice clicking
        // another Vice gets none of the three.
        bool canKickOut = curSocialInfoItemData.playFabId != userService.UserId;
        bool canPromote = false;
        bool canDemote = false;
        var role = curSocialInfoItemData.role;
        if (_socialData.memberRole == EMemberRole.Leader)
        {
            canDemote |= role == EMemberRole.Vice || role == EMemberRole.Elder;
            canPromote |= role == EMemberRole.Elder || role == EMemberRole.Member;
        }
        else if (_socialData.memberRole == EMemberRole.Vice)
        {
            canKickOut &= (role == EMemberRole.Elder || role == EMemberRole.Member);
            canDemote |= role == EMemberRole.Elder;
            canPromote |= role == EMemberRole.Member;
        }
        else if (_socialData.memberRole == EMemberRole.Elder)
        {
            canKickOut &= role == EMemberRole.Member;
        }

        //按钮态
        btn_kickout.transform.parent.gameObject.SetActive(canKickOut);
        btn_promote.transform.parent.gameObject.SetActive(canPromote);
        btn_demote.transform.parent.gameObject.SetActive(canDemote);
    }
    
    /// <summary>
    /// The level check uses the club's required value. The buttons are swapped before the await, so
    /// further clicks land on the gray button and only show its toast.
    /// </summary>
    public async void OnClickApply()
    {
        var playData = GContext.container.Resolve<PlayerData>();
        if (playData.lv < _socialData.ClubItemData.required)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_40"));
            return;
        }
        btn_apply.gameObject.SetActive(false);
        btn_apply_gray.gameObject.SetActive(true);
        await _socialData.ApplyClub(_socialData.ClubItemData.id);
    }

    private void OnChangeJoinedState(ClubStateChangeEvent stateData)
    {
        // A None state closes the popup.
        if (stateData.state == ClubState.None)
        {
            Close();
        }
    }

    async void OnClickLeave()
    {
        // The menu is hidden only after the quit notice popup has been shown.
        await UIManager.Instance.ShowUI(UITypes.ClubQuitNoticePopupPanel);
        more_tips.SetActive(false);
    }
    
    async void OnClickDemote()
    {
        // The menu is hidden first. The guard matches the demote rules in OnClickItem: only Vice
        // and Elder rows can be demoted.
        more_tips.SetActive(false);
        if (curSocialInfoItemData.role != EMemberRole.Vice && curSocialInfoItemData.role != EMemberRole.Elder)
        {
            return;
        }

        var view = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel)).GetComponent<NoticeConfirmPopupPanel>();
        // Holds the localized name of the member's current role, for the confirmation message.
        String roleStr = "";
        if (curSocialInfoItemData.role == EMemberRole.Vice)
        {
            roleStr = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_3");
        }
        else if (curSocialInfoItemData.role == EMemberRole.Elder)
        {
            roleStr = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_4");
        }
        // 拿到自己的数据
        var userService = GContext.container.Resolve<IUserService>();
        var playInfo = userService.GetPlayInfo(curSocialInfoItemData.playFabId);
        
        string content = LocalizationMgr.GetFormatTextValue("UI_ClubInfoPopupPanel_15", playInfo.name, roleStr);
        string title = LocalizationMgr.GetText("UI_ClubInfoPopupPanel_7");
        // Demote is passed as the popup's confirm callback.
        view.Init((int) ConfirmType.通用确认,title,content,null, Demote, null,
            LocalizationMgr.GetText("UI_COMMON_cancel"), LocalizationMgr.GetText("UI_COMMON_confirm"));
    }

    /// <summary>
    /// Both Vice and Elder go straight to Member. The service call is not awaited; the stored row
    /// is updated locally and the list is redrawn with Refresh.
    /// </summary>
    void Demote()
    {
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_82"));
        _socialData.Demote(curSocialInfoItemData.playFabId);
        curSocialInfoItemData.role = EMemberRole.Member;
        scrollRect.Refresh();
    }

    async void OnClickPromote()
    {
        more_tips.SetActive(false);
        if (curSocialInfoItemData.role != EMemberRole.Member && curSocialInfoItemData.role != EMemberRole.Elder)
        {
            return;
        }

        var panel = (await UIManager.Instance.ShowUI(UITypes.ClubPromotePopupPanel)).GetComponent<ClubPromotePopupPanel>();
        // Current Elder and Vice counts from the loaded list are passed to the promote popup along
        // with the member's row.
        int ElderNum = data.Count(x => x.role == EMemberRole.Elder);
        int ViceNum = data.Count(x => x.role == EMemberRole.Vice);

        panel.Init(Promote, curSocialInfoItemData, ElderNum, ViceNum);
    }

    /// <summary>
    /// Called back by the promote popup with the chosen role. Choosing the member's current role
    /// does nothing; e.g. a Member chosen as Elder is sent to the service, changed locally and
    /// redrawn.
    /// </summary>
    void Promote(EMemberRole role)
    {
        if (curSocialInfoItemData.role != role)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_82"));
            _socialData.Promote(curSocialInfoItemData.playFabId, role);
            curSocialInfoItemData.role = role;
            scrollRect.Refresh();
        }
    }

    async void OnClickKickout()
    {
        more_tips.SetActive(false);
        // The confirmation has an empty title and runs Kickout on confirm.
        var view = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel))
            .GetComponent<NoticeConfirmPopupPanel>();
        var content = LocalizationMgr.GetText("UI_FishingSocialPanel_34");
        view.Init((int) ConfirmType.通用确认, "", content, null, Kickout, null,
            LocalizationMgr.GetText("UI_COMMON_cancel"), LocalizationMgr.GetText("UI_COMMON_confirm"));
    }

    void Kickout()
    {
        // The header count is lowered locally and redrawn without waiting for the service.
        _socialData.ClubItemData.memberCount--;
        text_people_num.text = string.Format("{0}/{1}", _socialData.ClubItemData.memberCount, _socialData.ClubItemData.memberLimit);
        // After removal the ranks are renumbered. Removing rank 2 of 5 leaves ranks 1 to 4, so the
        // list is rebuilt with Init rather than Refresh.
        data.Remove(curSocialInfoItemData);
        for (int i = 0; i < data.Count; i++)
        {
            data[i].rank = i + 1;
        }
        scrollRect.Init<SocialInfoItem, SocialInfoItemData>(itemHigh, item, OnClickItem, data);
        // The removed row is still held in curSocialInfoItemData, so its id and name stay
        // available for the service call and the toast.
        _socialData.Kickout(curSocialInfoItemData.playFabId);
        var playInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(curSocialInfoItemData.playFabId);
        ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_73", playInfo.name));
    }

    void Close()
    {
        // Destroying the panel through UIManager triggers OnDestroy and ends the event
        // subscription.
        UIManager.Instance.DestroyUI(UITypes.ClubInfoPopupPanel);
    }

    private void OnDestroy()
    {
        isEnable = false;
    }

    /// <summary>
    /// Null until GetClubDetails returns. ShowPanel, IsInClub, OnClickPromote and Kickout all read
    /// it, and Kickout also changes it.
    /// </summary>
    private List<SocialInfoItemData> data;
    /// <summary>
    /// The row last clicked in either list, set by OnClickItem.
    /// </summary>
    private SocialInfoItemData           curSocialInfoItemData;
    private int                          dataCount;
}

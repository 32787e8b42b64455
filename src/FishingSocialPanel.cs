/*
 * Hosts the social screen with three tabs: club at index 0, friends at 1 and leaderboard at 2,
 * each tab pairing a Toggle with a selected-marker object. Start hides every section, wires the
 * toggles, and opens the tab chosen by ClubService.OpenPanelType. It then asks the service for the
 * player's club and shows any unread club event popup once. Club membership events swap between
 * the application and joined views, and friend-list events refresh the friends scroll.
 * Subscriptions are tied to BasePanel's disposables, and disabling the panel publishes an event to
 * restart the home UI.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using asap.core;
using DG.Tweening;
using game;
using GameCore;
using Newtonsoft.Json;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FishingSocialPanel : BasePanel
{
    ClubService _socialData;
    private List<Toggle> toggleList = new List<Toggle>();
    private List<GameObject> selected_tab = new List<GameObject>();
    public Button btn_close;
    SocialFriends friends;
    SocialLeadboard leaderboard;
    GameObject clubOb;
    SocialClubApplication clubApplication;
    SocialClubJoined clubJoined;

    void Awake()
    {
        _socialData = GContext.container.Resolve<ClubService>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        // Fills both lists in tab order, so list index i corresponds to the child objects numbered
        // i+1.
        for (int i = 1; i <= 3; i++)
        {
            toggleList.Add(transform.Find(string.Format("root/tab/text_tab{0}", i)).GetComponent<Toggle>());
            selected_tab.Add(transform.Find(string.Format("root/tab/selected_tab{0}", i)).gameObject);
        }

        friends = transform.Find("root/friends").GetComponent<SocialFriends>();
        // InitUI runs in Awake so the friends view is set up before Start hides it and OnToggle
        // may show it.
        friends.InitUI();
        leaderboard = transform.Find("root/leaderboard").GetComponent<SocialLeadboard>();
        clubOb = transform.Find("root/club").gameObject;
        clubApplication = transform.Find("root/club/club_application").GetComponent<SocialClubApplication>();
        clubJoined = transform.Find("root/club/club_joined").GetComponent<SocialClubJoined>();

        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("FishingSocialPanel","","");
    }

    protected override void Start()
    {
        GContext.container.Resolve<IChatService>().LoginRTM(5);

        base.Start();
        // AddTo(disposables) ties these subscriptions to the panel's disposables instead of
        // leaving them active after it goes away.
        GContext.OnEvent<ClubStateChangeEvent>().Subscribe(OnChangeJoinedState).AddTo(disposables);
        GContext.OnEvent<SocialFriendListChangedData>().Subscribe(OnChangeFriendListData).AddTo(disposables);
        clubOb.gameObject.SetActive(false);
        friends.gameObject.SetActive(false);
        leaderboard.gameObject.SetActive(false);
        // Closing also destroys the friend search panel, so it does not outlive the social screen.
        this.btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingSocialFriendSearchPanel);
            UIManager.Instance.DestroyUI(UITypes.FishingSocialPanel);
        });
        selected_tab[0].SetActive(false);
        selected_tab[1].SetActive(false);
        selected_tab[2].SetActive(false);

        // Listeners are attached before OnToggle runs, so setting isOn there also drives these
        // handlers.
        toggleList[0].onValueChanged.AddListener(OnToggleClub);
        toggleList[1].onValueChanged.AddListener(OnToggleFriends);
        toggleList[2].onValueChanged.AddListener(OnToggleLeaderboard);
        OnToggle();
        _socialData.GetSelfClub();
        _socialData.SetOpenClubRed();
        EventPopupData popup = GContext.container.Resolve<ClubService>().eventPopupDataClub;
        // IsRead is set before the popup is handled, so reopening the panel does not show the same
        // event again.
        if (popup != null && popup.IsRead == false)
        {
            popup.IsRead = true;
            _socialData.ReadClubEvent();

            switch (popup.redirectID)
            {
                case 1:
                    KickedOut();
                    break;
                case 2:
                    KickedOutMaster();
                    break;
                case 3:
                    // Redirect IDs 3 and 4 both go to Promote, which ignores the content string
                    // and leaves the display to ClubService.ShowPromote.
                    Promote(popup.content);
                    break;
                case 4:
                    Promote(popup.content);
                    break;
                default:
                    break;
            }
        }
    }

    #region 踢人提示
    private void KickedOut()
    {
        string a = LocalizationMgr.GetText("UI_FishingSocialPanel_35");
        ShowTips(a);
    }

    private void KickedOutMaster()
    {
        string a = LocalizationMgr.GetText("UI_FishingSocialPanel_36");
        ShowTips(a);
    }

    private void BeenAppointed()
    {
        string a = LocalizationMgr.GetText("UI_FishingSocialPanel_37");
        ShowTips(a);
    }

    /// <summary>
    /// 晋升操作
    /// </summary>
    private void Promote(string content)
    {
        _socialData.ShowPromote();
    }

    async private void ShowTips(string info)
    {
        var prefab = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        NoticeConfirmPopupPanel noticeConfirmPopup = prefab.GetComponent<NoticeConfirmPopupPanel>();
        // Only the message text is supplied; the other arguments are left null or empty.
        noticeConfirmPopup.Init(1, "", info, null, null, null, "", "");
    }
    #endregion
    /// <summary>
    /// 单开红点界面跳转
    /// </summary>
    void OnToggle()
    {
        // OpenPanelType 2 selects the leaderboard, 1 selects friends, and any other value falls
        // through to the club tab.
        if (_socialData.OpenPanelType == 2)
        {
            selected_tab[2].SetActive(true);
            toggleList[2].isOn = true;
            // The handler is also called directly because the isOn setter does not notify when the
            // toggle is already on.
            OnToggleLeaderboard(true);
            return;
        }

        if (_socialData.OpenPanelType == 1)
        {
            selected_tab[1].SetActive(true);
            toggleList[1].isOn = true;
            OnToggleFriends(true);
            return;
        }

        selected_tab[0].SetActive(true);
        toggleList[0].isOn = true;
        OnToggleClub(true);
    }

    /// <summary>
    /// 按钮切换-俱乐部
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleClub(bool isOn)
    {
        selected_tab[0].SetActive(isOn);
        clubOb.gameObject.SetActive(isOn);
        if (isOn)
        {
            // Exactly one of the two club views is shown, chosen by the service's current join
            // state.
            clubApplication.gameObject.SetActive(!_socialData.IsClubJoined());
            clubJoined.gameObject.SetActive(_socialData.IsClubJoined());

        }
    }

    /// <summary>
    /// 按钮切换-好友
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleFriends(bool isOn)
    {
        friends.gameObject.SetActive(isOn);
        selected_tab[1].SetActive(isOn);
    }

    /// <summary>
    /// 按钮切换-排行
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleLeaderboard(bool isOn)
    {
        leaderboard.gameObject.SetActive(isOn);
        selected_tab[2].SetActive(isOn);
    }

    void OnChangeFriendListData(SocialFriendListChangedData data)
    {
        if (this.friends == null) return;
        friends.SetScroll();
    }

    /// <summary>
    /// 改变社交状态
    /// </summary>
    /// <param name="stateData"></param>
    private void OnChangeJoinedState(ClubStateChangeEvent stateData)
    {
        switch (stateData.state)
        {
            // NO_JOINED rechecks the service rather than forcing a view, while APPLICATION and
            // JOINED set the views directly and any other state hides both.
            case ClubState.NO_JOINED:
                clubApplication.gameObject.SetActive(!_socialData.IsClubJoined());
                clubJoined.gameObject.SetActive(_socialData.IsClubJoined());
                break;
            case ClubState.APPLICATION:
                clubApplication.gameObject.SetActive(true);
                clubJoined.gameObject.SetActive(false);
                break;
            case ClubState.JOINED:
                clubApplication.gameObject.SetActive(false);
                clubJoined.gameObject.SetActive(true);
                break;
            default:
                clubApplication.gameObject.SetActive(false);
                clubJoined.gameObject.SetActive(false);
                break;
        }
    }

    private void OnDisable()
    {
        // Runs on every disable, including the one just before destruction, so the home UI restart
        // fires whenever this panel closes.
        GContext.Publish(new RestartShowHomeUIEvent());
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}

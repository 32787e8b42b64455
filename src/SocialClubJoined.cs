/*
 * Drives the panel for the club the player has joined. Awake caches child widgets by hierarchy
 * path and Start wires the button handlers. Each OnEnable refreshes the header, the daily sign-in
 * and help-request countdowns, and the chat list drawn from the chat service's group chat. New
 * messages past cursorId are appended to chatContent, while an event flagged nextContent adds
 * older messages below lastId under NextContent. Every row is a clone of a template, tracked in
 * chatItemList so that InitData can destroy the rows when the club id changes; event subscriptions
 * live from OnEnable to OnDisable.
 */
using System;
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;
using DG.Tweening;
using Microsoft.AspNetCore.SignalR.Client;
using TMPro;
using game;
using UniRx;

public class SocialClubJoined : MonoBehaviour
{
    /// <summary>
    /// Resolved from GContext.container in Awake; every later method assumes all three are set.
    /// </summary>
    ClubService           _socialData;
    game.IChatService     _chatService;
    IUserService          userService;

    /// <summary>
    /// Club id last shown by this panel; OnEnable compares it with myClubInfo.id to decide whether
    /// the existing chat rows belong to another club and must be cleared.
    /// </summary>
    public ulong id { get; set; }

    private ClubHead clubHead;

    private GameObject sign_cd;

    private TMP_Text text_sign_cd;

    private Button btn_sign_cd;

    public Button btn_sign;

    public Button btn_more;

    public TMP_Text text_name;

    public Image icon_club;

    public TMP_Text text_people_num;

    public TMP_Text text_club_trophy;

    public TMP_Text text_people_online;

    public GameObject more_tips;

    private Button btn_more_close;

    public Button btn_details;

    public Button btn_apply;

    public Button btn_settings;

    public Button btn_search;

    public Button btn_leave;

    private GameObject chatEmpty;

    private ScrollRect scrollRect;

    private RectTransform chatContent;

    private RectTransform NextContent;

    private GameObject prompted;

    private GameObject prompted_like;

    private GameObject dialogue_left;

    private GameObject dialogue_right;

    private GameObject dialogue_emoji_left;

    private GameObject dialogue_emoji_right;

    private GameObject dialogue_help_left;

    private GameObject dialogue_help_right;

    private TMP_InputField InputField_chat;

    private Button btn_help;

    private Button btn_help_gray;

    private TMP_Text text_time_help_gray;

    private Button btn_send;

    private Button btn_emoji;

    private GameObject emojio_tips;

    /// <summary>
    /// Every instantiated chat row, added by ChatItemAdd and destroyed by InitData.
    /// </summary>
    List<GameObject> chatItemList = new List<GameObject>();

    /// <summary>
    /// disposable holds the ClubSttingUpdateEvent subscription and chatDisposable the
    /// ChatChangeEvent one; SetOnLineCount also treats a non-null chatDisposable as a sign that the
    /// panel has not been disabled since it started.
    /// </summary>
    protected   IDisposable disposable;
    private     IDisposable chatDisposable;
    /// <summary>
    /// Group chat lastId recorded when the last older page was requested; NextChatChangeEvent adds
    /// only messages whose cursorId is below it.
    /// </summary>
    private     long        lastId;
    /// <summary>
    /// Highest cursorId appended so far; AddChatChangeEvent ignores messages at or below it, so
    /// re-sent lists add no duplicate rows.
    /// </summary>
    private     long        cursorId = 0;
    /// <summary>
    /// Sender of the last appended message when SetChatItem returned true for it, otherwise -1; the
    /// next message is compared with it to decide grouping.
    /// </summary>
    private     long        cursorUserID = -1;

    /// <summary>
    /// Grouping flag read by the row Init calls while SetChatItem builds a row, so it must be set
    /// before SetChatItem is called.
    /// </summary>
    private bool isSame = false;
    /// <summary>
    /// Gate that allows at most one NextPage request per second.
    /// </summary>
    private bool canNextpage = true;

    /// <summary>
    /// Looks up children by fixed paths, so renaming or moving a child in the prefab makes that
    /// line throw. The chat templates found under Content are later cloned with Instantiate.
    /// </summary>
    private void Awake()
    {
        userService   = GContext.container.Resolve<IUserService>();
        _socialData = GContext.container.Resolve<ClubService>();
        _chatService  = GContext.container.Resolve<game.IChatService>();

        clubHead = transform.Find("head/btn_head").GetComponent<ClubHead>();

        sign_cd     = transform.Find("head/sign_cd").gameObject;
        text_sign_cd= transform.Find("head/sign_cd/text_time").GetComponent<TMP_Text>();
        btn_sign_cd = transform.Find("head/sign_cd/btn_sign/btn_green_c").GetComponent<Button>();
        btn_sign        = transform.Find("head/btn_sign/btn_green_c").GetComponent<Button>();
        btn_more        = transform.Find("head/text_name/btn_more").GetComponent<Button>();
        text_name       = transform.Find("head/text_name").GetComponent<TMP_Text>();
        icon_club   = transform.Find("head/btn_head/icon_head").GetComponent<Image>();
        text_people_num = transform.Find("head/info/text_people_num").GetComponent<TMP_Text>();
        text_club_trophy = transform.Find("head/info/text_club_trophy").GetComponent<TMP_Text>();
        text_people_online = transform.Find("head/info/text_people_online").GetComponent<TMP_Text>();
        //more
        more_tips       = transform.Find("more_tips").gameObject;
        btn_more_close  = transform.Find("more_tips/ButtonClose").GetComponent<Button>();
        btn_details     = transform.Find("more_tips/bg/btn_details").GetComponent<Button>();
        btn_apply       = transform.Find("more_tips/bg/btn_apply").GetComponent<Button>();
        btn_settings    = transform.Find("more_tips/bg/btn_setting").GetComponent<Button>();
        btn_search      = transform.Find("more_tips/bg/btn_search").GetComponent<Button>();
        btn_leave       = transform.Find("more_tips/bg/btn_leave").GetComponent<Button>();
        // chat
        chatEmpty       = transform.Find("chat/empty").gameObject;
        scrollRect      = transform.Find("chat/ScrollView").GetComponent<ScrollRect>();
        chatContent     = transform.Find("chat/ScrollView/Viewport/Content").GetComponent<RectTransform>();
        NextContent     = transform.Find("chat/ScrollView/Viewport/Content/NextContent").GetComponent<RectTransform>();
        prompted        = transform.Find("chat/ScrollView/Viewport/Content/prompted").gameObject;
        prompted_like   = transform.Find("chat/ScrollView/Viewport/Content/prompted_like").gameObject;
        dialogue_left   = transform.Find("chat/ScrollView/Viewport/Content/dialogue_left").gameObject;
        dialogue_emoji_left = transform.Find("chat/ScrollView/Viewport/Content/dialogue_emoji_left").gameObject;
        dialogue_emoji_right = transform.Find("chat/ScrollView/Viewport/Content/dialogue_emoji_right").gameObject;
        dialogue_right  = transform.Find("chat/ScrollView/Viewport/Content/dialogue_right").gameObject;
        dialogue_help_left  = transform.Find("chat/ScrollView/Viewport/Content/dialogue_help_left").gameObject;
        dialogue_help_right  = transform.Find("chat/ScrollView/Viewport/Content/dialogue_help_right").gameObject;
        InputField_chat = transform.Find("InputField_chat").GetComponent<TMP_InputField>();
        btn_help     = transform.Find("btn_help").GetComponent<Button>();
        btn_help_gray     = transform.Find("btn_help_gray").GetComponent<Button>();
        text_time_help_gray   = transform.Find("btn_help_gray/text_time").GetComponent<TMP_Text>();
        btn_send        = transform.Find("btn_send").GetComponent<Button>();
        btn_emoji     = transform.Find("btn_emoji").GetComponent<Button>();
        emojio_tips = transform.Find("emoji_tips").gameObject;
    }

    /// <summary>
    /// Listeners are added here once, not in OnEnable, so re-enabling the panel does not stack
    /// handlers.
    /// </summary>
    private void Start()
    {
        btn_sign.onClick.AddListener(OnSign);
        btn_sign_cd.onClick.AddListener(OnSignCD);
        btn_more.onClick.AddListener(OnMore);
        btn_details.onClick.AddListener(OnDetails);
        btn_apply.onClick.AddListener(OnApply);
        btn_settings.onClick.AddListener(OnSettings);
        btn_search.onClick.AddListener(OnSearch);
        btn_leave.onClick.AddListener(OnLeave);
        btn_emoji.onClick.AddListener(OnClickEmoji);
        btn_send.onClick.AddListener(Send);
        scrollRect.onValueChanged.AddListener(OnValueChanged);
        btn_more_close.onClick.AddListener(() =>
        {
            more_tips.SetActive(false);
        });
        btn_help.onClick.AddListener(SendHelpEnergy);
        btn_help_gray.onClick.AddListener(ClickHelpEnergyGray);
    }

    /// <summary>
    /// The header and chat refresh only when myClubInfo exists, but the subscriptions and the
    /// hidden more_tips are set up on every enable.
    /// </summary>
    void OnEnable()
    {
        if (_socialData.myClubInfo != null)
        {
            _socialData.RefreshLureDonate();
            // Resets the content pivot to the top before any rows are appended.
            SetChatContent(false);
            // InitData runs before id is overwritten; once id has been set, comparing against the
            // new id would never detect a club change.
            if (id != _socialData.myClubInfo.id)
            {
                InitData();
            }
            id = _socialData.myClubInfo.id;
            btn_apply.gameObject.SetActive(_socialData.CanAccepted);
            btn_settings.gameObject.SetActive(_socialData.CanSetting);

            text_name.text       = _socialData.myClubInfo.clubSettingData.clubName;
            text_people_num.text = $"{_socialData.myClubInfo.curMembers}/{_socialData.myClubInfo.maxMembers}";
            text_club_trophy.text = _socialData.myClubInfo.points.ToString();
            SetSignCD();
            SetHelpCD();

            clubHead.SetData(_socialData.myClubInfo.clubSettingData.icon);
            
            SetOnLineCount();
            // Only members allowed to accept applications fetch the apply list; for all others the
            // ApplyList red point is cleared.
            if (_socialData.CanAccepted)
            {
                GContext.container.Resolve<ClubService>().GetApplyList();
            }
            else
            {
                RedPointManager.Instance.SetRedPointState("ApplyList",false);
            }

            // Called with no event, so push is false and the view scrolls to the newest message
            // after the append.
            ChatChangeEvent();
        }
        chatDisposable = GContext.OnEvent<ChatChangeEvent>()
            .Subscribe(ChatChangeEvent);

        disposable = GContext.OnEvent<ClubSttingUpdateEvent>()
            .Subscribe(ClubSttingUpdate);

        more_tips.SetActive(false);
    }

    /// <summary>
    /// Compares only the DayOfYear of signTime and now. When signTime is null the comparison is
    /// false, so the sign button shows and the countdown stays hidden.
    /// </summary>
    private void SetSignCD()
    {
        var now = ZZTimeHelper.UtcNow().UtcNowOffset();
        btn_sign.gameObject.SetActive(!(_socialData.signTime?.DayOfYear==now.DayOfYear));
        sign_cd.SetActive(_socialData.signTime?.DayOfYear == now.DayOfYear);
        if (_socialData.signTime?.DayOfYear == now.DayOfYear)
        {
            StartTimer();
        }
    }

    /// <summary>
    /// Counts down to the next midnight of the offset clock. For example, at 22:30:15 it shows 0
    /// days, 1 hour, 29 minutes, 45 seconds. The loop ends when the component is destroyed or its
    /// enabled flag is false, or once the span turns negative, when SetSignCD re-evaluates the
    /// buttons. It runs as async void and nobody awaits it.
    /// </summary>
    private async void StartTimer()
    {
        var now      = ZZTimeHelper.UtcNow().UtcNowOffset().Date;
        var nextDay  = now.AddDays(1);
        var timeSpan = nextDay - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_sign_cd.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
        while(true)
        {
            await Awaiters.Seconds(1);
            if (this == null || !this.enabled)
            {
                break;
            }
            timeSpan = nextDay - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_sign_cd.text = ConvertTools.ConvertTime2(timeSpan.Days,timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            if (timeSpan.TotalSeconds<0)
            {
                SetSignCD();
                break;
            }
        }
    }

    /// <summary>
    /// The help request is on cooldown while ClubLureRequestCDEnd is at or after now; the gray
    /// button and its timer replace the normal one during that time.
    /// </summary>
    private void SetHelpCD()
    {
        bool is_cd = _socialData.ClubLureRequestCDEnd >= ZZTimeHelper.UtcNow().UtcNowOffset();
        btn_help.gameObject.SetActive(!is_cd);
        btn_help_gray.gameObject.SetActive(is_cd);
        if (is_cd)
        {
            StartHelpTimer();
        }
    }
    
    /// <summary>
    /// Same loop pattern as StartTimer, but it counts toward ClubLureRequestCDEnd and calls
    /// SetHelpCD once the span turns negative.
    /// </summary>
    private async void StartHelpTimer()
    {
        var timeSpan = _socialData.ClubLureRequestCDEnd - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_time_help_gray.text = ConvertTools.ConvertTime2(timeSpan);
        while(true)
        {
            await Awaiters.Seconds(1);
            if (this == null || !this.enabled)
            {
                break;
            }
            timeSpan = _socialData.ClubLureRequestCDEnd - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time_help_gray.text = ConvertTools.ConvertTime2(timeSpan);
            if (timeSpan.TotalSeconds<0)
            {
                SetHelpCD();
                break;
            }
        }
    }

    /// <summary>
    /// Clears the rows and resets the paging cursors, so the next ChatChangeEvent appends the whole
    /// message list again from cursorId 0.
    /// </summary>
    private void InitData()
    {
        for (int i = 0; i < chatItemList.Count; i++)
        {
            Destroy(chatItemList[i]);
        }
        chatItemList.Clear();
        lastId        = 0;
        cursorId      = 0;
        cursorUserID  = 0;
        isSame        = false;
        canNextpage   = true;
    }


    /// <summary>
    /// Shows "1" until the service answers, then writes the count only if chatDisposable is set
    /// when the await resumes.
    /// </summary>
    private async void SetOnLineCount()
    {
        text_people_online.text = "1";
        var count = await _socialData.GetOnlineUsers();
        if (chatDisposable != null)
        {
            text_people_online.text = count.ToString();
        }
    }

    private void OnClickEmoji()
    {
        emojio_tips.SetActive(!emojio_tips.activeSelf);
    }

    /// <summary>
    /// SetSignCD runs right after the ClubSingin call and is not awaited, so it reads whatever
    /// signTime holds at that moment.
    /// </summary>
    private  void OnSign()
    {
        _socialData.ClubSingin();
        SetSignCD();
    }

    // 点击求助灰色按钮
    private void ClickHelpEnergyGray()
    {
        // Shows the time left until ClubLureRequestCDEnd in a toast, formatted through the
        // UI_ToastPanel_70 text.
        var now = ZZTimeHelper.UtcNow().UtcNowOffset();
        var timeSpan = _socialData.ClubLureRequestCDEnd - now;
        ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_70",new object[] {ConvertTools.ConvertTime2(timeSpan)}));
    }
    
    /// <summary>
    /// The button is disabled during the request to block repeated clicks. The cooldown display
    /// refreshes only on success, and the button is re-enabled either way.
    /// </summary>
    private  async void SendHelpEnergy()
    {
        btn_help.enabled = false;
        bool is_success = await _socialData.SendHelpEnergy();
        if (is_success)
        {
            SetHelpCD();
        }
        btn_help.enabled = true;
    }

    private void OnSignCD()
    {
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_1"));
    }

    private void OnMore()
    {
        more_tips.SetActive(true);
    }

    /// <summary>
    /// Copies the current club info into a ClubItemData stored on the service before the popup
    /// opens; the setting type goes through byte on its way to EClubType.
    /// </summary>
    private async void OnDetails()
    {
        more_tips.SetActive(false);
        ClubItemData clubItemData = new ClubItemData();
        clubItemData.name    = _socialData.myClubInfo.clubSettingData.clubName;
        clubItemData.id      = _socialData.myClubInfo.id;
        clubItemData.icon    = _socialData.myClubInfo.clubSettingData.icon;
        clubItemData.desc    = _socialData.myClubInfo.clubSettingData.description;
        clubItemData.trophy  = _socialData.myClubInfo.points;
        clubItemData.memberCount = _socialData.myClubInfo.curMembers;
        clubItemData.memberLimit =  _socialData.myClubInfo.maxMembers;
        clubItemData.type        =  (EClubType)(byte) _socialData.myClubInfo.clubSettingData.type;
        clubItemData.required    =  _socialData.myClubInfo.clubSettingData.gradeReq;
        _socialData.ClubItemData = clubItemData;
        await UIManager.Instance.ShowUI(UITypes.ClubInfoPopupPanel);
    }

    private async void OnApply()
    {
        more_tips.SetActive(false);
        await UIManager.Instance.ShowUI(UITypes.ClubApplyPopupPanel);
    }

    private async void OnSettings()
    {
        more_tips.SetActive(false);
        await UIManager.Instance.ShowUI(UITypes.ClubCreatePopupPanel);
    }

    /// <summary>
    /// Publishes a state change instead of opening a popup, leaving the switch to the search view
    /// to whoever handles ClubStateChangeEvent.
    /// </summary>
    private void OnSearch()
    {
        more_tips.SetActive(false);
        GContext.Publish<ClubStateChangeEvent>(new ClubStateChangeEvent() {state = ClubState.Search});
    }

    private async void OnLeave()
    {
        more_tips.SetActive(false);
        await UIManager.Instance.ShowUI(UITypes.ClubQuitNoticePopupPanel);
    }

    /// <summary>
    /// Reapplies only the header text and icon; the apply/settings buttons and the online count are
    /// not refreshed here.
    /// </summary>
    private void ClubSttingUpdate(ClubSttingUpdateEvent data)
    {
        text_name.text       = _socialData.myClubInfo.clubSettingData.clubName;
        text_people_num.text = $"{_socialData.myClubInfo.curMembers}/{_socialData.myClubInfo.maxMembers}";
        text_club_trophy.text = _socialData.myClubInfo.points.ToString();
        clubHead.SetData(_socialData.myClubInfo.clubSettingData.icon);
    }

    /// <summary>
    /// Only a null or empty field is rejected, so whitespace-only text is handed to the service.
    /// The input is cleared right after the send call.
    /// </summary>
    private void Send()
    {
        if (string.IsNullOrEmpty(InputField_chat.text))
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_32"));
            return;
        }

        _chatService.SendTxTMessage(InputField_chat.text);
        InputField_chat.text = "";
    }

    /// <summary>
    /// A missing group chat or an empty list shows the empty placeholder and hides the scroll view.
    /// Otherwise an event with nextContent set adds an older page, and any other call appends new
    /// messages with the event's push flag (false when the event is null).
    /// </summary>
    private void ChatChangeEvent(ChatChangeEvent chatChangeEvent = null)
    {
        var groupChatData = _chatService.GetGroupChat();
        List<ChatMessage> messageList = null;
        if (groupChatData != null)
        {
            messageList = groupChatData.messageList;
        }

        if (messageList == null || messageList.Count == 0)
        {
            chatEmpty.SetActive(true);
            scrollRect.gameObject.SetActive(false);
            return;
        }

        chatEmpty.SetActive(false);
        scrollRect.gameObject.SetActive(true);

        if (chatChangeEvent?.nextContent == true)
        {
            NextChatChangeEvent(messageList);
            return;
        }
        AddChatChangeEvent(messageList,chatChangeEvent!=null&&chatChangeEvent.push);
    }

    /// <summary>
    /// Proceeds only if messageList[0] is below lastId. It walks backward from the end and adds
    /// each message below lastId under NextContent. A row is grouped with messageList[i - 1] only
    /// when that message parses as Text or Emoji from the same sender, and the message at index 0
    /// is never grouped.
    /// </summary>
    private void NextChatChangeEvent(List<ChatMessage> messageList)
    {
        if (messageList[0].cursorId< lastId)
        {
            SetChatContent(true);
            for (int i = messageList.Count - 1; i >= 0; i--)
            {
                if (messageList[i].cursorId < lastId)
                {
                    isSame = false;
                    if (i > 0)
                    {
                        var parseChat = _chatService.ParseChat(messageList[i - 1].message);
                        int typeInteger;
                        if (parseChat.Length == 3)
                            int.TryParse(parseChat[1], out typeInteger);
                        else
                            int.TryParse(parseChat[0], out typeInteger);
                        var type = (ChatType)typeInteger;
                        if (type == ChatType.Text || type == ChatType.Emoji)
                        {
                            isSame = messageList[i].fromUid == messageList[i - 1].fromUid;
                        }
                    }
                    SetChatItem(messageList[i], NextContent);
                }
            }
        }
    }

    /// <summary>
    /// Switches the content pivot between top (up false) and bottom (up true), shifting
    /// anchoredPosition by the height so the content stays in place. For example, with height 800
    /// and y 200 at the top pivot, moving to the bottom pivot gives y -600. With the bottom pivot,
    /// growth extends the top edge, so rows already on screen stay put while older rows are added.
    /// </summary>
    private void SetChatContent(bool up)
    {
        var position = chatContent.anchoredPosition;
        var height = chatContent.rect.height;
        var pivot = chatContent.pivot;
        if (up && pivot.y > 0.5f)
        {
            chatContent.pivot = new Vector2(0, 0);
            chatContent.anchoredPosition = new Vector2(0, position.y - height);
        }
        else if(!up && pivot.y < 0.5f)
        {
            chatContent.pivot = new Vector2(0, 1);
            chatContent.anchoredPosition = new Vector2(0, position.y + height);
        }
    }

    /// <summary>
    /// Takes the last element as the newest message and does nothing unless it is past cursorId.
    /// For senders A, A, B with text rows, isSame comes out false, true, false, because the
    /// previous row's sender is kept in cursorUserID. Unless push is set, it waits one frame for
    /// layout and then scrolls to the bottom (0).
    /// </summary>
    private async void AddChatChangeEvent(List<ChatMessage> messageList,bool push)
    {
        if (messageList[messageList.Count - 1].cursorId > cursorId)
        {
            SetChatContent(false);
            for (int i = 0; i < messageList.Count; i++)
            {
                if (messageList[i].cursorId > cursorId)
                {
                    isSame = messageList[i].fromUid == cursorUserID;
                    isSame = SetChatItem(messageList[i], chatContent);
                    cursorId = messageList[i].cursorId;
                    if (isSame)
                    {
                        cursorUserID = messageList[i].fromUid;
                    }
                    else
                    {
                        cursorUserID = -1;
                    }
                }
            }

            if (!push)
            {
                await Observable.NextFrame();
                scrollRect.verticalNormalizedPosition = 0f;
            }
        }
    }

    /// <summary>
    /// Fires when the view reaches the top (normalized position 1). A page is requested only if the
    /// group chat's lastId differs from the one last requested and the one-second gate is open.
    /// </summary>
    private void OnValueChanged(Vector2 vector2)
    {
        if (scrollRect.verticalNormalizedPosition >= 1)
        {
            var groupChat = _chatService.GetGroupChat();
            if (groupChat != null && lastId != groupChat.lastId && canNextpage)
            {
                canNextpage = false;
                lastId = groupChat.lastId;
                SetCanNextPage();
            }
        }
    }

    /// <summary>
    /// Reopens the gate after one second whether or not the page has arrived.
    /// </summary>
    private async void SetCanNextPage()
    {
        _chatService.NextPage();
        await Awaiters.Seconds(1);
        canNextpage = true;
    }

    /// <summary>
    /// Builds one row and returns true only for Text and Emoji rows that were drawn; that result
    /// decides whether the next message can be grouped with this one. A three-part parse is sender,
    /// type, text, and any other is type, text. A missing userID falls back to the first part only
    /// in the three-part case.
    /// </summary>
    private bool SetChatItem(ChatMessage chatMessage, Transform content)
    {
        string userID       = _socialData.internalIdToPlayerId.GetValueOrDefault(chatMessage.fromUid);
        string message      = chatMessage.message;
        // mtime is taken as milliseconds since the Unix epoch and converted to local time.
        DateTime timeSpan   = DateTimeOffset.FromUnixTimeMilliseconds(chatMessage.mtime).DateTime.ToLocalTime();
        var parseChat       = _chatService.ParseChat(message);
        int typeInteger;
        string sendMessage;
        if (parseChat.Length == 3)
        {
            if (string.IsNullOrEmpty(userID))
            {
                userID = parseChat[0];
            }
            // A failed TryParse leaves typeInteger at 0, which is then cast to ChatType.
            int.TryParse(parseChat[1], out typeInteger);
            sendMessage = parseChat[2];
        }
        else
        {
            int.TryParse(parseChat[0], out typeInteger);
            sendMessage = parseChat[1];
        }

        var type = (ChatType)typeInteger;
        var result = true;
        // An empty payload adds no row and breaks grouping for the next message.
        if (string.IsNullOrEmpty(sendMessage))
        {
            return false;
        }

        switch (type)
        {
            case ChatType.Text:
                if (string.IsNullOrEmpty(userID))
                {
                    Debug.Log($"chatMessage.fromUid ==> internalId : {chatMessage.fromUid} chatMessage.message {chatMessage.message} Not");
                    return false;
                }
                SetDialogue(userID, sendMessage, timeSpan,content);
                break;
            case ChatType.System:
                SetPrompted(sendMessage,content);
                result = false;
                break;
            case ChatType.System2:
                SetPromptedLike(chatMessage.cursorId, sendMessage,content);
                result = false;
                break;
            case ChatType.Emoji:
                if (string.IsNullOrEmpty(userID))
                {
                    Debug.Log($"chatMessage.fromUid ==> internalId : {chatMessage.fromUid} chatMessage.message {chatMessage.message} Not");
                    return false;
                }
                SetEmoji(userID, sendMessage, timeSpan,content);
                break;
            case ChatType.HelpEnergy:
                if (string.IsNullOrEmpty(userID))
                {
                    Debug.Log($"chatMessage.fromUid ==> internalId : {chatMessage.fromUid} chatMessage.message {chatMessage.message} Not");
                    return false;
                }
                // Help rows are drawn only while younger than ClubLureRequestCd + 24 hours. For
                // example, with a cd of 8 a 30-hour-old request shows and a 40-hour-old one is
                // skipped. They never group the next message.
                float time = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubLureRequestCd + 24;
                var nowTime = ZZTimeHelper.UtcNow().ToLocalTime();
                var diffTime = (nowTime - timeSpan).TotalHours;
                if (diffTime < time)
                {
                    HelpEnergy(userID, chatMessage.cursorId, sendMessage, timeSpan, content);
                }
                result = false;
                break;
            default:
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Activates the clone and records it so InitData can destroy it later.
    /// </summary>
    private void ChatItemAdd(GameObject chatItem)
    {
        chatItem.SetActive(true);
        chatItemList.Add(chatItem);
    }

    private void SetPrompted(string message, Transform content)
    {
        GameObject chatItem = Instantiate(prompted, content);
        ChatItemAdd(chatItem);
        chatItem.GetComponent<Prompted>().Init(message);
    }

    private void SetPromptedLike(long cursorId, string message, Transform content)
    {
        GameObject chatItem = Instantiate(prompted_like, content);
        ChatItemAdd(chatItem);
        chatItem.GetComponent<PromptedLike>().Init(cursorId, message,_socialData);
    }

    /// <summary>
    /// Uses the right-hand template when the sender is the current user, but both templates are
    /// initialized through DialogueLeft.
    /// </summary>
    private void SetDialogue(string userID, string message, DateTime timeSpan, Transform content)
    {
        GameObject chatItem; 
        if (userID == userService.UserId)
        {
            chatItem = Instantiate(dialogue_right, content);
        }
        else
        {
            chatItem = Instantiate(dialogue_left, content);
        }
        ChatItemAdd(chatItem);
        chatItem.GetComponent<DialogueLeft>().Init(message, userID, timeSpan, isSame);
    }

    /// <summary>
    /// Same left/right choice as SetDialogue, using the help templates with a DialogueEnergyHelp
    /// component.
    /// </summary>
    private void HelpEnergy(string userID, long cursorId, string message, DateTime timeSpan, Transform content)
    {
        GameObject chatItem; 
        if (userID == userService.UserId)
        {
            chatItem = Instantiate(dialogue_help_right, content);
        }
        else
        {
            chatItem = Instantiate(dialogue_help_left, content);
        }
        ChatItemAdd(chatItem);
        chatItem.GetComponent<DialogueEnergyHelp>().Init(userID, cursorId,message, timeSpan, isSame);
    }

    private void SetHelp(string userID, long cursorId, string message, DateTime timeSpan, Transform content)
    {
        GameObject chatItem; 
        if (userID == userService.UserId)
        {
            chatItem = Instantiate(dialogue_help_right, content);
        }
        else
        {
            chatItem = Instantiate(dialogue_help_left, content);
        }
        ChatItemAdd(chatItem);
        chatItem.GetComponent<DialogueHelp>().Init(userID,cursorId, message, timeSpan, isSame);
    }

    private void SetEmoji(string userID, string message, DateTime timeSpan, Transform content)
    {
        GameObject chatItem; 
        if (userID == userService.UserId)
        {
            chatItem = Instantiate(dialogue_emoji_right, content);
        }
        else
        {
            chatItem = Instantiate(dialogue_emoji_left, content);
        }
        ChatItemAdd(chatItem);
        chatItem.GetComponent<DialogueEmoji>().Init(message, userID, timeSpan,isSame);
    }

    /// <summary>
    /// Nulling chatDisposable also stops a pending SetOnLineCount from writing the count.
    /// </summary>
    void OnDisable()
    {
        disposable?.Dispose();
        disposable = null;

        chatDisposable?.Dispose();
        chatDisposable = null;
    }

    /// <summary>
    /// Asks the chat service to reset its chat data when the panel is destroyed, not merely
    /// disabled.
    /// </summary>
    private void OnDestroy()
    {
        _chatService.InitChatData();
    }
}

/*
 * Drives the player's more menu. It shows profile info (name, avatar, version and custom ID) and
 * wires buttons that open the settings, debug, notice, sign-in, mail, achievement, survey,
 * community and event panels through UIManager. Awake looks up every child by path and sets the
 * visibility that depends only on config; Start attaches the handlers and sets the visibility that
 * depends on resolved services. The avatar subscription lives in disposables, which OnDestroy
 * disposes.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using PlayFab;
using PlayFab.ClientModels;
using System;
using tysdk;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FishingMorePanel : MonoBehaviour
{
    Button btn_setting;
    Button btn_debug;
    Button btn_mask;
    TMPro.TMP_Text text_name;
    Button btn_vip;
    Button btn_event;
    Button btn_survey;
    Button btn_announcement;
    Button btn_signin;
    Button btn_mail;
    TMPro.TMP_Text text_vipLevel;
    TMPro.TMP_Text text_version;
    TMPro.TMP_Text text_id;
    Button btn_copy;
    Head head;
    Button headButton;
    Button btn_achieve;
    Button btnJoin;
    CompositeDisposable disposables = new CompositeDisposable();

    private void Awake()
    {
        btn_setting = transform.Find("bg/resource/btn_setting").GetComponent<Button>();
        btn_debug = transform.Find("bg/btn_debug/btn_green").GetComponent<Button>();
        btn_mask = transform.Find("Mask").GetComponent<Button>();
        head = transform.Find("bg/btn_head").GetComponent<Head>();
        headButton = transform.Find("bg/btn_head").GetComponent<Button>();
        text_name = transform.Find("bg/btn_head/text_name").GetComponent<TMPro.TMP_Text>();
        btn_vip = transform.Find("bg/resource/btn_grade").GetComponent<Button>();
        btn_event = transform.Find("bg/resource/btn_event").GetComponent<Button>();
        btn_announcement = transform.Find("bg/resource/btn_announcement").GetComponent<Button>();
        btn_signin = transform.Find("bg/resource/btn_signin").GetComponent<Button>();
        btn_mail = transform.Find("bg/resource/btn_mail").GetComponent<Button>();

        text_vipLevel = transform.Find("bg/resource/btn_grade/p_text_num").GetComponent<TMPro.TMP_Text>();
        text_version = transform.Find("bg/player_info/text_version").GetComponent<TMPro.TMP_Text>();
        text_id = transform.Find("bg/player_info/text_id").GetComponent<TMPro.TMP_Text>();
        btn_copy = transform.Find("bg/player_info/text_id/btn_copy").GetComponent<Button>();


        // The debug button is visible only when the GM config value equals 1; a missing key reads
        // as 0.
        btn_debug.gameObject.SetActive(GContext.container.Resolve<IConfig>().Get<string>("GM", "0") == "1");

        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("FishingMorePanel", "", "");

        btn_event.gameObject.SetActive(true);
        btn_achieve = transform.Find("bg/resource/btn_achieve").GetComponent<Button>();
        btn_survey = transform.Find("bg/resource/btn_survey").GetComponent<Button>();
        btnJoin = transform.Find("bg/resource/btn_join").GetComponent<Button>();


        // The announcement button stays hidden, even though Start still attaches its handler.
        btn_announcement.gameObject.SetActive(false);
    }
    private void Start()
    {
        text_version.text = "Ver. " + VersionTool.FromLocal().ToVerString();
        text_id.text = "ID: " + GContext.container.Resolve<IUserService>().CustomId;
        headButton.onClick.AddListener(async () =>
        {
            await UIManager.Instance.ShowUI(UITypes.PlayerHeadPopupPanel);
        });
        // Each async handler turns off the Button component while the panel loads, so repeated
        // taps cannot request the panel twice. The button is turned back on after the await.
        btn_debug.onClick.AddListener(async () =>
        {
            btn_debug.enabled = false;
            await UIManager.Instance.GetUIAsync(UITypes.DeBugPanel);

            btn_debug.enabled = true;

        });

        btn_setting.onClick.AddListener(async () =>
        {
            btn_setting.enabled = false;

            await UIManager.Instance.GetUIAsync(UITypes.SettingPopupPanel);

            btn_setting.enabled = true;

        });
        // Tapping the mask closes the menu.
        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingMorePanel);
        });

        text_name.text = GContext.container.Resolve<IUserService>().DisplayName;
        head.SetData(GContext.container.Resolve<IUserService>().AvatarUrl);

        btn_vip.gameObject.SetActive(false);

        btn_announcement.onClick.AddListener(async () =>
        {
            btn_announcement.enabled = false;

            await UIManager.Instance.ShowUI(UITypes.NoticePopupPanel);
            btn_announcement.enabled = true;
        });

        btn_signin.gameObject.SetActive(GContext.container.Resolve<SigninData>().DailySignIsOpen());
        btn_signin.onClick.AddListener(async () =>
        {
            btn_signin.enabled = false;
            await UIManager.Instance.ShowUI(UITypes.EventSignupPopupPanel_2);

            btn_signin.enabled = true;
        });

        text_vipLevel.text = GContext.container.Resolve<PlayerData>().vip.ToString();

        // Copies the custom ID to the system clipboard and confirms with a localized toast.
        btn_copy.onClick.AddListener(() =>
        {
            GUIUtility.systemCopyBuffer = GContext.container.Resolve<IUserService>().CustomId;
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_25"));
        });

        btn_event.onClick.AddListener(OnClickEvent);

        GContext.OnEvent<ChangeAvatarEvent>().Subscribe(OnChangeAvatar).AddTo(disposables);

        btn_mail.gameObject.SetActive(GContext.container.Resolve<IInGameMailService>().IsUnlock);
        btn_mail.onClick.AddListener(async () =>
        {
            btn_mail.enabled = false;
            await UIManager.Instance.GetUIAsync(UITypes.FishingMailPopupPanel);

            btn_mail.enabled = true;
        });

        // Closes this menu first, then opens the grade panel. Only after that panel is shown does
        // it hide the home panel and switch to tab index 1.
        btn_achieve.onClick.AddListener(async () =>
        {
            UIManager.Instance.DestroyUI(UITypes.FishingMorePanel);
            await UIManager.Instance.ShowUI(UITypes.PlayerGradePanel);

            GContext.Publish<HideHomePanelEvent>(new HideHomePanelEvent());
            GContext.Publish<ChangeTabEvent>(new ChangeTabEvent
            {
                index = 1
            });
        });


        // The achievement red point reflects PTSRed at the moment Start runs and is not refreshed
        // while the menu stays open.
        btn_achieve.transform.Find("redpoint").gameObject.SetActive(GContext.container.Resolve<PlayerFishData>().PTSRed());
        btn_achieve.gameObject.SetActive(GContext.container.Resolve<PlayerData>().OpenGrade);

        btn_survey.onClick.AddListener(async () =>
        {
            await UIManager.Instance.ShowUI(UITypes.SurveyPopupPanel);
        });

        var sid = GContext.container.Resolve<SurveyService>().Sid;
        // The survey entry appears only when the survey service holds a non-empty sid.
        btn_survey.gameObject.SetActive(!string.IsNullOrEmpty(sid));



        btnJoin.gameObject.SetActive(GContext.container.Resolve<FishingEventData>().IsJoinUsPanelOpen);
        // Clearing the listeners before adding one keeps a single OnClickBtnJoin handler, which
        // that method relies on when it removes and re-adds itself.
        btnJoin.onClick.RemoveAllListeners();
        btnJoin.onClick.AddListener(OnClickBtnJoin);

        // The join-us red point shows only while the join panel is open and the footprint for
        // having opened the community guidance panel is not yet recorded.
        bool showRedPoint = GContext.container.Resolve<FishingEventData>().IsJoinUsPanelOpen
            && !GContext.container.Resolve<IFootPrintService>().HasFootPrint(EFootPrint.HasCommunityGuidancePanelBeenOpened);
        RedPointManager.Instance.SetRedPointState("menu.joinus", showRedPoint);
    }

    void OnClickEvent()
    {
        UIManager.Instance.ShowUI(UITypes.EventReportPopupPanel);
    }

    /// <summary>
    /// Refreshes both avatar and name, because the event carries no data and both values are read
    /// again from the user service.
    /// </summary>
    void OnChangeAvatar(ChangeAvatarEvent data)
    {
        head.SetData(GContext.container.Resolve<IUserService>().AvatarUrl);
        text_name.text = GContext.container.Resolve<IUserService>().DisplayName;
    }

    void OnDestroy()
    {
        // Ends the ChangeAvatarEvent subscription so it no longer touches this destroyed panel.
        disposables.Dispose();
        disposables = null;
    }

    private async void OnClickBtnJoin()
    {
        // Removing the listener during the await blocks repeat taps. Once the community panel is
        // shown, its red point is hidden and the handler is attached again.
        btnJoin.onClick.RemoveAllListeners();
        await UIManager.Instance.ShowUI(UITypes.CommunityGuidancePanel);        
        btnJoin.transform.Find("redpoint").gameObject.SetActive(false);
        btnJoin.onClick.AddListener(OnClickBtnJoin);
    }
}

/*
 * Runs the settings popup. Awake finds the controls under fixed child paths; Start fills them from
 * ISettingService and wires them up, with the switches writing straight back to that service.
 * Buttons open sub-popups, the policy pages and support, or log out; each asynchronous opener
 * disables its button until the sub-popup has been fetched. UniRx subscriptions, including the
 * language-change event that relabels the language button, are gathered in disposables and
 * released in OnDestroy. While the popup is open, OnApplicationFocus compares the notification
 * setting from before and after the app lost focus, then reschedules or clears local notifications
 * if it changed.
 */
using AIHelp;
using asap.core;
using DG.Tweening;
using game;
using GameCore;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingPopupPanel : MonoBehaviour
{
    IConfig config;
    ISettingService settingService;

    public Button btn_close;
    public Button btn_mask;

    public BtnSwitch music;
    public BtnSwitch sound;
    public BtnSwitch vibrate;
    public BtnSwitch notification;
    public Button btn_language;
    public TMPro.TMP_Text txt_language;
    public Button btn_policy;
    public Button btn_contact;
    public Button btn_announcement;
    public Button btn_service;
    public Button btn_delete;
    public Button btn_social;
    /// <summary>
    /// Unlike most controls, btn_logout and btn_support are not found in Awake; Start expects them
    /// to be set on the component already.
    /// </summary>
    public Button btn_logout;
    public Button btn_support;
    public ToggleSwitch toggles_quality;

    public TMPro.TMP_Text text_id;
    public TMPro.TMP_Text text_version;

    protected CompositeDisposable disposables = new CompositeDisposable();
    /// <summary>
    /// Holds the Notice value saved the last time focus was lost; it is compared with the live
    /// setting when focus comes back.
    /// </summary>
    bool isNoticeOpen = false;

    void Awake()
    {
        config = asap.core.GContext.GetService<IConfig>();
        settingService = asap.core.GContext.GetService<ISettingService>();

        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        music = transform.Find("root/normal_setting/music/btn_setting").GetComponent<BtnSwitch>();
        sound = transform.Find("root/normal_setting/sound/btn_setting").GetComponent<BtnSwitch>();
        vibrate = transform.Find("root/normal_setting/vibrate/btn_setting").GetComponent<BtnSwitch>();
        notification = transform.Find("root/normal_setting/notice/btn_setting").GetComponent<BtnSwitch>();
        btn_language = transform.Find("root/language_setting/btn_language/btn_green_c").GetComponent<Button>();
        txt_language = transform.Find("root/language_setting/btn_language/btn_green_c/Ani_Container/p_text").GetComponent<TMPro.TMP_Text>();

        btn_policy = transform.Find("root/user_setting/btn_setting1/btn_policy").GetComponent<Button>();
        btn_contact = transform.Find("root/user_setting/btn_contact/btn_green").GetComponent<Button>();
        btn_announcement = transform.Find("root/user_setting/btn_announcement/btn_green").GetComponent<Button>();
        btn_service = transform.Find("root/user_setting/btn_service/btn_green").GetComponent<Button>();
        btn_delete = transform.Find("root/user_setting/btn_delete/btn_green").GetComponent<Button>();

        btn_social = transform.Find("root/btn_social/btn_green").GetComponent<Button>();

        text_id = transform.Find("root/player_info/text_id").GetComponent<TMPro.TMP_Text>();
        text_version = transform.Find("root/player_info/text_version").GetComponent<TMPro.TMP_Text>();

        toggles_quality = transform.Find("root/normal_setting/graphic/tab").GetComponent<ToggleSwitch>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.SettingPopupPanel);
        });

        btn_mask.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.SettingPopupPanel);
        });

        music.onToggle.AddListener(OnToggleMusic);
        sound.onToggle.AddListener(OnToggleSound);
        vibrate.onToggle.AddListener(OnToggleVibrate);
        // The notification handler never writes settingService.Notice. It opens the system
        // notification settings, and the resulting state is read back in OnApplicationFocus.
        notification.OverrideListener(OnToggleNotification);

        text_id.text = "ID: " + asap.core.GContext.GetService<IUserService>().CustomId;

        text_version.text = $"Ver. {VersionTool.FromLocal().ToVerString()}";


        music.SetState(settingService.Music);
        sound.SetState(settingService.Sound);
        vibrate.SetState(settingService.Vibration);
        notification.SetState(settingService.Notice);

        btn_policy.onClick.AddListener(OpenPrivacy);

        btn_language.onClick.AddListener(async () =>
        {
            btn_language.enabled = false;
            // The button comes back only after GetUIAsync completes, so taps made while the popup
            // loads are ignored.
            await UIManager.Instance.GetUIAsync(UITypes.SelectlanguagePopupPanel);
            btn_language.enabled = true;
        });
        btn_announcement.onClick.AddListener(async () =>
        {
            btn_announcement.enabled = false;
            var go = await UIManager.Instance.GetUIAsync(UITypes.NoticePopupPanel);
            btn_announcement.enabled = true;
        });
        btn_service.onClick.AddListener(OpenUserAgreement);

        // Subscriptions added to disposables end when OnDestroy disposes it.
        btn_delete.OnClickAsObservable().Subscribe(async x =>
        {
            btn_delete.enabled = false;
            await UIManager.Instance.GetUIAsync(UITypes.DeleteAccountPopupPanel);
            btn_delete.enabled = true;
        }).AddTo(disposables);

        btn_social.OnClickAsObservable().Subscribe(async x =>
        {
            btn_social.enabled = false;
            await UIManager.Instance.GetUIAsync(UITypes.BindAccountPopupPanel);
            btn_social.enabled = true;
        }).AddTo(disposables);

        btn_logout.OnClickAsObservable().Subscribe(async x =>
        {
            var userService = asap.core.GContext.GetService<IUserService>();
            userService.Logout();

            // The main panels are destroyed before the stage switch is awaited. Releasing the
            // sound manager and re-initialising red points happen only after the login stage has
            // been reached.
            DestroyUI();
            await asap.core.GContext.GetService<IStageService>().SwitchStageAsync("LoginStage");

            asap.core.GContext.GetService<Game.SoundMgr>().Release();

            RedPointManager.Instance.Init();
        }).AddTo(disposables);

        btn_support.OnClickAsObservable().Subscribe(x =>
        {
            AIHelpSupport.Show("E001");
            // The tracking event is disposed at the end of the using block, after its
            // button_position content has been added.
            using (var trackEvent = GEvent.TackEvent("click_support", false))
            {
                trackEvent.AddContent("button_position", 1);
            }
        }).AddTo(disposables);

        asap.core.GContext.OnEvent<ChangeLanguageEvent>().Subscribe(OnChangeLanguage).AddTo(disposables);
        // Called once directly, so the label shows the current language before any change event
        // arrives; the default null argument allows this call.
        OnChangeLanguage();

        if (QualityLimit.IsLimitDevice())
        {
            toggles_quality.HideFromIndex(2);
        }
        else
        {
            toggles_quality.HideFromIndex(-1);
        }

        // The current quality level is selected before the change handler is attached, so this
        // first SetState does not reach OnChangeQuality.
        toggles_quality.SetState(QualitySettings.GetQualityLevel());
        toggles_quality.ChannalToggleChange += OnChangeQuality;
    }

    /// <summary>
    /// Applies the chosen level through QualityManager, then switches off the FSBlur and FSWave
    /// renderer features.
    /// </summary>
    private void OnChangeQuality(int level)
    {
        QualityManager.ChangeQuality(level);
        zzwater.URPHelper.RendererFeatureSetActive(false, "FSBlur");
        zzwater.URPHelper.RendererFeatureSetActive(false, "FSWave");
    }

    /// <summary>
    /// Logout uses this to close the popup together with the fishing-more, home, camp and guidance
    /// panels before the login stage is loaded.
    /// </summary>
    void DestroyUI()
    {
        UIManager.Instance.DestroyUI(UITypes.SettingPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.FishingMorePanel);
        UIManager.Instance.DestroyUI(UITypes.HomePanel);
        UIManager.Instance.DestroyUI(UITypes.CampPanel);
        UIManager.Instance.DestroyUI(UITypes.GuidancePanel);
    }

    void OpenPrivacy()
    {
        var appId = "PrivacyPolicy";
        var privacyUrl = "https://studio.example/privacyGoogle.html";
        // Opens whatever config.Get returns for the PrivacyPolicy key, with the built-in address
        // passed as its second argument.
        Application.OpenURL(config.Get(appId, privacyUrl));
    }

    void OpenUserAgreement()
    {
        Application.OpenURL(config.Get("UserAgreement", "https://studio.example/terms.html"));
    }
    void OnToggleMusic(bool isOn)
    {
        settingService.Music = isOn;
    }

    void OnToggleSound(bool isOn)
    {
        settingService.Sound = isOn;
    }

    /// <summary>
    /// 重量==0 公斤 磅==1
    /// </summary>

    void OnUnitOfWeight()
    {
        // Always targets unit 0, and calls LocalizationMgr.SetUnitOfWeight only when the stored
        // unit actually changes.
        var unitOfWeight = 0;
        if (settingService.UnitOfWeight != unitOfWeight)
        {
            settingService.UnitOfWeight = unitOfWeight;
            LocalizationMgr.SetUnitOfWeight();
        }
    }

    void OnToggleVibrate(bool isOn)
    {
        settingService.Vibration = isOn;
        if (isOn)
        {
            // Turning vibration on publishes one light haptic as instant feedback; turning it off
            // publishes nothing.
            GContext.Publish(new VibrationData(HapticTypes.LightImpact));
        }
    }

    void OnToggleNotification(bool isOn)
    {
        Unity.Notifications.NotificationCenter.OpenNotificationSettings(Unity.Notifications.NotificationSettingsSection.Application);
    }

    private void OnChangeLanguage(ChangeLanguageEvent changeLanguageEvent = null)
    {
        // Language is an index into LanguageLanguages, the same list the language popup builds its
        // toggles from.
        txt_language.text = LocalizationMgr.LanguageLanguages[LocalizationMgr.Language];
    }

    void OnDestroy()
    {
        disposables.Dispose();
        disposables = null;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        //打开程序后， 查询状态， 检查状态的变更
        if (!hasFocus)
        {
            // On losing focus, for example while the player is in the system notification
            // settings, the current Notice value is stored as the baseline.
            isNoticeOpen = settingService.Notice;
            return;
        }
        var enable = settingService.Notice;
        // Example: the baseline is false and the player enables notifications in the system
        // settings. On return, Notice is true, so the switch animates on and the default
        // notification is scheduled. If nothing changed, nothing happens.
        if (isNoticeOpen != enable)
        {
            isNoticeOpen = enable;
            Debug.Log($"SettingPopupPanel OnApplicationFocus Notice enable {isNoticeOpen}");
            notification.SetStateSmooth(isNoticeOpen);
            if (isNoticeOpen)
            {
                GContext.GetService<ILocalNotificationService>().ScheduleDefaultNotification();
            }
            else
            {
                GContext.GetService<ILocalNotificationService>().ClearAllNotification();
            }
        }
    }
}

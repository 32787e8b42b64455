/*
 * Drives the general settings page: volume, music, sound, voice, resolution, quality, frame rate,
 * anti-aliasing, effects, vibration, power saving, push notices, language and the privacy policy
 * link. OnShow copies each stored SettingData value into its widget. The listeners bound in
 * BindEvent write each change back to SettingData and, for the audio settings, to AudioModule. The
 * data is saved to storage in OnHide. The index fields mirror the current choice in each
 * multi-option group, so a repeated switch to the same option is ignored.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class SettingBaseView : UIView
    {
        private SettingBaseComponent component;
        private Slider volume_slider;
        private Toggle music_toggle;
        private Toggle sound_toggle;
        private Toggle voice_toggle;
        private Toggle serration_toggle;
        private Toggle effect_toggle;
        private Toggle vibrate_toggle;
        private Toggle save_toggle;
        private Toggle notice_toggle;
        /// <summary>
        /// Filled with every LanguageDB row in OnInited.
        /// </summary>
        private Dictionary<int, LanguageDB> langs;
        /// <summary>
        /// Counts taps on the anti-aliasing image toward opening the debug view; it is reset to 0
        /// on every show.
        /// </summary>
        private int debugViewClickCount = 0;

        /// <summary>
        /// Hold the option last selected in each group; -1 until OnShow loads the stored index.
        /// </summary>
        private int resolutionIndex = -1;
        private int pictureIndex = -1;
        private int frameIndex = -1;
        public SettingBaseView()
        {
            this.LoadViewPrefab("Setting/SettingBase.prefab");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Stretches the view to fill its parent, then insets the top edge by topHeight and the
            // bottom edge by botHeight.
            base.DoAdapt(topHeight, botHeight);
            this.RectTransform.anchorMax = Vector2.one;
            this.RectTransform.anchorMin = Vector2.zero;
            this.RectTransform.offsetMax = new Vector2(0, -topHeight);
            this.RectTransform.offsetMin = new Vector2(0, botHeight);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SettingBaseComponent(this.Transform);
            volume_slider = component.volume_slider.GetComponent<Slider>();
            music_toggle = component.music_toggle.GetComponent<Toggle>();
            sound_toggle = component.sound_toggle.GetComponent<Toggle>();
            voice_toggle = component.voice_toggle.GetComponent<Toggle>();
            serration_toggle = component.serration_toggle.GetComponent<Toggle>();
            effect_toggle = component.effect_toggle.GetComponent<Toggle>();
            vibrate_toggle = component.vibrate_toggle.GetComponent<Toggle>();
            save_toggle = component.save_toggle.GetComponent<Toggle>();
            notice_toggle = component.notice_toggle.GetComponent<Toggle>();
            // Listeners are bound once, after every widget reference above has been fetched,
            // because BindEvent uses those references.
            BindEvent();
            langs = DB.GetAll<LanguageDB>();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.volume_txt.text = Lang.Ins.Get("音量");
            component.music_txt.text = Lang.Ins.Get("背景音乐");
            component.sound_txt.text = Lang.Ins.Get("音效");
            component.voice_txt.text = Lang.Ins.Get("语音");

            component.resolution_txt.text = Lang.Ins.Get("分辨率");
            component.low_resolution_txt.text = Lang.Ins.Get("低");
            component.middle_resolution_txt.text = Lang.Ins.Get("中");
            component.high_resolution_txt.text = Lang.Ins.Get("高");

            component.picture_txt.text = Lang.Ins.Get("画质");
            component.low_picture_txt.text = Lang.Ins.Get("低");
            component.middle_picture_txt.text = Lang.Ins.Get("中");
            component.high_picture_txt.text = Lang.Ins.Get("高");

            component.frame_txt.text = Lang.Ins.Get("游戏帧率");
            component.low_frame_txt.text = Lang.Ins.Get("30帧");
            component.high_frame_txt.text = Lang.Ins.Get("60帧");

            component.serration_txt.text = Lang.Ins.Get("抗锯齿");
            component.effect_txt.text = Lang.Ins.Get("简化特效");
            component.vibrate_txt.text = Lang.Ins.Get("震动效果");
            component.save_txt.text = Lang.Ins.Get("自动省电");
            component.notice_txt.text = Lang.Ins.Get("推送通知");
            component.language_txt.text = Lang.Ins.Get("语言");
            component.render_txt.text = Lang.Ins.Get("图像");
            component.other_txt.text = Lang.Ins.Get("其他");
            component.privacy_policy_txt.text = Lang.Ins.Get("隐私政策");
        }


        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, this.OnLanguageChanged);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Setting_LanguageSelected, this.OnLanguageChanged);
        }

        protected override void OnShow()
        {
            debugViewClickCount = 0;
            // The offsets are zeroed before base.OnShow, which undoes any top or bottom inset set
            // earlier by DoAdapt.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            base.OnShow();
            Vector3 position = component.content.transform.localPosition;
            position.y = 0;
            // Scrolls the content back to its top (y = 0) on every show.
            component.content.transform.localPosition = position;
            float vloume = ManagedSingleton<SettingData>.Ins.GetFloat(SettingType.Volume);
            // SetValueWithoutNotify keeps OnSliderChangeVolume from firing, so showing the page
            // does not write the volume back or change audio.
            volume_slider.SetValueWithoutNotify(vloume);
            int status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.BgMusic);
            // Setting isOn raises onValueChanged only when the value actually changes, so the
            // listener may write the same value back. SetToggleGroupTxt is still called directly
            // so the visuals update even when no event fires.
            music_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.music_gray, component.music_light, component.music_toggle_txt, music_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GameSound);
            sound_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.sound_gray, component.sound_light, component.sound_toggle_txt, sound_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GameVoice);
            voice_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.voice_gray, component.voice_light, component.voice_toggle_txt, voice_toggle.isOn);

            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Resolution);
            // The index field is set before the child toggle is switched on, so if that switch
            // raises onChildSwitch, the handler sees the same index and returns without writing.
            // The stored value must be a valid child index.
            resolutionIndex = status;
            component.resolution_toggles.childs[resolutionIndex].isOn = true;
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Quality);
            pictureIndex = status;
            component.picture_toggles.childs[pictureIndex].isOn = true;
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.FPS);
            frameIndex = status;
            component.frame_toggles.childs[frameIndex].isOn = true;

            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Sawtooth);
            serration_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.serration_gray, component.serration_light, component.serration_toggle_txt, serration_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Effects);
            effect_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.effect_gray, component.effect_light, component.effect_toggle_txt, effect_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Vibrate);
            vibrate_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.vibrate_gray, component.vibrate_light, component.vibrate_toggle_txt, vibrate_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.AutoSave);
            save_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.save_gray, component.save_light, component.save_toggle_txt, save_toggle.isOn);
            status = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GamepPush);
            notice_toggle.isOn = status == 1;
            SetToggleGroupTxt(component.notice_gray, component.notice_light, component.notice_toggle_txt, notice_toggle.isOn);
            ManagedSingleton<SettingData>.Ins.GetInt(SettingType.Language);
            // Shows the current language from AppData.language.
            component.language_show_txt.text = Lang.Ins.Get(AppData.language);
            ShowUpOrDownArrow(false);
        }

        protected override void OnHide()
        {
            // Changes made through Set while the page was open are saved here, when the view
            // hides.
            ManagedSingleton<SettingData>.Ins.OnSaveData();
            base.OnHide();
        }

        private void BindEvent()
        {
            volume_slider.onValueChanged.AddListener(OnSliderChangeVolume);
            music_toggle.onValueChanged.AddListener(OnToggleChangeMusic);
            sound_toggle.onValueChanged.AddListener(OnToggleChangeSound);
            voice_toggle.onValueChanged.AddListener(OnToggleChangeVoice);
            component.resolution_toggles.onChildSwitch = OnTogglesSwitchResolution;
            component.picture_toggles.onChildSwitch = OnTogglesSwitchPicture;
            component.frame_toggles.onChildSwitch = OnTogglesSwitchFrame;
            serration_toggle.onValueChanged.AddListener(OnToggleChangeSerration);
            effect_toggle.onValueChanged.AddListener(OnToggleChangeEffect);
            vibrate_toggle.onValueChanged.AddListener(OnToggleChangeVibrate);
            save_toggle.onValueChanged.AddListener(OnToggleChangeSave);
            notice_toggle.onValueChanged.AddListener(OnToggleChangeNotice);

            component.language_btn.OnClickEvent = OnBtnLanguage;
            component.serration_img.OnClickEvent = OpenDebugView;
            component.privacy_policy_btn.OnClickEvent = OnClickPrivacyPolicy;


        }

        private void OnSliderChangeVolume(float value)
        {
            // Stores the raw slider value and applies it to AudioModule straight away.
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Volume, value);
            ManagedSingleton<AudioModule>.Ins.SetAudioVolume(value);
        }

        private void OnToggleChangeMusic(bool isOn)
        {
            SetToggleGroupTxt(component.music_gray, component.music_light, component.music_toggle_txt, isOn);
            // Each on/off toggle is stored as 1 or 0; OnShow treats only 1 as on.
            ManagedSingleton<SettingData>.Ins.Set(SettingType.BgMusic, isOn ? 1 : 0);
            ManagedSingleton<AudioModule>.Ins.MusicOn = isOn;
        }

        private void OnToggleChangeSound(bool isOn)
        {
            SetToggleGroupTxt(component.sound_gray, component.sound_light, component.sound_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.GameSound, isOn ? 1 : 0);
            ManagedSingleton<AudioModule>.Ins.SoundOn = isOn;
        }

        private void OnToggleChangeVoice(bool isOn)
        {
            SetToggleGroupTxt(component.voice_gray, component.voice_light, component.voice_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.GameVoice, isOn ? 1 : 0);
            ManagedSingleton<AudioModule>.Ins.VoiceOn = isOn;
        }

        private void OnTogglesSwitchResolution(int index, bool isOn, object d)
        {
            // Guards against redundant writes when the group reports the already-selected option;
            // the isOn and d arguments are not used.
            if (resolutionIndex == index) return;
            resolutionIndex = index;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Resolution, index);
        }
        private void OnTogglesSwitchPicture(int index, bool isOn, object d)
        {
            if (pictureIndex == index) return;
            pictureIndex = index;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Quality, index);
        }
        private void OnTogglesSwitchFrame(int index, bool isOn, object d)
        {
            if (frameIndex == index) return;
            frameIndex = index;
            ManagedSingleton<SettingData>.Ins.Set(SettingType.FPS, index);
        }

        private void OnToggleChangeSerration(bool isOn)
        {
            SetToggleGroupTxt(component.serration_gray, component.serration_light, component.serration_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Sawtooth, isOn ? 1 : 0);
        }

        private void OnToggleChangeEffect(bool isOn)
        {
            SetToggleGroupTxt(component.effect_gray, component.effect_light, component.effect_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Effects, isOn ? 1 : 0);
        }

        private void OnToggleChangeVibrate(bool isOn)
        {
            SetToggleGroupTxt(component.vibrate_gray, component.vibrate_light, component.vibrate_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.Vibrate, isOn ? 1 : 0);
        }

        private void OnToggleChangeSave(bool isOn)
        {
            SetToggleGroupTxt(component.save_gray, component.save_light, component.save_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoSave, isOn ? 1 : 0);
            // IsOpenLowOnHook is called after the new AutoSave value is stored, so anything it
            // reads from SettingData already sees the change.
            ManagedSingleton<LowOnHookModule>.Ins.IsOpenLowOnHook();

        }

        private void OnToggleChangeNotice(bool isOn)
        {
            SetToggleGroupTxt(component.notice_gray, component.notice_light, component.notice_toggle_txt, isOn);
            ManagedSingleton<SettingData>.Ins.Set(SettingType.GamepPush, isOn ? 1 : 0);
        }

        private void OnBtnLanguage()
        {
            WindowManager.Ins.Open<SettingLanguageSelectWindow>(UIRootType.UI);
            // Flips the arrow to its up state while the language picker is open; OnLanguageChanged
            // flips it back after a selection.
            ShowUpOrDownArrow(true);
        }

        private void OnClickPrivacyPolicy()
        {
            // Two groups of app ids each open a different privacy page; any other app id does
            // nothing.
            switch (AppData.appId)
            {
                case 1016:
                case 1019:
                    Application.OpenURL("https://res.example/policy/privacy.html");
                    break;

                case 1020:
                case 1017:
                case 1018:
                    Application.OpenURL("https://res.example/policy/privacy_b.html");
                    break;

                default:
                    break;
            }
        }

        private void OpenDebugView()
        {
            // The counter rises on taps 1 through 6 (0 to 6). The seventh tap in one showing is
            // the first with the count above 5, and it opens DebugView unless that view is already
            // showing. Later taps try again under the same check.
            if (debugViewClickCount > 5)
            {
                if (!ViewManager.Ins.IsShowed<DebugView>())
                     ViewManager.Ins.Open<DebugView>(UIRootType.MainUI,default(object),true);
            }
            else
            {
                debugViewClickCount++;
            }
        }

        /// <summary>
        /// The up and down arrows are always opposite: isUp = true hides up_img and shows down_img.
        /// </summary>
        private void ShowUpOrDownArrow(bool isUp)
        {
            GameObjectUtil.SetActive(component.up_img, !isUp);

            GameObjectUtil.SetActive(component.down_img, isUp);
        }


        /// <summary>
        /// Shows the lit image and a dark "ON" label for on, or the gray image and a white "OFF"
        /// label for off. It moves the label's x to 274 for on or 222 for off and keeps its y. It
        /// plays the click sound on every call, including the refresh calls in OnShow.
        /// </summary>
        private void SetToggleGroupTxt(Image gray, Image light, Text tmp, bool isOn)
        {
            GameObjectUtil.SetActive(gray, !isOn);
            GameObjectUtil.SetActive(light, isOn);
            tmp.text = isOn ? "<color=#6C2E1F>ON</color>" : "<color=#FFFFFF>OFF</color>";
            RectTransform rt = tmp.transform.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(isOn ? 274 : 222, rt.anchoredPosition.y);
            HotUpdate.UIExtern.ClickSoundUtil.Play(HotUpdate.UIExtern.ClickSound.S005);
        }

        private void OnLanguageChanged()
        {
            component.language_show_txt.text = Lang.Ins.Get(AppData.language);
            ShowUpOrDownArrow(false);
        }
    }
}

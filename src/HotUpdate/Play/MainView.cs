/*
 * Runs the main in-game HUD. OnInited builds a MainComponent over the view's transform. Game
 * events watched in OnRegister, and removed in OnUnRegister, then keep the name, level,
 * experience, VIP, currencies, wood, title and latest chat line up to date. Scene-change events
 * choose which companion views open or close and which widget groups show, and the side panels
 * slide in or out with tweens. Two toggle buttons switch automatic skills and automatic god
 * protection, keeping a saved setting, the Escrower flags, a looping spin tween and a server
 * request in agreement. Reward fly effects end with a short scale pulse on a currency icon, and
 * Destroy kills the six stored tween fields.
 */
using System;

using Cysharp.Threading.Tasks;
using HotUpdate.UI;
using UnityEngine.UI;
using DG.Tweening;
using Vector3 = UnityEngine.Vector3;
using HotUpdate.Event;
using AOT;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UIExtern;
using Vector2 = UnityEngine.Vector2;
using static HotUpdate.Play.ChatEnums;
using static HotUpdate.Play.ChatUseKeys;
using static HotUpdate.Play.Global;

namespace HotUpdate.Play
{
    /// <summary>
    /// Most handlers below use component, selfData and chatEmojiTxt, which are all assigned in
    /// OnInited, so they depend on OnInited having run first.
    /// </summary>
    public class MainView : UIView
    {
        /// <summary>
        /// Widget lookup built over this view's Transform in OnInited. It is null before that.
        /// </summary>
        private MainComponent component;
        private Rocker rocker;
        /// <summary>
        /// Reference to GlobalModule.SelfData cached in OnInited and read for name, level, exp and
        /// VIP. SetPlayerHeadIcon reads GlobalModule.SelfData directly instead.
        /// </summary>
        private SelfData selfData;
        /// <summary>
        /// A value of -1 means the id is not resolved yet. SetWoodInfo sets it when the scene-22
        /// layout is entered. The wood tip button and RefreshMoodText use whatever value the field
        /// holds when they run.
        /// </summary>
        private int woodId = -1;
        /// <summary>
        /// Endless spin built lazily by SetAutoGodProtectAnim. After that it is only played or
        /// paused, never rebuilt, until Destroy kills it.
        /// </summary>
        private Tweener autoSkillTweener = null;
        /// <summary>
        /// Endless spin built lazily by SetAutoSkillAnim. Like the one above, it is reused through
        /// Play and Pause.
        /// </summary>
        private Tweener autoFightTweener = null;
        /// <summary>
        /// Scale-pulse tweens built by OnRewardFlyEffectFinish. goldTweener pulses silverIcon and
        /// diamondTweener pulses goldIcon, which matches the icon mapping set in
        /// SetRewardFlyEffect.
        /// </summary>
        private Tweener goldTweener = null;
        private Tweener diamondTweener = null;
        private Tweener redDiamondTweener = null;
        /// <summary>
        /// Pulse for woodIcon, built on the first Wood fly-effect finish and restarted on later
        /// ones.
        /// </summary>
        private Tweener woodTweener = null;
        private TextOutline chatOutLine;
        private EmojiText chatEmojiTxt;
        /// <summary>
        /// Last value received from MainView_FightEnable. It starts true, so a first event carrying
        /// true returns early, as does any repeat of the current value.
        /// </summary>
        private bool fightEnable = true;
        /// <summary>
        /// Latest chat item from Chat_Ok. It is kept so OnChangeLanguage can render it again in the
        /// new language.
        /// </summary>
        private ChatItemData curChatData;
        /// <summary>
        /// Only names the prefab. Widgets are looked up later, in OnInited.
        /// </summary>
        public MainView()
        {
            LoadViewPrefab("Main/Main.prefab");
        }

        /// <summary>
        /// The stored tweens were built with auto-kill off, and the spins loop forever, so DOTween
        /// keeps them until they are killed. Each is killed here before base teardown. The fields
        /// are then nulled so that the lazy builders would make fresh tweens if asked again.
        /// </summary>
        public override bool Destroy()
        {
            if (autoSkillTweener != null)
            {
                autoSkillTweener.Kill();
                autoSkillTweener = null;
            }

            if (autoFightTweener != null)
            {
                autoFightTweener.Kill();
                autoFightTweener = null;
            }

            if (goldTweener != null)
            {
                goldTweener.Kill();
                goldTweener = null;
            }
            if (diamondTweener != null)
            {
                diamondTweener.Kill();
                diamondTweener = null;
            }
            if (redDiamondTweener != null)
            {
                redDiamondTweener.Kill();
                redDiamondTweener = null;
            }
            if (woodTweener != null)
            {
                woodTweener.Kill();
                woodTweener = null;
            }
            return base.Destroy();
        }

        /// <summary>
        /// Sets a one-time click handler on the auto-fight button. The first click forces
        /// RunningSkillsShow to false and sends an auto-fight-on request. OnBtnAutoSkill then flips
        /// the flag to true, saves setting 1, starts skills and sends the request again with true
        /// (if the feature is opened). Finally the button goes back to plain OnBtnAutoSkill.
        /// </summary>
        public void AddAutoModelEvent()
        {
            component.autoFIght_Btn.OnClickEvent = () =>
            {
                Escrower.Ins.RunningSkillsShow = false;
                BaseRequester<ActorRequester>.Ins.OnAutoFightChange(true);
                OnBtnAutoSkill();
                component.autoFIght_Btn.OnClickEvent = OnBtnAutoSkill;
            };
        }

        /// <summary>
        /// God-protection version of AddAutoModelEvent. The handler clears RunningGodProtectShow,
        /// sends an on request and calls OnBtnAutoGodProtect, which does nothing further while
        /// LockedGodProtect is set. After that the plain handler is restored.
        /// </summary>
        public void AddGodBlessingAutoModelEvent()
        {
            component.autoGodProtect_Btn.OnClickEvent = () =>
            {
                Escrower.Ins.RunningGodProtectShow = false;
                BaseRequester<GodProtectRequester>.Ins.AutoFightChange(true);
                OnBtnAutoGodProtect();
                component.autoGodProtect_Btn.OnClickEvent = OnBtnAutoGodProtect;
            };
        }
        /// <summary>
        /// Order matters here: component must exist before the Init helpers read its widgets.
        /// chatEmojiTxt is assigned last, so RefreshChat, which writes to it, must not be called
        /// anywhere inside this sequence.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new MainComponent(Transform);
            selfData = GlobalModule.SelfData;
            InitBtnsEvent();
            InitInputDetection();
            SetRewardFlyEffect();
            InitChatInfo();
            // Shows the app id and the local version from VersionManager on two lines.
            component.version_txt.text = $"{AppData.appId}\n{AOT.Singleton<VersionManager>.Ins.LocalVersion}";
            chatEmojiTxt = component.emojiText.GetComponent<EmojiText>();
        }

        /// <summary>
        /// Every WatchEvent here has a matching RemoveEvent in OnUnRegister with the same handler.
        /// When adding a subscription, add its removal too so the two lists stay paired.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(Events.Scene_Change, OnSceneChange);
            EventModule.Ins.WatchEvent(EventId.Awaken_InfoGet, OnRefreshName);
            EventModule.Ins.WatchEvent(EventId.View_ExpChange, RefreshExpAndLevel);
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, RefreshCurrencyText);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, RefreshMoodText);
            EventModule.Ins.WatchEvent(EventId.MainView_FightEnable, OnMainViewFightEnable);
            EventModule.Ins.WatchEvent(EventId.MainView_BothSidesDisplay, OnMainViewBothSidesDisplay);
            EventModule.Ins.WatchEvent(EventId.RoleBase_ChangeName, OnChangeNameTxt);
            EventModule.Ins.WatchEvent(EventId.RoleBase_HeadChange, SetPlayerHeadIcon);
            EventModule.Ins.WatchEvent(EventId.Chat_Ok, OnChatOk);
            EventModule.Ins.WatchEvent(EventId.SiLiao_Info, OnSiLiaoInfo);
            EventModule.Ins.WatchEvent(EventId.MainView_RefreshAutoSkillState, OnMainViewRefreshAutoSkillState);
            EventModule.Ins.WatchEvent(EventId.MainView_RefreshGodProtectState, OnMainViewRefreshGodProtectState);
            EventModule.Ins.WatchEvent(EventId.VIP_ChangeLevel, OnUpDataVipInfo);
            EventModule.Ins.WatchEvent(EventId.System_Function_Entrance_Show, OnSystemFunctionEntranceShow);
            EventModule.Ins.WatchEvent(EventId.System_Function_Entrance_Hide, OnSystemFunctionEntranceHide);
            EventModule.Ins.WatchEvent(EventId.MainCtl_Enable, OnCtlViewEnable);
            // Four events share DrawTitleIcon. For System_Function_Open the payload is a system
            // id, which DrawTitleIcon filters so that only the title system redraws.
            EventModule.Ins.WatchEvent(EventId.Title_WearOk, DrawTitleIcon);
            EventModule.Ins.WatchEvent(EventId.Title_AllDataOk, DrawTitleIcon);
            EventModule.Ins.WatchEvent(EventId.Title_TimeOut, DrawTitleIcon);
            EventModule.Ins.WatchEvent(EventId.System_Function_Open, DrawTitleIcon);
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            // Plain delegate subscription. OnUnRegister removes it with -= using the same method.
            RewardFlyEffectMgr.Ins.onFlyEffectFinish += OnRewardFlyEffectFinish;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(Events.Scene_Change, OnSceneChange);
            EventModule.Ins.RemoveEvent(EventId.Awaken_InfoGet, OnRefreshName);
            EventModule.Ins.RemoveEvent(EventId.View_ExpChange, RefreshExpAndLevel);
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, RefreshCurrencyText);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, RefreshMoodText);
            EventModule.Ins.RemoveEvent(EventId.MainView_FightEnable, OnMainViewFightEnable);
            EventModule.Ins.RemoveEvent(EventId.MainView_BothSidesDisplay, OnMainViewBothSidesDisplay);
            EventModule.Ins.RemoveEvent(EventId.RoleBase_ChangeName, OnChangeNameTxt);
            EventModule.Ins.RemoveEvent(EventId.RoleBase_HeadChange, SetPlayerHeadIcon);
            EventModule.Ins.RemoveEvent(EventId.Chat_Ok, OnChatOk);
            EventModule.Ins.RemoveEvent(EventId.SiLiao_Info, OnSiLiaoInfo);
            EventModule.Ins.RemoveEvent(EventId.MainView_RefreshAutoSkillState, OnMainViewRefreshAutoSkillState);
            EventModule.Ins.RemoveEvent(EventId.MainView_RefreshGodProtectState, OnMainViewRefreshGodProtectState);
            EventModule.Ins.RemoveEvent(EventId.VIP_ChangeLevel, OnUpDataVipInfo);
            EventModule.Ins.RemoveEvent(EventId.System_Function_Entrance_Show, OnSystemFunctionEntranceShow);
            EventModule.Ins.RemoveEvent(EventId.System_Function_Entrance_Hide, OnSystemFunctionEntranceHide);
            EventModule.Ins.RemoveEvent(EventId.MainCtl_Enable, OnCtlViewEnable);
            EventModule.Ins.RemoveEvent(EventId.Title_WearOk, DrawTitleIcon);
            EventModule.Ins.RemoveEvent(EventId.Title_AllDataOk, DrawTitleIcon);
            EventModule.Ins.RemoveEvent(EventId.Title_TimeOut, DrawTitleIcon);
            EventModule.Ins.RemoveEvent(EventId.System_Function_Open, DrawTitleIcon);
            EventModule.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            RewardFlyEffectMgr.Ins.onFlyEffectFinish -= OnRewardFlyEffectFinish;
            SystemOpener.Ins.ReleaseSystemEnter(95);
        }

        /// <summary>
        /// Binds the player icon's child named HD to the id returned for PlayerIconHd.
        /// OnUnRegisterHD releases that same id.
        /// </summary>
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            HDManager.Ins.RegisterHD(HDManager.GetHDID(HDManager.Others.PlayerIconHd), component.playerIcon.transform.Find("HD").gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(HDManager.Others.PlayerIconHd));
        }

        /// <summary>
        /// Rebuilds every displayed value from current state each time the view is shown.
        /// RefreshChat(null) blanks the chat line, so the last message stays hidden until the next
        /// Chat_Ok or a language change, which re-renders curChatData.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            InitSystemView();
            SetPlayerHeadIcon();
            SetPlayerMessage();
            // SetAutoFight and SetAutoGodProtect also start or stop the Escrower routines. Showing
            // the view therefore reapplies the saved auto settings at runtime, not just on screen.
            SetAutoFight();
            SetAutoGodProtect();
            RefreshExpAndLevel();
            RefreshChat(null);
            DrawTitleIcon();
        }

        /// <summary>
        /// The spins are paused, not killed, so the next SetAuto*Anim(true) resumes them with Play.
        /// Each pulse tween is handed to DoTweenUtil.Complete.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            autoSkillTweener?.Pause();
            autoFightTweener?.Pause();
            DoTweenUtil.Complete(goldTweener, false);
            DoTweenUtil.Complete(diamondTweener, false);
            DoTweenUtil.Complete(redDiamondTweener, false);
            DoTweenUtil.Complete(woodTweener, false);
        }
        /// <summary>
        /// Gives SystemOpener this view plus the SystemItem template and the group transforms that
        /// system entries go into. This runs on every show.
        /// </summary>
        private void InitSystemView()
        {
            SystemOpener.Ins.InitMainView(this, component.mTransform.Find("SystemItem"), component.leftBottom_Group.transform, component.leftTop_Group.transform, component.leftTop_Group1.transform,
                component.right_Group.transform, component.fly_Group.transform);
        }

        /// <summary>
        /// Builds the joystick from the input area, background, centre knob, effect image and
        /// pointer responder. The effect and background images start hidden.
        /// </summary>
        private void InitInputDetection()
        {
            rocker = new Rocker(component.inputDetection.GetComponent<RectTransform>(), component.moveBg_Ima.GetComponent<RectTransform>(), component.moveCenter_Ima.GetComponent<RectTransform>(), 100, component.moveEff_Ima.GetComponent<RectTransform>(), component.pointResponser);
            GameObjectUtil.SetActive(component.moveEff_Ima, false);
            GameObjectUtil.SetActive(component.moveBg_Ima, false);
        }
        /// <summary>
        /// Loads the head texture, then draws the head frame onto sliderBg.
        /// </summary>
        private void SetPlayerHeadIcon()
        {
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.playerIcon_Ima);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.sliderBg);
        }

        /// <summary>
        /// Adds the localized awakening-stage title in brackets only when Awaken is opened and a
        /// stage record exists. For example, name "Hero" with a stage title that translates to
        /// "Sage" gives "Hero[Sage]"; otherwise the result is just "Hero".
        /// </summary>
        private void OnChangeNameTxt()
        {
            if (SystemOpener.Ins.IsOpened((int)SystemEnum.Awaken) && ManagedSingleton<AwakenData>.Ins.AwakenStageDB != null)
            {
                component.playerName_Txt.text = $"{selfData.Name}[{Lang.Ins.DBGet(ManagedSingleton<AwakenData>.Ins.AwakenStageDB.titleColorName)}]";
            }
            else
            {
                component.playerName_Txt.text = $"{selfData.Name}";
            }
        }

        /// <summary>
        /// Unlike OnChangeNameTxt, this only writes when the awakening condition holds. If it does
        /// not, the current text is left as it is.
        /// </summary>
        private void OnRefreshName()
        {
            if (SystemOpener.Ins.IsOpened((int)SystemEnum.Awaken) && ManagedSingleton<AwakenData>.Ins.AwakenStageDB != null)
            {
                component.playerName_Txt.text = $"{selfData.Name}[{Lang.Ins.DBGet(ManagedSingleton<AwakenData>.Ins.AwakenStageDB.titleColorName)}]";
            }
        }

        /// <summary>
        /// 设置玩家信息
        /// </summary>
        private void SetPlayerMessage()
        {
            // Called on every show, so VIP, name, level, currencies and their item icons are all
            // re-read from BagData and VipData here.
            OnUpDataVipInfo();
            OnChangeNameTxt();
            component.playerLv_Txt.text = $"{selfData.level}";

            component.goldNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);
            component.silveNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Silver);
            component.voucherNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.goldIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(2).icon, component.silverIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(24).icon, component.voucherIcon);

            // The voucher entry shows only for a positive balance. The wood entry starts hidden
            // because only the scene-22 layout turns it on.
            var voucher = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher);
            GameObjectUtil.SetActive(component.voucher, voucher > 0);
            GameObjectUtil.SetActive(component.wood, false);
        }

        /// <summary>
        /// Lazily resolves the wood item id the first time it is needed. The id is the first
        /// ';'-separated integer of campfire record 1's COST_item, so for example "5;10" gives 5.
        /// After that the method refreshes the count and the store progress.
        /// </summary>
        private void SetWoodInfo()
        {
            if (woodId == -1)
            {
                SavageLandCampfireDB saDB = DB.Get<SavageLandCampfireDB>(1);
                // Takes the first value of COST_item, so COST_item needs at least one entry. The
                // icon is loaded only here, because woodId does not change once it is set.
                woodId = saDB.COST_item.ToIntArr()[0];
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(woodId).icon, component.woodIcon);
            }

            var compare = ManagedSingleton<BagData>.Ins.GetBagItemCount(woodId);
            component.woodNum.text = compare.ToString();
            var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(woodId);
            // A storeCount of 0 or below is treated as 1, so the divisor is never zero. For
            // example, 30 wood with storeCount 120 gives 0.25: the bar stays visible and the
            // finish marker hidden. At 120 or more, pro is at least 1 and the two swap.
            // woodProgressDi shows only for a positive storeCount.
            var pro = (float)compare / (itemDb.storeCount > 0 ? itemDb.storeCount : 1);
            component.woodProgressBar.fillAmount = pro;
            GameObjectUtil.SetActive(component.woodProgressBar, pro < 1);
            GameObjectUtil.SetActive(component.woodProgressFinish, pro >= 1);
            GameObjectUtil.SetActive(component.woodProgressDi, itemDb.storeCount > 0);
        }

        /// <summary>
        /// 绘制称号
        /// </summary>
        private void DrawTitleIcon(object data = null)
        {
            // A non-null payload is read as an int system id. Only SystemEnum.Title continues, so
            // System_Function_Open for other systems is ignored. Calls with no data, such as from
            // OnShow and OnChangeLanguage, always redraw.
            if (data != null && (int)data != (int)SystemEnum.Title)
            {
                return;
            }
            // A wear id of 0 hides the title icon. Otherwise the worn title's record supplies the
            // icon, the localized name and the outline colour.
            if (SystemOpener.Ins.IsOpened((int)SystemEnum.Title) && ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB roleTitleDB = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                LoadTex2d(UIAssetDefine.AtLoadTitle + roleTitleDB.icon, component.titleIcon);
                component.title_Txt.text = Lang.Ins.DBGet(roleTitleDB.colorname);
                // OutLineColor is a hex string converted by ColorUtil.HexToColor.
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(roleTitleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }

        /// <summary>
        /// 刷新Vip信息
        /// </summary>
        private void OnUpDataVipInfo()
        {
            var cfg = ManagedSingleton<VipData>.Ins;
            component.playerVip_Txt.text = $"{selfData.Vip}";
            // The VIP icon path comes from VipData for the player's current VIP level.
            LoadTex2d(cfg.GetVipIcon(selfData.Vip), component.vipIcon.image);
        }

        /// <summary>
        /// 设置自动神佑标记
        /// </summary>
        private void SetAutoGodProtect()
        {
            // The toggle is masked while the feature is not opened or is locked. Masking sets
            // RunningGodProtectShow to false inside the argument, so the toggle shows off. When
            // unmasked, the shown state comes from the saved AutoCastGodProtect setting, where 1
            // means on. The final branch then starts or stops Escrower to match, so each call
            // brings the runtime in line with the displayed state.
            bool mask = !Escrower.Ins.OpenedGodProtect || Escrower.Ins.LockedGodProtect;
            GameObjectUtil.SetActive(component.autoGodProtectMask_ima.gameObject, mask);
            if (mask)
            {
                SetAutoGodProtectAnim(Escrower.Ins.RunningGodProtectShow = false);
            }
            else
            {
                component.autoGodProtect_Btn.SetUnRespond(false);
                Escrower.Ins.RunningGodProtectShow = (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.AutoCastGodProtect) == 1);
                SetAutoGodProtectAnim(Escrower.Ins.RunningGodProtectShow);
            }

            if (Escrower.Ins.RunningGodProtectShow)
            {
                Escrower.Ins.StartGodProtect();
            }
            else
            {
                Escrower.Ins.StopGodProtect();
            }
        }
        /// <summary>
        /// Swaps the open and close images. While on, it spins autoSkillrot_ima on z from 0 to -360
        /// every 2 seconds without end. The getter always returns zero, so each loop starts again
        /// from 0.
        /// </summary>
        private void SetAutoGodProtectAnim(bool isOn)
        {
            if (isOn)
            {
                GameObjectUtil.SetActive(component.autoGodProtectClose_ima.gameObject, false);
                GameObjectUtil.SetActive(component.autoGodProtectOpen_ima.gameObject, true);
                if (autoSkillTweener != null)
                {
                    autoSkillTweener.Play();
                }
                else
                {
                    autoSkillTweener = DOTween.To(() => new Vector3(0, 0, 0), v => component.autoSkillrot_ima.GetComponent<RectTransform>().eulerAngles = v,
                    new Vector3(0, 0, -360), 2f).SetLoops(-1).SetAutoKill(false);
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.autoGodProtectClose_ima.gameObject, true);
                GameObjectUtil.SetActive(component.autoGodProtectOpen_ima.gameObject, false);
                autoSkillTweener?.Pause();
            }
        }

        /// <summary>
        /// 设置自动战斗标记
        /// </summary>
        private void SetAutoFight()
        {
            // Same pattern as the god-protection version, but the only mask condition is
            // OpenedAutoFight; there is no lock check. The saved AutoCastSkill value of 1 means
            // on.
            bool mask = !Escrower.Ins.OpenedAutoFight;
            GameObjectUtil.SetActive(component.autoFightMask_ima.gameObject, mask);
            if (mask)
            {
                SetAutoSkillAnim(Escrower.Ins.RunningSkillsShow = false);
            }
            else
            {
                component.autoFIght_Btn.SetUnRespond(false);
                Escrower.Ins.RunningSkillsShow = (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.AutoCastSkill) == 1);
                SetAutoSkillAnim(Escrower.Ins.RunningSkillsShow);
            }

            if (Escrower.Ins.RunningSkillsShow)
            {
                Escrower.Ins.StartSkills();
            }
            else
            {
                Escrower.Ins.StopSkills();
            }
        }

        /// <summary>
        /// Spins autoFIghtrot_ima from 0 to +360 on z every 2 seconds, the opposite direction from
        /// the god-protection spin.
        /// </summary>
        private void SetAutoSkillAnim(bool isOn)
        {
            if (isOn)
            {
                GameObjectUtil.SetActive(component.autoFightClose_ima.gameObject, false);
                GameObjectUtil.SetActive(component.autoFightOpen_ima.gameObject, true);
                if (autoFightTweener != null)
                {
                    autoFightTweener.Play();
                }
                else
                {
                    autoFightTweener = DOTween.To(() => new Vector3(0, 0, 0), v => component.autoFIghtrot_ima.GetComponent<RectTransform>().eulerAngles = v,
                    new Vector3(0, 0, 360), 2f).SetLoops(-1).SetAutoKill(false);
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.autoFightClose_ima.gameObject, true);
                GameObjectUtil.SetActive(component.autoFightOpen_ima.gameObject, false);
                autoFightTweener?.Pause();
            }
        }

        /// <summary>
        /// The progress is current exp over the LevelDB exp for the current level. For example, 450
        /// of 1000 gives 0.45, which is passed to ProcessBar.SetProcess.
        /// </summary>
        private void RefreshExpAndLevel()
        {
            component.playerLv_Txt.text = $"{selfData.level}";
            var curDB = DB.Get<LevelDB>(selfData.level);
            float rate = (float)selfData.exp / (float)curDB.exp;
            component.progressBg.GetComponent<ProcessBar>().SetProcess(rate);
        }
        /// <summary>
        /// data is unboxed as a CurrencyType. Currencies other than the three shown are ignored. A
        /// voucher change also re-checks whether the voucher entry should be visible.
        /// </summary>
        private void RefreshCurrencyText(object data)
        {
            switch ((CurrencyType)data)
            {
                case CurrencyType.GoldBound:
                    component.goldNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);
                    break;
                case CurrencyType.Silver:
                    component.silveNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Silver);
                    break;
                case CurrencyType.Voucher:
                    component.voucherNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
                    var voucher = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher);
                    GameObjectUtil.SetActive(component.voucher, voucher > 0);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// data is the list of changed item ids. The count and bar are updated only when woodId is
        /// in it, using the same maths as SetWoodInfo but without resolving the id or its icon.
        /// </summary>
        private void RefreshMoodText(object data)
        {
            if ((data as List<int>).Contains(woodId))
            {
                var compare = ManagedSingleton<BagData>.Ins.GetBagItemCount(woodId);
                component.woodNum.text = compare.ToString();
                var itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(woodId);
                var pro = (float)compare / (itemDb.storeCount > 0 ? itemDb.storeCount : 1);
                component.woodProgressBar.fillAmount = pro;
                GameObjectUtil.SetActive(component.woodProgressBar, pro < 1);
                GameObjectUtil.SetActive(component.woodProgressFinish, pro >= 1);
                GameObjectUtil.SetActive(component.woodProgressDi, itemDb.storeCount > 0);
            }
        }
        #region 事件处理
        /// <summary>
        /// 设置自动神佑
        /// </summary>
        /// <param name="state"></param>
        private void SetAutoGodProtect(bool state)
        {
            if (Escrower.Ins.RunningGodProtect == state)
            {
                return;
            }
            if (state)
            {
                Escrower.Ins.StartGodProtect();
            }
            else
            {
                Escrower.Ins.StopGodProtect();
            }
        }
        /// <summary>
        /// 设置自动战斗
        /// </summary>
        /// <param name="state"></param>
        private void SetAutoFight(bool state)
        {
            if (Escrower.Ins.RunningSkills == state)
            {
                return;
            }
            if (state)
            {
                Escrower.Ins.StartSkills();
                if (!AOT.Singleton<SceneModule>.Ins.IsInstanceZones && ManagedSingleton<TaskData>.Ins.DungeonTask != null)
                {
                    ManagedSingleton<TaskModule>.Ins.DoTask(TaskType.DUNGEON, ManagedSingleton<TaskData>.Ins.DungeonTask.Id);
                }
            }
            else
            {
                Escrower.Ins.StopSkills();
            }
        }


        #endregion
        #region 飞行模块初始化
        /// <summary>
        /// Diamond flies to goldIcon and Gold flies to silverIcon. OnRewardFlyEffectFinish pulses
        /// the same icons for the same types, so the two mappings must change together.
        /// </summary>
        private void SetRewardFlyEffect()
        {
            RewardFlyEffectMgr.Ins.SetTransform(FlyTargetType.Diamond, component.goldIcon.transform);
            RewardFlyEffectMgr.Ins.SetTransform(FlyTargetType.Gold, component.silverIcon.transform);
            RewardFlyEffectMgr.Ins.SetTransform(FlyTargetType.Wood, component.woodIcon.transform);
        }
        #endregion
        #region 按钮响应
        /// <summary>
        /// Handlers are set by assignment, so each call replaces them. AddAutoModelEvent and
        /// AddGodBlessingAutoModelEvent rely on this when they swap in their one-time handlers.
        /// </summary>
        private void InitBtnsEvent()
        {
            // 自动战斗
            component.autoFIght_Btn.OnClickEvent = OnBtnAutoSkill;
            component.autoGodProtect_Btn.OnClickEvent = OnBtnAutoGodProtect;
            component.silvercoin.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)CurrencyType.Silver);
            };
            component.gold.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)CurrencyType.GoldBound);
            };
            component.voucher.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)CurrencyType.Voucher);
            };
            // The lambda reads woodId when clicked, so it uses any id SetWoodInfo has resolved
            // since.
            component.wood.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(woodId);
            };
            component.playerIcon.OnClickEvent = OnOpenPlayerInfo;
            component.chatBg_Btn.OnClickEvent = () =>
            {
                // isMain is set before the chat window opens.
                ManagedSingleton<ChatData>.Ins.slData.isMain = true;
                WindowManager.Ins.Open<ChatWindow>(UIRootType.MainTopUI, true);
            };
            component.vipIcon.OnClickEvent = () =>
            {
                WindowManager.Ins.Open<RoleBaseMainWindow>(UIRootType.UI, 1);
            };
        }

        /// <summary>
        /// Saves the opposite of the old shown flag, flips the flag, updates the spin, applies the
        /// state through the guarded SetAutoFight(bool), then sends the request. For example, from
        /// RunningSkillsShow false: the setting becomes 1, the flag true, the spin plays, skills
        /// start unless already running, and true is sent. When the feature is not opened, only the
        /// unopened tip appears.
        /// </summary>
        private void OnBtnAutoSkill()
        {
            bool unlock = Escrower.Ins.OpenedAutoFight;
            if (unlock)
            {
                ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoCastSkill, Escrower.Ins.RunningSkillsShow ? 0 : 1);
                SetAutoSkillAnim(Escrower.Ins.RunningSkillsShow = !Escrower.Ins.RunningSkillsShow);
                SetAutoFight(Escrower.Ins.RunningSkillsShow);
                BaseRequester<ActorRequester>.Ins.OnAutoFightChange(Escrower.Ins.RunningSkillsShow);
            }
            else
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip((int)SystemEnum.AutoCastSkill));
            }
        }

        /// <summary>
        /// Same sequence for god protection. An opened but locked feature returns silently, with no
        /// tip, while an unopened one shows the unopened tip.
        /// </summary>
        private void OnBtnAutoGodProtect()
        {
            bool unlock = Escrower.Ins.OpenedGodProtect;
            if (unlock)
            {
                if (Escrower.Ins.LockedGodProtect)
                {
                    return;
                }
                ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoCastGodProtect, Escrower.Ins.RunningGodProtectShow ? 0 : 1);
                SetAutoGodProtectAnim(Escrower.Ins.RunningGodProtectShow = !Escrower.Ins.RunningGodProtectShow);
                SetAutoGodProtect(Escrower.Ins.RunningGodProtectShow);
                BaseRequester<GodProtectRequester>.Ins.AutoFightChange(Escrower.Ins.RunningGodProtectShow);
            }
            else
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip((int)SystemEnum.AutoCastGodProtect));
            }
        }

        private void OnBtnTeam()
        {
            TipsUtils.OpenTips("To be Opened");
        }


        /// <summary>
        /// 打开个人信息界面
        /// </summary>
        private void OnOpenPlayerInfo()
        {
            WindowManager.Ins.Open<RoleBaseMainWindow>(UIRootType.UI, 0);
        }

        #endregion
        /// <summary>
        /// 初始化聊天信息
        /// </summary>
        private void InitChatInfo()
        {
            chatOutLine = component.channelTxt.GetComponent<TextOutline>();
            GameObjectUtil.SetActive(component.chatHD, false);
        }

        /// <summary>
        /// 设置战斗控件的开关
        /// </summary>
        /// <param name="data"></param>
        private void OnMainViewFightEnable(object data)
        {
            var state = (bool)data;
            if (fightEnable == state)
            {
                return;
            }
            fightEnable = state;
            if (Escrower.Ins.OpenedGodProtect && !Escrower.Ins.LockedGodProtect && !fightEnable)
            {
                SetAutoGodProtect(false);
            }
            if (!fightEnable)
            {
                SetAutoFight(false);
            }
            Escrower.Ins.ShieldMove = !fightEnable;
            GameObjectUtil.SetActive(component.pointResponser, fightEnable && !Escrower.Ins.LockedMove);
        }

        /// <summary>
        /// Sets pointResponser directly from the payload, without checking fightEnable or
        /// LockedMove.
        /// </summary>
        private void OnCtlViewEnable(object data)
        {
            bool isOn = (bool)data;
            GameObjectUtil.SetActive(component.pointResponser, isOn);
        }
        /// <summary>
        /// 场景切换
        /// </summary>
        /// <param name="data">事件参数</param>
        private void OnSceneChange(object data)
        {
            // Maps the scene id to one of five layouts. Any id not listed falls through to the
            // main layout, so a new scene id gets that layout unless it is added to a case.
            int scendId = (int)data;
            switch (scendId)
            {
                case 2:
                    OnEnterAREADungeonView();
                    break;
                case 3:
                    OnEnterHighAREADungeonView();
                    break;
                case 22:
                    OnEnterSavagaLandView();
                    break;
                case 7:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 23:
                case 30:
                case 31:
                case 98:
                case 998:
                    OnEnterDungeonView();
                    break;
                default:
                    OnEnterMainView();
                    break;
            }
        }

        /// <summary>
        /// 进入副本视图
        /// </summary>
        private void OnEnterDungeonView()
        {
            ViewManager.Ins.Open<MainDungeon>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainSkill>(UIRootType.MainUI, (object)null, true);
            GameObjectUtil.SetActive(component.player_Group, false);
            // This hides the rocker owned by SceneController's InputDetection, not the rocker
            // field built in InitInputDetection.
            SceneController.Ins.InputDetection.rocker.SetRockShow(false);
            GameObjectUtil.SetActive(component.leftBottom_Group.gameObject, false);
            GameObjectUtil.SetActive(component.expProgress.gameObject, false);
            GameObjectUtil.SetActive(component.rightBotContailner.gameObject, true);
            ViewManager.Ins.Close<MainMenu>();
            ViewManager.Ins.Close<MainTask>();
            ViewManager.Ins.Close<MainBoss>();
            ViewManager.Ins.Close<MainBot>();
            ViewManager.Ins.Close<MainFunctionPreview>();
            ViewManager.Ins.Close<MainSavageLand>();
            OnMainViewBothSidesDisplay(false);
            QueueWindowModule.Ins.Pause();
        }

        /// <summary>
        /// Unlike the general dungeon layout, this closes MainSkill and also hides
        /// rightBotContailner.
        /// </summary>
        private void OnEnterAREADungeonView()
        {
            ViewManager.Ins.Open<MainDungeon>(UIRootType.MainUI, (object)null, true);
            GameObjectUtil.SetActive(component.player_Group, false);
            GameObjectUtil.SetActive(component.leftBottom_Group.gameObject, false);
            GameObjectUtil.SetActive(component.expProgress.gameObject, false);
            GameObjectUtil.SetActive(component.rightBotContailner.gameObject, false);
            SceneController.Ins.InputDetection.rocker.SetRockShow(false);
            ViewManager.Ins.Close<MainMenu>();
            ViewManager.Ins.Close<MainTask>();
            ViewManager.Ins.Close<MainBoss>();
            ViewManager.Ins.Close<MainSkill>();
            ViewManager.Ins.Close<MainBot>();
            ViewManager.Ins.Close<MainFunctionPreview>();
            ViewManager.Ins.Close<MainSavageLand>();
            OnMainViewBothSidesDisplay(false);
            QueueWindowModule.Ins.Pause();
        }

        /// <summary>
        /// Keeps rightBotContailner visible but does not open MainSkill, and it also closes
        /// MainTeam.
        /// </summary>
        private void OnEnterHighAREADungeonView()
        {
            ViewManager.Ins.Open<MainDungeon>(UIRootType.MainUI, (object)null, true);
            GameObjectUtil.SetActive(component.player_Group, false);
            GameObjectUtil.SetActive(component.leftBottom_Group.gameObject, false);
            GameObjectUtil.SetActive(component.expProgress.gameObject, false);
            GameObjectUtil.SetActive(component.rightBotContailner.gameObject, true);
            SceneController.Ins.InputDetection.rocker.SetRockShow(false);
            ViewManager.Ins.Close<MainMenu>();
            ViewManager.Ins.Close<MainTask>();
            ViewManager.Ins.Close<MainBoss>();
            ViewManager.Ins.Close<MainBot>();
            ViewManager.Ins.Close<MainTeam>();
            ViewManager.Ins.Close<MainFunctionPreview>();
            ViewManager.Ins.Close<MainSavageLand>();
            OnMainViewBothSidesDisplay(false);
            QueueWindowModule.Ins.Pause();
        }
        private void OnEnterMainView()
        {
            // 进入主界面时检测是否弹出首充
            ManagedSingleton<ChargeFirstData>.Ins.PopChargeFirst(PopChargeFirstEnum.FuBen, 0);

            // Restores all groups, re-checks the voucher balance, hides wood again and opens the
            // full set of main-world views.
            GameObjectUtil.SetActive(component.player_Group, true);
            GameObjectUtil.SetActive(component.rightBotContailner.gameObject, true);
            GameObjectUtil.SetActive(component.leftBottom_Group.gameObject, true);
            GameObjectUtil.SetActive(component.expProgress.gameObject, true);
            var voucher = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher);
            GameObjectUtil.SetActive(component.voucher, voucher > 0);
            GameObjectUtil.SetActive(component.wood, false);
            ViewManager.Ins.Open<MainBot>(UIRootType.MainTopUI, (object)null, true);
            ViewManager.Ins.Open<MainFunctionPreview>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainTask>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainBoss>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainMenu>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainSkill>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Close<MainDungeon>();
            ViewManager.Ins.Close<MainSavageLand>();
            OnMainViewBothSidesDisplay(true);
            // The queue resume is deferred through Timer.Once rather than done at once as in the
            // scene-22 layout.
            Timer.Once(1, () =>
            {
                QueueWindowModule.Ins.Resume();
            });
            SceneController.Ins.InputDetection.rocker.SetRockShow(false);
        }

        /// <summary>
        /// The only layout that shows the rocker. It swaps the voucher entry for wood and calls
        /// SetWoodInfo last, which resolves woodId on first entry.
        /// </summary>
        private void OnEnterSavagaLandView()
        {
            SceneController.Ins.InputDetection.rocker.SetRockShow(true);
            GameObjectUtil.SetActive(component.player_Group, true);
            GameObjectUtil.SetActive(component.rightBotContailner.gameObject, false);
            GameObjectUtil.SetActive(component.voucher, false);
            GameObjectUtil.SetActive(component.wood, true);
            GameObjectUtil.SetActive(component.leftBottom_Group.gameObject, true);
            GameObjectUtil.SetActive(component.expProgress.gameObject, true);
            ViewManager.Ins.Open<MainMenu>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Open<MainBot>(UIRootType.MainTopUI, (object)null, true);
            ViewManager.Ins.Open<MainSavageLand>(UIRootType.MainUI, (object)null, true);
            ViewManager.Ins.Close<MainDungeon>();
            ViewManager.Ins.Close<MainTask>();
            ViewManager.Ins.Close<MainFunctionPreview>();
            ViewManager.Ins.Close<MainSkill>();
            ViewManager.Ins.Close<MainBoss>();
            OnMainViewBothSidesDisplay(true);
            QueueWindowModule.Ins.Resume();
            SetWoodInfo();
        }

        /// <summary>
        /// Called both by the event and directly with a boxed bool. Showing activates the groups
        /// first so the slide-in is visible, then moves them to x 13, 113 and -13 over 0.3 s while
        /// keeping y. Hiding removes fly_Group at once, slides the panels to -250, -150 and 150,
        /// and deactivates each one when its tween completes.
        /// </summary>
        private void OnMainViewBothSidesDisplay(object data)
        {
            var show = (bool)data;
            RectTransform leftRect = component.leftTop_Group.GetComponent<RectTransform>();
            RectTransform leftRect1 = component.leftTop_Group1.GetComponent<RectTransform>();
            RectTransform rightRect = component.right_Group.GetComponent<RectTransform>();
            if (show)
            {
                GameObjectUtil.SetActive(component.fly_Group, true);
                GameObjectUtil.SetActive(leftRect, true);
                GameObjectUtil.SetActive(leftRect1, true);
                GameObjectUtil.SetActive(rightRect, true);
                DOTween.To(() => leftRect.anchoredPosition, v => leftRect.anchoredPosition = v, new Vector2(13f, leftRect.anchoredPosition.y), 0.3f);
                DOTween.To(() => leftRect1.anchoredPosition, v => leftRect1.anchoredPosition = v, new Vector2(113f, leftRect1.anchoredPosition.y), 0.3f);
                DOTween.To(() => rightRect.anchoredPosition, v => rightRect.anchoredPosition = v, new Vector2(-13f, rightRect.anchoredPosition.y), 0.3f);
            }
            else
            {
                GameObjectUtil.SetActive(component.fly_Group, false);
                DOTween.To(() => leftRect.anchoredPosition, v => leftRect.anchoredPosition = v, new Vector2(-250, leftRect.anchoredPosition.y), 0.3f).onComplete =
                    () => { GameObjectUtil.SetActive(leftRect, false); };
                DOTween.To(() => leftRect1.anchoredPosition, v => leftRect1.anchoredPosition = v, new Vector2(-150, leftRect1.anchoredPosition.y), 0.3f).onComplete =
                    () => { GameObjectUtil.SetActive(leftRect1, false); };
                DOTween.To(() => rightRect.anchoredPosition, v => rightRect.anchoredPosition = v, new Vector2(150, rightRect.anchoredPosition.y), 0.3f).onComplete =
                    () => { GameObjectUtil.SetActive(rightRect, false); };
            }
        }

        /// <summary>
        /// Each pulse scales the icon to 1.5 over 0.1 s and back, using 2 yoyo loops. The first
        /// finish builds the tween; later finishes pass it to DoTweenUtil.Complete and then Restart
        /// it from the beginning.
        /// </summary>
        private void OnRewardFlyEffectFinish(FlyTargetType type)
        {
            switch (type)
            {
                case FlyTargetType.Gold:
                    if (goldTweener == null)
                    {
                        goldTweener = component.silverIcon.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetLoops(2, LoopType.Yoyo).SetAutoKill(false);
                    }
                    else
                    {
                        DoTweenUtil.Complete(goldTweener, false);
                        goldTweener.Restart();
                    }
                    break;
                case FlyTargetType.Diamond:
                    if (diamondTweener == null)
                    {
                        diamondTweener = component.goldIcon.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetLoops(2, LoopType.Yoyo).SetAutoKill(false);
                    }
                    else
                    {
                        DoTweenUtil.Complete(diamondTweener, false);
                        diamondTweener.Restart();
                    }
                    break;
                case FlyTargetType.Wood:
                    if (woodTweener == null)
                    {
                        woodTweener = component.woodIcon.transform.DOScale(Vector3.one * 1.5f, 0.1f).SetLoops(2, LoopType.Yoyo).SetAutoKill(false);
                    }
                    else
                    {
                        DoTweenUtil.Complete(woodTweener, false);
                        woodTweener.Restart();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Re-renders the language-dependent text: the stored chat line, the name's stage suffix
        /// and the title name.
        /// </summary>
        private void OnChangeLanguage()
        {
            RefreshChat(curChatData);
            OnChangeNameTxt();
            DrawTitleIcon();
        }

        /// <summary>
        /// A payload that is not a ChatItemData becomes null through the as cast. That blanks the
        /// line and clears curChatData.
        /// </summary>
        private void OnChatOk(object data)
        {
            var chatData = data as ChatItemData;
            curChatData = chatData;
            RefreshChat(chatData);
        }

        /// <summary>
        /// A null item blanks the line. Otherwise the channel's icon, name and colour come from
        /// ChatTypeImgPath, keyed by channel.
        /// </summary>
        private void RefreshChat(ChatItemData info)
        {
            if (info == null)
            {
                GameObjectUtil.SetActive(component.channelIcon, false);
                chatEmojiTxt.text = "";
                component.channelTxt.text = "";
                return;
            }
            GameObjectUtil.SetActive(component.channelIcon, true);
            MainViewChatStrc chatChanelInfo = ChatTypeImgPath[info.channel];
            LoadTex2d(UIAssetDefine.AtLoadMainIcon + chatChanelInfo.icon, component.channelIcon);
            string des = info.content;
            // For system broadcasts, content is '='-separated ints whose first value is the
            // broadcast id used to build the description.
            if (info.itemType == ChatViewType.systemBroad || info.itemType == ChatViewType.systemBroadSelf)
            {
                var strArr = info.content.ToIntArr('=');
                ChatSystemBroadDB cDB = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(strArr[0]);
                des = ManagedSingleton<ChatData>.Ins.GetSystemBoardDes(info, cDB);
            }
            // For these templates, content "7=1001=0=5" would give broadcast 7 and the layer
            // record for scene 1001. The desc is then formatted with that layer's stage name, its
            // stage, 5 and the constant 3, so content needs at least four ints.
            if (info.itemType == ChatViewType.itemTemplateZM || info.itemType == ChatViewType.itemTemplateZMSelf)
            {
                var strArr = info.content.ToIntArr('=');
                ChatSystemBroadDB cDB = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(strArr[0]);
                TeamMountainDB curLayerDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(strArr[1]);
                des = string.Format(Lang.Ins.DBGet(cDB.desc), Lang.Ins.DBGet(curLayerDB.StageName), curLayerDB.stage, strArr[3], 3);
            }
            // The sender name is prefixed with a colon only when present, as in "Hero:hello".
            if (string.IsNullOrEmpty(info.playerName))
            {
                chatEmojiTxt.text = des;
            }
            else
            {
                chatEmojiTxt.text = info.playerName + ":" + des;
            }
            component.channelTxt.text = Lang.Ins.Get(chatChanelInfo.name);
            component.channelTxt.color = ColorUtil.HexToColor(chatChanelInfo.color);
        }

        private void OnSiLiaoInfo()
        {
            // chatHD is visible exactly while slData.SLChannelHasNew is true.
            GameObjectUtil.SetActive(component.chatHD, ManagedSingleton<ChatData>.Ins.slData.SLChannelHasNew);
        }

        /// <summary>
        /// Re-runs the full reconcile against the saved setting, rather than just toggling.
        /// </summary>
        private void OnMainViewRefreshAutoSkillState()
        {
            SetAutoFight();
        }

        private void OnMainViewRefreshGodProtectState()
        {
            SetAutoGodProtect();
        }

        /// <summary>
        /// Shows an entrance only when SystemOpener has an item for the id and the system is
        /// opened. A null payload is ignored.
        /// </summary>
        private void OnSystemFunctionEntranceShow(object data)
        {
            if (data == null)
            {
                return;
            }
            int systemId = (int)data;
            BaseSystemItem item = SystemOpener.Ins.GetSystemItemBySystemId(systemId);
            if (item != null && SystemOpener.Ins.IsOpened(systemId))
            {
                item.SetActive(true);
            }
        }

        /// <summary>
        /// Hiding skips the opened check, so any existing entrance item can be hidden.
        /// </summary>
        private void OnSystemFunctionEntranceHide(object data)
        {
            if (data == null)
            {
                return;
            }
            int systemId = (int)data;
            BaseSystemItem item = SystemOpener.Ins.GetSystemItemBySystemId(systemId);
            if (item != null)
            {
                item.SetActive(false);
            }
        }

        private void OnClickTeam()
        {
            WindowManager.Ins.Open<TeamStageWindow>(UIRootType.UI, ManagedSingleton<TeamData>.Ins.SceneCfgID);
        }
    }
}

/*
 * Drives the account page of the settings screen: it shows the player's head, frame, worn title,
 * name and UID, and handles redeem codes, server switching, logout, customer service and account
 * deletion. OnInited builds the widget wrapper and binds the buttons. OnShow then calls Refresh to
 * pull the current values from GlobalModule.SelfData. While the view is registered, four events
 * redraw the name, the head or the title. Each action that calls a backend or the SDK opens a wait
 * tip first, and its callback closes that tip before it reports the result.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SettingAccountView : UIView
    {
        /// <summary>
        /// Wraps the prefab's widgets; it is created in OnInited, and every other method reads
        /// widgets through it.
        /// </summary>
        private SettingAccountComponent component;

        public SettingAccountView()
        {
            this.LoadViewPrefab("Setting/SettingAccount.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();

            // Built from this view's Transform. It must exist before BindBtn and the platform and
            // SDK checks below, because all of them reach widgets through it.
            component = new SettingAccountComponent(this.Transform);

            BindBtn();

            if (Device.Platform == DevicePlatform.WeChat)
            {
                // On WeChat the redeem-code field is set to hide Unity's mobile input overlay that
                // normally shows above the keyboard.
                component.cdk_input.GetComponent<InputField>().shouldHideMobileInput = true;
            }

            // The quit button is shown when the SDK is not running at all, or when it is running
            // and reports a "Logout" function.
            GameObjectUtil.SetActive(component.quit_btn, !SDK.Ins.Running || SDK.Ins.HasFunction("Logout"));
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            // Each label is looked up through Lang using its source text as the key, so these
            // texts follow the current language whenever this hook runs.
            component.cdk_title_txt.text = Lang.Ins.Get("兑换码");
            component.placeholder.text = Lang.Ins.Get("请输入兑换码");
            component.exchange_txt.text = Lang.Ins.Get("兑换");
            component.switch_txt.text = Lang.Ins.Get("切换服务器");
            component.quit_txt.text = Lang.Ins.Get("退出登录");
            component.service_txt.text = Lang.Ins.Get("客服");
            component.delete_txt.text = Lang.Ins.Get("删除账号");
        }

        protected override void OnShow()
        {
            base.OnShow();
            this.Refresh();
            // The placeholder is switched back on at each show, because clicking into the field
            // elsewhere may have hidden it.
            GameObjectUtil.SetActive(component.placeholder.gameObject, true);

        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.placeholder.gameObject, true);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // Each handler registered here is removed with the same method reference in
            // OnUnRegister, so the two lists must stay paired. Both title events share
            // DrawTitleIcon.
            EventModule.Ins.WatchEvent(EventId.RoleBase_ChangeName, this.OnChangeName);
            EventModule.Ins.WatchEvent(EventId.RoleBase_HeadChange, this.OnChangeHead);
            EventModule.Ins.WatchEvent(EventId.Title_WearOk, this.DrawTitleIcon);
            EventModule.Ins.WatchEvent(EventId.Title_TimeOut, this.DrawTitleIcon);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.RoleBase_ChangeName, this.OnChangeName);
            EventModule.Ins.RemoveEvent(EventId.RoleBase_HeadChange, this.OnChangeHead);
            EventModule.Ins.RemoveEvent(EventId.Title_WearOk, this.DrawTitleIcon);
            EventModule.Ins.RemoveEvent(EventId.Title_TimeOut, this.DrawTitleIcon);
        }

        /// <summary>
        /// Redraws everything from GlobalModule.SelfData, so a show always reflects current data
        /// even if events were missed while hidden. It reuses OnChangeName and DrawTitleIcon rather
        /// than repeating their logic.
        /// </summary>
        private void Refresh()
        {
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.head_icon_img);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.head_frame_img);
            this.DrawTitleIcon();
            this.OnChangeName();
            component.uid_txt.text = $"UID:{GlobalModule.SelfData.Guid}";
            // The customer-service button only appears when the SDK reports a "CustomerService"
            // function.
            GameObjectUtil.SetActive(component.service_btn, SDK.Ins.HasFunction("CustomerService"));

            // The delete button is hidden on every refresh, whatever the platform or SDK state.
            GameObjectUtil.SetActive(component.delete_btn, false);
        }

        /// <summary>
        /// Called by PlatformAPI.SetClipboardData with whether the copy worked, and shows a success
        /// or failure tip to match.
        /// </summary>
        private void SetClipboardDataCallback(bool status)
        {
            if (status)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("复制成功"));
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("复制失败"));
            }
        }


        private void BindBtn()
        {
            // OnClickEvent is assigned, not added to, so each button has exactly one handler and
            // rebinding replaces it.
            component.head_icon_btn.OnClickEvent = this.OnBtnHeadIcon;
            component.change_name_btn.OnClickEvent = this.OnBtnChangeName;
            component.copy_btn.OnClickEvent = this.OnBtnCopy;
            component.exchange_btn.OnClickEvent = this.OnBtnExchange;
            component.switch_btn.OnClickEvent = this.OnBtnSwitch;
            component.quit_btn.OnClickEvent = this.OnBtnQuit;
            component.service_btn.OnClickEvent = this.OnBtnService;
            component.delete_btn.OnClickEvent = this.OnBtnDelete;
            component.change_head_btn.OnClickEvent = () =>
            {
                WindowManager.Ins.Open<RoleHeadWindow>(UIRootType.UI);
            };
        }

        private void OnBtnHeadIcon()
        {
            SystemId.Open(87);
        }

        private void OnBtnChangeName()
        {
            WindowManager.Ins.Open<RoleChangeNameWindow>(UIRootType.PopUI);
        }

        private void OnBtnCopy()
        {
            // Copies the UID as its decimal string; the outcome arrives later through
            // SetClipboardDataCallback.
            PlatformAPI.SetClipboardData(GlobalModule.SelfData.Guid.ToString(), SetClipboardDataCallback);
        }

        // 兑换码匹配模式（允许大写/小写字母+数字）
        private const string EXCHANGE_PATTERN = "^[A-Za-z0-9]+$";

        private void OnBtnExchange()
        {
            var cnt = component.cdk_txt.text;
            // 移除零宽字符（如 \u200B）
            cnt = System.Text.RegularExpressions.Regex.Replace(cnt, @"\u200B", "");
            // Trim runs after the zero-width removal because U+200B is not treated as whitespace,
            // so Trim alone would leave it in place.
            cnt = cnt.Trim();

            if (string.IsNullOrEmpty(cnt))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("兑换码不能为空"));
                return;
            }

            // Accepts 4 to 20 ASCII letters or digits, inclusive; the pattern's anchors require
            // the whole string to match.
            if (cnt.Length >= 4 && cnt.Length <= 20 && Regex.IsMatch(cnt, EXCHANGE_PATTERN))
            {
                TipsUtils.OpenWaitTip(Lang.Ins.Get("兑换码兑换中"));
                // Sends the player's id, name, level, VIP level, total and today's charge amounts
                // along with the cleaned code. The callback closes the wait tip before it reports
                // either outcome.
                BackstageModule.Ins.CheckCDK(
                    GlobalModule.SelfData.HeroId.Id,             // 用户ID
                    GlobalModule.SelfData.Name,                  // 用户名
                    GlobalModule.SelfData.level,                 // 人物等级
                    GlobalModule.SelfData.Vip,                   // VIP等级
                    GlobalModule.totalChargeRMB,                 // 累充金额
                    GlobalModule.todayChargeRMB,                 // 今日充值
                    cnt,                                         // 兑换码
                    (bool status, string msg) =>
                    {
                        TipsUtils.CloseWaitTip();
                        if (status)
                        {
                            TipsUtils.OpenTips(Lang.Ins.Get("兑换成功"));
                        }
                        else
                        {
                            // On failure the server's message is appended to the localized prefix
                            // and shown in a popup on the AfficheUI layer rather than as a short
                            // tip.
                            TipsUtils.OpenPopSimpleView(
                                $"{Lang.Ins.Get("兑换失败")}：{msg}",
                                null,
                                "提示",
                                "确定",
                                true,
                                UIRootType.AfficheUI
                            );
                        }
                    }
                );
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("无效的兑换码"));
            }

        }

        private void OnBtnSwitch()
        {
            TipsUtils.OpenWaitTip(Lang.Ins.Get("获取服务器列表中"));
            // The server list window is opened only after the list request succeeds; on failure
            // the returned message is shown instead.
            BackstageModule.Ins.ServerList((bool succeed, string msg) =>
            {
                TipsUtils.CloseWaitTip();
                if (succeed)
                {
                    WindowManager.Ins.Open<ServerListWindow>(UIRootType.UI);
                }
                else
                {
                    TipsUtils.OpenPopSimpleView(msg, null, "提示", "确定", true, UIRootType.AfficheUI);
                }

            });
        }

        private void OnBtnQuit()
        {
            // Only when Logout returns false does this view clear the stored user id itself and
            // restart the enter-game flow.
            bool r = SDKHandler.Logout(null);
            if (!r)
            {
                UserData.userId = string.Empty;
                EnterGameModule.Ins.ReEnterGame();
            }
        }

        private void OnBtnService()
        {
            TipsUtils.OpenWaitTip(Lang.Ins.Get("正在连接客服，请稍后"));
            // The result comes back through OnOpenCustomerService, which also closes the wait tip
            // opened just above.
            SDKHandler.CallMethod("OpenCustomerService", null, OnOpenCustomerService);
        }

        private void OnBtnDelete()
        {
            WindowManager.Ins.Open<SettingDeleteWindow>(UIRootType.UI);
        }

        private void OnChangeName()
        {
            component.name_txt.text = GlobalModule.SelfData.Name;
        }

        private void OnChangeHead()
        {
            // 修改头像图标
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.head_icon_img);
            // 修改头像框图标
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.head_frame_img);
        }

        private void DrawTitleIcon()
        {
            // The title is drawn only when system 131 is open and a title is worn (a nonzero wear
            // id); otherwise the icon is hidden.
            if (SystemOpener.Ins.IsOpened(131, false) && ManagedSingleton<RoleTitleData>.Ins.GetWearId() != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB cfgBase = DB.Get<TitleDB>(ManagedSingleton<RoleTitleData>.Ins.GetWearId());
                // The icon path is built by prefixing the config's icon name with
                // UIAssetDefine.AtLoadTitle.
                LoadTex2d(UIAssetDefine.AtLoadTitle + cfgBase.icon, component.titleIcon);
                component.title_Txt.text = Lang.Ins.DBGet(cfgBase.colorname);
                // The outline colour comes from the config's hex string, so it changes with each
                // worn title.
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(cfgBase.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }


        private void OnOpenCustomerService(int code, string msg)
        {
            TipsUtils.CloseWaitTip();
            // Code 0 counts as success and shows nothing more; any other code shows the
            // connection-failure tip.
            if (code != 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("连接客服失败，请稍后再试"));
            }
        }

    }

}

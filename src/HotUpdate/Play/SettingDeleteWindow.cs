/*
 * Shows a confirm-delete dialog in which the player must type their own numeric role UID.
 * OnInitArea registers the main panel as the pop area. The input listeners strip a trailing
 * non-digit and grey out the delete button when the text is longer than characterLimit.
 * OnDeleteBtn checks the typed number against the player's own id, and the placeholder label is
 * shown or hidden as the field gains focus or is emptied.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 删除账号窗口
    /// </summary>
    public class SettingDeleteWindow : DoWindow
    {
        private SetDeleteComponent component;
        private InputField input;
        private Dictionary<string, string> limitDic;
        private string[] needItem;

        /// <summary>
        /// Maximum UID length, in characters, that still leaves the delete button in its default
        /// state.
        /// </summary>
        private int characterLimit = 15;

        public SettingDeleteWindow()
        {
            this.LoadViewPrefab("Setting/SetDelete.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, which is only created in OnInited, so this must run after that.
            areas.Add(AreaType.PopArea, this.component.mainArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SetDeleteComponent(Transform);
            // Cached once, because both the listeners and OnDeleteBtn read and write the field
            // through it.
            input = component.inputTxt.GetComponent<InputField>();
            InitEvent();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("删除账号");
            component.des_Txt.text = Lang.Ins.Get("账号一经删除<color=#B12121>无法恢复</color>，如确定删除请在下方聊天框中输入<color=#B12121>角色ID</color>并点击<color=#B12121>确认删除按钮</color>");
            component.DeleteBtnTxtT.text = Lang.Ins.Get("确认删除");
            component.canBtnTxtT.text = Lang.Ins.Get("取消");
            component.placeholder.text = Lang.Ins.Get("输入角色UID");
        }

        protected override void OnShow()
        {
            base.OnShow();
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
        }

        private void InitEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.deleteBtn.OnClickEvent = OnDeleteBtn;
            component.canBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;

            if (Device.Platform == DevicePlatform.WeChat)
            {
                // On WeChat, hides Unity's mobile input overlay above the keyboard, as the account
                // page also does for its redeem-code field.
                input.shouldHideMobileInput = true;
            }

            input.onValueChanged.AddListener(OnInputValueChanged);
            input.onEndEdit.AddListener((str) =>
            {
                // When editing ends with the field empty, the placeholder is shown again, since
                // OnClickTxt hid it when editing began.
                if (string.IsNullOrEmpty(str))
                {
                    GameObjectUtil.SetActive(component.placeholder.gameObject, true);
                }
            });
            component.txt.OnClickEvent = OnClickTxt;
        }




        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        private void OnDeleteBtn()
        {
            // Parses the typed text to a long; IsSelfByGuid decides which tip is shown, and
            // neither branch sends a request.
            long uid = input.text.ToLong();
            if (GlobalModule.SelfData.IsSelfByGuid(uid))
            {
                TipsUtils.OpenTips("暂未实现,若平台需要的时候再在这里调用相关协议");
            }
            else
            {
                TipsUtils.OpenTips("UID错误无法删除");
            }
        }

        private void OnChangeNameSuc()
        {
            Close();
        }

        private void OnInputValueChanged(string curUID)
        {
            // Empty text returns early and leaves the delete button in whatever state it had.
            if (string.IsNullOrEmpty(curUID)) { return; }

            // Only the last character is checked. For example, "12a" becomes "12", and a lone "a"
            // becomes "". The field is updated and a digits-only tip is shown.
            if (!char.IsDigit(curUID[curUID.Length - 1]))
            {
                if (curUID.Length > 1)
                {
                    curUID = curUID.Remove(curUID.Length - 1);
                }
                else
                {
                    curUID = "";
                }
                input.text = curUID;
                TipsUtils.OpenTips("只可输入数字");
            }

            // The length test uses the cleaned text: 15 digits keep the button in its default
            // state, and 16 turn it grey.
            if (curUID.Length <= characterLimit)
            {
                component.deleteBtn.SetDefault();
            }
            else
            {
                component.deleteBtn.SetGray(true);
            }
        }

        private void OnClickTxt()
        {
            // Tapping the text area focuses the field and hides the placeholder; onEndEdit brings
            // the placeholder back if nothing was typed.
            input.ActivateInputField();
            GameObjectUtil.SetActive(component.placeholder.gameObject, false);
        }
    }
}

/*
 * Incoming team-invite prompt: SwitchView shows the inviter's name and scene from Data and resets
 * the ignore toggle. Accept sends an invite reply with the team id and closes the window. Cancel
 * and close only close it. Every toggle change is written straight to TeamData.IgnoreInvite.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TeamInvitePopWindow : DoWindow
    {
        private TeamInvitePopComponent component;
        private Toggle toggle;
        private Data data;

        public TeamInvitePopWindow()
        {
            LoadViewPrefab("Team/TeamInvitePop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamInvitePopComponent(Transform);
            component.ok_Btn.OnClickEvent = OnClickAccept;
            component.cancel_Btn.OnClickEvent = Close;
            component.close_Btn.OnClickEvent = Close;
            toggle = component.ignoreToggle.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnToggleChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.name_Txt.text = Singleton<Lang>.Ins.Get("组队邀请");
            component.ok_Btn_Txt.text = Singleton<Lang>.Ins.Get("加入");
            component.cancel_Btn_Txt.text = Singleton<Lang>.Ins.Get("拒绝");
            component.ignoreTips.text = Singleton<Lang>.Ins.Get("本次登录不再被打扰");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // If the toggle was left on, this setter fires OnToggleChange and sets IgnoreInvite
            // back to false.
            toggle.isOn = false;
            // The payload must be a TeamInvitePopWindow.Data; name, sceneName and later teamId are
            // read from it.
            this.data = data as Data;
            component.text1.text = string.Format(Singleton<Lang>.Ins.Get("[{0}]邀请你加入"), this.data.name);
            component.text2.text = this.data.sceneName;
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.rectTransform);
        }

        private void OnToggleChange(bool isOn)
        {
            // The flag is set on every change, not only when the prompt is accepted or closed.
            ManagedSingleton<TeamData>.Ins.IgnoreInvite = isOn;
        }

        private void OnClickAccept()
        {
            // Only the reply is sent; the window closes without waiting for a result.
            BaseRequester<TeamRequester>.Ins.InviteReply(data.teamId);
            Close();
        }

        public class Data
        {
            public string name;
            public string sceneName;
            public int teamId;
        }
    }
}

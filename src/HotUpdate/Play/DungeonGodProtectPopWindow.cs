/*
 * Lets the player choose which god-protect item travels with a team and switch that on or off.
 * SwitchView stores the team id and wuxing and draws each god-protect entry into the toggle
 * group's child at the same index. Picking a toggle records its id and updates the single wear
 * button, whose label and color show whether that entry already travels with the team. Pressing
 * the button sends a set or release request; the God_Protect_Together_Change event for this team
 * then redraws the entries and the button.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class DungeonGodProtectPopWindow : DoWindow
    {
        /// <summary>
        /// Input for SwitchView: the team being edited and the wuxing used to mark matching
        /// entries.
        /// </summary>
        public class Data
        {
            public int teamId;
            public int wuxing;
        }

        private DungeonGodProtectPopComponent component;//自动生成的View组件集合
        private int teamId;
        private int wuxing;
        /// <summary>
        /// Id of the god-protect entry picked through the toggles; it is read by RefreshWearBtn and
        /// OnBtnWear.
        /// </summary>
        private int curSelectId;

        public DungeonGodProtectPopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonGodProtectPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonGodProtectPopComponent(Transform);//自动生成的代码
            // Toggle changes in the group are routed to OnChildSwitch.
            component.godProtectPack.onChildSwitch =  OnChildSwitch;
            InitBtnEvents();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Entries are redrawn when the together state changes; OnGodProtectChange ignores
            // changes for other teams.
            EventModule.Ins.WatchEvent(EventId.God_Protect_Together_Change, OnGodProtectChange, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.God_Protect_Together_Change, OnGodProtectChange);
        }

        public void InitBtnEvents()
        {
            this.component.closeBtn.OnClickEvent = Close;
            this.component.wearBtn.OnClickEvent = OnBtnWear;
            this.component.mark.OnClickEvent = Close;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The payload is read without a null check.
            Data d = data as Data;
            teamId = d.teamId;
            wuxing = d.wuxing;
            RefreshGodProtect();
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggles without data are ignored; otherwise the data is the entry id set in
            // LoadGodProtectItem.
            if (d == null) return;
            int id = (int)d;
            // Turning on the already-selected entry again changes nothing; any other switch
            // updates the id and the button.
            if (curSelectId == id && isOn)
            {
                return;
            }
            curSelectId = id;
            RefreshWearBtn();
        }

        // 设置神佑装备布阵
        private void RefreshGodProtect()
        {
            List<int> allId = ManagedSingleton<GodProtectAbsData>.Ins.GetAllId();
            // Entries fill the group's children in the order GetAllId returns them, one child per
            // id, so the group must have at least as many children as there are ids.
            for (int i = 0; i < allId.Count; i++)
            {
                GodProtectInfo info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(allId[i]);
                Transform transform = component.godProtectPack.transform.GetChild(i);
                LoadGodProtectItem(transform, info);
            }
        }

        private void LoadGodProtectItem(Transform transform, GodProtectInfo info)
        {
            ToggleEX toggle = transform.GetComponent<ToggleEX>();
            // Stores the entry id on the toggle so OnChildSwitch can tell which entry was picked.
            toggle.data = info.Id;
            Image img1 = transform.Find("Icon").GetComponent<Image>();
            Image img2 = transform.Find("Mask/LockIcon").GetComponent<Image>();
            Image img3 = transform.Find("Mask/Select").GetComponent<Image>();
            Image img4 = transform.Find("WuxingBg").GetComponent<Image>();
            Image img5 = transform.Find("Wuxing").GetComponent<Image>();
            Image img6 = transform.Find("Wuxing/Arrow").GetComponent<Image>();
            LoadTex2d(UIAssetDefine.AtLoadGodProtect + info.GodProtectDB.itemicon, img1);
            // Inactive entries get a gray icon and a lock icon.
            img1.Gray(!info.IsActive);
            GameObjectUtil.SetActive(img2, !info.IsActive);
            bool checkTogether = ManagedSingleton<GodProtectAbsData>.Ins.CheckTogether(teamId, info.Id);
            // The mask layer shows when the entry is inactive or already travels with this team.
            GameObjectUtil.SetActive(transform.Find("Mask"), !info.IsActive || checkTogether);
            GameObjectUtil.SetActive(img3, checkTogether);
            if (checkTogether)
            {
                // An entry that already travels with the team starts switched on and labelled as
                // worn.
                toggle.isOn = true;
                transform.Find("Mask/Select/SelectBg/SelectTxt").GetComponent<Text>().text = Lang.Ins.Get("穿戴中");
            }
            // The arrow is shown only on entries whose wuxing equals the one passed in Data.
            GameObjectUtil.SetActive(img6, info.GodProtectDB.wuxing == wuxing);
            LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(info.GodProtectDB.wuxing), img4);
            UIConfigure.SetWuXingIcon(info.GodProtectDB.wuxing, this, img5);
        }

        // 刷新神佑装备按钮
        private void RefreshWearBtn()
        {
            GodProtectInfo info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(curSelectId);
            // Defaults to the blue set-together button, grayed while the entry is inactive.
            component.wearBtnTxt.text = Lang.Ins.Get("同行");
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Blue), component.wearBtnBg);
            component.wearBtnBg.Gray(!info.IsActive);
            // An active entry that already travels with the team turns the button orange with the
            // cancel label.
            if (info.IsActive && ManagedSingleton<GodProtectAbsData>.Ins.CheckTogether(teamId, info.Id))
            {
                component.wearBtnTxt.text = Lang.Ins.Get("取消同行");
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Orange), component.wearBtnBg);
            }
        }

        // 穿戴按钮
        private void OnBtnWear()
        {
            GodProtectInfo info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(curSelectId);
            // Inactive entries only show a tip.
            if (!info.IsActive)
            {
                TipsUtils.OpenLangTips("神佑未唤醒，不可同行", null);
                return;
            }
            // The button works as a toggle: an entry already with the team is released, any other
            // is set.
            if (ManagedSingleton<GodProtectAbsData>.Ins.CheckTogether(teamId, info.Id))
            {
                // 取消同行
                BaseRequester<GodProtectRequester>.Ins.ReleaseTogether(curSelectId, teamId);
                return;
            }
            // 设置同行
            BaseRequester<GodProtectRequester>.Ins.SetTogether(curSelectId, teamId);
        }

        private void OnGodProtectChange(object data)
        {
            // The event data is a team id; only changes for this window's team trigger a redraw.
            if ((int)data == teamId)
            {
                RefreshGodProtect();
                RefreshWearBtn();
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers mainArea as the window's main layout area.
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}

/*
 * Pop-up for choosing between two friend-add settings, held as the CanAddFriend flag in
 * FriendData. On show, the two-child toggle group and the two selected images are set from the
 * flag. Switching a toggle updates the flag and the images right away. The flag is written to
 * SettingData only when the window hides: 0 when CanAddFriend is true, 1 when it is false.
 * OnInited builds the component before BindToggle and BindBtn read it.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// selected1_img and selected2_img sit under the first and second toggle of set_group, which
    /// the window maps to CanAddFriend true and false.
    /// </summary>
    public class FriendSettingComponent
    {
        public UnityEngine.UI.Text title_txt;
        public UnityEngine.UI.Text set1_txt;
        public UnityEngine.UI.Text set2_txt;
        public UnityEngine.UI.Text close_txt;
        public UnityEngine.GameObject popArea;
        public S3Button mask_btn;
        public S3Button close_btn;
        public UnityEngine.UI.Image selected1_img;
        public UnityEngine.UI.Image selected2_img;
        public ToggleGroupEX set_group;

        /// <summary>
        /// Each field is found by path under the given transform. If a path does not resolve, Find
        /// returns null and GetComponent throws.
        /// </summary>
        public FriendSettingComponent(UnityEngine.Transform trans)
        {
            title_txt = trans.Find("popArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            set1_txt = trans.Find("popArea/back_node/set_toggle/selected1_toggle/set_txt").GetComponent<UnityEngine.UI.Text>();
            set2_txt = trans.Find("popArea/back_node/set_toggle/selected2_toggle/set_txt").GetComponent<UnityEngine.UI.Text>();
            close_txt = trans.Find("close_txt").GetComponent<UnityEngine.UI.Text>();
            popArea = trans.Find("popArea").gameObject;
            mask_btn = trans.Find("mask_btn").GetComponent<S3Button>();
            close_btn = trans.Find("popArea/close_btn").GetComponent<S3Button>();
            selected1_img = trans.Find("popArea/back_node/set_toggle/selected1_toggle/selected1_img").GetComponent<UnityEngine.UI.Image>();
            selected2_img = trans.Find("popArea/back_node/set_toggle/selected2_toggle/selected2_img").GetComponent<UnityEngine.UI.Image>();
            set_group = trans.Find("popArea/back_node/set_toggle").GetComponent<ToggleGroupEX>();
        }
    }

    public class FriendSettingWindow : DoWindow
    {
        private FriendSettingComponent component = null;
        private ToggleGroupEX set_toggle_group;
        private SettingData settingData;

        public FriendSettingWindow()
        {
            LoadViewPrefab("Friend/FriendSetting.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<UnityEngine.RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new FriendSettingComponent(Transform);
            BindToggle();
            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("提示");
            component.set1_txt.text = Singleton<Lang>.Ins.Get("添加好友需要验证");
            component.set2_txt.text = Singleton<Lang>.Ins.Get("禁止他人添加好友");
            component.close_txt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask_btn, true);
            // Child 0 stands for CanAddFriend true and child 1 for false, the same mapping that
            // OnToggleGroupSwitchSet uses.
            if (ManagedSingleton<FriendData>.Ins.CanAddFriend)
            {
                set_toggle_group.childs[0].isOn = true;
            }
            else
            {
                set_toggle_group.childs[1].isOn = true;
            }
            // The images are set here as well, because the switch handler returns before touching
            // them when the flag already matches the chosen child.
            GameObjectUtil.SetActive(component.selected1_img, ManagedSingleton<FriendData>.Ins.CanAddFriend);
            GameObjectUtil.SetActive(component.selected2_img, !ManagedSingleton<FriendData>.Ins.CanAddFriend);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask_btn, false);
            // Saved only on hide, with true stored as 0 and false as 1. For example, choosing the
            // second toggle stores 1.
            ManagedSingleton<SettingData>.Ins.Set(SettingType.CanAddFriend, ManagedSingleton<FriendData>.Ins.CanAddFriend ? 0 : 1, true);
        }

        private void BindToggle()
        {
            // set_group is already a ToggleGroupEX. This fetches the same component type from its
            // game object to hold in set_toggle_group.
            set_toggle_group = component.set_group.GetComponent<ToggleGroupEX>();
            set_toggle_group.onChildSwitch = OnToggleGroupSwitchSet;
        }

        /// <summary>
        /// Only the on-switch is acted on, so the off event of the other child is ignored. Choosing
        /// the child that already matches the flag returns before the images are updated. An index
        /// other than 0 or 1 leaves the flag alone but still redraws the images.
        /// </summary>
        private void OnToggleGroupSwitchSet(int index, bool isOn, object data)
        {
            if (isOn)
            {
                switch (index)
                {
                    case 0:
                        if (ManagedSingleton<FriendData>.Ins.CanAddFriend)
                        {
                            return;
                        }
                        ManagedSingleton<FriendData>.Ins.CanAddFriend = true;
                        break;
                    case 1:
                        if (!ManagedSingleton<FriendData>.Ins.CanAddFriend)
                        {
                            return;
                        }
                        ManagedSingleton<FriendData>.Ins.CanAddFriend = false;
                        break;
                }
                GameObjectUtil.SetActive(component.selected1_img, ManagedSingleton<FriendData>.Ins.CanAddFriend);
                GameObjectUtil.SetActive(component.selected2_img, !ManagedSingleton<FriendData>.Ins.CanAddFriend);
            }
        }

        private void BindBtn()
        {
            // Clicking either the mask or the close button closes the pop-up.
            component.mask_btn.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
        }
    }
}

/*
 * Lets the player pick which chat channels show on the main screen. The constructor loads the
 * prefab, OnInited binds one toggle per entry of ChatData's isShowInMainNew dictionary, and each
 * toggle change writes straight into that dictionary. OnUnRegister saves the dictionary through
 * SaveMainShow, so close and confirm, which both just call Close, keep the same changes.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SelChanelWindow : DoWindow
    {
        private SelChanelComponent Component;
        public SelChanelWindow()
        {
            LoadViewPrefab("Chat/SelChanel.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            Component = new SelChanelComponent(Transform);
            var di = Component.di.transform;
            foreach (var item in ManagedSingleton<ChatData>.Ins.saveData.isShowInMainNew)
            {
                // Each toggle is found by the channel's enum name prefixed with t_, so every key
                // needs a matching child under di. isOn is set before the listener is added, so
                // the stored value is not written back during setup; the lambda captures this
                // iteration's item, so each toggle updates its own channel.
                var comToggle = di.Find("t_" + item.Key.ToString()).GetComponent<ToggleEX>();
                comToggle.isOn = item.Value;
                comToggle.onValueChanged.AddListener((ison) =>
                {
                    onBtnSwitchChild(item.Key, ison);
                });
            }
            Component.closebtn.OnClickEvent = onBtnClose;
            Component.confirmbtn.OnClickEvent = onBtnConfrim;
            InitLang();
            base.OnInited();
        }


        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            ManagedSingleton<ChatData>.Ins.saveData.SaveMainShow();
        }

        private void onBtnSwitchChild(ChatEnums.ChatChannelType mType, bool isON)
        {
            ManagedSingleton<ChatData>.Ins.saveData.isShowInMainNew[mType] = isON;
            ClickSoundUtil.Play(ClickSound.S008);
        }

        private void InitLang()
        {
            Component.title.text = Singleton<Lang>.Ins.Get("频道选择");
            Component.text.text = Singleton<Lang>.Ins.Get("确定");
            Component.t_xitongTextT.text = Singleton<Lang>.Ins.Get("系统频道");
            Component.t_shijieTextT.text = Singleton<Lang>.Ins.Get("世界频道");
            Component.t_bangpaiTextT.text = Singleton<Lang>.Ins.Get("门派频道");
            Component.t_duiwuTextT.text = Singleton<Lang>.Ins.Get("队伍频道");
            Component.t_siliaoTextT.text = Singleton<Lang>.Ins.Get("私聊频道");
            Component.des.text = Singleton<Lang>.Ins.Get("*选择在主界面显示的频道");
        }
        private void onBtnClose()
        {
            Close();
        }

        private void onBtnConfrim()
        {
            Close();
        }
    }
}

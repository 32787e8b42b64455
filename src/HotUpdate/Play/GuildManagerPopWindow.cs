/*
 * Edits how players may join the guild: a toggle group picks a join mode, and for toggle index 1 a
 * stage number is entered in a text field or stepped with press buttons. curJoinMode and curLayer
 * hold the pending choice. OnShow selects the stored mode and writes the stored layer into the
 * field, whose change listener clamps it into curLayer. Confirm sends both values to
 * GuildRequester.OnGuildJoinSet and closes; a Guild_Leave_Ok event also closes the window.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using LitJson;
using SuperScrollView;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildManagerPopWindow: DoWindow
    {
        private GuildManagerPopComponent component;

        private ToggleGroupEX toggleGroup;

        private InputField layerInput;

        /// <summary>
        /// Changed only in OnChildSwitch; index 1 is the stage-requirement mode, which gets special
        /// encoding on confirm.
        /// </summary>
        private int curJoinMode = 0;
        /// <summary>
        /// Kept within 1..500 by LayerClamp, and reset to 1 when the field is emptied.
        /// </summary>
        private int curLayer = 1;

        Color selectColor = new Color(0.18f, 0.17f, 0.19f);
        Color unSelectColor = new Color(0.5f, 0.5f, 0.5f);

        public GuildManagerPopWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildManagerPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildManagerPopComponent(Transform);

            layerInput = component.layerInput.GetComponent<InputField>();
            // The value-change listener clamps while typing; the end-edit listener only restores 1
            // when the field is left empty.
            layerInput.onValueChanged.AddListener(LayerInputValueChange);
            layerInput.onEndEdit.AddListener(LayerInputEndEidt);

            component.closeBtn.OnClickEvent = Close;
            component.confrimBtn.OnClickEvent = OnBtnConfirm;
            component.mark.OnClickEvent = Close;
            (component.reduce as S3PressButton).OnPressEvent = OnBtnReduceLayer;
            (component.add as S3PressButton).OnPressEvent = OnBtnAddLayer;

            // The condition panel stays hidden until toggle index 1 is switched on.
            GameObjectUtil.SetActive(component.condPanel, false);
            toggleGroup = component.option.GetComponent<ToggleGroupEX>();
            toggleGroup.onChildSwitch = OnChildSwitch;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
             component.titleTxt.text = Singleton<Lang>.Ins.Get("限制条件");
             component.confrimTxt.text = Singleton<Lang>.Ins.Get("确认修改");
             component.ConditionToggleTxtT.text = Singleton<Lang>.Ins.Get("关卡要求");
             component.condTxt.text = Singleton<Lang>.Ins.Get("关卡要求");
             component.ForbidToggleTxtT.text = Singleton<Lang>.Ins.Get("禁止加入");
             component.txt.text = Singleton<Lang>.Ins.Get("自由加入");
             component.forbidTxt.text = "-1";
        }

        protected override void OnShow()
        {
            base.OnShow();
            // A stored JoinLayer above 0 selects toggle 1 whatever JoinMode is; otherwise JoinMode
            // is used as the toggle index. For example, JoinMode 0 with JoinLayer 30 selects
            // toggle 1.
            var modeIndex = GuildInfoData.Ins.JoinLayer > 0 ? 1 : GuildInfoData.Ins.JoinMode;
            toggleGroup.childs[modeIndex].isOn = true;
            // Assigning the text fires onValueChanged, so curLayer is set through
            // LayerInputValueChange, and a stored 0 becomes 1.
            layerInput.text = $"{ GuildInfoData.Ins.JoinLayer}";
        }

        void OnBtnConfirm()
        {
            // Mode 1 is sent as mode 0 carrying curLayer; any other mode is sent with layer 0. For
            // example, curJoinMode 1 with curLayer 30 sends (0, 30), and curJoinMode 2 sends (2,
            // 0).
            BaseRequester<GuildRequester>.Ins.OnGuildJoinSet(curJoinMode == 1 ? 0 : curJoinMode, curJoinMode == 1 ? curLayer : 0);
            Close();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        void OnChildSwitch(int index, bool isOn, object d)
        {
            if (isOn)
            {
                // Switching on the index already held changes neither the label color nor the
                // panel.
                if (curJoinMode == index)
                {
                    return;
                }
                curJoinMode = index;
                // Expects the second child of each toggle to carry the label Text.
                toggleGroup.childs[index].transform.GetChild(1).GetComponent<Text>().color = selectColor;
                GameObjectUtil.SetActive(component.condPanel, curJoinMode == 1);
            }
            else
            {
                toggleGroup.childs[index].transform.GetChild(1).GetComponent<Text>().color = unSelectColor;
            }
        }

        void LayerInputValueChange(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                curLayer = 1;
                return;
            }
            // The text must parse as an integer for Convert.ToInt32. For example, "900" becomes
            // 500 and is written back, and the written-back value is already in range.
            curLayer = LayerClamp(Convert.ToInt32(text));
            layerInput.text = $"{curLayer}";
        }

        void LayerInputEndEidt(string text)
        {
            // Value-change resets curLayer on empty text but leaves the field blank, so end of
            // editing puts "1" back in view.
            if (string.IsNullOrEmpty(text))
            {
                curLayer = 1;
                layerInput.text = $"{curLayer}";
            }
        }

        void OnBtnAddLayer()
        {
            // Increments first, then clamps, so pressing add at 500 stays at 500.
            curLayer = LayerClamp(++curLayer);
            layerInput.text = $"{curLayer}";
        }
        void OnBtnReduceLayer()
        {
            curLayer = LayerClamp(--curLayer);
            layerInput.text = $"{curLayer}";
        }

        int LayerClamp(int layer)
        {
            // Mathf.Clamp is inclusive at both ends, so valid layers are 1 through 500.
            return Mathf.Clamp(layer, 1, 500);
        }
    }
}

/*
 * A confirmation popup shown before cultivating when an unlocked entry has a high quality. Its
 * confirm button sends God_Protect_ConfirmCultivate with the payload true and then closes the
 * popup. GodProtectWindow receives that event, sets its isConfirmCultivate flag and runs the
 * cultivation again without this check. The close and cancel buttons only close the popup, because
 * the cultivation was already stopped when the popup was opened.
 */
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using SuperScrollView;
using Spine;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 神佑提示界面
    /// </summary>
    public class GodProtectTipWindow : DoWindow//界面
    {
        /// <summary>
        /// Stays null until OnInited builds it from the loaded view; every other member reads it.
        /// </summary>
        private GodProtectTipPanelComponent component;

        public GodProtectTipWindow()
        {
            LoadViewPrefab("GodProtect/GodProtectTipPanel.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // popArea becomes this window's PopArea rectangle.
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodProtectTipPanelComponent(this.Transform);

            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.content_Txt.text = Lang.Ins.Get("当前欲变更修炼中，包含较高的阶级");
            component.txt.text = Lang.Ins.Get("继续修炼");
            component.Cancel_BtnTxtT.text = Lang.Ins.Get("天，等等！");

            // Both quality labels get their text from UIConfigure.GetSpriteByQua, not from the
            // language table.
            component.quaTxt1.text = UIConfigure.GetSpriteByQua(QualitType.SS);
            component.quaTxt2.text = UIConfigure.GetSpriteByQua(QualitType.SSS);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        //绑定按钮事件
        private void BindBtn()
        {
            // Closing without confirming sends no event. God_Protect_StopConfirmCultivate was
            // already sent when GodProtectWindow opened this popup.
            component.closeTip_Btn.OnClickEvent = Close;
            component.cancel_Btn.OnClickEvent = Close;
            component.confirm_Btn.OnClickEvent = OnClickTipConfirmBtn;
        }

        //按下提示确认按钮
        private void OnClickTipConfirmBtn()
        {
            // The true payload is cast to bool by GodProtectWindow.OnClickTipConfirmBtn, so the
            // retried cultivation skips the high-quality check.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.God_Protect_ConfirmCultivate, null, true);
            Close();
        }
    }
}

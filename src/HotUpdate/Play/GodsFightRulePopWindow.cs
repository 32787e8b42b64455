/*
 * A rule popup that shows the describe text of RuleDescribeDB row 92 and closes when the mask or
 * the close button is clicked. SwitchView sets the localized title and rebuilds the body text each
 * time the view is switched to. OnRegister wires both close handlers, while OnShow and OnHide
 * toggle the mask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightRulePopWindow : DoWindow
    {
        private GodsFightRulePopComponent component;
        /// <summary>
        /// 按钮点击群
        /// </summary>
        private HotUpdate.UIExtern.LoopScrollCellList mailItem_Grp;

        public Text time;
        private int ItemId;
        private MailInfo info;
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }
        public GodsFightRulePopWindow()
        {
            LoadViewPrefab("GodsFight/GodsFightRulePop.prefab");
        }
        protected override void OnInited()
        {
            component = new GodsFightRulePopComponent(Transform);
            base.OnInited();
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
                component.topContainer.transform.Find("TitleTxt").GetComponent<Text>().text = Lang.Ins.Get("众神之战规则");
            // The two replacements turn both the literal "/n" and the escaped backslash-n sequence
            // in the stored text into real line breaks. For example, "a/nb" and "a\nb" written
            // with a literal backslash both end up as two lines.
            var text = DB.Get<RuleDescribeDB>(92).describe.Replace("/n","\n");
            component.mail_tex.text = text;
            component.mail_tex.text = component.mail_tex.text.Replace("\\n", "\n");
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }
        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mark, false);
        }
        private void OnPullBtn()
        {
            BaseRequester<MailRequester>.Ins.MailGetPrize(info.proto.Id);
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            InitBtnEvents();
        }
        private void InitBtnEvents()
        {
           
            // The mask and the close button both call Close directly, with no extra handling.
            component.mark.OnClickEvent = Close; 
            component.closeBtn.OnClickEvent = Close;
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
    }
}

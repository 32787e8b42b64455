/*
 * Pop-up explaining the team bonus. The first line is a fixed localized note for single-member
 * teams, and the next two lines come from the Data payload passed to SwitchView. Its content panel
 * is registered as the pop area, and the close button closes the window.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamImproveInfoPopWindow : DoWindow
    {
        private TeamImproveInfoPopComponent component;

        public TeamImproveInfoPopWindow()
        {
            LoadViewPrefab("Team/TeamImproveInfoPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamImproveInfoPopComponent(Transform);
            component.close_Btn.OnClickEvent = Close;
        }


        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.name_Txt.text = Singleton<Lang>.Ins.Get("组队提升");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The payload must be a TeamImproveInfoPopWindow.Data; txt1 and txt2 are shown as
            // given, with no formatting.
            var d = data as Data;
            component.text1.text = Singleton<Lang>.Ins.Get("单人队伍：无加成");
            component.text2.text = d.txt1;
            component.text3.text = d.txt2;
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.rectTransform);
        }

        public class Data
        {
            public string txt1;
            public string txt2;
        }
    }
}

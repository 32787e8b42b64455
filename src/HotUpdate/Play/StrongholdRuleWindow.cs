/*
 * Shows the stronghold rules as a scrolling list of text lines taken from one RuleDescribeDB row.
 * OnShow splits the row's describe text into cells, then after a short delay rebuilds the layout
 * and scrolls to the top. Both the mask and the close button close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public partial class StrongholdRuleWindow : DoWindow
    {
        private StrongholdRuleComponent component;
        private LoopScrollCellList scrollView;
        public StrongholdRuleWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdRule.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdRuleComponent(Transform);
            scrollView = component.content.GetComponent<LoopScrollCellList>();
            scrollView.SetItemLogicDelegate(() => { return new StrongholdRuleItem(); });
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
        }
        protected override void OnShow()
        {
            base.OnShow();
            component.mark.SetActive(true);
            var db = DB.Get<RuleDescribeDB>(95); 
            if (!string.IsNullOrEmpty(db.describe))
            {
                // The text is split on the two-character sequence "/n" (a slash and an n), not on
                // a newline, and each piece becomes one cell.
                List<string> txtList = db.describe.Split("/n").ToList();

                scrollView.SetDataList(txtList);
                // Deferred by 0.05 seconds, the viewport content is rebuilt at once so its sizes
                // are current before LocateTop scrolls to the first line.
                Timer.Once(0.05f, () => {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(component.ViewportContent.GetComponent<RectTransform>());
                    scrollView.LocateTop();
                });                
            }          
        }
        protected override void OnHide()
        {           
            component.mark.SetActive(false);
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

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window registers its container as a pop area rather than the full-screen main
            // area.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }        
    }
}

/*
 * Shows a popup that lists reward entries under a title, using the Hire prize prefab, for any
 * caller that passes a Data object. The constructor loads the prefab, OnInited builds the view
 * component and the scrolling list, SwitchView fills them, and DoClose empties the list so the
 * next opening starts with no old entries.
 */
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 通用奖励返回界面
    /// </summary>
    public class CommonPrizePopWindow : DoWindow
    {
        /// <summary>
        /// Payload that SwitchView expects: the title text and the reward strings handed to the
        /// scrolling list.
        /// </summary>
        public class Data
        {
            public string titleTxt;
            public List<string> prizes;
        }

        private HirePrizePopComponent component;
        private LoopScrollCellList prizePack;
        public int Level { get; private set; }

        public CommonPrizePopWindow()
        {
            LoadViewPrefab("Hire/HirePrizePop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HirePrizePopComponent(Transform);
            prizePack = component.prizePack.GetComponent<LoopScrollCellList>();
            // Each list cell is created as a HirePrizeItem that holds a reference to this window.
            prizePack.SetItemLogicDelegate(() => { return new HirePrizeItem(this); });
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a Data instance; any other value, or null, leaves tempData null and the
            // next line throws.
            var tempData = data as Data;
            prizePack.SetDataList<string>(tempData.prizes);
            component.title.text = tempData.titleTxt;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InitBtnEvents();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void DoClose()
        {
            base.DoClose();
            // The list is emptied after the base close, so a reopened window never shows the
            // previous rewards.
            prizePack.Clear();
        }

        //########################################################################################
        //按钮点击事件

        private void InitBtnEvents()
        {
            // Clicking the mask closes the window.
            component.mask.OnClickEvent = Close;
        }

        //########################################################################################

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The component's container is registered as the pop area for the base window's
            // layout.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }
    }
}

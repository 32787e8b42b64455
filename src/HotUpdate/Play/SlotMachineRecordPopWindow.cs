/*
 * Shows the slot machine record popup: a scrolling list with one SlotMachineRecordItem row per
 * SlotMachineRecordInfo taken from the shared SlotMachineData. OnInited binds the prefab's
 * children and installs the row factory. Each SwitchView then rebuilds the list from the current
 * records. Both the mask and the close button close the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SlotMachineRecordPopWindow : DoWindow
    {
        private SlotMachineRecordComponent component;
        private List<SlotMachineRecordInfo> memList;
        private UIExtern.LoopScrollCellList rankGroup;
        public int BigPrizeID;
        public int CurTypeId => curTypeId;
        /// <summary>
        /// Public field behind CurTypeId; it starts at -1.
        /// </summary>
        public int curTypeId = -1;

        public SlotMachineRecordPopWindow()
        {
            LoadViewPrefab("SlotMachine/SlotMachineRecord.prefab");
        }
        /// <summary>
        /// Relies on the component created in OnInited. The registered pop area is popArea's
        /// RectTransform.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        /// <summary>
        /// Each switch resets BigPrizeID to -1 and reloads the records, so the list reflects the
        /// data at the moment of switching.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
           
            BigPrizeID = -1;
            RefashView();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SlotMachineRecordComponent(Transform);
            memList = new List<SlotMachineRecordInfo>();

            this.rankGroup = component.rankingView.GetComponent<UIExtern.LoopScrollCellList>();
            // Rows receive this window so that their prize cells can load textures through it.
            rankGroup.SetItemLogicDelegate(() =>
            {
                return new SlotMachineRecordItem(this);
            });

            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
        }
        protected override void OnShow()
        {
            base.OnShow();
        }
        protected override void DoClose()
        {
            base.DoClose();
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
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // The title text is looked up in Lang using the key exactly as written.
            component.title_txt.text = Lang.Ins.Get("寻宝记录");
        }

        private void RefashView()
        {
            // Copies the records into a new list before reversing, so the list held by
            // SlotMachineData keeps its order. The popup shows the records in the reverse of the
            // order GetRecords returns.
            memList = new List<SlotMachineRecordInfo>(ManagedSingleton<SlotMachineData>.Ins.GetRecords());
            memList.Reverse();
            rankGroup.SetDataList<SlotMachineRecordInfo>(memList);
        }
        private void OnClickClose()
        {
            Close();
        }

    }
}

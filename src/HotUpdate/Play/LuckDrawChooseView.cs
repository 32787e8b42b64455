/*
 * Popup listing every floor of the lucky draw, where the player picks the big prize for the
 * current floor. SwitchView clears BigPrizeID before it rebuilds the floor list, so each row's
 * Draw can restore a choice the current floor already holds. Clicks on LuckPrizeItem also write
 * BigPrizeID. The OK button sends ChoosePrize with it and closes the window, while closing by the
 * mask or the close button discards it.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
namespace HotUpdate.Play
{
    public class LuckDrawChooseView : DoWindow
    {		
        public int CurTypeId {
	        get{
		        return curTypeId;
	        }
        }
        public int curTypeId = -1;

        public int BigPrizeID;
        private LuckDrawChooseComponent component;
        private List<LuckDrawInfo> memList;
        private LoopScrollCellList rankGroup;
        public LuckDrawChooseView()
        {
            LoadViewPrefab("LuacDraw/LuckDrawChoose.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            this.BigPrizeID = -1;
            RefashView();
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new LuckDrawChooseComponent(Transform);
            memList = new List<LuckDrawInfo>();
            rankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            rankGroup.SetItemLogicDelegate(() =>
            {
                return new LuckDrawChooseItem(this);
            });

            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            component.okBtn.GetComponent<S3Button>().OnClickEvent = OnChoosePrize;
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
            // The floor list is emptied on hide; RefashView builds a new one on the next
            // SwitchView.
            memList.Clear();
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
            component.title_txt.text = Singleton<Lang>.Ins.Get("选择大奖");
            component.btn_Text.text = Singleton<Lang>.Ins.Get("确定");
        }

        void RefashView()
        {
            // A copy of GetFloorList is bound, and the list then scrolls to the current floor
            // index groupIdx.
            memList = new List<LuckDrawInfo>( ManagedSingleton<LuckDrawData>.Ins.GetFloorList());
            rankGroup.SetDataList(memList);
            rankGroup.SrollToCell(ManagedSingleton<LuckDrawData>.Ins.groupIdx, 1000);
        }
        void OnClickClose()
        {
            BigPrizeID = -1;
            Close();
        }

        void OnChoosePrize()
        {
            // A value of -1 means nothing has been chosen, so OK does nothing and the window stays
            // open.
            if (this.BigPrizeID ==-1)
            {
                return;
            }
            BaseRequester<LuckDrawRequester>.Ins.ChoosePrize(ManagedSingleton<LuckDrawData>.Ins.id, BigPrizeID);
            Close();
        }
    }
}

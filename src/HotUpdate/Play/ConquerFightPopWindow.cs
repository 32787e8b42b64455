/*
 * Popup that a ConquerFight row opens when its target has a boss. It shows the boss stored in
 * ConquerData (read with GetOther) next to the target's name, and its confirm button hands control
 * back to the row's FightTargeBoss. The close button and the mask both close it.
 */
using AOT;
using HotUpdate.UI;

using System.Collections.Generic;


using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ConquerFightPopWindow : DoWindow
    {
        ConquerFightPopComponent component;
        /// <summary>
        /// The row that opened this popup. SwitchView sets it, and Refresh and OnClickBuyBtn depend
        /// on it.
        /// </summary>
        ConquerFightItem data;
        int costNum = 0;
        int buyCount = 1;
        int[] str;
        public ConquerFightPopWindow()
        {
            LoadViewPrefab("Conquer/ConquerFightPop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<UnityEngine.RectTransform>());
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ConquerFightPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            component.buyBtn.OnClickEvent = OnClickBuyBtn;
        }
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }
        protected override void OnShow()
        {
            base.OnShow();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("征服");
            component.costBtnTxt.text = Singleton<Lang>.Ins.Get("挑战");
            component.CloseBtnCostBtnTxtT.text = Singleton<Lang>.Ins.Get("取消");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Refresh runs only when a row is passed in.
            if (data != null)
            {
                this.data = data as ConquerFightItem;
                Refresh();
            }
        }


        void Refresh()
        {
            component.content.text = string.Format(Singleton<Lang>.Ins.Get("该玩家为{0}的宗主若想获得属臣，需先击败其宗主"), this.data.info.name);
            // GetOther returns the boss that ConquerFightItem.Fight stored just before opening
            // this window.
            var doorMant = ManagedSingleton<ConquerData>.Ins.GetOther();
            component.name_Txt.text = doorMant.name;
            component.hotTxt.text = doorMant.hot.ToString(2);
            LoadTex2d(UIConfigure.GetHeadIcon(doorMant.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(doorMant.FramId, this, component.kuang);
        }
        private void OnClickBuyBtn()
        {
          
            // The row builds the fight request itself, since it knows the target and the list
            // type.
            data.FightTargeBoss();
        }
    }
}

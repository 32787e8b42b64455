/*
 * Shows a pop-up for one card suit, chosen by the suit index already stored in
 * CardData.selectSuitIndex (CardWindow's suit buttons set it before opening this window). The
 * suit's tier list supplies the title and icon from its first entry, and each tier fills one
 * prebuilt child row. Rows past the number of tiers are hidden, and the row whose id matches the
 * tier CardData reports as active for the current wearing count is highlighted. Both the close
 * button and the outside area close the window.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CardSuitInfoWindow : DoWindow
    {
        private CardSuitInfoPanelComponent component;
        private CardItem cardItemInfoPanel;
        
        public CardSuitInfoWindow()
        {
            LoadViewPrefab("Card/CardSuitInfoPanel.prefab");
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            // The component wraps the loaded view's Transform, so it exists only after init;
            // OnInitArea and RefreshSuitInfo both dereference it.
            component = new CardSuitInfoPanelComponent(Transform);
            component.close_Btn.OnClickEvent = () => { Close(); };
            component.outsideArea.OnClickEvent = () => { Close(); };
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            RefreshSuitInfo();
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
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Only the info group, not the whole window, is registered as the pop area.
            areas.Add(AreaType.PopArea, component.infoGroup.GetComponent<RectTransform>());
        }
        
        public void RefreshSuitInfo()
        {
            int suitIndex = ManagedSingleton<CardData>.Ins.selectSuitIndex;
            // The result is indexed at [0] without a count check, so the selected suit must have
            // at least one tier entry.
            List<CardSuitDB> lstSuitDB = ManagedSingleton<CardData>.Ins.GetSuit(suitIndex);
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(lstSuitDB[0].suitName);
            LoadTex2d(UIAssetDefine.AtLoadCard + lstSuitDB[0].suitIcon, component.icon_Ima);
            // GetActiveSuit gets the number of this suit's cards being worn; a null result means
            // no tier is active, and then no row is highlighted.
            CardSuitDB curSuitDB = ManagedSingleton<CardData>.Ins.GetActiveSuit(suitIndex, ManagedSingleton<CardData>.Ins.GetWearingSuitCount(suitIndex));
            // The number of rows comes from the prefab: with 5 children and 3 tiers, children 0–2
            // are filled and 3–4 hidden, while tiers beyond the child count are not shown at all.
            for (int i = 0; i < component.suitInfoGroup.transform.childCount; i++)
            {
                var child = component.suitInfoGroup.transform.GetChild(i);
                if (i >= lstSuitDB.Count)
                {
                    GameObjectUtil.SetActive(child, false);
                }
                else
                {
                    GameObjectUtil.SetActive(child, true);
                    GameObjectUtil.SetActive(child.Find("Highlight"), curSuitDB != null && curSuitDB.id == lstSuitDB[i].id);
                    // The localized effect text is a format template whose {0} receives
                    // GetSuitValue with a percent sign appended, so a value of 15 is shown as
                    // "15%".
                    child.Find("SuitDes_Txt").GetComponent<Text>().text = string.Format(Singleton<Lang>.Ins.DBGet(lstSuitDB[i].suitEffectDesc),
                        ManagedSingleton<CardData>.Ins.GetSuitValue(lstSuitDB[i]).ToString() + "%");
                    // The tier's required card count is formatted into a localized template.
                    child.Find("Tip/Tip_Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("{0}张", lstSuitDB[i].count);
                }
            }
        }
    }
    
}

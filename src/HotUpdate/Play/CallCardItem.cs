/*
 * Renders one card from a call result list. Initialize wraps the cell in a CallCardItemComponent.
 * SetData builds CommonItemData from the item proto to load the quality background and icon. It
 * then uses the card's suitType to choose between a material label and a suit icon. A list of cell
 * indices shared with the result window decides whether the appear effect plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CallCardItem : LoopScrollCellItemDelegate
    {
        CallCardItemComponent component;
        CallCardResultShowWindow win;
        TextOutline matOutLine;

        List<int> markEffectList;

        /// <summary>
        /// The list is held by reference, so every cell built with the same list sees the indices
        /// added by the others.
        /// </summary>
        public CallCardItem(CallCardResultShowWindow window, List<int> markEffectList)
        {
            win = window;
            this.markEffectList = markEffectList;
            
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new CallCardItemComponent(transform);
            matOutLine = component.mat_Txt.GetComponent<TextOutline>();
        }

        public override void SetData(object data)
        {
            CommonItemData commonItemData = new CommonItemData((data as ItemProto).Id, false);
            component.lev_Txt.text = string.Format("1");
            win.LoadTex2d(UIAssetDefine.AtLoadCard +
                           UIConfigure.GetCardQuaBg(commonItemData.ItemBaseDB.quality), component.infoGroup);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + commonItemData.ItemBaseDB.icon,
                component.cardIcon_Ima);
            CardDB cardDB = commonItemData.ItemBaseDB as CardDB;
            // A suitType of -1 marks a material card, which gets the colored material label and no
            // suit icon.
            bool showMat = cardDB.suitType == -1;
            GameObjectUtil.SetActive(component.mat_Txt, showMat);
            if (cardDB.suitType == -1)
            {
                // materialCardColor is indexed by quality; column 1 feeds the outline color and
                // column 0 the text color.
                matOutLine.ModifyOutlineColor(ColorUtil.HexToColor(ManagedSingleton<CardData>.Ins.materialCardColor[cardDB.quality, 1]));
                component.mat_Txt.text = ColorUtil.GetColorStr(Singleton<Lang>.Ins.Get("材料"),
                    ManagedSingleton<CardData>.Ins.materialCardColor[cardDB.quality, 0]);
                GameObjectUtil.SetActive(component.rbIcon_Ima, false);
            }
            else
            {
                List<CardSuitDB> suitDBs = ManagedSingleton<CardData>.Ins.GetSuit(cardDB.suitType);
                // Only the first suit row's icon is used for the corner image.
                win.LoadTex2d(UIAssetDefine.AtLoadCard + suitDBs[0].suitIcon, component.rbIcon_Ima);
                GameObjectUtil.SetActive(component.rbIcon_Ima, true);
            }

            // An index is recorded the first time it is shown, so the effect plays once per cell
            // index; for example, cell 3 shows it on its first bind and hides it when rebound
            // after scrolling.
            if (!markEffectList.Contains(this.CellIdx))
            {
                GameObjectUtil.SetActive(component.effect, true);
                markEffectList.Add(this.CellIdx);
            }
            else
            {
                GameObjectUtil.SetActive(component.effect, false);
            }


        }
        
        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.infoGroup,active);
        }
    }
}

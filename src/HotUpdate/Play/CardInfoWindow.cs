/*
 * Shows the card at CardData.selectIndex in a pop-up with its quality attributes and suit bonus
 * tiers. Its buttons strengthen the card, put it on or take it off, and lock or unlock it, either
 * through CardRequester or by opening other windows. RefreshCardInfo reads everything from BagData
 * and CardData again on each show. While a CardStrengthenWindow is showing, the action buttons are
 * hidden and the panel moves to the top point. Lock change events update only the lock buttons,
 * and hiding sets selectIndex to -2.
 */
using Google.Protobuf.Collections;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.Event;
using UnityEngine.UI;
using AOT;
using Proto;
using System.Text;
using System.Text.RegularExpressions;

namespace HotUpdate.Play
{
    public class CardInfoWindow : DoWindow
    {
        /// <summary>UI组件</summary>
        private CardInfoPanelComponent component;

        private CardItem cardItemInfoPanel;

        #region 系统函数

        public CardInfoWindow()
        {
            LoadViewPrefab("Card/CardInfoPanel.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            this.Inited = true;

            component = new CardInfoPanelComponent(this.Transform);

            cardItemInfoPanel = new CardItem();
            // One CardItem draws the card art in the panel. Its Index is the bag index set in
            // RefreshCardInfo, and the strengthen, wear and lock handlers check it.
            cardItemInfoPanel.Initialize(component.cardItem.transform);

            component.close_Btn.OnClickEvent = () => { Close(); };

            // Clicking any mask around the panel closes it, like the close button.
            component.equipMask.OnClickEvent = () => { Close(); };

            component.bagMask.OnClickEvent = () => { Close(); };

            component.bottomMask.OnClickEvent = () => { Close(); };

            component.strengthen_Btn.OnClickEvent = OnClickStrengthenBtn;

            component.dismount_Btn.OnClickEvent = OnClickPutOnOrTakeOffBtn;

            component.lockIcon_Btn.OnClickEvent = OnClickLockOrUnLockBtn;

            component.unLock_Btn.OnClickEvent = OnClickLockOrUnLockBtn;
        }

        protected override void OnShow()
        {
            base.OnShow();

            GameObjectUtil.SetActive(component.equipMask, true);

            GameObjectUtil.SetActive(component.bottomMask, true);

            RefreshCardInfo();
        }

        protected override void OnHide()
        {
            base.OnHide();

            GameObjectUtil.SetActive(component.equipMask, false);
            GameObjectUtil.SetActive(component.bottomMask, false);
            GameObjectUtil.SetActive(component.bagMask, false);

            ManagedSingleton<CardData>.Ins.selectIndex = -2;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLockStateChange, OnLockStateChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLockStateChange, OnLockStateChange);
        }

        /// <summary>固定文本语言</summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("穿戴效果");
            component.Strengthen_BtnTxtT.text = Singleton<Lang>.Ins.Get("强化");
            component.StarUpMaxTxtT.text = Singleton<Lang>.Ins.Get("已满级");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Only the info group is registered as the pop area, not the whole window.
            areas.Add(AreaType.PopArea, component.infoGroup.GetComponent<RectTransform>());
        }

        #endregion

        #region 点击

        /// <summary>
        /// 点击强化按钮
        /// </summary>
        private void OnClickStrengthenBtn()
        {
            // A negative Index means no card was set, so nothing happens.
            if (cardItemInfoPanel == null || cardItemInfoPanel.Index < 0)
                return;

            // Clears the selected frame of the first entry in currentCardItems, then closes and
            // opens the strengthen window for this card's bag index.
            if (ManagedSingleton<CardData>.Ins.currentCardItems.Count > 0)
            {
                ManagedSingleton<CardData>.Ins.currentCardItems[0].ShowSelectedFrame(false);
            }
            Close();
            Singleton<WindowManager>.Ins.Open<CardStrengthenWindow>(UIRootType.UI, cardItemInfoPanel.Index);
        }

        /// <summary>
        /// 点击穿戴或卸下按钮
        /// </summary>
        private void OnClickPutOnOrTakeOffBtn()
        {
            if (cardItemInfoPanel == null || cardItemInfoPanel.Index < 0)
                return;

            // A card that is put on is taken off from the cell GetCell reports, in the current
            // team.
            if (cardItemInfoPanel.IsPutOn)
            {
                //卸下装备
                CardRequester.Ins.TakeOff(ManagedSingleton<CardData>.Ins.TeamId, ManagedSingleton<CardData>.Ins.GetCell(cardItemInfoPanel.Index));
            }
            else
            {
                var cardDB = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItemInfoPanel.Index).itemBaseDB as CardDB;

                //是否有相同标识的卡牌已经在组队中
                var sameGroupCell = ManagedSingleton<CardData>.Ins.GetSameGroupInCell(cardDB.group);
                // A cell holding a card of the same group is used first, even when empty cells
                // exist; the panel then closes and returns.
                if (sameGroupCell >= 0)
                {
                    CardRequester.Ins.PutOn(ManagedSingleton<CardData>.Ins.TeamId, sameGroupCell, cardItemInfoPanel.Index);
                    Close();
                    return;
                }

                //查找空卡位
                var emptyCell = ManagedSingleton<CardData>.Ins.GetEmptyCell();
                // Otherwise the cell from GetEmptyCell is used. With none, the card window is
                // switched to replace mode. The panel closes in both cases.
                if (emptyCell >= 0)
                {
                    CardRequester.Ins.PutOn(ManagedSingleton<CardData>.Ins.TeamId, emptyCell, cardItemInfoPanel.Index);
                }
                else
                {
                    Singleton<WindowManager>.Ins.Get<CardWindow>().ShowReplace(true);
                }
            }
            Close();
        }

        /// <summary>
        /// 点击锁定或解锁按钮
        /// </summary>
        private void OnClickLockOrUnLockBtn()
        {
            if (cardItemInfoPanel == null || cardItemInfoPanel.Index < 0)
                return;
            var card = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItemInfoPanel.Index);
            if (card == null)
                return;

            // Sends the lock toggle. The buttons are updated in OnLockStateChange, not here.
            CardRequester.Ins.Lock(cardItemInfoPanel.Index);
        }

        #endregion

        #region 刷新界面

        /// <summary>
        /// 刷新卡牌信息
        /// </summary>
        public void RefreshCardInfo()
        {
            // A selectIndex with no card closes the panel at once.
            var cardItemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(ManagedSingleton<CardData>.Ins.selectIndex);
            if (cardItemEntity == null)
            {
                Close();
                return;
            }
            // Whether a CardStrengthenWindow is showing decides whether the action and lock
            // buttons are shown, and whether the panel sits at the top or bottom point.
            var strengthenWindow = Singleton<WindowManager>.Ins.GetShowed<CardStrengthenWindow>();

            GameObjectUtil.SetActive(component.strengthen_Btn, strengthenWindow == null);
            //卸下装备
            GameObjectUtil.SetActive(component.dismount_Btn, strengthenWindow == null);

            // GetCell at or above 0 means the card sits in a cell, so the button reads take off;
            // otherwise it reads put on.
            var isInfoCell = ManagedSingleton<CardData>.Ins.GetCell(ManagedSingleton<CardData>.Ins.selectIndex) >= 0;

            var cardDB = cardItemEntity.itemBaseDB as CardDB;
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(cardDB.name);
            component.Dismount_BtnTxtT.text = isInfoCell ? Singleton<Lang>.Ins.Get("卸下") : Singleton<Lang>.Ins.Get("穿戴");

            //卡牌头图
            var cardItemStrc = new CardItemStrc();
            cardItemStrc.index = ManagedSingleton<CardData>.Ins.selectIndex;
            cardItemInfoPanel.SetData(this, cardItemEntity, cardItemStrc);
            cardItemInfoPanel.ShowSelectedFrame(false);

            GameObjectUtil.SetActive(component.lockIcon_Btn, cardItemEntity.itemProto.Poker.IsLocked && strengthenWindow == null);
            GameObjectUtil.SetActive(component.unLock_Btn, cardItemEntity.itemProto.Poker.IsLocked== false && strengthenWindow == null);

            //从强化界面打开的，位置要在上面
            if (strengthenWindow == null)
            {
                GameObjectUtil.SetActive(component.bagMask, false);
                component.infoGroup.transform.position = component.bottomPoint.transform.position;
            }
            else
            {
                GameObjectUtil.SetActive(component.bagMask, true);
                //（显示在上）
                component.infoGroup.transform.position = component.topPoint.transform.position;
            }
            GameObjectUtil.SetActive(component.equipMask, true);
            GameObjectUtil.SetActive(component.bottomMask, true);

            //满级
            var isMax = ManagedSingleton<CardData>.Ins.IsMaxLevel(ManagedSingleton<CardData>.Ins.selectIndex);
            GameObjectUtil.SetActive(component.starUpMax, isMax);
            // At max level the strengthen button stays visible but does not respond.
            component.strengthen_Btn.SetUnRespond(isMax);

            //属性
            RefreshAttrInfoInCardInfoPanel();

            //套装
            RefreshSuitInfoInCardInfoPanel();
        }

        /// <summary>
        /// 刷新卡牌信息面板的属性信息
        /// </summary>
        private void RefreshAttrInfoInCardInfoPanel()
        {
            // Fills one text row per child of wearDesGroup from QualityAttr, and rows past the
            // attribute count show "-". For example, 2 attributes and 4 rows give two values and
            // two dashes. Type and Value are read at the same index, so Value needs at least as
            // many entries as Type.
            var card = ManagedSingleton<BagData>.Ins.GetCardByIndex(ManagedSingleton<CardData>.Ins.selectIndex);
            if (card == null)
            {
                return;
            }

            AttrsProto attrs = card.itemProto.Poker.QualityAttr;

            for (int i = 0; i < component.wearDesGroup.transform.childCount; ++i)
            {
                var attrText = component.wearDesGroup.transform.GetChild(i).Find("Tip_Txt").GetComponent<Text>();
                if (i >= attrs.Type.Count)
                {
                    //属性为空
                    attrText.text = "-";
                    continue;
                }

                int type = attrs.Type[i];
                // Each raw value is wrapped in BigInt before it is formatted for its attribute
                // type.
                BigInt value = new BigInt(attrs.Value[i]);
                attrText.text = AttrUtils.GetAttrNameByConfig(type) + $"<color=#FF8E32>{AttrUtils.GetAttrValueStr(type, value)}</color>";
            }
        }

        /// <summary>
        /// 刷新卡牌信息面板的套装信息
        /// </summary>
        private void RefreshSuitInfoInCardInfoPanel()
        {
            var card = ManagedSingleton<BagData>.Ins.GetCardByIndex(ManagedSingleton<CardData>.Ins.selectIndex);
            if (card == null)
            {
                return;
            }
            var cardDB = card.itemBaseDB as CardDB;
            // A card in a cell highlights the tier active now. Any other card highlights the tier
            // it would reach if worn, counting one more card.
            var isWearCell = ManagedSingleton<CardData>.Ins.GetCell(ManagedSingleton<CardData>.Ins.selectIndex) >= 0;

            #region 颜色

            //高亮橙色
            const string lightColor = "FF8E32";
            //高亮绿色
            const string lightGreenColor = "50E436";
            //黑色
            const string blackColor = "000000";

            #endregion

            StringBuilder suitNum = new StringBuilder();
            StringBuilder suitValue = new StringBuilder();
            suitValue.Append("（");

            var suitDBList = ManagedSingleton<CardData>.Ins.GetSuit(cardDB.suitType);
            var suitCount = ManagedSingleton<CardData>.Ins.GetWearingSuitCount(cardDB.suitType);
            //当前应该激活的
            CardSuitDB activeSuitDB = null;
            //是否在升级
            bool isUpGrade = false;
            //活动中、升级判断
            if (isWearCell == false)
            {
                // Walks the tiers in list order. With tiers 2/4/6 and suitCount 3, tier 2 passes,
                // then tier 4 gives 3+1 == 4 and is marked as an upgrade. suitCount 0 breaks at
                // tier 2 with no tier chosen. suitCount 6 passes all tiers and picks tier 6
                // without an upgrade.
                for (int i = 0; i < suitDBList.Count; i++)
                {
                    var count = suitDBList[i].count;
                    if (suitCount < count && suitCount + 1 < count)
                    {
                        break;
                    }
                    activeSuitDB = suitDBList[i];

                    if (suitCount < count && suitCount + 1 == count)
                    {
                        isUpGrade = true;
                        break;
                    }
                }
            }
            else
            {
                // For a card in a cell, GetActiveSuit gives the active tier from the current
                // count.
                activeSuitDB = ManagedSingleton<CardData>.Ins.GetActiveSuit(cardDB.suitType, suitCount);
            }

            #region 当前激活的橙色，升级的绿色

            // Builds two slash-joined lists, tier counts and tier values, such as 2/4/6 and
            // (5/10/20)%. The chosen tier is orange, or green when it is an upgrade. Other counts
            // are white and other values black.
            for (int i = 0; i < suitDBList.Count; i++)
            {
                if (i > 0)
                {
                    suitNum.Append("/");
                    suitValue.Append("/");
                }
                if (suitDBList[i] == activeSuitDB)
                {
                    suitNum.Append(ColorUtil.GetColorStr(suitDBList[i].count, isUpGrade ? lightGreenColor : lightColor));
                    suitValue.Append(ColorUtil.GetColorStr(ManagedSingleton<CardData>.Ins.GetSuitValue(suitDBList[i]), isUpGrade ? lightGreenColor : lightColor));
                }
                else
                {
                    suitNum.Append(ColorUtil.GetColorStr(suitDBList[i].count, ColorUtil.EColor.PURE_WHITE));
                    suitValue.Append(ColorUtil.GetColorStr(ManagedSingleton<CardData>.Ins.GetSuitValue(suitDBList[i]), blackColor));
                }
            }

            #endregion

            suitValue.Append("）%");

            component.suitNum_Txt.text = suitNum.ToString();
            // Colour tags are stripped from the first tier's localized description before its {0}
            // is filled with the value list, so only the colours added here show. suitDBList must
            // hold at least one tier.
            component.suitDes_Txt.text = string.Format(Regex.Replace(Singleton<Lang>.Ins.DBGet(suitDBList[0].suitEffectDesc), @"<color.*?>|</color>", ""), suitValue.ToString());

            //显示套装图标
            LoadTex2d(UIAssetDefine.AtLoadCard + suitDBList[0].suitIcon, component.suitIcon);
            //是否在升级
            GameObjectUtil.SetActive(component.upArrow, isUpGrade);
        }

        /// <summary>
        /// 锁定状态改变
        /// </summary>
        /// <param name="obj"></param>
        private void OnLockStateChange(object obj)
        {
            // Events for other cards are ignored. For this card, the lock buttons and the card
            // art's lock mark follow the new IsLocked.
            var index = (int)obj;

            if (index == cardItemInfoPanel.Index)
            {
                var card = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);


                GameObjectUtil.SetActive(component.lockIcon_Btn, card.itemProto.Poker.IsLocked);
                GameObjectUtil.SetActive(component.unLock_Btn, !card.itemProto.Poker.IsLocked);

                cardItemInfoPanel.RefreshLock();
            }
        }
        #endregion
    }
}

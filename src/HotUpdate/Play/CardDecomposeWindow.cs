/*
 * Lets the player pick cards that sit in no cell and are not locked, shows how many of each
 * quality are picked and how much of the CardData.ITEM_ID item they would yield, then sends the
 * picks to be resolved. Selection state lives in selectedIndex, selectedNum and getItemNum. Each
 * pick or unpick, by hand or by auto add, goes through OnSelectedStateChange, which updates that
 * state and replays the gain animation in SetAttrUp. Decompose may stop to ask about strengthened
 * or quality 5 cards, and the confirm button runs it again with a flag set. Bag change events
 * clear the selection and rebuild the list.
 */
using AOT;
using DG.Tweening;
using LitJson;
using Proto;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using System;

namespace HotUpdate.Play
{
    public class CardDecomposeWindow : DoWindow
    {
        /// <summary>UI组件</summary>
        private CardDecomposeComponent component;

        /// <summary>滚动列表组件</summary>
        private LoopListView2 loopListCard;

        /// <summary>数据列表</summary>
        private List<int> lstData = new List<int>();

        /// <summary>已选择的卡牌index</summary>
        private List<int> selectedIndex = new List<int>();

        /// <summary>已选择的卡牌品质</summary>
        private int[] selectedNum = new int[10];

        /// <summary>是否初始化</summary>
        private bool hasInit = false;

        /// <summary>是否二次确认高等级装备</summary>
        private bool isConfirmLevel = false;

        /// <summary>是否二次确认高品装备</summary>
        private bool isConfirmQuality = false;

        /// <summary>确认类型</summary>
        private int confirmType = 0;

        /// <summary>一行卡牌数量</summary>
        private const int COUNT_PER_ROW = 6;

        /// <summary>获得物品数量</summary>
        private int getItemNum = 0;

        /// <summary>行数</summary>
        private int rowCount;

        /// <summary>分解值</summary>
        private int decompontCount = 0;

        /// <summary>旧的分解值</summary>
        private int oldDecompontCount = 0;

        /// <summary>是否自动添加</summary>
        private bool isAuto = false;

        /// <summary>属性加成动画</summary>
        private Sequence attrAddSequence;

        /// <summary>分解加成值画布</summary>
        private CanvasGroup canvasGroup;

        /// <summary>分解加成值坐标</summary>
        private RectTransform decomposeAddRect;

        /// <summary>分解加成值坐标</summary>
        private Vector2 decomposeAddRectVec;

        #region 系统函数

        public CardDecomposeWindow()
        {
            LoadViewPrefab("Card/CardDecompose.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            this.Inited = true;

            component = new CardDecomposeComponent(this.Transform);

            component.goBack_Btn.OnClickEvent = this.OnClickClose;

            component.decompose_Btn.OnClickEvent = this.OnClickDecompose;

            component.confirm_Btn.OnClickEvent = this.OnClickConfirm;

            component.cancel_Btn.OnClickEvent = this.OnClickCancel;

            component.autoAdd_Btn.OnClickEvent = OnClickAutoAdd;

            component.closeTip_Btn.OnClickEvent = () => { GameObjectUtil.SetActive(component.tipPanel, false); };

            component.coinBg.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(ManagedSingleton<CardData>.Ins.ITEM_ID); };

            component.help_Btn.OnClickEvent = () =>
            {
                var db = DB.Get<RuleDescribeDB>(55);
                Singleton<WindowManager>.Ins.Open<ContentPopWindow>(UIRootType.PopUI,
                    new ContentPopWindow.Data()
                    {
                        title = Singleton<Lang>.Ins.DBGet(db.name),
                        content = Singleton<Lang>.Ins.DBGet(db.describe),
                    });
            };

            // The label's resting anchored position is stored once. SetAttrUp starts the gain
            // label 5 units below it and slides it back up to this point each time.
            decomposeAddRect = component.decomposeAddValue.transform as RectTransform;
            decomposeAddRectVec = decomposeAddRect.anchoredPosition;

            // SetAttrUp fades the gain label in and out through this CanvasGroup's alpha.
            canvasGroup = component.decomposeAddValue.GetComponent<CanvasGroup>();

            // 獲取循環列表组件
            loopListCard = component.bagList.GetComponent<LoopListView2>();

            // 初始化列表数据
            loopListCard.InitListView(0, OnGetCardItemByIndex);
        }

        /// <summary>
        /// Order matters: ResetSelectData runs before the text and list refreshes, so both show an
        /// empty selection. The list is scrolled back to the first row on every show.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            InitInfo();
            ResetSelectData();
            RefreshDecomposeTxt();
            RefreshCardList();
            RefreshCoinTxt();

            //隐藏二次提示框
            GameObjectUtil.SetActive(component.tipPanel, false);

            loopListCard.MovePanelToItemIndex(0, 0);
        }

        /// <summary>
        /// Kills any running gain animation and zeroes the animated totals and the auto flag, so
        /// the next show counts up from 0. The selection itself is cleared by ResetSelectData in
        /// OnShow.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            ClearTween();

            this.decompontCount = 0;
            this.oldDecompontCount = 0;
            this.isAuto = false;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        /// <summary>固定文本语言</summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("卡牌分解");
            component.title_Txt.text = Singleton<Lang>.Ins.Get("提示");
            component.Confirm_BtnTxtT.text = Singleton<Lang>.Ins.Get("确认");
            component.Cancel_BtnTxtT.text = Singleton<Lang>.Ins.Get("取消");
            component.Decompose_BtnTxtT.text = Singleton<Lang>.Ins.Get("分解");
            component.txt.text = Singleton<Lang>.Ins.Get("自动添加");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        #endregion

        #region 数据

        /// <summary>
        /// 初始化静态信息
        /// </summary>
        private void InitInfo()
        {
            // The quality icons and the yield icon do not change, so they are loaded only on the
            // first show.
            if (hasInit) { return; }

            hasInit = true;

            var qualityNum = component.decomposeQuaGroup.transform.childCount;
            // Child i of the quality group stands for quality i. OnSelectedStateChange and
            // RefreshDecomposeTxt use the same index into selectedNum.
            for (int i = 0; i < qualityNum; i++)
            {
                var child = component.decomposeQuaGroup.transform.GetChild(i);
                child.transform.Find("Qua_Ima").GetComponent<Text>().text = UIConfigure.GetSpriteByQua(i);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(i), child.transform.GetComponent<Image>());
            }

            var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<CardData>.Ins.ITEM_ID);
            this.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.decomposeGet_Ima);
            this.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.coinIcon_Ima);
        }

        #endregion

        #region 刷新

        /// <summary>
        /// 刷新卡牌列表
        /// </summary>
        private void RefreshCardList()
        {
            lstData.Clear();

            Dictionary<int, ItemEntity> cardDic = ManagedSingleton<BagData>.Ins.GetAllCard();
            foreach (var kv in cardDic)
            {
                // A card is listed only when GetCell gives a negative value (it is in no cell), it
                // is not locked, and its CardDB suitType is not -1.
                if (ManagedSingleton<CardData>.Ins.GetCell(kv.Key) < 0 && kv.Value.itemProto.Poker.IsLocked == false && ((CardDB)kv.Value.itemBaseDB).suitType != -1)
                {
                    lstData.Add(kv.Key);
                }
            }

            // Sorts by itemId in ascending order. List.Sort is not stable, so cards with the same
            // itemId keep no fixed order.
            lstData.Sort((a, b) =>
            {
                var card1 = ManagedSingleton<BagData>.Ins.GetCardByIndex(a);
                var card2 = ManagedSingleton<BagData>.Ins.GetCardByIndex(b);
                return card1.itemId - card2.itemId;
            });

            var cardCount = lstData.Count;
            // Rows round up. 13 cards give 13 / 6 = 2 full rows plus a row with 1 card, so
            // rowCount = 3; 12 cards give exactly 2.
            rowCount = cardCount / COUNT_PER_ROW;
            if (cardCount % COUNT_PER_ROW > 0) { rowCount += 1; }

            // Changing the count rebuilds rows through OnGetCardItemByIndex. With an unchanged
            // count, the shown rows are redrawn in place, so new filter results or a new order
            // still appear.
            if (loopListCard.ItemTotalCount != rowCount)
            {
                loopListCard.SetListItemCount(rowCount);
            }
            else
            {
                loopListCard.RefreshAllShownItem();
            }
        }

        /// <summary>
        /// Updates only the rows now on screen, setting each active slot's selected mark from
        /// selectedIndex. Rows built later get their state in OnGetCardItemByIndex.
        /// </summary>
        private void RefreshCard()
        {
            var showCount = loopListCard.ShownItemCount;
            for (int i = 0; i < showCount; ++i)
            {
                var row = loopListCard.GetShownItemByIndex(i).Delegater as RowCardItem;
                for (int j = 0; j < row.ItemList.Count; j++)
                {
                    if (row.ItemList[j].gameObject.activeSelf)
                        row.ItemList[j].SetSelectedState(selectedIndex.Contains(row.ItemList[j].Index));
                }
                row.RefreshAllData();
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// The scroll view calls this for each row it shows. Row index covers entries index*6 to
        /// index*6+5 of lstData. For example, row 2 of 13 cards fills slot 0 with entry 12 and
        /// hides slots 1 to 5. Slots whose card lookup returns null are hidden too.
        /// </summary>
        private LoopListViewItem2 OnGetCardItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null || index < 0) return null;

            LoopListViewItem2 item = listView.NewListViewItem("RowCardItem");
            RowCardItem itemScript;
            // A pooled item keeps its RowCardItem, so one is created only the first time that item
            // is handed out.
            if (item.Delegater == null)
            {
                item.Delegater = new RowCardItem();
            }

            itemScript = item.Delegater as RowCardItem;

            for (int i = 0; i < COUNT_PER_ROW; i++)
            {
                var index2 = index * COUNT_PER_ROW + i;
                if (index2 < lstData.Count)
                {
                    var cardIndex = lstData[index2];
                    var card = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardIndex);

                    if (card != null)
                    {
                        GameObjectUtil.SetActive(itemScript.ItemList[i].gameObject, true);

                        var cardItemStrc = new CardItemStrc();
                        cardItemStrc.index = cardIndex;
                        itemScript.ItemList[i].SetData(this, card, cardItemStrc);
                        itemScript.ItemList[i].SetToggleFunction(true);
                        // Selection is read from selectedIndex and not from the slot, because the
                        // same slot object is reused for other cards while scrolling.
                        itemScript.ItemList[i].SetSelectedState(selectedIndex.Contains(cardIndex));
                        // This binds the CardItem overload, which forwards the card's Index and
                        // SelectedState to the int overload.
                        itemScript.ItemList[i].OnSelectedStateChange = this.OnSelectedStateChange;
                    }
                    else
                    {
                        GameObjectUtil.SetActive(itemScript.ItemList[i].gameObject, false);
                    }

                }
                else
                {
                    GameObjectUtil.SetActive(itemScript.ItemList[i].gameObject, false);
                }
            }

            return item;
        }

        /// <summary>
        /// 选择状态改变事件
        /// </summary>
        /// <param name="itemIndex"></param>
        /// <param name="isSelect"></param>
        private void OnSelectedStateChange(int itemIndex, bool isSelect)
        {
            // Applies one card's selection change and keeps selectedIndex, the per-quality count
            // and getItemNum in step. Selecting a card that is already selected, or unselecting
            // one that is not, returns before anything changes.
            var itemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(itemIndex);

            // itemEntity.quality indexes both selectedNum (10 entries) and the quality group's
            // children, so it must be below 10 and below the child count.
            var num = selectedNum[itemEntity.quality];

            var fragment = ManagedSingleton<CardData>.Ins.GetCardQualityDB(itemIndex);

            if (isSelect && !selectedIndex.Contains(itemIndex))
            {
                num++;
                // Each card adds its quality's splitFragment, passed through GetMarkPokerFragment.
                // Unselecting subtracts the same amount, so getItemNum stays the sum over
                // selectedIndex.
                this.getItemNum += GameMarkupUtils.GetMarkPokerFragment(fragment.splitFragment);
                selectedIndex.Add(itemIndex);
            }
            else if (!isSelect && selectedIndex.Contains(itemIndex))
            {
                num--;
                this.getItemNum -= GameMarkupUtils.GetMarkPokerFragment(fragment.splitFragment);
                selectedIndex.Remove(itemIndex);
                // Unselecting ends auto mode, so ClearTween goes back to snapping the counter to
                // the last target.
                this.isAuto = false;
            }
            else
            {
                return;
            }

            // Any change to the selection drops earlier confirmations, so a newly added
            // strengthened or quality 5 card is asked about again.
            ResetConfirmData();
            selectedNum[itemEntity.quality] = num > 0 ? num : 0;
            component.decomposeQuaGroup.transform.GetChild(itemEntity.quality).transform.Find("QuaNum_Txt").GetComponent<Text>().text = selectedNum[itemEntity.quality].ToString();

            // Animates the yield from the last shown total to the new getItemNum.
            SetAttrUp();
        }

        private void OnSelectedStateChange(CardItem card)
        {
            if (card == null) return;
            this.OnSelectedStateChange(card.Index, card.SelectedState);
        }

        /// <summary>背包数据修改</summary>
        private void OnCardBagItemChange(object d)
        {
            // Drops the whole selection and its counters, redraws the quality counts and yield
            // from zero, then rebuilds the list from the bag.
            isAuto = false;
            ResetSelectData();
            RefreshDecomposeTxt();
            RefreshCardList();
        }

        /// <summary>货币变化</summary>
        private void OnCurrencyChange(object d)
        {
            // The event argument is the id of the changed currency. Only a change to the card
            // item's id updates the coin text.
            if ((int)d == ManagedSingleton<CardData>.Ins.ITEM_ID)
                RefreshCoinTxt();
        }

        #endregion

        #region 点击

        /// <summary>
        /// 点击关闭界面按钮
        /// </summary>
        private void OnClickClose()
        {
            Close();
        }

        /// <summary>
        /// 点击分解按钮
        /// </summary>
        private void OnClickDecompose()
        {
            // With an empty selection this only shows a tip and sends nothing.
            if (selectedIndex.Count == 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有选中可分解卡牌"));
                return;
            }

            //分解装备包含高等级卡牌
            List<int> successidx = new List<int>();
            // Stops at the first selected card that still needs a confirmation. It opens the tip
            // panel with confirmType 1 for Strengthen 2 or more, or 2 for quality 5, and the
            // strengthen check comes first. successidx is rebuilt on each call, so after a confirm
            // the loop starts again from the first card and may stop at the other kind.
            for (int i = 0; i < selectedIndex.Count; i++)
            {
                var existCard = ManagedSingleton<BagData>.Ins.GetCardByIndex(selectedIndex[i]);

                if (existCard.itemProto.Poker.Strengthen >= 2 && !isConfirmLevel)
                {
                    component.content_Txt.text = Singleton<Lang>.Ins.Get("分解的卡牌中有高等级卡牌，确认要分解吗？");
                    confirmType = 1;
                    GameObjectUtil.SetActive(component.tipPanel, true);
                    return;
                }
                else if (existCard.quality == 5 && !isConfirmQuality)
                {
                    // The {0} slot gets blank spaces. The quality itself is shown by
                    // content_QuaTxt with the SSS quality sprite.
                    component.content_Txt.text = Singleton<Lang>.Ins.Get("分解的卡牌中包含{0}卡牌，确认要分解吗？", "          ");
                    component.content_QuaTxt.text = UIConfigure.GetSpriteByQua(QualitType.SSS);
                    confirmType = 2;
                    GameObjectUtil.SetActive(component.tipPanel, true);
                    return;
                }
                else
                {
                    successidx.Add(selectedIndex[i]);
                }

            }
            // Reached only when every selected card passed. Confirmations and counters are cleared
            // before the request, so the next decompose starts with no confirmations.
            ResetConfirmData();
            ResetSelectData();

            // Sends the bag indices to be resolved as cards. The list is not rebuilt here;
            // OnCardBagItemChange rebuilds it on a bag change.
            BaseRequester<ItemRequester>.Ins.ResolveItem(successidx, BagType.card);
        }

        /// <summary>
        /// 自动添加
        /// </summary>
        private void OnClickAutoAdd()
        {
            // isAuto is set first so that ClearTween, run by each SetAttrUp in the loop, leaves
            // decompontCount at its value from before the click. The final
            // RefreshDecomposeTxt(true) then animates the whole gain at once: going from 10 to 40
            // shows +30.
            isAuto = true;

            if (lstData == null || lstData.Count == 0)
                return;
            bool isFenjie = false;
            for (int i = 0; i < lstData.Count; i++)
            {
                // Adds only unselected cards whose quality config has fenjie equal to 0. Cards
                // already selected stay as they are.
                if (!selectedIndex.Contains(lstData[i]))
                {
                    var icon = ManagedSingleton<CardData>.Ins.GetCardQualityDB(lstData[i]).fenjie;
                    if (icon == 0)
                    {
                        OnSelectedStateChange(lstData[i], true);
                        isFenjie = true;
                    }
                }
            }
            if (isFenjie)
            {
                ResetConfirmData();
            }

            RefreshDecomposeTxt(true);
            // Selections made here bypass the card items, so the rows on screen are redrawn to
            // show them.
            RefreshCard();
        }

        /// <summary>
        /// 点击确认
        /// </summary>
        private void OnClickConfirm()
        {
            // Sets the flag for the prompt that was shown, hides the panel and runs
            // OnClickDecompose again. That run skips cards covered by the flag and may prompt for
            // the other kind.
            if (confirmType == 1 && !isConfirmLevel)
            {
                isConfirmLevel = true;
            }
            else if (confirmType == 2 && !isConfirmQuality)
            {
                isConfirmQuality = true;
            }

            GameObjectUtil.SetActive(component.tipPanel, false);
            OnClickDecompose();
        }

        /// <summary>
        /// 点击取消
        /// </summary>
        private void OnClickCancel()
        {
            GameObjectUtil.SetActive(component.tipPanel, false);
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        private void ResetSelectData()
        {
            // Clears the selection and every total, including the animated counter state. It does
            // not touch confirmType or the confirm flags, which ResetConfirmData clears.
            selectedIndex.Clear();
            for (int i = 0; i < selectedNum.Length; i++)
                selectedNum[i] = 0;
            getItemNum = 0;

            this.decompontCount = 0;
            this.oldDecompontCount = 0;
        }

        /// <summary>
        /// 重置确认数据
        /// </summary>
        private void ResetConfirmData()
        {
            confirmType = 0;
            isConfirmLevel = false;
            isConfirmQuality = false;
        }

        /// <summary>
        /// 刷新分解文本
        /// </summary>
        private void RefreshDecomposeTxt(bool isTween = false)
        {
            // Writes every quality count from selectedNum. With isTween, SetAttrUp animates the
            // yield text; otherwise the text is set straight to getItemNum.
            var qualityNum = component.decomposeQuaGroup.transform.childCount;
            for (int i = 0; i < qualityNum; i++)
            {
                component.decomposeQuaGroup.transform.GetChild(i).transform.Find("QuaNum_Txt").GetComponent<Text>().text = selectedNum[i].ToString();
            }

            if (isTween)
            {
                SetAttrUp();
            }
            else
            {
                component.decomposeGet_Txt.text = $"{getItemNum}";
            }
        }

        private void RefreshCoinTxt()
        {
            component.coinNum_Txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(ManagedSingleton<CardData>.Ins.ITEM_ID);
        }

        #endregion

        private void SetAttrUp()
        {
            // Stops any running animation first. Outside auto mode this also snaps the counter to
            // the last target, so a fast second change does not leave the total mid-count.
            ClearTween();

            var new_count = this.getItemNum;
            // The delta is measured from decompontCount, the total the last finished animation
            // reached, and oldDecompontCount records the new target for ClearTween. With
            // decompontCount 10, getItemNum 25 shows +15 in green, 8 shows -2 in red with the
            // minus taken from the number, and a delta of 0 shows 0 in red.
            var attrValue = new_count - this.decompontCount;
            //用于记录当前值
            this.oldDecompontCount = this.getItemNum;

            //运算符
            var attrOperator = attrValue > 0 ? "+" : "";
            //字体颜色
            var attrColor = attrValue > 0 ? "0fca13" : "fd0e0e";

            var attrText = $"{attrOperator}{attrValue}";
            component.decomposeAddValue.text = ColorUtil.GetColorStr(attrText, attrColor);

            // The label starts 5 units below its stored position and fully transparent.
            this.decomposeAddRect.anchoredPosition = new Vector2(decomposeAddRectVec.x, decomposeAddRectVec.y - 5);
            this.canvasGroup.alpha = 0;

            // Killed on completion and updated independently of Time.timeScale.
            this.attrAddSequence = DOTween.Sequence().SetAutoKill(true).SetUpdate(true);

            //淡入
            attrAddSequence.Append(DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 1, 0.2f));
            //停留
            attrAddSequence.AppendInterval(0.4f);
            //上滑动画
            attrAddSequence.Append(DOTween.To(() => decomposeAddRect.anchoredPosition, (v) => { decomposeAddRect.anchoredPosition = v; }, new Vector2(decomposeAddRectVec.x, decomposeAddRectVec.y), 0.3f));
            //淡出
            attrAddSequence.Join(DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 0, 0.3f));
            //数值增加
            attrAddSequence.Join(DOTween.To(() => decompontCount, (v) => { component.decomposeGet_Txt.text = $"{v}"; }, new_count, 0.3f));

            // Timeline: 0.2 s fade in, then a 0.4 s hold. Next comes 0.3 s in which the label
            // slides up and fades out while the yield text counts from decompontCount to
            // new_count. This last 0.3 s alpha step follows, for about 1.5 s in all.
            attrAddSequence.Append(DOTween.To(() => canvasGroup.alpha, (v) => { canvasGroup.alpha = v; }, 0, 0.3f));

            // decompontCount moves only when the sequence completes, because the count tween
            // writes just the text. A Kill from ClearTween skips this callback, so ClearTween
            // restores the value itself.
            attrAddSequence.onComplete = () =>
            {
                this.decompontCount = new_count;
            };
        }

        private void ClearTween()
        {
            // Clears the gain label text at once.
            component.decomposeAddValue.text = "";

            // Outside auto mode the counter jumps to the last target. In auto mode decompontCount
            // is kept, so the final animation spans all auto-added cards.
            if (!this.isAuto)
            {
                this.decompontCount = this.oldDecompontCount;
                component.decomposeGet_Txt.text = $"{oldDecompontCount}";
            }

            if (this.attrAddSequence != null)
            {
                this.attrAddSequence.Kill();
                this.attrAddSequence = null;
            }
        }
    }
}

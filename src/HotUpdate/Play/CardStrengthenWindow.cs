/*
 * Runs the card strengthening screen, where other cards from the bag are spent as experience on
 * one target card. SwitchView sets the target, and the bag list, cost bar and progress bars are
 * then rebuilt from BagData and CardData. Clicking bag cards, the material count panel or auto-add
 * fills selectedIndex and addExp. UpdateAddExp keeps the experience preview and attribute preview
 * in step. OnClickStrengthen sends the selection through CardRequester, and the Card_Data_Update
 * event then plays the upgrade animation. Views of selected bag cards are also tracked in the
 * shared CardData.currentCardItems list, which this window fills, clears and keeps in step with
 * selectedIndex.
 */
using UnityEngine;
using DG.Tweening;
using SuperScrollView;
using HotUpdate;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    /// <summary>
    /// Every refresh reads the target card from cardItem.Index, so cardItem must be filled by
    /// SwitchView before any other method runs.
    /// </summary>
    public class CardStrengthenWindow : DoWindow
    {
        /// <summary>
        /// Holds the prefab's child references. It is created in OnInited and used by every other
        /// method.
        /// </summary>
        CardStrengthenComponent component;
        /// <summary>
        /// Virtual bag list; its rows are supplied by OnGetCardItemByIndex from lstData.
        /// </summary>
        private LoopListView2 loopListCard;
        /// <summary>
        /// Slot views in the cost bar, in child order. CheckCanSelect appends cloned slots when the
        /// selection reaches the slot count.
        /// </summary>
        private List<CardItem> costCardItems = new List<CardItem>();
        /// <summary>
        /// Every CardItem ever created for a pooled bag list row. OnClickAutoSelect walks it to
        /// update shown counts.
        /// </summary>
        private List<CardItem> bagCardItems = new List<CardItem>();
        private Transform cardPrefab;
        /// <summary>
        /// View of the card being strengthened; its Index is the bag index that all experience
        /// checks use.
        /// </summary>
        private CardItem cardItem;
        private CardItem materiallPanelCardItem;
        /// <summary>
        /// The bag card view last clicked. The material count panel and SetMaterial act on it.
        /// </summary>
        private CardItem currentSelectCard;
        private List<CardAttrItem> attrItems;

        /// <summary>
        /// Bag indices shown in the bag list, in display order: materials first, then ascending
        /// itemId.
        /// </summary>
        private List<int> lstData = new List<int>();
        /// <summary>
        /// Maps a bag index to how many of that card are selected: 1 for a normal card, the chosen
        /// amount for a material.
        /// </summary>
        private Dictionary<int, int> selectedIndex = new Dictionary<int, int>();//选中的列表
        /// <summary>
        /// Total experience the current selection would add: the sum of strengthenExp times count
        /// over selectedIndex.
        /// </summary>
        private int addExp = 0;
        private int needExp = 0;//即将升级的经验上限
        /// <summary>
        /// Amount shown by the floating "+N" text when the upgrade animation finishes.
        /// </summary>
        private int offsetExp = 0;
        private bool isConfirmLevel = false;
        private bool isConfirmQuality = false;
        /// <summary>
        /// Which confirmation the tip panel is showing; OnClickStrengthen sets 1 for the high-level
        /// card prompt.
        /// </summary>
        private int confirmType = 0;
        Tweener pro1Tween;
        Tweener expTxtTween;
        Sequence expTxtSequence;

        /// <summary>
        /// Row is the material card's quality; column 0 colors its name in the material panel and
        /// column 1 is its outline color.
        /// </summary>
        private string[,] materialCardColor = new string[,]
        {
            { "d0c6b3", "1b1a19"},
            { "68ee27", "051818"},
            { "68c1f1", "0f1a25"},
            { "e368ff", "2d0b35"},
            { "ffbd54", "2b1a0c"},
            { "fe6363", "2e0f0f"},
            { "fc5252", "4b1a15"},
        };

        public CardStrengthenWindow() : base()
        {
            // The view prefab path is fixed here, so every instance shows the same layout.
            LoadViewPrefab("Card/" + "CardStrengthen.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            component = new CardStrengthenComponent(this.Transform);
            component.goBack_Btn.OnClickEvent = OnClickClose;
            component.strengthen_Btn.OnClickEvent = OnClickStrengthen;
            component.autoAdd_Btn.OnClickEvent = OnClickAutoSelect;
            component.closeTip_Btn.OnClickEvent = () =>
            {
                GameObjectUtil.SetActive(component.tipPanel, false);
            };
            component.confirm_Btn.OnClickEvent = OnClickConfirm;
            component.cancel_Btn.OnClickEvent = OnClickCancel;
            component.help_Btn.OnClickEvent = () =>
            {
                var ruleDes = DB.Get<RuleDescribeDB>(54);
                WindowManager.Ins.Open<ContentPopWindow>(UIRootType.PopUI,
                    new ContentPopWindow.Data() { title = Lang.Ins.DBGet(ruleDes.name), content = Lang.Ins.DBGet(ruleDes.describe) });
            };
            // Codes read by OnClickCountBtn: 1 lowers the count, 2 raises it, 3 sets it to the
            // maximum.
            component.addBtn.OnClickEvent = () => { OnClickCountBtn(2); };
            component.minusBtn.OnClickEvent = () => { OnClickCountBtn(1); };
            component.maxBtn.OnClickEvent = () => { OnClickCountBtn(3); };
            component.materiallPanelSetBtn.OnClickEvent = OnClickSetBtn;
            component.materiallPanelClose.OnClickEvent = () => { GameObjectUtil.SetActive(component.materiallPanel, false); };
            materiallPanelCardItem = new CardItem();
            materiallPanelCardItem.Initialize(component.materiallPanelCardItem.transform);
            // Clicking the panel's backdrop closes it, just like its close button.
            component.materiallPanel.GetComponent<PointEvent>().OnClickEvent = () =>
            {
                GameObjectUtil.SetActive(component.materiallPanel, false);
            };
            GameObjectUtil.SetActive(component.materiallPanel, false);

            loopListCard = component.bagList.GetComponent<LoopListView2>();
            // Starts with zero rows; RefreshCardList sets the real count once lstData is built.
            loopListCard.InitListView(0, OnGetCardItemByIndex);

            cardItem = new CardItem();
            cardItem.Initialize(component.cardItem.transform);

            // Wraps each slot already placed in the prefab's cost bar and routes clicks to
            // CostItemOnClick.
            for (int i = 0; i < component.costCardGroupContent.transform.childCount; i++)
            {
                CardItem item = new CardItem();
                item.Initialize(component.costCardGroupContent.transform.GetChild(i));
                item.OnClick = CostItemOnClick;
                costCardItems.Add(item);
                if (i == 0)
                {
                    // The first slot is kept as the template that CheckCanSelect clones when the
                    // bar needs more slots.
                    cardPrefab = component.costCardGroupContent.transform.GetChild(0);
                }
            }

            int attrItemCount = component.attrGroup.transform.childCount;
            attrItems = new List<CardAttrItem>(attrItemCount);
            for (int i = 0; i < attrItemCount; i++)
            {
                CardAttrItem attrItem = new CardAttrItem(component.attrGroup.transform.GetChild(i));
                attrItems.Add(attrItem);
            }
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data is the bag index of the card to strengthen; without it the window has nothing
            // to show and closes.
            if (data == null)
            {
                Close();
                return;
            }
            int index = (int)data;
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
            CardItemStrc cardItemStrc = new CardItemStrc()
            {
                index = index,
                canClick = false,
                showSelect = false
            };
            // The target view must be set before the calls below, because each of them reads
            // cardItem.Index.
            cardItem.SetData(this, item, cardItemStrc);
            // Clears any selection from an earlier target before the list and cost bar are
            // rebuilt.
            ResetSelectData();
            RefreshCardList();
            RefreshInfo();
            RefreshSelectedCardList();
            GameObjectUtil.SetActive(component.tipPanel, false);
            loopListCard.MovePanelToItemIndex(0, 0);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            EventModule.Ins.WatchEvent(EventId.Card_Data_Update, OnCardDataUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            EventModule.Ins.RemoveEvent(EventId.Card_Data_Update, OnCardDataUpdate);
        }

        /// <summary>
        /// The shared list holds this window's row views. Clearing it here stops a later open from
        /// deselecting stale views.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            ManagedSingleton<CardData>.Ins.currentCardItems.Clear();
        }

        /// <summary>
        /// The exp text sequence is built with auto-kill off, so it survives until killed here.
        /// </summary>
        public override bool Destroy()
        {
            KillTween(expTxtTween);
            KillTween(pro1Tween);
            if (expTxtSequence != null)
            {
                expTxtSequence.Kill();
                expTxtSequence = null;
            }
            return base.Destroy();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("卡牌强化");
            component.Confirm_BtnTxtT.text = Lang.Ins.Get("确认");
            component.Cancel_BtnTxtT.text = Lang.Ins.Get("取消");
            component.title_Txt.text = Lang.Ins.Get("提示");
            component.tipTxt.text = Lang.Ins.Get("当你升级一张卡牌时，装备效果中随机选择的一项属性被强化");
            component.AutoAdd_BtnTxtT.text = Lang.Ins.Get("自动添加");
            component.txt.text = Lang.Ins.Get("强化");
            component.materiallPanelTxt.text = Lang.Ins.Get("提示");
            component.materiallPanelSetTxt.text = Lang.Ins.Get("放入");
            component.maxTxt.text = Lang.Ins.Get("最大");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Rows are pooled: a CardItem delegate is created once per pooled row and reused whenever
        /// the row shows another bag index.
        /// </summary>
        private LoopListViewItem2 OnGetCardItemByIndex(LoopListView2 listView, int index)
        {
            if (listView == null || index < 0)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("CardItem");
            if (item.Delegater == null)
            {
                item.Delegater = new CardItem();
                bagCardItems.Add(item.Delegater as CardItem);
            }
            CardItem cardItem = item.Delegater as CardItem;
            // index is the row position. lstData turns it into the bag index the row shows.
            int itemIndex = lstData[index];
            ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(itemIndex);

            if (itemData != null)
            {
                GameObjectUtil.SetActive(item.gameObject, true);

                CardItemStrc cardItemStrc = new CardItemStrc()
                {
                    index = itemIndex,
                    showSelect = false
                };
                cardItem.SetData(this, itemData, cardItemStrc);
                // Selection is restored from selectedIndex rather than the view, because pooled
                // rows are reused for other cards. currentCardItems gains or loses this view to
                // match.
                bool isSelected = selectedIndex.ContainsKey(itemIndex);
                cardItem.SetSelectedState(isSelected, false);
                if (isSelected && !ManagedSingleton<CardData>.Ins.currentCardItems.Contains(cardItem))
                {
                    ManagedSingleton<CardData>.Ins.currentCardItems.Add(cardItem);
                }
                else if (!isSelected)
                {
                    ManagedSingleton<CardData>.Ins.currentCardItems.Remove(cardItem);
                }
                cardItem.OnClick = CardItemOnClick;
            }
            else
            {
                GameObjectUtil.SetActive(item.gameObject, false);
            }
            return item;
        }

        /// <summary>
        /// A second click on an already selected card does not deselect it. Removal goes through
        /// the cost bar instead.
        /// </summary>
        private void CardItemOnClick(CardItem cardItem)
        {
            if (cardItem == null)
            {
                return;
            }

            int itemIndex = cardItem.Index;
            bool changeState = cardItem.SelectedState;
            currentSelectCard = cardItem;
            CardDB cardDB = cardItem.ItemData.itemBaseDB as CardDB;
            // Already selected: a material opens the count panel again to add more, and other
            // cards open CardInfoWindow for the index stored in selectIndex.
            if (changeState)
            {
                ManagedSingleton<CardData>.Ins.selectIndex = cardItem.Index;
                if (cardDB.suitType == -1)//材料
                {
                    // showCount is how many copies remain unselected; at zero there is nothing
                    // left to add.
                    if (cardItem.cardItemStrc.showCount <= 0)
                    {
                        TipsUtils.OpenTips(Lang.Ins.Get("已达到最大数量"));
                        return;
                    }
                    RefreshMaterialView(cardItem, cardDB);
                }
                else
                {
                    WindowManager.Ins.Open<CardInfoWindow>(UIRootType.PopUI);
                }
                
                return;
            }

            // Adding must pass the experience cap check. Materials defer the actual add to the
            // count panel or SetMaterial.
            if (CheckCanSelect(itemIndex, true)) 
            {
                if (cardDB.suitType == -1) //材料
                {
                    RefreshMaterialView(cardItem, cardDB);
                    return;
                }

                cardItem.SetSelectedState(true);
                UpdateAddExp(itemIndex, true, true);
                // A normal card is always added with count 1, matching the exp UpdateAddExp just
                // added.
                selectedIndex.Add(itemIndex, 1);
                RefreshSelectedCardList();
                ManagedSingleton<CardData>.Ins.currentCardItems.Add(cardItem);
            }
        }

        /// <summary>
        /// Bag contents changed, so indices in selectedIndex may no longer be valid; the selection
        /// is dropped and the list rebuilt.
        /// </summary>
        private void OnCardBagItemChange(object d)
        {
            ResetSelectData();
            RefreshCardList();
            RefreshSelectedCardList();
        }

        private void OnCardDataUpdate(object d)
        {
            // d is a card's bag index; only an update to the target card triggers the upgrade
            // refresh.
            if ((int)d == cardItem.Index)
            {
                OnUpgradeRefreshInfo();
                ResetSelectData();
                RefreshSelectedCardList();
            }
        }

        /// <summary>
        /// 检查能否添加进强化材料
        /// </summary>
        /// <param name="index">检查的卡牌</param>
        /// <param name="hasTip">显示提示信息</param>
        /// <param name="exp">附加经验</param>
        /// <returns></returns>
        private bool CheckCanSelect(int index, bool hasTip, int exp = 0)
        {
            // Checks the target card (cardItem), not the card named by index. It fails at max
            // level or when current exp plus addExp plus exp reaches needExp. Example: exp 40,
            // needExp 100, addExp 30: exp 20 passes (90), exp 30 fails (100).
            ItemEntity itemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            CardQualityDB quaDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(cardItem.Index);
            if (ManagedSingleton<CardData>.Ins.IsMaxLevel(cardItem.Index))
            {
                if (hasTip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("强化等级已达上限"));
                }
                return false;
            }
            int addExp = this.addExp + exp;
            if (itemEntity.itemProto.Poker.Exp + addExp >= quaDB.needExp)
            {
                if (hasTip)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("经验值已满，可进行强化"));
                }
                return false;
            }
            // A passing call also makes room: if every slot is taken, one cloned slot is added, so
            // the bar keeps at least one more slot than there are selections.
            if (selectedIndex.Count >= costCardItems.Count)//成本栏满了，扩列
            {
                CardItem item = new CardItem();
                Transform parent = UnityEngine.Object.Instantiate(cardPrefab, component.costCardGroupContent.transform);
                item.Initialize(parent);
                item.OnClick = CostItemOnClick;
                costCardItems.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Clicking a cost slot removes all copies of that card at once: the matching bag views are
        /// deselected and shown with full counts, and their exp is subtracted.
        /// </summary>
        private void CostItemOnClick(CardItem cardItem)
        {
            if (cardItem == null)
            {
                return;
            }
            int itemIndex = cardItem.Index;

            var itemEntity  = cardItem.ItemData.itemBaseDB;
            // Several bag views can hold the same index, and each one has to be reset.
            List<CardItem> cardItems = ManagedSingleton<CardData>.Ins.currentCardItems.FindAll(item => itemIndex == item.Index);
            for (int i = cardItems.Count - 1; i >= 0; i--)
            {
                if (cardItems[i].Index == itemIndex)
                {
                    cardItems[i].SetSelectedState(false);
                    cardItems[i].cardItemStrc.showCount = (int)cardItems[i].ItemData.count;
                    cardItems[i].RefreshCount();
                    ManagedSingleton<CardData>.Ins.currentCardItems.Remove(cardItems[i]);
                }
            }
            
            // Must run before the Remove below, because it reads the selected count from
            // selectedIndex.
            UpdateAddExp(itemIndex, false, true, selectedIndex[itemIndex]);
            selectedIndex.Remove(itemIndex);

            RefreshSelectedCardList();
        }

        /// <summary>
        /// Shows the target card's current state with no pending selection: attributes, level, and
        /// the committed exp bar against needExp.
        /// </summary>
        private void RefreshInfo()
        {
            ItemEntity itemEntity = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            if (itemEntity == null)
            {
                return;
            }
            cardItem.RefreshData();

            foreach (var attr in attrItems)
            {
                attr.OnHideNextLevel();
            }

            // Attribute rows beyond the card's attribute count are hidden; the rest show type,
            // value and strengthen level.
            Proto.AttrsProto attrs = itemEntity.itemProto.Poker.QualityAttr;
            if (attrs != null)
            {
                foreach (var attr in attrItems)
                {
                    attr.ResetData();
                }
                for(int i = 0; i < attrItems.Count; i++)
                {
                    if (i >= attrs.Type.Count)
                    {
                        attrItems[i].SetActive(false);
                    }
                    else
                    {
                        int type = attrs.Type[i];
                        BigInt value = new BigInt(attrs.Value[i]);
                        attrItems[i].SetData(type, value, itemEntity.itemProto.Poker.Strengthen);
                        attrItems[i].SetActive(true);
                    }
                }
            }

            component.lv_Txt.text = "Lv." + itemEntity.itemProto.Poker.Strengthen;
            CardQualityDB quaDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(cardItem.Index);
            needExp = quaDB.needExp;
            // A level is full when the quality table has no entry for the next level. The bar is
            // then filled and labelled full instead of showing a ratio.
            bool hasNext = DB.Get<CardQualityDB>(DBId.GetId(quaDB.quality, quaDB.level + 1)) != null;
            if (hasNext) //未满等级
            {
                component.strengthen2_Pro.fillAmount = (float)itemEntity.itemProto.Poker.Exp / (float)needExp;
                component.strengthenPro_Txt.text = $"{itemEntity.itemProto.Poker.Exp}/{needExp}";
            }
            else
            {
                component.strengthen2_Pro.fillAmount = 1.0f;
                component.strengthenPro_Txt.text = Lang.Ins.Get("满级");
            }
        }

        /// <summary>
        /// Runs after a strengthen response. The committed bar animates to the new exp over 0.2s,
        /// and labels and needExp are updated only when the sequence completes.
        /// </summary>
        private void OnUpgradeRefreshInfo()
        {
            ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            if (itemData == null)
            {
                return;
            }

            cardItem.RefreshData();

            foreach (var attr in attrItems)
            {
                attr.OnHideNextLevel();
            }

            Sequence seq = DOTween.Sequence();
            // The target fill is computed now, using needExp as it stands before OnComplete
            // replaces it from the new quality entry.
            seq.Append(component.strengthen2_Pro.DOFillAmount((float)itemData.itemProto.Poker.Exp / (float)needExp, 0.2f));
            seq.InsertCallback(0.15f, () =>
            {
                if (itemData.itemProto.Poker.QualityAttr != null)
                {
                    foreach (var attr in attrItems)
                    {
                        attr.ResetData();
                    }

                    if (attrItems[0].IsLevelUpgrade(itemData.itemProto.Poker.Strengthen))//攻击属性一定是优先满级的，只要检测它即可
                    {
                        // Plays only when the first attribute shows a level change. The effect's
                        // completion callback starts PlayCardEffect.
                        EffectUtils.PlayEffect(2100120, component.effect_parent.transform, Vector3.zero, null, null, false, PlayCardEffect);//卡牌强化
                    }
                }
            });
            // Labels and the bar are set directly here, overwriting the animated fill. The
            // floating text then shows offsetExp.
            seq.OnComplete(() =>
            {
                component.lv_Txt.text = "Lv." + itemData.itemProto.Poker.Strengthen;
                CardQualityDB quaDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(cardItem.Index);
                needExp = quaDB.needExp;
                bool hasNext = DB.Get<CardQualityDB>(DBId.GetId(quaDB.quality, quaDB.level + 1)) != null;
                if (hasNext) //未满等级
                {
                    component.strengthen2_Pro.fillAmount = (float)itemData.itemProto.Poker.Exp / (float)needExp;
                    component.strengthenPro_Txt.text = $"{itemData.itemProto.Poker.Exp}/{needExp}";
                }
                else
                {
                    component.strengthen2_Pro.fillAmount = 1.0f;
                    component.strengthenPro_Txt.text = Lang.Ins.Get("满级");
                }
                PlayExpTween(this.offsetExp);
            });
        }

        /// <summary>
        /// Spins the target card a full turn in 0.3s and plays a second effect at the midpoint.
        /// After a 0.5s pause, the attribute rows show their increased values.
        /// </summary>
        private void PlayCardEffect()
        {
            Vector3 targetRotation = new Vector3(0, -360, 0);
            Sequence seq = DOTween.Sequence();
            seq.Append(component.cardItem.transform.DOLocalRotate(targetRotation, 0.3f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
            seq.InsertCallback(0.15f, () =>
            {
                EffectUtils.PlayEffect(2100121, component.cardItem.transform, Vector3.zero, null, null, false);//卡牌强化2
            });
            seq.AppendInterval(0.5f);
            seq.OnComplete(() =>
            {
                ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
                Proto.AttrsProto attrs = itemData.itemProto.Poker.QualityAttr;
                for (int i = 0; i < attrItems.Count; i++)
                {
                    if (i >= attrs.Type.Count)
                    {
                        attrItems[i].SetActive(false);
                    }
                    else
                    {
                        BigInt value = new BigInt(attrs.Value[i]);
                        attrItems[i].SetAttrUp(value, itemData.itemProto.Poker.Strengthen);
                        attrItems[i].SetActive(true);
                    }
                }
            });
            seq.SetAutoKill(true);
        }

        /// <summary>
        /// Rebuilds the bag list with cards that may be spent: not the target itself, not locked,
        /// and with a negative GetCell result.
        /// </summary>
        private void RefreshCardList()
        {
            lstData.Clear();
            foreach (var item in ManagedSingleton<BagData>.Ins.GetAllCard())
            {
                if (item.Key != cardItem.Index && 
                    ManagedSingleton<CardData>.Ins.GetCell(item.Key) < 0 && 
                    !item.Value.itemProto.Poker.IsLocked)
                {
                    lstData.Add(item.Key);
                }
            }
            // Descending on a bool puts materials (true) before other cards; itemId then orders
            // each group.
            lstData = lstData.OrderByDescending(x => (ManagedSingleton<BagData>.Ins.GetCardByIndex(x).itemBaseDB as CardDB).isMaterial)
                             .ThenBy(x => ManagedSingleton<BagData>.Ins.GetCardByIndex(x).itemId).ToList();
            // A changed count rebuilds the list; an equal count only rebinds the visible rows.
            if (loopListCard.ItemTotalCount != lstData.Count)
            {
                loopListCard.SetListItemCount(lstData.Count);
            }
            else
            {
                loopListCard.RefreshAllShownItem();
            }
            RefreshBtnState();
        }

        /// <summary>
        /// 刷新消耗栏
        /// </summary>
        private void RefreshSelectedCardList()
        {
            // Fills slots in the key order of selectedIndex and hides extra slots. Each slot shows
            // the selected count for its card.
            int[] arr = new int[selectedIndex.Count];
            selectedIndex.Keys.CopyTo(arr, 0);
            for (int i = 0; i < costCardItems.Count; i++)
            {
                GameObject cardItem = costCardItems[i].gameObject;
                if (i >= arr.Length)
                {
                    GameObjectUtil.SetActive(cardItem, false);
                    continue;
                }
                int index = arr[i];
                ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(index);
                CardItemStrc cardItemStrc = new CardItemStrc()
                {
                    index = index,
                    canClick = true,
                    quaSize = 24,
                    showCount = selectedIndex[index],
                };
                costCardItems[i].SetData(this, itemData, cardItemStrc);
                GameObjectUtil.SetActive(cardItem, true);
            }
            // Any change to the selection clears earlier confirmations, so the high-level prompt
            // is asked again.
            ResetConfirmData();
        }

        /// <summary>
        /// 强化经验计算
        /// </summary>
        /// <param name="index">减少或增加的材料卡索引</param>
        /// <param name="isAdd">true:添加增加 false:移除减少</param>
        /// <param name="isPlayExpTween"></param>
        /// <param name="count">增加或减少的数量</param>
        private void UpdateAddExp(int index, bool isAdd, bool isPlayExpTween = true, int count = 1)
        {
            // Adds or removes strengthenExp times count of the material card. Example:
            // strengthenExp 20, count 3 adds 60; removing it later subtracts 60.
            CardQualityDB cardQualityDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(index);
            int value = isAdd ? cardQualityDB.strengthenExp * count : -(cardQualityDB.strengthenExp * count);
            addExp += value;
            // The floating text amount follows the running total, not just this change.
            offsetExp = addExp;
            ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            int curExp = addExp + itemData.itemProto.Poker.Exp;
            component.strengthenPro_Txt.text = $"{curExp}/{needExp}";
            component.strengthen1_Pro.DOFillAmount((float)curExp / (float)needExp, 0.2f);
            RefreshBtnState();

            // With nothing pending, the next-level attribute preview is hidden.
            if (addExp <= 0)
            {
                foreach (var attr in attrItems)
                {
                    attr.OnHideNextLevel();
                }
                return;
            }
            ItemEntity entity = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            if (entity == null) return;
            string[] attrsPool = ((entity.itemBaseDB as CardDB)).attrPool;
            Proto.AttrsProto attrs = entity.itemProto.Poker.QualityAttr;
            for (int i = 0; i < attrItems.Count; i++)
            {
                if (i >= attrs.Type.Count)
                {
                    attrItems[i].SetActive(false);
                }
                else
                {
                    int type = attrs.Type[i];
                    BigInt curValue = new BigInt(attrs.Value[i]);
                    // Each attribute's preview is its current value plus the fifth '='-separated
                    // field of the matching pool entry.
                    int index2 = GetStrengthUpIndex(type, attrsPool);
                    BigInt upValue = new BigInt(attrsPool[index2].Split('=')[4]);
                    attrItems[i].OnShowNextLevel(curValue + upValue);
                    attrItems[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// 获得升级的属性下标
        /// </summary>
        /// <param name="type"></param>
        /// <param name="attrsPool"></param>
        /// <returns></returns>
        public int GetStrengthUpIndex(int type, string[] attrsPool)
        {
            // Returns the position of the first pool entry whose second '='-separated field
            // resolves to the given attribute id.
            for (int i = 0; i < attrsPool.Length; i++)
            {
                AttrDescDB attrType = AttrUtils.GetAttrNameByKey(attrsPool[i].Split('=')[1]);
                if (attrType.id == type)
                {
                    return i;
                }
            }
            // No entry matched.
            return -1;
        }

        /// <summary>
        /// Only sums strengthenExp times count over the given selection into offsetExp; nothing is
        /// animated here.
        /// </summary>
        private void PlayExpTween(Dictionary<int, int> newAdd)
        {
            if (newAdd == null || newAdd.Count == 0)
            {
                return;
            }
            int value = 0;
            foreach (var item in newAdd)
            {
                int curValue = ManagedSingleton<CardData>.Ins.GetCardQualityDB(item.Key).strengthenExp * item.Value;
                value += curValue;
            }
            offsetExp = value;
        }

        /// <summary>
        /// Shows the amount with a leading "+" unless it is negative, then fades it in, moves it up
        /// and fades it out.
        /// </summary>
        private void PlayExpTween(int value)
        {
            component.strengthenAdd_Txt.text = value < 0 ? $"{value}" : $"+{value}";
            RectTransform rect = component.strengthenAdd_Txt.transform as RectTransform;
            // The text is reset to y 0 and hidden before each play, so a restart always begins
            // from the same state.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0f);
            CanvasGroup canvasGgroup = component.strengthenAdd_Txt.GetComponent<CanvasGroup>();
            canvasGgroup.alpha = 0f;
            // The sequence is built once with auto-kill off and reused with Restart.
            // SetUpdate(true) lets it run regardless of Time.timeScale.
            if (expTxtSequence == null)
            {
                expTxtSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                expTxtSequence.Append(DOTween.To(() => canvasGgroup.alpha, (v) => canvasGgroup.alpha = v, 1f, 0.2f));
                expTxtSequence.Append(rect.DOLocalMoveY(22f, 0.3f));
                expTxtSequence.Append(DOTween.To(() => canvasGgroup.alpha, (v) => canvasGgroup.alpha = v, 0f, 0.2f));
            }
            else
            {
                DoTweenUtil.Complete(expTxtSequence);
                expTxtSequence.Restart(true, -1f);
            }
        }

        /// <summary>
        /// 刷新强化按钮和一键添加材料按钮是否置灰
        /// </summary>
        private void RefreshBtnState()
        {
            // Strengthen is active only with pending exp. Auto-add is gray when exp already
            // reaches the cap, the list is empty or the card is at max level.
            if (addExp > 0)
            {
                component.strengthen_Btn.SetDefault();
            }
            else
            {
                component.strengthen_Btn.SetGray();
            }
            ItemEntity itemData = ManagedSingleton<BagData>.Ins.GetCardByIndex(cardItem.Index);
            int curExp = addExp + itemData.itemProto.Poker.Exp;
            CardQualityDB cardQualityDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(cardItem.Index);
            bool isMaxLvl = ManagedSingleton<CardData>.Ins.IsMaxLevel(cardItem.Index);
            // Also refreshes needExp from the quality table as a side effect.
            needExp = cardQualityDB.needExp;
            if (curExp >= needExp || lstData.Count == 0 || isMaxLvl)
            {
                component.autoAdd_Btn.SetGray();
            }
            else
            {
                component.autoAdd_Btn.SetDefault();
            }
        }

        /// <summary>
        /// 重置选择数据
        /// </summary>
        private void ResetSelectData()
        {
            // Clears the pending selection and its exp, and empties the preview bar. Views listed
            // in currentCardItems are deselected before the list is cleared.
            selectedIndex.Clear();
            addExp = 0;
            KillTween(pro1Tween);
            component.strengthen1_Pro.fillAmount = 0f;
            RefreshBtnState();
            foreach (CardItem cardItem in ManagedSingleton<CardData>.Ins.currentCardItems)
            {
                cardItem.SetSelectedState(false);
            }
            ManagedSingleton<CardData>.Ins.currentCardItems.Clear();
        }

        /// <summary>
        /// 重置确认操作
        /// </summary>
        private void ResetConfirmData()
        {
            confirmType = 0;
            isConfirmLevel = false;
            isConfirmQuality = false;
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        private void OnClickClose()
        {
            Close();
        }

        /// <summary>
        /// 点击强化
        /// </summary>
        private void OnClickStrengthen()
        {
            // Sends a map of bag index to count: the selected count for materials, 0 for other
            // cards. The selection is cleared once the request has been sent.
            if (selectedIndex.Count == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法强化"));
                return;
            }
            if (ManagedSingleton<CardData>.Ins.IsMaxLevel(cardItem.Index))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该卡牌强化等级已满，无法继续强化"));
                return;
            }
            Dictionary<int, int> selectData = new Dictionary<int, int>();
            foreach (var select in selectedIndex)
            {
                ItemEntity curSelect = ManagedSingleton<BagData>.Ins.GetCardByIndex(select.Key);
                // The first selected card at strengthen level 2 or more opens the tip panel and
                // stops. OnClickConfirm sets isConfirmLevel and calls back in to continue.
                if (curSelect.itemProto.Poker.Strengthen >= 2 && !isConfirmLevel)
                {
                    component.content_Txt.text = Lang.Ins.Get("强化消耗的卡牌中有高等级卡牌，确认要强化吗？");
                    component.content_QuaTxt.text = "";
                    confirmType = 1;
                    GameObjectUtil.SetActive(component.tipPanel, true);
                    return;
                }
                CardDB cardDB = curSelect.itemBaseDB as CardDB;
                int count = 0;
                if (cardDB.suitType == -1)
                {
                    count = select.Value;
                }
                selectData.Add(select.Key, count);
            }
            // The visible state is cleared right away; the new level arrives later through
            // Card_Data_Update.
            BaseRequester<CardRequester>.Ins.Strengthen(cardItem.Index, selectData);
            ResetConfirmData();
            ResetSelectData();
        }

        /// <summary>
        /// 一键选择材料卡牌
        /// </summary>
        private void OnClickAutoSelect()
        {
            // Replaces the current selection with a fresh one built greedily in lstData order,
            // materials first.
            if (lstData == null || lstData.Count == 0)
            {
                return;
            }
            // Nothing is done when every slot is already filled.
            if (selectedIndex.Count == costCardItems.Count)
            {
                return;
            }

            // Earlier choices are dropped, so the result depends only on list order and the exp
            // cap.
            selectedIndex.Clear();
            foreach (CardItem cardItem in ManagedSingleton<CardData>.Ins.currentCardItems)
            {
                cardItem.SetSelectedState(false, true);
            }
            ManagedSingleton<CardData>.Ins.currentCardItems.Clear();
            addExp = 0;
            int remainingCount = costCardItems.Count - selectedIndex.Count;//剩余的槽位数
            Dictionary<int, int> newAdd = new Dictionary<int, int>();
            bool isMax = false;
            for (int i = 0; i < lstData.Count; i++)
            {
                int maxSelectCount = (int)ManagedSingleton<BagData>.Ins.GetCardByIndex(lstData[i]).count;

                CardQualityDB cardQualityDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(lstData[i]);
                // Each card takes as many copies as fit under the cap. Once a card hits the cap,
                // the loop stops after adding what fitted.
                int count = GetCanSelectCount(lstData[i], cardQualityDB.strengthenExp, 0, maxSelectCount, out isMax);
                if (isMax)
                {
                    if (count > 0)
                    {
                        UpdateAddExp(lstData[i], true, false, count);
                        selectedIndex.Add(lstData[i], count);
                        newAdd.Add(lstData[i], count);
                    }
                    break;
                }
                if (count > 0)
                {
                    UpdateAddExp(lstData[i], true, false, count);
                    selectedIndex.Add(lstData[i], count);
                    newAdd.Add(lstData[i], count);
                    remainingCount--;
                }
            }
            // Sets offsetExp to the total exp selected here.
            PlayExpTween(newAdd);

            RefreshSelectedCardList();
            RefreshCardList();

            // Shown counts on bag rows are lowered by the selected amounts, and those rows rejoin
            // currentCardItems.
            for (int i = 0; i < bagCardItems.Count; i++)
            {
                if (selectedIndex.ContainsKey(bagCardItems[i].Index))
                {
                    bagCardItems[i].cardItemStrc.showCount = (int)bagCardItems[i].ItemData.count - selectedIndex[bagCardItems[i].Index];
                    bagCardItems[i].RefreshCount();
                    ManagedSingleton<CardData>.Ins.currentCardItems.Add(bagCardItems[i]);
                }
            }
        }

        /// <summary>
        /// 当前最大能强化的卡牌数量
        /// </summary>
        /// <param name="index">卡牌索引</param>
        /// <param name="exp">卡牌强化经验</param>
        /// <param name="count">起始数量</param>
        /// <param name="maxCount">卡牌最大数量</param>
        /// <param name="expMax">是否到上限，true表示到达上限，计数停止</param>
        /// <returns></returns>
        private int GetCanSelectCount(int index, int exp, int count, int maxCount, out bool expMax)
        {
            // Counts up from count while each step passes CheckCanSelect with exp*count extra.
            // Example: strengthenExp 20, target exp 40, needExp 100, nothing pending: counts 0, 1
            // and 2 pass and 3 fails, so it returns 3 (exp 100) with expMax true.
            expMax = false;
            while (count < maxCount)
            {
                if (CheckCanSelect(index, false, exp * count))
                {
                    count++;
                }
                else
                {
                    expMax = true;
                    break;
                }
            }
            return count;
        }

        /// <summary>
        /// 强化确认
        /// </summary>
        private void OnClickConfirm()
        {
            // Records which prompt was accepted and retries the strengthen, which then skips that
            // prompt.
            if (confirmType == 1 && !isConfirmLevel)
            {
                isConfirmLevel = true;
            }
            else if (confirmType == 2 && !isConfirmQuality)
            {
                isConfirmQuality = true;
            }
            GameObjectUtil.SetActive(component.tipPanel, false);
            OnClickStrengthen();
        }

        /// <summary>
        /// 强化取消
        /// </summary>
        private void OnClickCancel()
        {
            GameObjectUtil.SetActive(component.tipPanel, false);
        }

        /// <summary>
        /// 结束tween动画
        /// </summary>
        /// <param name="tw"></param>
        private void KillTween(Tweener tw)
        {
            if (tw != null)
            {
                tw.Kill();
                tw = null;
            }
        }

        /// <summary>
        /// Adjusts the number in the material panel. Minus stops at 1, and plus stops at the card's
        /// remaining count and at the exp cap.
        /// </summary>
        private void OnClickCountBtn(int index)
        {
            CardQualityDB materialQuaDb = ManagedSingleton<CardData>.Ins.GetCardQualityDB(currentSelectCard.Index);
            int totalCount = materiallPanelCardItem.cardItemStrc.showCount;
            int curCount = component.countTxt.text.ToInt();

            if (index == 1)//-
            {
                // The count never drops below 1, the value the panel opens with.
                if (curCount > 1)
                {
                    curCount--;
                }
            }
            else if (index == 2)//+
            {
                // The check uses exp for the current count before the increment. Example:
                // strengthenExp 20, count 2 checks 40 extra.
                if (totalCount > curCount)
                {
                    if (CheckCanSelect(currentSelectCard.Index, true, materialQuaDb.strengthenExp * curCount))
                    {
                        curCount++;
                    }
                }
            }
            else//Max
            {
                // Max starts from the current count and tries at most totalCount minus the current
                // count more steps. It goes up one step at a time while the pending experience
                // stays under the cap.
                for (int i = curCount; i < totalCount; i++)
                {
                    if (CheckCanSelect(currentSelectCard.Index, false, materialQuaDb.strengthenExp * curCount))
                    {
                        curCount++;
                    }
                }
            }
            // The tip shows the exp the chosen count would give, strengthenExp times count.
            component.materiallPanelTip.text = string.Format(Lang.Ins.Get("用途：用于神契强化，使用后神契可获得{0}点经验"), ColorUtil.GetColorStr((materialQuaDb.strengthenExp * curCount).ToString(), "ee971b"));
            component.countTxt.text = curCount.ToString();
        }

        private void OnClickSetBtn()
        {
            // Places as many copies as the panel's count text shows.
            int count = component.countTxt.text.ToInt();
            SetMaterial(count);
        }

        /// <summary>
        /// Adds count copies of the clicked material to the selection if they fit under the exp
        /// cap; otherwise nothing changes and the panel stays open.
        /// </summary>
        private void SetMaterial(int count)
        {
            CardQualityDB cardQualityDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(currentSelectCard.Index);
            int total = (int)ManagedSingleton<BagData>.Ins.GetCardByIndex(currentSelectCard.Index).count;
            bool isMax = false;
            // The limit is worked out again from zero with the current addExp, over the card's
            // full bag count.
            int maxSelectCount = GetCanSelectCount(currentSelectCard.Index, cardQualityDB.strengthenExp, 0, total, out isMax);
            if (count <= maxSelectCount)
            {
                if (selectedIndex.ContainsKey(currentSelectCard.Index))
                {
                    // Re-adding a material already in the bar increases its count instead of
                    // adding another entry.
                    selectedIndex[currentSelectCard.Index] += count;
                }
                else
                {
                    currentSelectCard.SetSelectedState(true);
                    ManagedSingleton<CardData>.Ins.currentCardItems.Add(currentSelectCard);
                    selectedIndex.Add(currentSelectCard.Index, count);
                }
                // The bag row shows how many copies are still unselected.
                currentSelectCard.cardItemStrc.showCount = (int)currentSelectCard.ItemData.count - selectedIndex[currentSelectCard.Index];
                currentSelectCard.RefreshCount();
                UpdateAddExp(currentSelectCard.Index, true, true, count);
                RefreshSelectedCardList();
                GameObjectUtil.SetActive(component.materiallPanel, false);
            }
        }

        /// <summary>
        /// Opens the material count panel for the clicked card, counting only copies not yet
        /// selected. Exactly one left is placed at once with no panel.
        /// </summary>
        private void RefreshMaterialView(CardItem cardItem, CardDB cardDB)
        {
            int itemIndex = cardItem.Index;
            int count = (int)cardItem.ItemData.count;
            // Copies already in the cost bar are subtracted from the bag count.
            if (selectedIndex.ContainsKey(cardItem.Index))
            {
                count = count - selectedIndex[itemIndex];
            }
            if (count == 1)
            {
                SetMaterial(1);
                return;
            }
            GameObjectUtil.SetActive(component.materiallPanel, true);
            component.countTxt.text = "1";
            ItemEntity item = ManagedSingleton<BagData>.Ins.GetCardByIndex(itemIndex);
            CardItemStrc strc = new CardItemStrc()
            {
                index = itemIndex,
                canClick = false,
                quaSize = 24,
                showCount = count,
                showSelect = false,
            };
            materiallPanelCardItem.SetData(this, item, strc);
            CardQualityDB cardQualityDB = ManagedSingleton<CardData>.Ins.GetCardQualityDB(itemIndex);
            // Name color and outline come from the color table row for the card's quality.
            component.materiallPanelName.text = ColorUtil.GetColorStr(Lang.Ins.DBGet(cardDB.name), materialCardColor[cardDB.quality, 0]);
            component.materiallPanelTip.text = string.Format(Lang.Ins.Get("用途：用于神契强化，使用后神契可获得{0}点经验"), 
                ColorUtil.GetColorStr(cardQualityDB.strengthenExp.ToString(), "ee971b"));
            TMPOutLine.ModifyOutLineColor(component.materiallPanelName, ColorUtil.HexToColor(materialCardColor[cardDB.quality, 1]));
        }
    }
}

/*
 * Runs the card screen: a row of equip cells at the top, a scrolling bag list below it, a suit
 * summary strip and the card currency. Each show rebuilds the sort dropdown and then refreshes the
 * cells, the list, the bag count, the suits and the coin text, leaves replace mode and slides the
 * list in. The list is held as a filtered, sorted list of bag indices (lstData), which
 * LoopListView2 reads in rows of six. A click outside replace mode stores the card in
 * CardData.selectIndex and opens or refreshes CardInfoWindow; a click in replace mode sends a
 * PutOn request, and the screen redraws when the put-on event arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CardWindow : DoWindow
    {
        private CardComponent component;
        private UIDropDown sortDropDown;
        private LoopListView2 loopListCard;
        /// <summary>
        /// One CardItem per equip cell, CELL_COUNT long, bound in order to mainTopGroup's children;
        /// position i is cell i both for PutOn and for the HD ids.
        /// </summary>
        private CardItem[] cellCardItem;
        /// <summary>
        /// Shows the card that CardData.selectIndex points to while replace mode is on.
        /// </summary>
        private CardItem replaceCardItem;
        /// <summary>
        /// Created once with auto-kill off so that later shows can restart it; Destroy kills it.
        /// </summary>
        private Tweener cardListTween;
        /// <summary>
        /// Bag indices (keys of BagData.GetAllCard) that pass the current filter, in display order;
        /// the list rows, the bag count and lock refreshes all read it.
        /// </summary>
        private List<int> lstData = new List<int>();
        /// <summary>
        /// Maps each dropdown option to the value RefreshCardData compares against: option 0 is
        /// "all", the next suitTypeCount options hold suit types 0..n-1, and the last QUA_COUNT
        /// options hold qualities 0..9.
        /// </summary>
        private List<int> sortTypeData = new List<int>();
        /// <summary>
        /// Index of the selected dropdown option, not the filter value; OnHide resets it to 0.
        /// </summary>
        private int selectSortType;
        /// <summary>
        /// True when the last clicked card is one of the equip cells; such a click does not move
        /// the list's selected frame.
        /// </summary>
        private bool selectCellCardItem;
        /// <summary>
        /// Set only through ShowReplace; it switches OnClickCardItem from selecting a card to
        /// sending a put-on.
        /// </summary>
        private bool isReplace;
        /// <summary>
        /// Cards per list row; used both to build rows and to turn a list position into a row
        /// index.
        /// </summary>
        private const int COUNT_PER_ROW = 6;
        /// <summary>
        /// Number of quality filters, matching the 0–9 range handled by GetQuaImg.
        /// </summary>
        private const int QUA_COUNT = 10;
        private int rowCount = 0;

        public CardWindow()
        {
            LoadViewPrefab("Card/Card.prefab");
        }
        
        #region life cycle
        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            IsFullScreen = true;
            component = new CardComponent(Transform);
            replaceCardItem = new CardItem();
            replaceCardItem.Initialize(component.replaceGroup.transform.Find("CardItem"));
            loopListCard = component.cardList.GetComponent<LoopListView2>();
            // Starts with zero rows; RefreshCardList sets the real count once lstData is built.
            loopListCard.InitListView(0, OnGetCardItemByIndex);
            sortDropDown = component.sort_Dropdown.GetComponent<UIDropDown>();
            sortDropDown.onValueChanged.AddListener(OnSortDropDownValueChange);
            sortDropDown.selectedColor = ColorUtil.HexToColor("f8f1cd");
            // Empty cells route clicks to OnClickAddCardItem and filled cells to OnClickCardItem.
            cellCardItem = new CardItem[ManagedSingleton<CardData>.Ins.CELL_COUNT];
            for (int i = 0; i < ManagedSingleton<CardData>.Ins.CELL_COUNT; i++)
            {
                cellCardItem[i] = new CardItem();
                cellCardItem[i].Initialize(component.mainTopGroup.transform.GetChild(i));
                cellCardItem[i].OnClickAdd = OnClickAddCardItem;
                cellCardItem[i].OnClick = OnClickCardItem;
            }
            InitBtnEvent();
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The dropdown must be rebuilt before RefreshCardList, because RefreshCardData indexes
            // sortTypeData with selectSortType; RefreshBagNum must follow RefreshCardList since it
            // reads lstData.Count.
            InitSortDropDown();
            LoadSortDropDownSprite();
            RefreshCardCell();
            RefreshCardList();
            RefreshBagNum();
            RefreshSuitGroup();
            RefreshCoinTxt();
            ShowReplace(false);
            PlayCardListTween();
            // The coin icon comes from the item base record of CardData.ITEM_ID.
            ItemBaseDB db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<CardData>.Ins.ITEM_ID);
            LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.coinIcon_Ima);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clears cell and replace data, removes the selected frame from the tracked list card
            // and empties currentCardItems, so the next show starts with no stale selection.
            foreach (CardItem cardItem in cellCardItem)
            {
                cardItem.ClearData();
            }
            if (replaceCardItem != null)
            {
                replaceCardItem.ClearData();
            }
            if (ManagedSingleton<CardData>.Ins.currentCardItems.Count > 0)
            {
                ManagedSingleton<CardData>.Ins.currentCardItems[0].ShowSelectedFrame(false);       
            }
            ManagedSingleton<CardData>.Ins.currentCardItems.Clear();
            selectSortType = 0;
        }

        public override bool Destroy()
        {
            // Because the tween was built with SetAutoKill(false), it stays alive until it is
            // killed here.
            if (cardListTween != null)
            {
                cardListTween.Kill();
                cardListTween = null;
            }
            return base.Destroy();
        }
        
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Card_IsPutOn_State_Update, OnCardIsPutOnStateChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Card_Data_Update, OnCardDataUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnLockStateChange, OnLockStateChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CardBagItemChange, OnCardBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Card_IsPutOn_State_Update, OnCardIsPutOnStateChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Card_Data_Update, OnCardDataUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnLockStateChange, OnLockStateChange);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Each cell's HD is registered under an id built from CardCell and the cell index;
            // OnUnRegisterHD releases the same ids.
            for (int i = 0; i < ManagedSingleton<CardData>.Ins.CELL_COUNT; ++i)
            {
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)HDCommonID.CardCell, i), cellCardItem[i].GetHD());
            }
        }
        
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < ManagedSingleton<CardData>.Ins.CELL_COUNT; ++i)
            {
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDCommonID.CardCell, i), false);
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("卡牌");
            component.txt.text = Singleton<Lang>.Ins.Get("神契召唤");
            component.Decompose_BtnTxtT.text = Singleton<Lang>.Ins.Get("分解");
            component.suitTxt.text = Singleton<Lang>.Ins.Get("套装效果");
            component.replaceTipTxt.text = Singleton<Lang>.Ins.Get("请选择想要替换的卡牌");
            component.searchTxt.text = Singleton<Lang>.Ins.Get("属性总览");
        }
        #endregion

        #region private function
        private void InitBtnEvent()
        {
            component.goBack_Btn.OnClickEvent = Close;
            component.decompose_Btn.OnClickEvent = OnClickDecomposeBtn;
            // Opens another system through SystemId.Open, then closes ActorMainWindow and this
            // window.
            component.call_Btn.OnClickEvent = () =>
            {
                SystemId.Open(13, 3);
                Singleton<WindowManager>.Ins.Close<ActorMainWindow>(true);
                Close();
            };
            component.replaceGroup.OnClickEvent = () =>
            {
                ShowReplace(false);
            };
            component.coinBg.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(ManagedSingleton<CardData>.Ins.ITEM_ID);
            };
            component.help_Btn.OnClickEvent = () =>
            {
                // Title and body come from a RuleDescribeDB record and are localized before the
                // content pop-up opens.
                var ruleDescribeDB = DB.Get<RuleDescribeDB>(12);
                Singleton<WindowManager>.Ins.Open<ContentPopWindow>(UIRootType.PopUI, new ContentPopWindow.Data()
                {
                    title = Singleton<Lang>.Ins.DBGet(ruleDescribeDB.name),
                    content = Singleton<Lang>.Ins.DBGet(ruleDescribeDB.describe)
                });
            };
            component.searchBtn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonAttributeOverviewPopWindow("卡牌", ManagedSingleton<CardData>.Ins.GetAllWearCardAttrs());
            };
            for (int i = 0; i < component.suitGroup.transform.childCount; i++)
            {
                // Copying i into a per-iteration local gives each closure its own suit index;
                // capturing the loop variable would share one variable across all buttons.
                int index = i;
                component.suitGroup.transform.GetChild(i).GetComponent<S3Button>().OnClickEvent = () =>
                {
                    ManagedSingleton<CardData>.Ins.selectSuitIndex = index;
                    Singleton<WindowManager>.Ins.Open<CardSuitInfoWindow>(UIRootType.PopUI);
                };
            }
        }
        
        private void InitSortDropDown()
        {
            // With 3 suit types this builds 14 options: 0 "all", 1–3 suits (sortTypeData 0,1,2)
            // and 4–13 qualities (sortTypeData 0..9).
            var textShow = new List<string>
            {
                Singleton<Lang>.Ins.Get("所有种类"),
            };
            sortTypeData.Clear();
            sortTypeData.Add(0);
            int suitTypeCount = ManagedSingleton<CardData>.Ins.GetSuitTypeCount();
            for (int i = 0; i < suitTypeCount; i++)
            {
                textShow.Add(Singleton<Lang>.Ins.DBGet(ManagedSingleton<CardData>.Ins.GetSuit(i)[0].suitName));
                sortTypeData.Add(i);
            }
            // Quality options reuse the values 0..9, so RefreshCardData tells suit and quality
            // filters apart by option position, not by value.
            for (int i = 0; i < QUA_COUNT; i++)
            {
                textShow.Add(Singleton<Lang>.Ins.Get("{0}品质", UIConfigure.GetQualityChineseName(i)));
                sortTypeData.Add(i);
            }
            sortDropDown.ClearOptions();
            sortDropDown.AddOptions(textShow);
        }
        
        private void LoadSortDropDownSprite()
        {
            // Sprite loads are asynchronous; the option 0 callback also updates the caption image,
            // but only if "all" is still the selected option when it arrives.
            this.LoadRes<Sprite>(UIAssetDefine.AtLoadCommon + "icon_cwxt_suoyoushux.png", sortDropDown.options[0], (obj) =>
            {
                sortDropDown.options[0].image = obj;
                if (sortDropDown.value == 0)
                {
                    sortDropDown.captionImage.enabled = true;
                    sortDropDown.captionImage.sprite = obj;
                }
            });
            int index = 1;
            int suitTypeCount = ManagedSingleton<CardData>.Ins.GetSuitTypeCount();
            for (int i = 0; i < suitTypeCount; i++)
            {
                List<CardSuitDB> lstSuitDB = ManagedSingleton<CardData>.Ins.GetSuit(i);
                // A per-iteration local lets each callback write to its own option; suit options
                // start at 1 because option 0 is "all".
                int optionIndex = i + index;
                this.LoadRes<Sprite>(UIAssetDefine.AtLoadCard + lstSuitDB[0].suitIcon, sortDropDown.options[optionIndex], (obj) =>
                {
                    sortDropDown.options[optionIndex].image = obj;
                });
            }
            // After the suits, index points to the first quality option.
            index += suitTypeCount;
            for (int i = 0; i < QUA_COUNT; i++)
            {
                int optionIndex = index;
                this.LoadRes<Sprite>(UIAssetDefine.AtLoadCard + GetQuaImg(i), sortDropDown.options[optionIndex], (obj) =>
                {
                });
                index++;
            }
            // Resets the selection to "all" on every show.
            sortDropDown.value = 0;
        }
        
        private void PlayCardListTween()
        {
            // Scrolls to the first row before the slide so the animation always starts from the
            // top.
            loopListCard.MovePanelToItemIndex(0, 0);
            var rect = component.cardList.GetComponent<RectTransform>();
            // Moving offsetMin and offsetMax by the same vector shifts the list 800 units up
            // without resizing it; the tween brings both offsets back to zero in 0.75 seconds.
            Vector2 pos = new Vector2(0, 800);
            rect.offsetMin = pos;
            rect.offsetMax = pos;
            if (cardListTween == null)
            {
                cardListTween = DOTween.To(() =>
                {
                    return pos;
                }, x =>
                {
                    pos = x;
                    rect.offsetMin = pos;
                    rect.offsetMax = pos;
                }, Vector2.zero, 0.75f).SetAutoKill(false);
            }
            else
            {
                // Later shows complete the existing tween and restart it instead of creating a new
                // one.
                DoTweenUtil.Complete(cardListTween);
                cardListTween.Restart();
            }
        }
        
        /// <summary>
        /// Maps quality 0–9 to an icon file name; any value outside that range gets the quality 0
        /// file.
        /// </summary>
        private string GetQuaImg(int qua)
        {
            string quaName = "icon_cw_c.png";
            switch (qua)
            {
                case 0:
                    quaName = "icon_cw_c.png";
                    break;
                case 1:
                    quaName = "icon_cw_b.png";
                    break;
                case 2:
                    quaName = "icon_cw_a.png";
                    break;
                case 3:
                    quaName = "icon_cw_S.png";
                    break;
                case 4:
                    quaName = "icon_cw_SS.png";
                    break;
                case 5:
                    quaName = "icon_cw_SSS.png";
                    break;
                case 6:
                    quaName = "icon_cw_SP.png";
                    break;
                case 7:
                    quaName = "icon_cw_SSP.png";
                    break;
                case 8:
                    quaName = "icon_cw_SSSP.png";
                    break;
                case 9:
                    quaName = "icon_cw_GR.png";
                    break;
            }
            return quaName;
        }

        private LoopListViewItem2 OnGetCardItemByIndex(LoopListView2 listView, int index)
        {
            // Returning null tells the list that there is no item for an invalid index.
            if (listView == null || index < 0)
            {
                return null;
            }
            LoopListViewItem2 item = listView.NewListViewItem("RowCardItem");
            // Pooled items keep their delegate, so a RowCardItem is created only the first time an
            // item is used.
            if (item.Delegater == null)
            {
                item.Delegater = new RowCardItem();
            }
            RowCardItem rowItem = item.Delegater as RowCardItem;

            // Row index to data range: row 2 covers lstData[12..17]; slots past lstData.Count are
            // hidden, which leaves the last row partly empty.
            int baseIndex = index * COUNT_PER_ROW;
            for (int i = 0; i < COUNT_PER_ROW; ++i)
            {
                int curIndex = baseIndex + i;
                if (curIndex >= lstData.Count)
                {
                    GameObjectUtil.SetActive(rowItem.ItemList[i].gameObject, false);
                    continue;
                }
                int realIndex = lstData[curIndex];
                ItemEntity cardData = ManagedSingleton<BagData>.Ins.GetCardByIndex(realIndex);
                // Slots whose bag index no longer resolves to a card are also hidden instead of
                // drawn with no data.
                if (cardData == null)
                {
                    GameObjectUtil.SetActive(rowItem.ItemList[i].gameObject, false);
                    continue;
                }
                GameObjectUtil.SetActive(rowItem.ItemList[i].gameObject, true);
                var param = new CardItemStrc();
                param.index = realIndex;
                param.panelIndex = (int)BagPanelIndex.CardPanel;
                rowItem.ItemList[i].SetData(this, cardData, param);
                rowItem.ItemList[i].OnClick = OnClickCardItem;
            }
            return item;
        }
        
        private void OnSortDropDownValueChange(int index)
        {
            selectSortType = index;
            RefreshCardList();
        }
        
        private void RefreshCardList()
        {
            RefreshCardData();
            // rowCount is count / 6 rounded up: 13 cards give 2 + 1 = 3 rows.
            int count = lstData.Count;
            rowCount = count / COUNT_PER_ROW;
            if (count % COUNT_PER_ROW > 0)
            {
                rowCount += 1;
            }
            // When the row count changes the list is resized; otherwise only the visible rows are
            // redrawn with the new data.
            if (loopListCard.ItemTotalCount != rowCount)
            {
                loopListCard.SetListItemCount(rowCount);
            }
            else
            {
                loopListCard.RefreshAllShownItem();
            }
        }

        private void RefreshCardData()
        {
            lstData.Clear();
            Dictionary<int, ItemEntity> allCard = ManagedSingleton<BagData>.Ins.GetAllCard();
            // sortType is the filter value from sortTypeData, while selectSortType is the option
            // position.
            int sortType = sortTypeData[selectSortType];
            // Option 0 keeps every card, options 1..suitTypeCount filter by suitType, and higher
            // options filter by quality; with 3 suits, option 2 keeps suitType 1 and option 5
            // keeps quality 1.
            if (selectSortType == 0) 
            {
                foreach (var item in allCard)
                {
                    lstData.Add(item.Key);
                }
            }
            else if(selectSortType <= ManagedSingleton<CardData>.Ins.GetSuitTypeCount())
            {
                foreach (var item in allCard)
                {
                    if (((CardDB)item.Value.itemBaseDB).suitType == sortType)
                    {
                        lstData.Add(item.Key);
                    }
                }
            }
            else 
            {
                foreach (var item in allCard)
                {
                    if (((CardDB)item.Value.itemBaseDB).quality == sortType)
                    {
                        lstData.Add(item.Key);
                    }
                }
            }
            // The comparator looks up both cards by bag index each time, so every entry in lstData
            // must still resolve in BagData.
            lstData.Sort((int a, int b) =>
            {
                CardDB cardDBa = (CardDB)ManagedSingleton<BagData>.Ins.GetCardByIndex(a).itemBaseDB;
                CardDB cardDBb = (CardDB)ManagedSingleton<BagData>.Ins.GetCardByIndex(b).itemBaseDB;
                int cella = ManagedSingleton<CardData>.Ins.GetCell(a);
                int cellb = ManagedSingleton<CardData>.Ins.GetCell(b);
                // If either card has suitType -1, suitType decides the order, highest first, so -1
                // cards come after suited ones; two -1 cards are ordered by quality, highest
                // first.
                if ((cardDBa.suitType == -1 || cardDBb.suitType == -1))
                {
                    if (cardDBa.suitType == cardDBb.suitType) return cardDBb.quality - cardDBa.quality;
                    return cardDBb.suitType - cardDBa.suitType;
                }
                else
                {
                    // When both cards return a cell of 0 or more, or the same cell value, they are
                    // ordered by quality, then suitType, then id, each highest first.
                    if ((cella >= 0 && cellb >= 0) || cella == cellb)
                    {
                        if (cardDBa.quality == cardDBb.quality)
                        {
                            if (cardDBa.suitType == cardDBb.suitType) return cardDBb.id - cardDBa.id;
                            return cardDBb.suitType - cardDBa.suitType;
                        }
                        return cardDBb.quality - cardDBa.quality;
                    }
                    else
                    {
                        // Otherwise the larger GetCell value sorts first: cells 2 and -1 put the
                        // card in cell 2 ahead.
                        return cellb - cella;
                    }
                }
            });
        }
        
        //刷新阵型
        private void RefreshCardCell()
        {
            for (int i = 0; i < ManagedSingleton<CardData>.Ins.CELL_COUNT; i++)
            {
                // A negative index means the cell is empty, so it shows the add button and no
                // selected frame.
                int selectIndex = ManagedSingleton<CardData>.Ins.GetIndex(i);
                if (selectIndex < 0)
                {
                    cellCardItem[i].ShowAddBtn();
                    cellCardItem[i].ShowSelectedFrame(false);
                }
                else
                {
                    var param = new CardItemStrc();
                    param.index = selectIndex;
                    param.panelIndex = (int)BagPanelIndex.CardPanel;
                    cellCardItem[i].SetData(this, ManagedSingleton<BagData>.Ins.GetCardByIndex(selectIndex), param);
                }
            }
        }
        
        private void RefreshBagNum()
        {
            // Shows the count of listed cards over BagMaxCount, so it reflects the current filter.
            component.midCoinNum_Txt.text = $"{lstData.Count}/{ManagedSingleton<CardData>.Ins.BagMaxCount}";
        }
        
        private void RefreshSuitGroup()
        {
            for (int i = 0; i < component.suitGroup.transform.childCount; i++)
            {
                var childTrans = component.suitGroup.transform.GetChild(i);
                int wearCount = ManagedSingleton<CardData>.Ins.GetWearingSuitCount(i);
                List<CardSuitDB> lstSuitDB = ManagedSingleton<CardData>.Ins.GetSuit(i);
                LoadTex2d(UIAssetDefine.AtLoadCard + lstSuitDB[0].suitIcon, childTrans.GetComponent<Image>());
                // 当套装激活
                bool isActive = false;
                // Suit child i shows suit type i; the suit counts as active once the wearing count
                // reaches any tier's count, checked from the last tier down.
                for (int j = lstSuitDB.Count - 1; j >= 0; j--)
                {
                    if (wearCount >= lstSuitDB[j].count)
                    {
                        isActive = true;
                        break;
                    }
                }
                var text = childTrans.GetComponentInChildren<Text>();
                // The last tier's count is the displayed maximum; with tiers 2, 4 and 6 and 4
                // worn, this shows a yellow "4" and a grey "/6".
                int maxCount = lstSuitDB[lstSuitDB.Count - 1].count;
                if (isActive)
                {
                    // Only a full set (wear count equal to the last tier's count) is drawn
                    // entirely in yellow.
                    if (wearCount == maxCount)
                    {
                        text.text = ColorUtil.GetColorStr($"{wearCount}/{lstSuitDB[lstSuitDB.Count - 1].count}", "FFFF00");
                    }
                    else
                    {
                        text.text = ColorUtil.GetColorStr($"{wearCount}", "FFFF00") + ColorUtil.GetColorStr($"/{maxCount}", "E0E0DD");
                    }
                }
                else
                {
                    text.text = ColorUtil.GetColorStr($"{wearCount}/{maxCount}", "E0E0DD");
                }
                GameObjectUtil.SetActive(childTrans.Find("Selected"), isActive);
            }
        }
        
        private void RefreshCoinTxt()
        {
            component.coinNum_Txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(ManagedSingleton<CardData>.Ins.ITEM_ID);
        }

        private void ShowCellCardArrow(bool isActive)
        {
            for (int i = 0; i < cellCardItem.Length; i++)
            {
                cellCardItem[i].ShowArrow(isActive);
            }
        }
        
        public void ShowReplace(bool isActive)
        {
            // Replace mode shows the replace group, turns on arrows on every cell and switches
            // click handling; clicking the replace group leaves it again.
            GameObjectUtil.SetActive(component.replaceGroup, isActive);
            ShowCellCardArrow(isActive);
            isReplace = isActive;
            if (isActive)
            {
                ItemEntity cardData = ManagedSingleton<BagData>.Ins.GetCardByIndex(ManagedSingleton<CardData>.Ins.selectIndex);
                
                var param = new CardItemStrc();
                param.index = ManagedSingleton<CardData>.Ins.selectIndex;
                // The preview card in the replace group is display only, so it does not take
                // clicks.
                param.canClick = false;
                param.panelIndex = (int)BagPanelIndex.CardPanel;
                replaceCardItem.SetData(this, cardData, param);
            }
            replaceCardItem.ShowArrow(isActive);
        }
        
        private void ClearSelectCard()
        {
            // Called after a put-on is sent and again when the put-on event arrives, so no stale
            // selection carries over.
            ManagedSingleton<CardData>.Ins.selectIndex = -2;
            selectCellCardItem = false;
        }

        #endregion
        
        #region callback
        public void OnClickCardItem(CardItem cardItem)
        {
            // Cards with suitType -1 ignore clicks in both modes.
            if (((CardDB)cardItem.ItemData.itemBaseDB).suitType == -1) return;
            if (!isReplace)
            {
                ManagedSingleton<CardData>.Ins.selectIndex = cardItem.Index;
                // Contains tells a cell click from a list click; only list clicks move the
                // selected frame.
                selectCellCardItem = cellCardItem.Contains(cardItem);
                var cardInfoWindow = Singleton<WindowManager>.Ins.GetShowed<CardInfoWindow>();
                if (cardInfoWindow != null)
                {
                    cardInfoWindow.RefreshCardInfo();
                }
                else
                {
                    Singleton<WindowManager>.Ins.Open<CardInfoWindow>(UIRootType.PopUI);
                }
                // currentCardItems holds at most one list card: the previous card loses its frame
                // before the new one is stored and framed.
                if (!selectCellCardItem)
                {
                    if (ManagedSingleton<CardData>.Ins.currentCardItems.Count < 1)
                    {
                        ManagedSingleton<CardData>.Ins.currentCardItems.Add(cardItem);
                    }
                    else
                    {
                        ManagedSingleton<CardData>.Ins.currentCardItems[0].ShowSelectedFrame(false);
                        ManagedSingleton<CardData>.Ins.currentCardItems[0] = cardItem;
                    }
                    cardItem.ShowSelectedFrame(true);
                }
            }
            else
            {
                ShowReplace(false);
                // The cell position comes from IndexOf over cellCardItem, which is -1 for a card
                // not in the cells; the card to wear is the replace preview's bag index.
                BaseRequester<CardRequester>.Ins.PutOn(ManagedSingleton<CardData>.Ins.TeamId, cellCardItem.ToList().IndexOf(cardItem), replaceCardItem.Index);
                ClearSelectCard();
            }
        }
        
        public void OnClickAddCardItem(CardItem item)
        {
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("请选择下面列表卡牌穿戴"));
        }
        
        private void OnClickDecomposeBtn()
        {
            Singleton<WindowManager>.Ins.Open<CardDecomposeWindow>(UIRootType.UI);
        }
        
        private void OnLockStateChange(object obj)
        {
            // The event carries a bag index; its list position divided by 6 gives the row, so
            // position 14 refreshes row 2.
            int index = (int)obj;
            int targetListIndex = lstData.FindIndex(i=>i == index);
            loopListCard.RefreshItemByItemIndex(targetListIndex / COUNT_PER_ROW);
            foreach (var card in cellCardItem)
            {
                // An equipped card can also show in a cell, so matching cells refresh their lock
                // too.
                if (card.Index == index)
                {
                    card.RefreshLock();
                }
            }
        }
        
        private void OnCardBagItemChange(object data)
        {
            // Bag changes can alter both the filtered list and the count shown over BagMaxCount.
            RefreshCardList();
            RefreshBagNum();
        }

        /// <summary>
        /// 数据更新重新刷新阵型
        /// </summary>
        private void OnCardIsPutOnStateChange(object putInfo)
        {
            // The payload is an int array with at least three entries; element 2 is the cell index
            // where the effect plays.
            ClearSelectCard();

            int[] intArr = (int[])putInfo;
            RefreshCardCell();
            RefreshCardList();
            RefreshSuitGroup();
            // 装备
            if (intArr[1] >= 0)
            {
                EffectUtils.PlayEffect(2100027, cellCardItem[intArr[2]].gameObject.transform);
            }   
        }
        
        private void OnCurrencyChange(object d)
        {
            // The event carries a currency id; only the card currency updates the coin text.
            int currencyId = (int)d;
            if (currencyId == ManagedSingleton<CardData>.Ins.ITEM_ID)
            {
                RefreshCoinTxt();
            }
        }
        
        private void OnCardDataUpdate(object d)
        {
            int suitType = (int)d;
            // Card data updates redraw only the equip cells; the list and suits are left as they
            // are.
            RefreshCardCell();
        }
        #endregion
    }
}

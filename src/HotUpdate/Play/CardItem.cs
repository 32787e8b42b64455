/*
 * Card cells for a SuperScrollView loop list. RowCardItem wraps one row and builds a CardItem for
 * each child transform. CardItem binds a CardItemComponent, fills it from an ItemEntity and a
 * CardItemStrc through SetData and RefreshData, and reads shared state from the CardData
 * singleton: equip cells, the selected index, material colours and suits. A click toggles
 * selection when SetToggleFunction has enabled it, optionally gated by a CheckCanChangeSelect
 * callback; otherwise it raises OnClick. A looping arrow bob tween is built on first show and
 * reused until ClearData kills it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds one CardItem per child, in child order, so ItemList[i] wraps transform.GetChild(i).
    /// </summary>
    public class RowCardItem : LoopListViewItem2Delegate
    {
        public List<CardItem> ItemList = new List<CardItem>();
        
        private Transform transform;

        /// <summary>
        /// Appends to ItemList without clearing it first.
        /// </summary>
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            this.transform = transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                CardItem item = new CardItem();
                item.Initialize(transform.GetChild(i));
                ItemList.Add(item);
            }
        }

        /// <summary>
        /// Items that never got data through SetData return early inside RefreshData.
        /// </summary>
        public void RefreshAllData()
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemList[i].RefreshData();
            }
        }
    }

    public class CardItem : LoopListViewItem2Delegate
    {
        /// <summary>
        /// Receives the cell index, the state the click would switch to, and hasTip, which
        /// OnClickCard always passes as true. Returning false leaves the selection unchanged.
        /// </summary>
        public delegate bool CheckCanChangeSelect(int index, bool newState, bool hasTip);


        private BaseView win;
        //===== 界面元素 Start =====
        private CardItemComponent component;

        public GameObject gameObject => component.mTransform.gameObject;

        //选中状态
        public bool SelectedState { get; private set; }
        //索引
        public int Index { get; private set; } = -1;

        public ItemEntity ItemData { get; private set; }

        private bool openToggleFunction;

        private CheckCanChangeSelect checkSelect;
        
        /// <summary>
        /// Raised by SetSelectedState unless it is called with isInvoke false.
        /// </summary>
        public Action<CardItem> OnSelectedStateChange;

        public Action<CardItem> OnClick;
        public Action<CardItem> OnClickAdd;

        /// <summary>
        /// Fields read here: index, canClick, showCount (-1 means use the owned count), showSelect,
        /// and panelIndex (only 1 enables the HD mark).
        /// </summary>
        public CardItemStrc cardItemStrc;
        private CardDB cardDB;
        //是否装备
        public bool IsPutOn { get; private set; }

        /// <summary>
        /// Created lazily by ShowArrow with auto-kill off, so the same sequence is restarted on
        /// later shows.
        /// </summary>
        public Sequence mySequence = null;
        //===== 界面元素 End =====
        
        //===== 数据 Start =====
        // 浮动距离
        private float floatDistance = 2f;
        //浮动时间
        private float floatDuration = 0.3f;
        // 箭头原始位置
        private float arrowPosY;
        // 描边
        private TextOutline outLine;
        
        //===== 数据 End =====
        
        /// <summary>
        /// 绑定组件
        /// </summary>
        /// <param name="transform"></param>
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new CardItemComponent(transform);
            component.add_Btn.OnClickEvent = OnClickAddBtn;
            component.cardBg_Ima.OnClickEvent = OnClickCard;
            outLine = component.mat_Txt.GetComponent<TextOutline>();
            // Records the arrow's rest height before any tween moves it; the bob moves between
            // this and 2 units above it.
            arrowPosY = component.arrow.rectTransform.localPosition.y;
            // Cells start with no selection highlight and no arrow until data or callers turn them
            // on.
            ShowSelectedGroup(false);
            ShowArrow(false);
        }

        private void OnClickCard()
        {
            // In toggle mode the click never reaches OnClick; it only flips SelectedState.
            if (openToggleFunction)
            {
                if (checkSelect != null)
                {
                    if (checkSelect(Index, !SelectedState, true))
                    {
                        SetSelectedState(!SelectedState);
                    }
                }
                else
                {
                    SetSelectedState(!SelectedState);
                }
            }
            else
            {
                OnClick?.Invoke(this);
            }
        }

        private void OnClickAddBtn()
        {
            OnClickAdd?.Invoke(this);
        }

        public void SetData(BaseView view, ItemEntity info, CardItemStrc cardItemStrc)
        {
            // A negative index or null entity is ignored, leaving the cell showing its previous
            // data.
            if (cardItemStrc.index < 0 || info == null)
            {
                return;
            }
            this.cardItemStrc = cardItemStrc;
            win = view;
            ItemData = info;
            Index = cardItemStrc.index;
            // The card click handler hangs on this component, so disabling it by canClick turns
            // off card clicks.
            component.cardBg_Ima.enabled = cardItemStrc.canClick;
            RefreshData();
        }

        public void RefreshData()
        {
            if (ItemData==null)
            {
                return;
            }
            
            // A cell number of 0 or more from GetCell means the card is equipped; a negative
            // number means it is not.
            IsPutOn = ManagedSingleton<CardData>.Ins.GetCell(Index) >= 0;
            component.lev_Txt.text = ItemData.itemProto.Poker.Strengthen.ToString();
            cardDB = ItemData.itemBaseDB as CardDB;
            // A suitType of -1 marks a material card. Material cards show their count and a
            // coloured "材料" label instead of the strengthen level and suit icon.
            bool isMat = cardDB.suitType == -1;
            GameObjectUtil.SetActive(component.mat_Txt, isMat);
            if (isMat)
            {
                component.mat_Txt.text =
                    ColorUtil.GetColorStr(Lang.Ins.Get("材料"),
                        ManagedSingleton<CardData>.Ins.materialCardColor[cardDB.quality, 0]);
                outLine.ModifyOutlineColor(ColorUtil.HexToColor(ManagedSingleton<CardData>.Ins
                    .materialCardColor[cardDB.quality,1]));
                // For example, showCount -1 shows ItemData.count, while showCount 3 shows "3"
                // whatever the owned count.
                component.lev_Txt.text = (cardItemStrc.showCount == -1 ? ItemData.count : cardItemStrc.showCount).ToString();
                component.levBg.transform.localPosition = new Vector2(30, -60);
                GameObjectUtil.SetActive(component.rbIcon_Ima, false);
            }
            else
            {
                var list = ManagedSingleton<CardData>.Ins.GetSuit(cardDB.suitType);
                component.levBg.transform.localPosition = new Vector2(1.3f, -60);
                // Only the first entry of the suit list supplies the icon.
                win.LoadTex2d(UIAssetDefine.AtLoadCard + list[0].suitIcon, component.rbIcon_Ima);
                GameObjectUtil.SetActive(component.rbIcon_Ima, true);
            }
            win.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(cardDB.quality), component.cardBg_Ima.image);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + cardDB.icon, component.cardIcon_Ima);

            // Undoes a possible ShowAddBtn look, since list cells are reused for different
            // entries.
            GameObjectUtil.SetActive(component.addGroup, false);
            GameObjectUtil.SetActive(component.infoGroup, true);
            GameObjectUtil.SetActive(component.cardBg_Ima, true);
            GameObjectUtil.SetActive(component.equipedIcon, IsPutOn);
            RefreshLock();
            // Names the GameObject after the index.
            component.mTransform.name = Index.ToString();
            // The frame shows only if this index is the globally selected one and this list allows
            // showing selection.
            ShowSelectedFrame(ManagedSingleton<CardData>.Ins.selectIndex == Index && cardItemStrc.showSelect);
            SetHD();
        }

        /// <summary>
        /// Applies the same label rule as RefreshData without reloading textures.
        /// </summary>
        public void RefreshCount()
        {
            if ((ItemData.itemBaseDB as CardDB).suitType == -1)
            {
                component.lev_Txt.text = (cardItemStrc.showCount == -1 ? ItemData.count : cardItemStrc.showCount).ToString();
            }
            else
            {
                component.lev_Txt.text = ItemData.itemProto.Poker.Strengthen.ToString();
            }
        }

        public void RefreshLock()
        {
            GameObjectUtil.SetActive(component.lockGroup, ItemData.itemProto.Poker.IsLocked);
        }

        /// <summary>
        /// Empty-slot look: only the add group stays visible. A later RefreshData restores the card
        /// look.
        /// </summary>
        public void ShowAddBtn()
        {
            GameObjectUtil.SetActive(component.addGroup, true);
            GameObjectUtil.SetActive(component.infoGroup, false);
            GameObjectUtil.SetActive(component.cardBg_Ima, false);
            GameObjectUtil.SetActive(component.equipedIcon, false);
        }
        
        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="isSelect"></param>
        public void SetSelectedState(bool isSelect, bool isInvoke = true)
        {
            SelectedState = isSelect;
            ShowSelectedGroup(SelectedState);
            if (OnSelectedStateChange!=null && isInvoke)
            {
                OnSelectedStateChange(this);
            }
        }

        /// <summary>
        /// Each call replaces the check, so calling without one removes an earlier check.
        /// </summary>
        public void SetToggleFunction(bool isOpen, CheckCanChangeSelect check = null)
        {
            openToggleFunction = isOpen;
            checkSelect = check;
        }

        private void ShowSelectedGroup(bool isActive)
        {
            GameObjectUtil.SetActive(component.selectedGroup, isActive);
        }
        
        public void SetHD()
        {
            // The HD mark exists only on panel 1; every other panel hides it.
            if (cardItemStrc.panelIndex != 1)
            {
                GameObjectUtil.SetActive(component.rightHD, false);
                return;
            }

            bool show = false;
            // Scans cells 0 to CELL_COUNT-1 and stops at the first cell where this card can be put
            // on.
            for (int i = 0; i < ManagedSingleton<CardData>.Ins.CELL_COUNT; i++)
            {
                if (ManagedSingleton<CardData>.Ins.CheckPutOn(cardDB, i))
                {
                    show = true;
                    break;
                }
            }
            
            GameObjectUtil.SetActive(component.rightHD, show);
        }
        
        public void ShowArrow(bool isActive)
        {
            // Hiding only deactivates the arrow; the sequence is left as it is.
            GameObjectUtil.SetActive(component.arrow,isActive);
            if (isActive)
            {
                if (mySequence == null)
                {
                    // One cycle eases up 2 units over 0.3 s and back over 0.3 s. It then loops
                    // forever in Yoyo mode.
                    mySequence = DOTween.Sequence();
                    mySequence.SetAutoKill(false);
                    //添加两个任务
                    mySequence.Append(component.arrow.transform.DOLocalMoveY(arrowPosY + floatDistance, floatDuration).SetEase(Ease.InOutQuad));    //设置动画效果为：平滑过渡
                    mySequence.Append(component.arrow.transform.DOLocalMoveY(arrowPosY, floatDuration).SetEase(Ease.InOutQuad));
                    mySequence.SetLoops(-1, LoopType.Yoyo);
                }
                else
                {
                    // Calls DoTweenUtil.Complete on the kept sequence and then Restart(true) to
                    // play it again from the start.
                    DoTweenUtil.Complete(mySequence);
                    mySequence.Restart(true);
                }
            }
        }

        public void ShowSelectedFrame(bool isActive)
        {
            GameObjectUtil.SetActive(component.selectedFrame,isActive);
        }

        public GameObject GetHD()
        {
            return component.hD.gameObject;
        }

        /// <summary>
        /// Kills the bob without completing it. The next ShowArrow(true) builds a fresh sequence
        /// from the recorded rest height.
        /// </summary>
        public void ClearData()
        {
            if (mySequence != null)
            {
                mySequence.Kill(false);
                mySequence = null;
            }
        }
    }
}

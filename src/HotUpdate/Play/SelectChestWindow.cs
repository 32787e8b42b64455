/*
 * Shows a chest from which the player picks rewards. SwitchView receives a Data holding the chest
 * entity and the maximum number of picks, and Refresh fills the pool list from SelectChestData.
 * Tapping a pool cell calls OnSelect, which appends the pool index and its CommonItemData to two
 * parallel lists and redraws the picked list. Tapping a picked cell opens an item popup whose
 * callback calls OnCancle, which removes that position from both lists. Confirm sends the chest
 * idx and the index list through ItemRequester and closes; OnHide then empties all selection
 * state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using DG.Tweening;

namespace HotUpdate.Play
{
    /// <summary>
    /// Cell logic for the pool list. The factory set in OnInited makes one per cell, each holding
    /// the window so a tap can report its CellIdx.
    /// </summary>
    public class SelectChestPrizeItem : LoopScrollCellItemDelegate
    {
        private Image quaImg, iconImg;
        private Text numTxt, quaTxt, actorQuaTxt, levelTxt, getTxt;
        private GameObject getImg;
        private SelectChestWindow view;
        private CommonItemData itemData;

        public SelectChestPrizeItem(SelectChestWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            quaImg = transform.GetComponent<Image>();
            iconImg = transform.Find("icon_img").GetComponent<Image>();
            numTxt = transform.Find("num_txt").GetComponent<Text>();
            quaTxt = transform.Find("qua_txt").GetComponent<Text>();
            actorQuaTxt = transform.Find("actor_qua_txt").GetComponent<Text>();
            levelTxt = transform.Find("level_txt").GetComponent<Text>();
            getTxt = transform.Find("get_txt").GetComponent<Text>();
            getImg = transform.Find("get_img").gameObject;
            getTxt.text = Lang.Ins.Get("已拥有");
            transform.GetComponent<S3Button>().OnClickEvent = OnSelected;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            itemData = data as CommonItemData;
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), quaImg);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, iconImg);
            numTxt.text = itemData.GetNumStr();
            // All three badges are hidden first because the loop scroll reuses cells. Below, at
            // most one is turned back on by item type: actor, weapon spirit and card items show a
            // quality sprite, equipment shows its jie level from AwakenEquipDB, and other items
            // show JieLevel only when it is non-empty.
            GameObjectUtil.SetActive(quaTxt, false);
            GameObjectUtil.SetActive(actorQuaTxt, false);
            GameObjectUtil.SetActive(levelTxt, false);
            if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem 
                || itemData.ItemBaseDB.itemType == ItemType.WeaponSpirit
                || itemData.ItemBaseDB.itemType == ItemType.Card)
            {
                GameObjectUtil.SetActive(actorQuaTxt, true);
                actorQuaTxt.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
            }
            else if(itemData.ItemBaseDB.itemType == ItemType.Equip)
            {
                GameObjectUtil.SetActive(levelTxt, true);
                levelTxt.text = string.Format(Lang.Ins.Get("{0}阶"), (itemData.ItemBaseDB as AwakenEquipDB).jieLevel);
            }
            else if (!string.IsNullOrEmpty(itemData.JieLevel))
            {
                GameObjectUtil.SetActive(quaTxt, true);
                quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
            }
            // getImg and getTxt always switch together, and the owned test depends on type:
            // currency counts when its bag value is above zero, cards when their count is above
            // zero, weapon spirits and other items when a bag entry exists, and magic weapons only
            // when their info exists and IsActive is set.
            switch (itemData.ItemBaseDB.itemType)
            {
                case ItemType.Currency:
                     BigInt bi = ManagedSingleton<BagData>.Ins.GetValues(itemData.Id);
                    GameObjectUtil.SetActive(getImg, bi > 0);
                    GameObjectUtil.SetActive(getTxt, bi > 0);
                    return;
                case ItemType.Card:
                    var cardCount = ManagedSingleton<BagData>.Ins.GetCardCountForItemId(itemData.Id);
                    GameObjectUtil.SetActive(getImg, cardCount > 0);
                    GameObjectUtil.SetActive(getTxt, cardCount > 0);
                    return;
                case ItemType.WeaponSpirit:
                    var spiritItem = ManagedSingleton<BagData>.Ins.GetWeaponSpiritById(itemData.Id);
                    GameObjectUtil.SetActive(getImg, spiritItem != null);
                    GameObjectUtil.SetActive(getTxt, spiritItem != null);
                    return;
                case ItemType.MagicWeapon:
                    var info = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById((itemData.ItemBaseDB as MagicWeaponItmeDB).magicWeaponId);
                    GameObjectUtil.SetActive(getImg, info != null && info.IsActive);
                    GameObjectUtil.SetActive(getTxt, info != null && info.IsActive);
                    return;
                default:
                    var iteminfo = ManagedSingleton<BagData>.Ins.GetBagItemData(itemData.Id);
                    GameObjectUtil.SetActive(getImg, iteminfo != null);
                    GameObjectUtil.SetActive(getTxt, iteminfo != null);
                    return;
            }
        }

        /// <summary>
        /// The same pool cell can be tapped repeatedly, and each tap counts as a separate pick.
        /// </summary>
        private void OnSelected()
        {
            view.OnSelect(CellIdx);
        }
    }

    /// <summary>
    /// Cell logic for the picked list. Its data is selectList, so CellIdx is also the position in
    /// selectList and selectIdxList.
    /// </summary>
    public class SelectChestSelectPrizeItem : LoopScrollCellItemDelegate
    {
        private Image quaImg, iconImg;
        private Text numTxt, quaTxt, actorQuaTxt, levelTxt;
        private SelectChestWindow view;
        private CommonItemData itemData;

        public SelectChestSelectPrizeItem(SelectChestWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            quaImg = transform.GetComponent<Image>();
            iconImg = transform.Find("target_icon").GetComponent<Image>();
            numTxt = transform.Find("target_num_txt").GetComponent<Text>();
            quaTxt = transform.Find("target_qua_txt").GetComponent<Text>();
            actorQuaTxt = transform.Find("target_actor_qua").GetComponent<Text>();
            levelTxt = transform.Find("target_level_txt").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnSelected;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            itemData = data as CommonItemData;
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), quaImg);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, iconImg);
            numTxt.text = itemData.GetNumStr();
            GameObjectUtil.SetActive(quaTxt, false);
            GameObjectUtil.SetActive(actorQuaTxt, false);
            GameObjectUtil.SetActive(levelTxt, false);
            if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem
                || itemData.ItemBaseDB.itemType == ItemType.WeaponSpirit
                || itemData.ItemBaseDB.itemType == ItemType.Card)
            {
                GameObjectUtil.SetActive(actorQuaTxt, true);
                actorQuaTxt.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
            }
            else if (itemData.ItemBaseDB.itemType == ItemType.Equip)
            {
                GameObjectUtil.SetActive(levelTxt, true);
                levelTxt.text = string.Format(Lang.Ins.Get("{0}阶"), (itemData.ItemBaseDB as AwakenEquipDB).jieLevel);
            }
            else if (!string.IsNullOrEmpty(itemData.JieLevel))
            {
                GameObjectUtil.SetActive(quaTxt, true);
                quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel, itemData.ItemBaseDB.quality);
            }
        }

        private void OnSelected()
        {
            // The popup's callback, OnCancle, removes this cell's position from the selection.
            TipsUtils.OpenCommonItemPop(itemData.Id, OnCancle);
        }

        private void OnCancle()
        {
            view.OnCancle(CellIdx);
        }
    }

    public class SelectChestWindow : Window
    {
        /// <summary>
        /// Argument that SwitchView expects: maxCount caps how many picks OnSelect accepts, and
        /// itemData is the chest being opened.
        /// </summary>
        public  class Data
        {
            public int maxCount;
            public ItemEntity itemData;
        }

        private SelectChestComponent component;
        private NormalLoopScrollCellList prizeScroll;
        private LoopScrollCellList selectScroll;

        private ItemEntity itemData;
        private int MaxCount;
        private List<CommonItemData> prizeList;
        private List<int> selectIdxList = new List<int>(); //选中的位置
        /// <summary>
        /// Kept in step with selectIdxList: every add and remove touches both lists at the same
        /// position, so entry i here is prizeList[selectIdxList[i]].
        /// </summary>
        private List<CommonItemData> selectList = new List<CommonItemData>();

        /// <summary>
        /// Starting scale for the open animation: zero on X and Y, so the container grows from
        /// nothing.
        /// </summary>
        private Vector3 v1 = new Vector3(0, 0, 1);
        private Color normalColor = new Color(0.6320754f, 0.5754272f, 0.5754272f);
        private Color maxColor = new Color(1, 0f, 0f);


        public SelectChestWindow()
        {
            LoadViewPrefab("SelectChest/SelectChest.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            if (data == null)
            {
                return;
            }
            Data _data = data as Data;
            itemData = _data.itemData;
            MaxCount = _data.maxCount;
            // The chest is published on the SelectChestData singleton before Refresh reads its
            // prize data.
            ManagedSingleton<SelectChestData>.Ins.CurSelectData = itemData;
            Refresh();
        }

        public void OnSelect(int itemIdx)
        {
            // Example: with MaxCount 3 and picks [5, 5, 2], a fourth tap only shows a tip. With
            // MaxCount 0, every tap is refused.
            if (selectIdxList.Count >= MaxCount)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已达到本次使用宝箱最大数量，不可再选"));
                return;
            }
            selectIdxList.Add(itemIdx);
            selectList.Add(prizeList[itemIdx]);
            RefreshSelectNum();
            // The picked list is redrawn from selectList, passing the index of the newly appended
            // entry.
            selectScroll.OnlySetData<CommonItemData>(selectList, selectList.Count - 1);
        }

        public void OnCancle(int itemIdx)
        {
            // Positions outside the current selection are ignored, so the two parallel lists never
            // get out of step.
            if (itemIdx < 0 || itemIdx >= selectIdxList.Count)
            {
                return;
            }
            // Both lists drop the same position. For example, picks [5, 5, 2] with itemIdx 1
            // become [5, 2], and the counter drops from 3/3 to 2/3.
            selectIdxList.RemoveAt(itemIdx);
            selectList.RemoveAt(itemIdx);
            RefreshSelectNum();
            selectScroll.OnlySetData<CommonItemData>(selectList, itemIdx);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Cell factories and button handlers are set once here. The mask and the close button
            // both only close the window.
            component = new SelectChestComponent(Transform);
            prizeScroll = component.pool_scroll.GetComponent<NormalLoopScrollCellList>();
            prizeScroll.SetItemLogicDelegate(() => { return new SelectChestPrizeItem(this); });
            selectScroll = component.select_scroll.GetComponent<LoopScrollCellList>();
            selectScroll.SetItemLogicDelegate(() => { return new SelectChestSelectPrizeItem(this); });
            component.confirm_btn.OnClickEvent = OnConfirmBtn;
            component.mask.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
        }

        protected override void OnShow() 
        { 
            base.OnShow(); 
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide() 
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
            // Clearing the selection and MaxCount here lets the next SwitchView start at 0/N.
            // GameStateModule then gets NextEnterGameTriggerLogic.
            prizeList.Clear();
            selectScroll.Clear(true);
            selectIdxList.Clear();
            selectList.Clear();
            MaxCount = 0;
            AOT.Singleton<GameStateModule>.Ins.NextEnterGameTriggerLogic();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("自选礼包");
            component.des_txt.text = Lang.Ins.Get("请选择以下任意物品");
            component.select_des_txt.text = Lang.Ins.Get("已选择的奖励");
            component.confirm_btn_txt.text = Lang.Ins.Get("确认选择");
            component.select_txt.text = Lang.Ins.Get("自选数量：");
        }

        protected override void OnOpenAnim(Action onAnimEnd)
        {
            base.OnOpenAnim(onAnimEnd);
            RectTransform rect = component.container.GetComponent<RectTransform>();
            rect.localScale = v1;
            // SetUpdate(true) makes the tween ignore Time.timeScale. X reaches full scale in 0.1
            // s, while Y, joined to run at the same time, takes 0.2 s with an OutBack overshoot.
            Sequence seq = DOTween.Sequence().SetUpdate(true);
            seq.Append(rect.DOScaleX(1, 0.1f));
            seq.Join(rect.DOScaleY(1, 0.2f).SetEase(Ease.OutBack));
        }

        private void Refresh()
        {
            // Prize cells come from the chest's SelectChestDB. Their positions in prizeList are
            // the indices that OnConfirmBtn sends.
            prizeList = ManagedSingleton<SelectChestData>.Ins.GetPrizeListByDb(itemData.itemBaseDB as SelectChestDB);
            prizeScroll.SetDataList(prizeList);
            prizeScroll.SetUnSelected();
            LoadTex2d(UIAssetDefine.AtLoadItem + itemData.itemBaseDB.icon, component.source_icon_img);
            // The frame uses the entity's quality, while the name colour below uses the base
            // table's quality.
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.quality), component.source_item);
            component.source_name_txt.text = "<color=" + UIConfigure.GetQualityColorName(itemData.itemBaseDB.quality) + ">" + itemData.itemName + "</color>";
            component.source_num_txt.text = itemData.count.ToString();
            RefreshSelectNum();
        }

        private void RefreshSelectNum()
        {
            component.select_num_txt.text = string.Format("{0}/{1}", selectIdxList.Count, MaxCount);
            // The counter is red only at exactly MaxCount: 2/3 uses the greyish normal colour and
            // 3/3 turns red.
            component.select_num_txt.color = selectIdxList.Count == MaxCount ? maxColor : normalColor;
        }

        private void OnConfirmBtn()
        {
            // The checks run in order: the chest count must be above zero, then at least one pick
            // must exist.
            if (itemData.count <= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("自选礼包不足，无法使用"));
                return;
            }
            if (selectIdxList.Count <= 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("请选择想要领取的奖励"));
                return;
            }
            // selectIdxList holds prize-list indices in pick order and may repeat an index once
            // per extra pick.
            BaseRequester<ItemRequester>.Ins.OnChooseChest(itemData.idx, selectIdxList);
            Close();
        }
    }
}

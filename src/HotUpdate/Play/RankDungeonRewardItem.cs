/*
 * Drives one cell of a looping scroll list of dungeon-layer rewards shown inside a RankRewardView.
 * Initialize builds the component wrapper once and wires the click handlers. SetData then takes an
 * integer index, looks up the reward through RankingData, and fills the layer range, frame, reward
 * icon and count, loading every texture through the owning view. The reward's layer is compared
 * with the player's current main-dungeon layer to show either the pass label or the prize. Every
 * filled cell ends greyed and at 0.3 scale; SetDefault, SetScale and SetOrder let the caller
 * restore color, size and canvas sort order for a chosen cell.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RankDungeonRewardItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Index passed to SetData, also appended to the GameObject name so cells can be told
        /// apart; index 4 gives the name "RankDungeonRewardItem4".
        /// </summary>
        public int Id { get; private set; }
        private RankDungeonRewardItemComponent component;
        private RankingRewardInfo info;
        /// <summary>
        /// Invoked with this cell when the level icon is clicked; it may be null, which the click
        /// lambda checks before calling.
        /// </summary>
        public Action<RankDungeonRewardItem> OnClick;
        private RankRewardView win;
        /// <summary>
        /// Layer of the current reward info; it drives the range text and the passed-or-not choice.
        /// </summary>
        private int layer;

        public RankDungeonRewardItem(RankRewardView view,Action<RankDungeonRewardItem> onClick = null)
        {
            win = view;
            OnClick = onClick;

        }
        /// <summary>
        /// Must run before SetData, which writes through component and would otherwise hit a null
        /// wrapper.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new RankDungeonRewardItemComponent(transform);
            component.passTxt.text = Lang.Ins.Get("通关");
            // Opens the item pop for info.RewardItemId, so it relies on SetData having stored a
            // non-null info.
            component.prizeItem.OnClickEvent = OnOpenItemPop;
            component.levelIcon.OnClickEvent = () =>
            {
                if (OnClick != null)
                {
                    OnClick(this);
                }
            };
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // The data object must be a boxed int; any other type throws InvalidCastException at
            // this cast.
            Id = (int)data;

            info = ManagedSingleton<RankingData>.Ins.GetRewardInfoByIndex(Id);
            // With no reward at this index the cell keeps a plain name and hides its content
            // group.
            if (info == null)
            {
                component.mTransform.name = "RankDungeonRewardItem";
                GameObjectUtil.SetActive(component.group, false);
                return;
            }
            component.mTransform.name = "RankDungeonRewardItem" + Id;
            GameObjectUtil.SetActive(component.group, true);
            layer = info.layer;
            var dungeonDB = ManagedSingleton<DungeonModule>.Ins.Data.GetLoopMainDungeon(layer);
            // Without a dungeon record for the layer, the group stays shown and the texts and
            // icons keep whatever they held before.
            if (dungeonDB == null)
            {
                return;
            }
            // Layer 3 gives the text "3-1~3-10".
            component.levelRangeTxt.text = string.Format("{0}-1~{1}-10", layer, layer);
            win.LoadTex2d(UIAssetDefine.AtLoadRank + GetQuaImg(dungeonDB.name),component.levelIcon.GetComponent<Image>());
            var itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.RewardItemId);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBase.quality), component.prizeItem.image);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBase.icon, component.prizeIcon);
            component.numTxt.text = info.RewardCount.ToString();
            // Pass text and prize item are both hidden first so that exactly one of them ends up
            // visible.
            GameObjectUtil.SetActive(component.offEfficiencyTxt.gameObject, false);
            GameObjectUtil.SetActive(component.prizeItem.gameObject, false);
            GameObjectUtil.SetActive(component.passTxt.gameObject, false);
            // Layers below the current main-dungeon layer show the pass label; the current layer
            // and higher ones show the prize item. With current layer 5, layer 4 shows the pass
            // text and layer 5 the prize.
            if (layer < ManagedSingleton<DungeonModule>.Ins.Data.MainDungeon.Layer)
            {
                GameObjectUtil.SetActive(component.passTxt.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.prizeItem.gameObject, true);
            }
            // Each filled cell starts greyed and at 0.3 scale; SetDefault and SetScale undo these
            // for a cell that should stand out.
            SetGray();
            component.mTransform.localScale = Vector3.one * 0.3f;
        }
        /// <summary>
        /// Tints the level icon and range text with fixed colors and shows the prize mask;
        /// SetDefault reverses all three.
        /// </summary>
        public void SetGray()
        {
            component.levelIcon.image.color = ColorUtil.HexToColor("B5B2B2");
            component.levelRangeTxt.color = ColorUtil.HexToColor("8b8578");
            GameObjectUtil.SetActive(component.prizeMask, true);
        }
        public void SetDefault()
        {
            component.levelIcon.image.color = Color.white;
            component.levelRangeTxt.color = ColorUtil.HexToColor("fcf7ed");
            GameObjectUtil.SetActive(component.prizeMask, false);
        }

        public void SetScale(Vector3 scale)
        {
            component.mTransform.localScale = scale;
        }

        public void SetOrder(int sortOrder)
        {
            // The cell root needs a Canvas component for the sort order to be set.
            component.mTransform.GetComponent<Canvas>().sortingOrder = sortOrder;
        }

        private void OnOpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(info.RewardItemId);
        }
        /// <summary>
        /// Maps a dungeon map name to a frame texture file name by exact string match; names not
        /// listed return an empty string.
        /// </summary>
        private string GetQuaImg(string mapName)
        {
            string texStr = "";
            switch(mapName)
            {
                case "草地":
                    texStr = "frame_tgjl_1.png";
                    break;
                case "沙漠":
                    texStr = "frame_tgjl_2.png";
                    break;
                case "荷塘":
                    texStr = "frame_tgjl_0.png";
                    break;
                case "火山":
                    texStr = "frame_tgjl_4.png";
                    break;
                case "雪山":
                    texStr = "frame_tgjl_3.png";
                    break;
                default :break;
            }
            return texStr;
        }
    }
}

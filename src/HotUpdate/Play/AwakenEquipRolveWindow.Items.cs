/*
 * Cell logic for the lists of AwakenEquipRolveWindow, plus a widget holder that caches the
 * children of one equipment slot. Each cell delegate keeps a reference to the window and reads its
 * current Jie, Qua and chosen-equipment state in SetData to draw itself. On click a cell calls
 * back into the window through SetJie, SetQua, AddEquip or RemoveEquip, and the window is relied
 * on to redraw the lists. Initialize caches the child components and wires the S3Button click, so
 * it must run before SetData, which writes into those cached components. The reward cell only
 * displays an item and opens its common tip.
 */
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Looks up six named children of one slot in the constructor; Transform.Find returns null for
    /// a missing child, so a prefab lacking any of icon, mash, select, HD, count or name makes the
    /// GetComponent call throw.
    /// </summary>
    public class TargeCreatEquipsItemComponent : ComponentBase
    {
        [HideInInspector] public Image icon;
        [HideInInspector] public Image mash;
        [HideInInspector] public Image select;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text count;
        [HideInInspector] public Text name;

        public TargeCreatEquipsItemComponent(Transform transform) : base(transform)
        {
            icon = mTransform.Find("icon").GetComponent<Image>();
            mash = mTransform.Find("mash").GetComponent<Image>();
            select = mTransform.Find("select").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            count = mTransform.Find("count").GetComponent<Text>();
            name = mTransform.Find("name").GetComponent<Text>();
        }
    }
    /// <summary>
    /// Tier filter cell. Its data is a boxed int that carries the tier offset by 98, so a cell fed
    /// 101 shows and selects tier 3.
    /// </summary>
    public class ResloveChooseJieItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipRolveWindow view;
        private int type;
        private Image Bg;
        private Image icon;
        private Image select;
        private Text name;
        private TextOutline TextOutline;
        private ItemEntity Item;

        /// <summary>
        /// Background sprite names: the cell matching the window's current Jie loads nochoose, and
        /// every other cell loads ischoose.
        /// </summary>
        private string ischoose = "frame_lzxt_fanhei.png";
        private string nochoose = "frame_lzxt_fanbai.png";
        public ResloveChooseJieItem(AwakenEquipRolveWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            name = transform.Find("qua_level_txt").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                // Kept so OnClick can report the tier without the data object; the unboxing cast
                // throws if data is not a boxed int.
                type = (int)data;
                // Selected when the window's tier equals this cell's tier, e.g. Jie 3 against data
                // 101; that cell gets the warmer label color and its select marker shown.
                if (view.Jie == type - 98)
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + nochoose, Bg);
                    name.text = "<color=#e98e5c>" + string.Format(Lang.Ins.Get("{0}阶"), type - 98) + "</color>";
                    GameObjectUtil.SetActive(select, true);
                }
                else
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + ischoose, Bg);
                    name.text = "<color=#e1d9dd>" + string.Format(Lang.Ins.Get("{0}阶"), type - 98) + "</color>";
                    GameObjectUtil.SetActive(select, false);
                }
            }
        }

        private void OnClick()
        {
            // Hands the tier back to the window rather than the raw value, so data 101 sends 3.
            view.SetJie(type - 98);
        }
    }
    /// <summary>
    /// Quality filter cell; its data is a quality index, and indices 0 to 6 each map below to a
    /// frame sprite, a localized color name and an outline hex color.
    /// </summary>
    public class ResloveChooseQuaItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipRolveWindow view;
        private int type;
        private Image Bg;
        private Image icon;
        private Image select;
        private Text name;
        private TextOutline TextOutline;
        private ItemEntity Item;
        public ResloveChooseQuaItem(AwakenEquipRolveWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            name = transform.Find("qua_level_txt").GetComponent<Text>();
            // The label's outline component is cached so SetData can recolor the outline per
            // quality.
            TextOutline = transform.Find("qua_level_txt").GetComponent<TextOutline>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                string img = null;
                string _name = null;
                string color = null;
                type = (int)data;
                // Only 0 to 6 have a case; for any other value img, _name and color stay null.
                switch ((int)data)
                {
                    case 0:
                        img = "frame_lzxt_baip.png";
                        _name = Lang.Ins.Get("白色");
                        color = "8c714f";
                        break;
                    case 1:
                        img = "frame_lzxt_lvp.png";
                        _name = Lang.Ins.Get("绿色");
                        color = "648927";
                        break;
                    case 2:
                        img = "frame_lzxt_lanp.png";
                        _name = Lang.Ins.Get("蓝色");
                        color = "3d467b";
                        break;
                    case 3:
                        img = "frame_lzxt_zip.png";
                        _name = Lang.Ins.Get("紫色");
                        color = "473471";
                        break;
                    case 4:
                        img = "frame_lzxt_chengp.png";
                        _name = Lang.Ins.Get("橙色");
                        color = "aa5f1c";
                        break;
                    case 5:
                        img = "frame_lzxt_hongp.png";
                        _name = Lang.Ins.Get("红色");
                        color = "ad3822";
                        break;
                    case 6:
                        img = "frame_lzxt_jingp.png";
                        _name = Lang.Ins.Get("金色");
                        color = "e3d436";
                        break;
                }
                view.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + img, Bg);
                name.text = _name;
                TextOutline.ModifyOutlineColor(ColorUtil.HexToColor(color));
                // The marker shows only on the cell whose index equals the window's Qua.
                GameObjectUtil.SetActive(select, (view.Qua == (int)data));
            }
        }

        private void OnClick()
        {
            // Reports the raw index saved in SetData; unlike the tier cell, no offset is applied.
            view.SetQua(type);
        }
    }
    /// <summary>
    /// Equipment cell in the selectable grid; clicking toggles whether the item is in the window's
    /// chosen set, keyed by the item's idx.
    /// </summary>
    public class ResloveEquippropItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipRolveWindow view;
        private int id;
        private Image Bg;
        private Image icon;
        private Image select;
        private Text Jie;
        private Text Level;
        private ItemEntity Item;
        public ResloveEquippropItem(AwakenEquipRolveWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            icon = transform.Find("rewardIcon").GetComponent<Image>();
            select = transform.Find("select").GetComponent<Image>();
            Jie = transform.Find("rewardNum").GetComponent<Text>();
            Level = transform.Find("level").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                // Data must be an ItemEntity whose itemBaseDB is an AwakenEquipDB; with another
                // type the as cast yields null and reading jieLevel throws.
                Item = data as ItemEntity;
                view.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), Bg);
                Jie.text = Lang.Ins.Get("{0}阶", (Item.itemBaseDB as AwakenEquipDB).jieLevel);
                // Enhancement level appears as +N only when it is above zero, e.g. QhLevel 5 shows
                // +5 and 0 shows an empty label.
                Level.text = Item.equipClientProto.QhLevel > 0 ? string.Format("+{0}", Item.equipClientProto.QhLevel) : "";
                // The marker mirrors the window's chosen set, so a recycled cell stays correct
                // when it receives a different item.
                GameObjectUtil.SetActive(select, view.IsChoose(Item.idx));
            }
        }

        private void OnClick()
        {
            // Toggle: an already chosen idx is removed, otherwise the whole entity is added; the
            // window keeps the set and is relied on to redraw the markers.
            if (view.IsChoose(Item.idx))
            {
                view.RemoveEquip(Item.idx);
            }
            else
            {
                view.AddEquip(Item);
            }
        }
    }
    /// <summary>
    /// Reward preview cell: a quality-framed icon and an x-count label; clicking opens the common
    /// item tip for the item's id.
    /// </summary>
    public class ResloveEquipRewardItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipRolveWindow view;
        private int id;
        private Image Bg;
        private Image icon;
        private Text Jie;
        private ItemEntity Item;
        public ResloveEquipRewardItem(AwakenEquipRolveWindow view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();
            icon = transform.Find("rewardIcon").GetComponent<Image>();
            Jie = transform.Find("rewardNum").GetComponent<Text>();
            transform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                Item = data as ItemEntity;
                view.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), Bg);
                // The stack size is prefixed with x, e.g. a count of 12 shows x12.
                Jie.text = string.Format("x{0}", Item.count);
            }
        }

        private void OnClick()
        {
            TipsUtils.OpenCommonItemPop(Item.itemId);
        }
    }
}

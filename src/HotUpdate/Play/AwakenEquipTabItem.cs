/*
 * Draws one awakening-equipment slot tab in a scroll list owned by AwakenEquipMainWindow. SetData
 * turns the integer slot type into an icon base name and loads a background sprite and a
 * foreground sprite from it. It marks the tab selected when the type matches the window's current
 * type. OnRegister and OnUnRegister attach and detach the cell's hD object with HDManager, under
 * an id built from 1015 and the slot type.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenEquipTabItem : LoopScrollCellItemDelegate
    {
        private EquipTabItemComponent component;
        private AwakenEquipMainWindow win;
        private RankingBaseInfo info;
        private string IconStr;
        /// <summary>
        /// Set by SetData. The HDManager id in OnRegister and OnUnRegister is built from it, so it
        /// must hold the same value at both calls for the release to match the registration.
        /// </summary>
        private int type;

        public AwakenEquipTabItem(AwakenEquipMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new EquipTabItemComponent(trans);
            component.bg.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(1015, type), component.hD.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(1015, type), component.hD.gameObject);
        }

        public override void SetData(object data)
        {
            if (data == null)
            {
                return;
            }

            // The data must be a boxed int, and any other type throws on this cast.
            type = (int) data;
            // An unlisted type leaves IconStr at its previous value, or null if no type has been
            // set yet.
            switch ((AwakenEquipType) type)
            {
                case AwakenEquipType.sword:
                    IconStr = "icon_lzxt_jian";
                    break;
                case AwakenEquipType.belt:
                    IconStr = "icon_lzxt_kz";
                    break;
                case AwakenEquipType.colthes:
                    IconStr = "icon_lzxt_yf";
                    break;
                case AwakenEquipType.shose:
                    IconStr = "icon_lzxt_xz";
                    break;
                case AwakenEquipType.ring:
                    IconStr = "icon_lzxt_hw";
                    break;
                case AwakenEquipType.helmet:
                    IconStr = "icon_lzxt_tk";
                    break;
                case AwakenEquipType.necklace:
                    IconStr = "icon_lzxt_xl";
                    break;
                case AwakenEquipType.shield:
                    IconStr = "icon_lzxt_jz";
                    break;
                default:
                    break;
            }

            // Both sprites share the base name and differ only by the _0 or _1 suffix. For sword,
            // icon_lzxt_jian_0.png goes into bgIcon and icon_lzxt_jian_1.png goes into icon.
            win.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + IconStr + "_0.png",
                component.bgIcon);
            win.LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + IconStr + "_1.png",
                component.icon);
            // Selection is worked out only when data is set, so the list must be refreshed after
            // CurEqyuipType changes for the frame to move.
            GameObjectUtil.SetActive(component.selecbg, win.CurEqyuipType == type);
        }

        private void OnClickItem()
        {
            int targer = win.CurEqyuipType;
            int current = type;
        }

        private void OnTipProp()
        {
            
        }
    }
}

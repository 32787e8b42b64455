/*
 * Renders one slot tab in MeridianStoneView's recycled list; its data is the 0-based slot number.
 * Icons are loaded by name from that number plus one, and the selected background shows when the
 * slot matches the view's current type. A click switches the view to this slot. A red dot is
 * registered under an id built from 137 and the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class MeridianStoneTabItem : LoopScrollCellItemDelegate
    {
        private EquipTabItemComponent component;
        private MeridianStoneView win;
        private RankingBaseInfo info;
        string IconStr;
        int type;
        public MeridianStoneTabItem(MeridianStoneView win)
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
            // The red-dot id is built from type when registration runs; OnUnRegister must see the
            // same type so the release matches.
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(137, type), component.hD.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(137, type), component.hD.gameObject);
        }
        public override void SetData(object data)
        {
            if (data != null)
            {
                type=(int)data;
                // For example, slot 2 loads icon_jm_3.png as the background and icon_jm_3-0.png as
                // the icon.
                IconStr = string.Format("icon_jm_{0}", type+1);
                win.LoadTex2d(UIAssetDefine.AtLoadMeridian + IconStr + ".png", component.bgIcon);
                win.LoadTex2d(UIAssetDefine.AtLoadMeridian + IconStr + "-0.png", component.icon);
                GameObjectUtil.SetActive(component.selecbg, win.CurEqyuipType== type);
            }
        }
        private void OnClickItem()
        {
            // Clicking the tab that is already selected does nothing.
            if(  win.CurEqyuipType== type)
            {
                return;
            }
            win.SetEquipType( type);
        }
        private void OnTipProp()
        {
        }
    }
}

/*
 * Cell for one tab in FreeEntranceMainWindow's list. SetData draws the icon and localized name. It
 * adds a lock and grey material when the system is not yet open, and the selected style when the
 * window's curSystemId matches. Clicking an open tab asks the window to switch; clicking a locked
 * one shows the unlock tip. While registered, the cell's HD image is tied to the tab's system
 * through HDManager.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FreeEntranceTabItem : LoopScrollCellItemDelegate
    {
        FreeEntranceTabItemComponent component;
        FreeEntranceMainWindow win;
        FreeEntranceTabInfo info;

        public FreeEntranceTabItem(FreeEntranceMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new FreeEntranceTabItemComponent(trans);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Reads info from the last SetData, so data must be bound before registration; its
            // SystemId picks the HD id.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(info.db.SystemId), component.hD.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(info.db.SystemId), component.hD.gameObject);
        }

        public override void SetData(object data)
        {
            if (data == null) return;
            // Renames the cell's object after its list index.
            this.component.mTransform.name = "AwakenTab" + cellItem.CellIdx.ToString();
            this.info = data as FreeEntranceTabInfo;
            win.LoadTex2d(UIAssetDefine.AtLoadMainIcon + info.db.icon, component.icon);
            component.name.text = Lang.Ins.DBGet(info.db.name);

            if (!SystemOpener.Ins.IsOpened(info.db.SystemId))
            {
                GameObjectUtil.SetActive(component.lock_Ima, true);
                // Locked tabs use the shared grey material, and setting null restores Unity's
                // default UI material.
                component.icon.material = UIStaticTemplate.GrayMat;
            }
            else
            {
                GameObjectUtil.SetActive(component.lock_Ima, false);
                component.icon.material = null; ;
            }

            // The selected tab shows its background and yellow text with a brown outline. Other
            // tabs get near-white text with a dark outline.
            GameObjectUtil.SetActive(component.bg, win.curSystemId == info.db.SystemId);
            if (win.curSystemId == info.db.SystemId)
            {
                component.name.color = ColorUtil.HexToColor("ffff4a");
                component.name.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("b94e19"));
            }
            else
            {
                component.name.color = ColorUtil.HexToColor("fffcfc");
                component.name.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("051818"));
            }

            
        }

        private void OnClickItem()
        {
            if (SystemOpener.Ins.IsOpened(info.db.SystemId))
            {
                // Refresh redraws the tab list, which restyles this cell and the others through
                // SetData.
                win.Refresh(info.db.SystemId);
                return;
            }
            TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(info.db.SystemId));
        }
    }
}

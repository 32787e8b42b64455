/*
 * Fills one cell of the awaken window's looping tab list with a system entry: its icon, its
 * localized name and a lock state read from SystemOpener. Clicking the cell opens that system. The
 * red dot is registered in OnRegister and released in OnUnRegister only while the system is open,
 * and both read the info that an earlier SetData stored.
 */
using AOT;
using UnityEngine;
using static HotUpdate.Play.SystemId;
using static Cysharp.Threading.Tasks.UniTaskSynchronizationContext;
using HotUpdate.UIExtern;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class AwakenTabItem : LoopScrollCellItemDelegate
    {
        private AwakenitemtargeComponent component;
        private AwakenWindow win;
        private AwakenTabInfo info;

        public AwakenTabItem(AwakenWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);

            component = new AwakenitemtargeComponent(trans);
            // The click handler is bound once per cell and reads whichever info SetData stored
            // last.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void OnRegister()
        {
            base.OnRegister();

            if (Singleton<SystemOpener>.Ins.IsOpened(info.db.SystemId, false))
            {
                Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID((long)info.db.SystemId), component.hD.gameObject);
            }
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            if (Singleton<SystemOpener>.Ins.IsOpened(info.db.SystemId, false))
            {
                Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID((long)info.db.SystemId), component.hD.gameObject);
            }
        }
        public override void SetData(object data)
        {
            // Null data leaves the cell and info unchanged.
            if (data != null)
            {
                // Cells get index-based names, e.g. cell 3 becomes AwakenTab3.
                component.mTransform.name = "AwakenTab" + cellItem.CellIdx;
                // as yields null for any object that is not an AwakenTabInfo, and the next line
                // then throws on info.db.
                info = data as AwakenTabInfo;
                win.LoadTex2d(UIAssetDefine.AtLoadMainIcon + info.db.icon, component.icon);
                component.itemName.text = Singleton<Lang>.Ins.DBGet(info.db.name);

                if (!Singleton<SystemOpener>.Ins.IsOpened(info.db.SystemId, false))
                {
                    GameObjectUtil.SetActive(component.lock_Ima, true);
                    GameObjectUtil.SetActive(component.hD, false); //置灰后要屏蔽红点
                    // Locked entries get the gray material and return before the unlock step runs.
                    component.icon.material = UIStaticTemplate.GrayMat;
                    return;
                }

                //设置可用状态
                GameObjectUtil.SetActive(component.lock_Ima, false);
                // A null material restores the default, undoing the gray set when this cell last
                // showed a locked entry.
                component.icon.material = null;
            }
        }

        private void OnClickItem()
        {
            //跳转
            SystemId.Open(info.db.SystemId);
        }
    }
}

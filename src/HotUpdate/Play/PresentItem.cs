/*
 * Shows one entry in the package window's jump list. SetData reads a JumpInfo for its name, system
 * id and time id, loads the system icon, and marks the entry selected when the window's current
 * system matches. Clicking jumps to that system unless it is already current. The window comes
 * through the constructor. HD markers are keyed on system id and time id and are used only while
 * the window data reports IsFirst as false, so SetData must set those ids before OnRegister.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using DG.Tweening;

namespace HotUpdate.Play
{
    //礼包界面
    public class PresentItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text desTxt;
        private Image preerntIcon;
        private Image selectIcon;
        private Image hdImage;
        private S3Button selectBtn;
        private ParamInfo paramInfo;
        private int systemId;
        private EntrancePackageWindow win;
        /// <summary>
        /// Time id from JumpInfo; it is paired with systemId for the HD key and passed as the jump
        /// argument.
        /// </summary>
        private int id;
        public PresentItem(EntrancePackageWindow win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            desTxt = transform.Find("DesTxt").GetComponent<Text>();
            selectBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            selectBtn.OnClickEvent = OnSelectUpClick;
        }

        /// <summary>
        /// 解锁  不能跳跃
        /// </summary>
        private void OnSelectUpClick()
        {
            // Clicking the system that is already shown does nothing.
            if(systemId == win.Data.GetSysSystemId())
            {
                return;
            }
            SystemId.Open(systemId, id); //跳转指定系统
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // OnUnRegister repeats this check, so registration and release pair up only while
            // IsFirst is unchanged.
            if (!win.Data.IsFirst)
            {
                Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(systemId, id), hdImage.transform.gameObject);
            }
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            if (!win.Data.IsFirst)
            {
                Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, id), hdImage.transform.gameObject);
            }
        }
        public override void SetData(object data)
        {
            JumpInfo info = data as JumpInfo;
            desTxt.text = Singleton<Lang>.Ins.DBGet(info.name);
            // Both ids are stored here because registration and the click handler read them later.
            systemId = info.systemId;
            id = info.timeId;

            // The icon name comes from the SystemDB record for this system id.
            string icon = DB.Get<SystemDB>(systemId).icon;
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + icon, preerntIcon);
            // The selection mark follows the window's current system, so only the matching entry
            // shows it.
            if (win.Data.GetSysSystemId() == systemId)
            {
                GameObjectUtil.SetActive(selectIcon.transform.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(selectIcon.transform.gameObject, false);
            }

        }
    }
}

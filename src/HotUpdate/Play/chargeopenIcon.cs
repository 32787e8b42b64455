/*
 * Draws one activity tab in the window's bottom row and jumps to that tab's system on click.
 * SetData takes a JumpInfo and loads the icon from the system table entry for its systemId. It
 * marks the tab selected when that id equals the one stored in ContinuteChargeData. OnClick opens
 * any other system and does nothing for the selected one.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    /// <summary>
    /// 底板单独预制体
    /// </summary>
    public class chargeopenIcon : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text desTxt;
        private Image preerntIcon; //图片
        private Image selectIcon;
        private Image hdImage;
        private TextOutline outline;
        private S3Button selectBtn; //按钮
        private JumpInfo paramInfo;
        /// <summary>
        /// Copied from the bound JumpInfo; both the highlight and OnClick compare it with
        /// ContinuteChargeData's current system id.
        /// </summary>
        private int systemId = 0;
        private ContinuteChargeWindow win;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            win = WindowManager.Ins.Get<ContinuteChargeWindow>();
            selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            desTxt = transform.Find("DesTxt").GetComponent<Text>();
            selectBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            outline =transform.Find("DesTxt").GetComponent<TextOutline>();
            selectBtn.OnClickEvent = OnClick;
        }

        public override void SetData(object data)
        {
            paramInfo = data as JumpInfo;
            desTxt.text = Lang.Ins.DBGet( paramInfo.name);
            systemId = paramInfo.systemId;
            // The icon path comes from the system table row, with ".png" appended.
            SystemDB dbInfo = DB.Get<SystemDB>(systemId);
            var url = dbInfo.icon;
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + url+".png", preerntIcon);
            // The outline color starts at the unselected value and is switched only for the
            // selected tab.
            string colorStr = "090808";
            if (systemId== ContinuteChargeData.Ins.GetSysSystemId())
            {
                //当前选中系统ID
                GameObjectUtil.SetActive(selectIcon.transform.gameObject, true);
                colorStr = "A8410E";
            }
            else
            {
                GameObjectUtil.SetActive(selectIcon.transform.gameObject, false);
            }
            outline.ModifyOutlineColor(ColorUtil.HexToColor(colorStr));
        }

        private void OnClick()
        {
            // Clicking the tab that is already shown does nothing.
            if (systemId == ContinuteChargeData.Ins.GetSysSystemId())
            {
                return;
            }
            else
            {
                SystemId.Open(systemId, null, null);
            }
        }
    }
}

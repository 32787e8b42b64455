/*
 * Drives one cell of the bottom activity strip in the rebate window. Initialize caches the cell's
 * child widgets and wires a click that opens the cell's system. SetData is called by the scrolling
 * list for each JumpInfo: it loads the icon and the localized name, and highlights the cell whose
 * systemId is the accumulated-charge system.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AccumulativeRebateActivityItem : LoopScrollCellItemDelegate
    {
        private Image selectIcon;
        private Image activityIcon;
        private Text nameTxt;
        private BaseView view;
        private int systemId;
        private JumpInfo jumpInfo;
        /// <summary>
        /// These are hex outline colours without a leading '#'. color1 is used for the selected
        /// accumulated-charge cell and color2 for every other cell.
        /// </summary>
        private readonly string color1 = "A8410E";
        private readonly string color2 = "090808";
        
        public AccumulativeRebateActivityItem(BaseView view)
        {
            this.view = view;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            activityIcon = transform.Find("ActivityIcon").GetComponent<Image>();
            nameTxt = transform.Find("DesTxt").GetComponent<Text>();
            // The handler reads the systemId field at click time, so after the list reuses this
            // cell for new data, a click opens the most recently set system.
            transform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                SystemId.Open(systemId);
            };
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            jumpInfo = data as JumpInfo;
            systemId = jumpInfo.systemId;
            string iconName = DB.Get<SystemDB>(systemId).icon;
            // Icon names may arrive with or without the extension, for example "abc" becomes
            // "abc.png" while "abc.png" is left unchanged.
            if (!iconName.EndsWith(".png"))
            {
                iconName += ".png";
            }
            view.LoadTex2d(UIAssetDefine.AtLoadMainIcon + iconName, activityIcon);
            nameTxt.text = Singleton<Lang>.Ins.DBGet(jumpInfo.name);
            bool isSelect = systemId == (int)SystemId.ACCUMULATEDCHARGE;
            GameObjectUtil.SetActive(selectIcon.gameObject, isSelect);
            nameTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(isSelect ? color1 : color2));
        }
    }
}

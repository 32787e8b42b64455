/*
 * A scroll cell for one tab, filled from a JumpInfo: label, icon, and a select icon shown only
 * when systemId is 152. Its HD image is registered under a key built from systemId and timeId. A
 * click opens that system with the id, except when systemId is 152, where nothing happens.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using HotUpdate.UIExtern;
    using HotUpdate.UI;

    public class SingleChargeRebateTabItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text desTxt;
        private int Id;
        private Image preerntIcon;
        private Image selectIcon;
        private Image hdImage;
        private S3Button upBtn;
        private ParamInfo paramInfo;
        private JumpInfo jumpInfo;
        private int systemId;
        private BaseView win;

        public SingleChargeRebateTabItem(BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            this.selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            this.preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            this.desTxt = transform.Find("DesTxt").GetComponent<Text>();
            this.upBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            this.hdImage = transform.Find("HD").GetComponent<Image>();
            upBtn.OnClickEvent = OnSelectUpClick;
        }

        /// <summary>
        /// The key uses values set in SetData. If this runs before SetData, systemId and Id are
        /// still 0.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }

        /// <summary>
        /// Release must use the same key and object as RegisterMultHD, so systemId and Id must not
        /// change in between.
        /// </summary>
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }

        private void OnSelectUpClick()
        {
            if (systemId == 152)
            {
                return;
            }

            SystemId.Open(systemId, Id);
        }

        public override void SetData(object data)
        {
            this.jumpInfo = data as JumpInfo;
            this.systemId = jumpInfo.systemId;
            this.Id = jumpInfo.timeId;
            this.desTxt.text = Lang.Ins.DBGet(jumpInfo.name);
            // The texture loads only when a view was passed to the constructor.
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + jumpInfo.tabIcon, preerntIcon, null);
            GameObjectUtil.SetActive(selectIcon, systemId == 152);
        }
    }
}

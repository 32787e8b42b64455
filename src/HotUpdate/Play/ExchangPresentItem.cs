/*
 * A scroll-list cell that shows one exchange permit (one cost option of the exchange shop) and
 * lets the player pick it as the window's current cost. Initialize finds the child widgets and
 * wires the button. SetData fills the cell from an ExchangePermit. It takes the first bottom-entry
 * jump info of the exchange shop system to get the system id and icon. It highlights the cell when
 * its CostID equals the window's CostId. Clicking passes the id to the window's SetCostFresh.
 * Register and unregister attach and release a marker object keyed by the system id and CostID.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class ExchangPresentItem : LoopScrollCellItemDelegate {
        private Transform transform;
        private Text desTxt;
        private int Id;
        private Image preerntIcon;
        private Image selectIcon;
        private Image hdImage;
        private S3Button upBtn;
        private ParamInfo paramInfo;
        private int systemId;
        public int CostID;
        ExchangeShopWindow win;
       
        public ExchangPresentItem(ExchangeShopWindow win) {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
           base.Initialize( item,  transform );
           this.transform = transform;
            selectIcon = transform.Find("SelectIcon").GetComponent<Image>();
            preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            desTxt = transform.Find("DesTxt").GetComponent<Text>();
            upBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            upBtn.OnClickEvent = OnSelectUpClick;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // The key is built from systemId and CostID as they stand now. OnUnRegister rebuilds
            // it from the same fields, so they must not change in between or the release would
            // miss the registered object.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(systemId, CostID), hdImage.transform.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, CostID), hdImage.transform.gameObject);
        }
        void OnSelectUpClick() {
            // Picking the option that is already selected does nothing, so the window is not
            // refreshed for no change.
            if(CostID==win.CostId) {
                return;
            }
            win.SetCostFresh(CostID);
        }
        public override void SetData(object data) {
            ExchangePermit exchangePermit = data as ExchangePermit;
            CostID = exchangePermit.costId;
            // Only the first entry of the bottom data is used; an empty list would throw here.
            JumpInfo jumpInfo = ManagedSingleton<EntranceData>.Ins.GetBottomData(HDDefine.SysExchangeShop)[0];
            desTxt.text = exchangePermit.name;
            systemId = jumpInfo.systemId;
            Id = jumpInfo.timeId;
            string icon = DB.Get<SystemDB>(systemId).icon;
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + icon, preerntIcon);
            // The selection marker is shown only on the cell whose CostID matches the cost the
            // window currently shows.
            if (CostID == win.CostId)
            {
                GameObjectUtil.SetActive(selectIcon.transform.gameObject,true);
            }
            else
            {
                GameObjectUtil.SetActive(selectIcon.transform.gameObject, false);
            }
        }
    }
}

/*
 * Drives one cell in a list of jump entries on the top-rank window. SetData reads a JumpInfo for
 * its system id, time id, localized name and tab icon, and the up button opens that system with
 * the time id. A red-dot image is registered with HDManager when the cell is registered and
 * released when it is unregistered.
 */
using pbc = global::Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TopRankPresentItem : LoopScrollCellItemDelegate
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
        private TopRankMainWindow win;
        public TopRankPresentItem(TopRankMainWindow win)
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
            upBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage  = transform.Find("HD").GetComponent<Image>();
            
            upBtn.OnClickEvent = OnSelectUpClick;
        }
        
        public override void OnRegister()
        {
            base.OnRegister();
            // The red-dot ID is built from systemId and Id, and the release builds it from the
            // same fields, so it matches the registration only if SetData has not changed them in
            // between.
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(systemId, Id),hdImage.transform.gameObject);
        }
        
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, Id),hdImage.transform.gameObject);
        }

        private void OnSelectUpClick()
        {
            // For system id 119 the button does nothing; SetData shows the select icon for exactly
            // that id.
            if(systemId== 119)
            {
                return;
            }
            SystemId.Open(systemId,Id);
        }
        
        public override void SetData(object data)
        {
            jumpInfo = data as JumpInfo;
            systemId = jumpInfo.systemId;
            Id = jumpInfo.timeId;
            desTxt.text = Lang.Ins.DBGet(jumpInfo.name);
            // win may be null here, in which case no icon is loaded.
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + jumpInfo.tabIcon, preerntIcon);
            GameObjectUtil.SetActive(selectIcon, systemId==119);
        }
    }
}

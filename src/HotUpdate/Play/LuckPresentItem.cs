/*
 * Shows one jump entry, made of a system id and a timeId, with its localized name and the system's
 * main icon. The entry for the lucky-draw system itself gets the select marker and ignores clicks.
 * Clicking any other entry opens its system through SystemId.Open with that timeId.
 */
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class LuckPresentItem : LoopScrollCellItemDelegate
    {

        private Transform transform;
        private Text desTxt;
        private int Id;
        private Image preerntIcon;
        private Image selectIcon;
        private Image hdImage;
		private S3Button upBtn;
        private ParamInfo paramInfo;
        private int systemId;
        private BaseView win;
        public LuckPresentItem(BaseView win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            selectIcon=transform.Find("SelectIcon").GetComponent<Image>();
            preerntIcon = transform.Find("ActiviIcon").GetComponent<Image>();
            desTxt= transform.Find("DesTxt").GetComponent<Text>();
            upBtn = transform.Find("Upbtn").GetComponent<S3Button>();
            hdImage = transform.Find("HD").GetComponent<Image>();
            upBtn.OnClickEvent =OnSelectUpClick;
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // The key is built from systemId and Id as last set by SetData. OnUnRegister builds it
            // again from the same fields, so the two keys match only if SetData hasn't changed
            // them in between.
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(systemId, Id), hdImage.transform.gameObject);
        }
        void OnSelectUpClick()
        {
            // Clicking the entry for the system already shown does nothing.
            if (systemId==ManagedSingleton<LuckDrawModule>.Ins.GetSystemId())
            {
                return;
            }
            SystemId.Open(systemId, Id);
        }

        public override void SetData(object data)
        {
            var info=data as JumpInfo;
            desTxt.text =  Singleton<Lang>.Ins.DBGet(info.name);
            this.systemId = info.systemId;
            this.Id = info.timeId;
            string str = DB.Get<SystemDB>(systemId).icon;
            // The icon path is the SystemDB icon name plus .png; if there is no window, no icon is
            // loaded.
            win?.LoadTex2d(UIAssetDefine.AtLoadMainIcon + str +".png", preerntIcon);
            if (systemId==ManagedSingleton<LuckDrawModule>.Ins.GetSystemId())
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

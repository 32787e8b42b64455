/*
 * One line of the privilege description list. SetData writes info.ToString() into the label and
 * shows the background image only when the level selected in the owning VIPPrivilegeView, zsVipLv,
 * is at or below the player's VIP level.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class VipAttDesItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private UIView win;
        private Image bgImg;
        private Text Destext;
        public VipAttDesItem(UIView basewin)
        {
            win = basewin;

        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;

            bgImg = this.transform.Find("bgImg").GetComponent<Image>();
            Destext = this.transform.Find("text").GetComponent<Text>();

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            Destext.text = info.ToString();
            // With selected level 4 and player level 5 the background shows; with 6 it hides. The
            // cast requires the view to be a VIPPrivilegeView.
            GameObjectUtil.SetActive(bgImg, ((VIPPrivilegeView)win).zsVipLv <= GlobalModule.SelfData.Vip);
        }
    }

}

/*
 * One text row of the privilege summary list. Initialize caches the DesTxt label once, and SetData
 * writes info.ToString() into it, so each list entry can be any object whose string form is the
 * line to show.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class VIPPrivilegeDesItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private BaseWindow win;
        private Text DesTxt;


        public VIPPrivilegeDesItem(BaseWindow basewin) 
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
            DesTxt = this.transform.Find("DesTxt").GetComponent<Text>();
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
            // info must not be null. The window supplies strings from VipData.
            DesTxt.text = info.ToString();
        }

    }
}

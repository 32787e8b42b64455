/*
 * Drives one cell of a looping VIP level list. SetData takes a boxed int level and shows it as
 * text. A non-zero level also registers a highlight, using an id from VipData, and syncs the state
 * marker, which the VIP_GetVipStatu event keeps in step while the cell is registered. OnUnRegister
 * releases both the highlight and the listener. A click on a non-zero cell passes the level to the
 * owning view.
 */
using System;
using UnityEngine;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using DG.Tweening;
using AOT;
using HotUpdate.Event;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class VIPLvItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        UIView win;


        private Image GetStateImg;
        private Text vipTxt;
        private Color lineColor;
        private Image HD;

        private long hdid;

        public int VipLv { get; set; }
        public VIPLvItem(UIView basewin)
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
            transform.Find("Trans").GetComponent<S3Button>().OnClickEvent = OnClickEvent;
            GetStateImg = this.transform.Find("Trans/GetStateImg").GetComponent<Image>();
            vipTxt = this.transform.Find("Trans/text").GetComponent<Text>();
            HD = this.transform.Find("Trans/HD").GetComponent<Image>();
            lineColor = new Color(0.02f, 0.094f, 0.094f);
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_GetVipStatu, OnUpDataStatu);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(hdid, HD.gameObject);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.VIP_GetVipStatu, OnUpDataStatu);
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            if (info != null)
            {
                // The cast unboxes, so info must be a boxed int. A null info skips this block and
                // keeps the previous VipLv, which the branch below still uses.
                VipLv = (int)info;
                // Level 0 shows empty text; level 3 shows "3".
                var txt = VipLv == 0 ? "" : $"{VipLv}";
                vipTxt.text = txt;
            }
            if (VipLv != 0)
            {
                // The false argument is ignored by the handler. The call only reads VipData for
                // the new level.
                OnUpDataStatu(false);
                hdid = ManagedSingleton<VipData>.Ins.GetVipLvHDId(VipLv);
                Singleton<HDManager>.Ins.RegisterMultHD(hdid, HD.gameObject);
            }
            else
            {
                GameObjectUtil.SetActive(HD, false);
                GameObjectUtil.SetActive(GetStateImg, false);
            }
        }

        private void OnUpDataStatu(object data)
        {
            GameObjectUtil.SetActive(GetStateImg, ManagedSingleton<VipData>.Ins.GetVipState(VipLv));
        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public void SetColor(Color color)
        {
            if (vipTxt.color == color) return;
            vipTxt.color = color;
        }

        private void OnClickEvent()
        {
            // The cast throws InvalidCastException if the owning view is not a VIPPrivilegeView.
            // Level 0 cells ignore clicks.
            if (VipLv != 0)
                ((VIPPrivilegeView)win).OnChangeLevel(VipLv);
        }
    }
}

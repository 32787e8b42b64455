/*
 * Small preview window that shows a single head, photo frame or bubble decoration taken from the
 * DecorationInfo passed to SwitchView. It loads the decoration's icon into one image, using the
 * asset prefix that fits its type. Tapping the mask or the bottom button closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using TMPro;
using HotUpdate.UIExtern;
using AOT;
using System;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class RoleHeadActWindow : Window
    {
        public RoleHeadActWindow()
        {
            LoadViewPrefab("RoleBase/RoleHeadAct.prefab");
        }
        RoleHeadActComponent component;
        DecorationInfo decorationInfo;

        protected override void OnInited()
        {
            base.OnInited();
            component = new RoleHeadActComponent(Transform);
            InitEvent();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Data of any other type gives null here.
            decorationInfo = data as DecorationInfo;
            OnChangeName();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        void InitEvent()
        {
            component.mask.OnClickEvent = Close;
            component.diBtn.OnClickEvent = Close;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }


        private void OnChangeName()
        {
            // Head and bubble icons load with LoadTex2d under their own prefixes, while photo
            // frames go through UIConfigure's frame loader. Any other type leaves the image
            // unchanged.
            if (decorationInfo.type==DecorationType.Head)
            {
                LoadTex2d(UIAssetDefine.AtLoadHead + decorationInfo.db.icon, component.headImg);
            }
            else if (decorationInfo.type == DecorationType.Photo)
            {
                UIConfigure.SetHeadFrameIcon(UIAssetDefine.AtLoadPhotoFrame + decorationInfo.db.icon, this, component.headImg);
            }
            else if (decorationInfo.type == DecorationType.Bubble)
            {
                LoadTex2d(UIAssetDefine.AtLoadBubble + decorationInfo.db.icon, component.headImg);
            }
        }
    }
}

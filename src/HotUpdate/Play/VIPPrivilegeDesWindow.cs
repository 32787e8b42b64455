/*
 * A popup that lists every privilege text for the player's current VIP level. The constructor
 * names the prefab. OnInited builds the component and tells the scroll list to create a
 * VIPPrivilegeDesItem per cell. Each OnShow refills the list from VipData.GetVipAttStr for
 * GlobalModule.SelfData.Vip, and both the close button and the background mask call Close.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class VIPPrivilegeDesWindow : DoWindow
    {
        private VIPPrivilegeDesComponent component;
        private LoopScrollCellList DesList;
        private List<RingPrizeDB> ListData;
        public VIPPrivilegeDesWindow()
        {
            LoadViewPrefab("VIPPrivilege/VIPPrivilegeDes.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // component is null until OnInited, so this relies on OnInited having run first.
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new VIPPrivilegeDesComponent(Transform);
            DesList=component.desList.GetComponent<LoopScrollCellList>();
            DesList.SetItemLogicDelegate(() =>
            {
                return new VIPPrivilegeDesItem(this);
            });
            OnIntEvent();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text= Singleton<Lang>.Ins.Get("已获得的特权总览");

        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
            OnShowList();

        }
        protected override void Close()
        {
            base.Close();
        }
        private void OnIntEvent()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        private void OnShowList()
        {

            // The list is rebuilt on every show, so it reflects the VIP level at that moment
            // rather than when the window was created.
            DesList.SetDataList<string>(ManagedSingleton<VipData>.Ins.GetVipAttStr(GlobalModule.SelfData.Vip)) ;
        }
    }
}

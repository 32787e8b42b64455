/*
 * Fills one tab cell in the assist window's tab list from a JumpInfo. SetData looks up the active
 * data by timeId, uses its client parameter strings for the tab images and outline colour, and
 * scales the tab up when it matches the window's current TimeId. Clicking asks the window to
 * switch only when the tab isn't already selected. The register hooks attach the tab's red-dot by
 * timeId.
 */
using UnityEngine;
using HotUpdate.UI;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.Play;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class AssistTabItem : LoopScrollCellItemDelegate
    {

        AssistTabItemComponent component;
        JumpInfo clientData;
        AssistMainWindow win;
        public bool IsOpen { get; private set; }

        public AssistTabItem(AssistMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new AssistTabItemComponent(trans);
            component.group.OnClickEvent = OnClick;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Reads clientData, so SetData must have run before registration.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(133, clientData.timeId), component.hD.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(133, clientData.timeId));
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public void OnClick()
        {
            if(win.assist.TimeId != clientData.timeId)
            {
                win.SelectTab(clientData.timeId);
            }
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            clientData = data as JumpInfo;
            var activeData = ManagedSingleton<AssistData>.Ins.GetActiveData(clientData.timeId);
            // Index 0 is the tab background, 4 the icon and 8 a hex outline colour for the name,
            // so the array must hold at least nine entries.
            var img = activeData.GetClientParme();
            component.tabName.text = Lang.Ins.DBGet(clientData.name);
            win.LoadTex2d(UIAssetDefine.AtLoadAssist + img[0], component.group.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadAssist + img[4], component.ima);
            component.tabName.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(img[8]));
            // The lock image is hidden on every SetData.
            GameObjectUtil.SetActive(component.lockIma, false);
            // Example: with the window on TimeId 5, the tab for 5 is drawn at 1.2 scale and every
            // other tab at 1.
            if(win.assist.TimeId == activeData.TimeId)
            {
                component.mTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }else
            {
                component.mTransform.localScale = Vector3.one;
            }
        }
    }
}

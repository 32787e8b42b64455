/*
 * Drives one tab of the call main window. Initialize wraps the cell in a CallTabItemComponent and
 * routes clicks to the window's OnItemClick with this cell. SetData names the tab after the call
 * type, takes IsOpen from SystemOpener, toggles the lock and loads the tab art. It shows the time
 * image when the proto has a start time and registers the HD object under an id built from the
 * call type. OnClear releases that same id.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallTabItem : LoopScrollCellItemDelegate
    {
        CallTabItemComponent component;
        CallClientData clientData;
        CallMainWindow win;

        /// <summary>
        /// 抽卡类型
        /// </summary>
        public int CallType
        {
            get => clientData.type;
        }

        public bool IsOpen { get; private set; }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new CallTabItemComponent(trans);
            // The lambda reads win only when it is clicked, so assigning win on the next line
            // still works.
            component.group.OnClickEvent = () => { win.OnItemClick(item); };
            win = Singleton<WindowManager>.Ins.Get<CallMainWindow>();
        }

        public override void OnClear()
        {
            base.OnClear();
            // This is skipped when the last bind had no data, since no HD id was registered then.
            if(clientData != null)
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)HDType.Call, (long)clientData.type));
        }

        public override void SetData(object data)
        {
            //根据提供的数据进行显示
            base.SetData(data);
            clientData = data as CallClientData;
            if (clientData != null)
            {
                component.mTransform.name = $"TabItem{clientData.type}";
                GameObjectUtil.SetActive(component.group, true);
                IsOpen = Singleton<SystemOpener>.Ins.IsOpened(clientData.systemId,false);
                GameObjectUtil.SetActive(component.lockIma, !IsOpen);
                win.LoadTex2d(UIAssetDefine.AtLoadCall + clientData.activityPic,
                    component.group.image);
                win.LoadTex2d(UIAssetDefine.AtLoadCall + clientData.tabIcon,
                    component.ima);
                // The time image is hidden when StartTime is 0.
                GameObjectUtil.SetActive(component.time,clientData.proto.StartTime != 0);
                component.tabName.text = Singleton<Lang>.Ins.DBGet(clientData.tabName);
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)HDType.Call, (long)clientData.type), component.hD.gameObject);
                // Only for system id 151 is the limit label filled from Lang.
                if (clientData.systemId == 151)
                {
                    component.limitTxt.text = Singleton<Lang>.Ins.Get("限时");
                }
            }
            else
            {
                // Null data hides the group, resets the name and reports the tab as closed.
                IsOpen = false;
                component.mTransform.name = $"TabItem";
                GameObjectUtil.SetActive(component.group, false);
                
            }
        }

        public void SetScale(Vector3 scale)
        {
            component.mTransform.localScale = scale;
        }
    }
}

/*
 * Row showing one way to obtain an item. SetData takes a JumpPathDB id, fills the name through
 * Lang and the icon through the owning view, and shows the go button only for jump types other
 * than 0. Clicking closes every window and opens the target system, passing targetParam unless it
 * is -1.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using HotUpdate.UI;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 获取途径Item
    /// </summary>
    public class ItemGetWayItem
    {
        private ItemGetWayItemComponent component;

        private JumpPathDB pathDB;
        private BaseView view;

        public ItemGetWayItem(BaseView view, Transform transform)
        {
            this.view = view;
            component = new ItemGetWayItemComponent(transform);
            component.button.GetComponent<S3Button>().OnClickEvent = OnClickGoSystem;
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
        }

        public void SetData(object data)
        {
            // data must be a boxed int. An unknown id logs an error, leaves the old name and icon,
            // and makes clicks do nothing because pathDB is now null.
            int id = (int)data;
            pathDB = DB.Get<JumpPathDB>(id);
            if(pathDB == null)
            {
                LogUtil.LogError(string.Format("找不到跳转ID: {0}",id));
                return;
            }
            // name
            component.waysNameTxt.text = Singleton<Lang>.Ins.DBGet(pathDB.pathName);
            // icon
            view.LoadTex2d(pathDB.icon, component.itemWaysIcon);
            // 是否系统跳转
            GameObjectUtil.SetActive(component.goto_Btn, pathDB.type != 0);
            // The button's scale is reset to one on every SetData.
            component.button.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 跳转
        /// </summary>
        private void OnClickGoSystem()
        {
            if (pathDB != null && pathDB.type != 0)
            {
                // A targetParam of -1 means the system is opened with no parameter.
                object param = pathDB.targetParam == -1 ? null : (object)pathDB.targetParam;
                Singleton<WindowManager>.Ins.CloseAll(true);
                SystemId.Open(pathDB.systemId, param);
            }
        }

    }
}

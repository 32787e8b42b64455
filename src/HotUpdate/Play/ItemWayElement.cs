/*
 * One row in the list of ways to obtain an item. SetData receives a JumpPathDB id, and Refresh
 * fills the name, description and icon from that row. Clicking the row closes all windows and
 * opens the system the path points to.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class ItemWayElement : LoopScrollCellItemDelegate
    {
        private int pathId;
        
        private Image icon; //图标
        private Text nameTxt; //名称
        private Text descTxt; //描述
        private JumpPathDB pathDB;
        
        public override void Initialize(LoopScrollCellItem item , Transform transform)
        {
            base.Initialize(item , transform);
            
            icon = transform.Find("ItemWays_Icon_bg/ItemWays_Icon").GetComponent<Image>();
            nameTxt = transform.Find("WaysName_Txt").GetComponent<Text>();
            descTxt = transform.Find("WaysDes_Txt").GetComponent<Text>();

            // The whole cell acts as the button.
            transform.GetComponent<S3Button>().OnClickEvent = OnClickGoSystem;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // data must be a boxed int path id, which ItemWaysPopWindow.Refresh supplies.
            pathId = (int) data;
            Refresh();
        }

        private void Refresh()
        {
            pathDB = DB.Get<JumpPathDB>(pathId);
            // An unknown id leaves the earlier texts in place and makes clicks do nothing.
            if(pathDB == null) return;
            nameTxt.text = Lang.Ins.DBGet(pathDB.pathName);
            descTxt.text = Lang.Ins.DBGet(pathDB.des);
            // The icon only loads while a BagPropTipPop window is showing.
            var popWindow = Singleton<WindowManager>.Ins.GetShowed<BagPropTipPop>();
            popWindow?.LoadTex2d(pathDB.icon, icon); 
        }
        
        //打开对应点击的系统
        private void OnClickGoSystem()
        {
            if(pathDB == null) return;
            // Rows of type 0 do nothing when clicked.
            if (pathDB.type == 0) return;

            // Type 4 passes extarParam. Other types pass targetParam, where -1 means no argument.
            if (pathDB.type == 4)
            {
                Singleton<WindowManager>.Ins.CloseAll(true);
                SystemId.Open(pathDB.systemId, pathDB.extarParam);
                return;
            }

            object systemArgs = pathDB.targetParam == -1 ? null : (object)pathDB.targetParam;
            Singleton<WindowManager>.Ins.CloseAll(true);
            SystemId.Open(pathDB.systemId, systemArgs);
        }
    }
}

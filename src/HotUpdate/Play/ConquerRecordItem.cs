/*
 * Fills one row of ConquerRecordView's list from a ConquerRecord: name, hot value, head and frame,
 * formatted time, worn title, and a win or loss badge chosen by IsWin. The badge labels never
 * change, so Initialize sets them once per cell.
 */
using HotUpdate.UI;
using AOT;


using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ConquerRecordItem : LoopScrollCellItemDelegate
    {
        ConquerRecord info;
        ConquerRecordView win;
        ConquerRankFightItemComponent component;


        public ConquerRecordItem(ConquerRecordView window)
        {
            win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new ConquerRankFightItemComponent(transform);
            // Both badge texts are stacked vertically by GetVertical.
            component.vicTxt.text =Singleton<Lang>.Ins.Get("胜利").GetVertical();
            component.failVicTxtT.text= Singleton<Lang>.Ins.Get("失败").GetVertical();
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as ConquerRecord;
            component.name_Txt.text = info.name;
            component.hotTxt.text = info.hot.ToString(2);
            win.LoadTex2d(UIConfigure.GetHeadIcon(info.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.FramId, win, component.kuang);

            // info.time is in milliseconds. Dividing by 1000 gives the seconds FormatTime expects,
            // with '-' as the separator.
            component.time_txt.text = TimeUtil.FormatTime((int)(info.time / 1000), '-');
            // A wearId of 0 hides the title icon. Otherwise TitleDB supplies the icon, the
            // localized name and the outline colour.
            if (info.wearId != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var titleDB = DB.Get<TitleDB>(info.wearId);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
            RefreshBtn();
        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void RefreshBtn()
        {
            // Exactly one of the two badges is visible for either IsWin value.
            GameObjectUtil.SetActive(component.vic, info.IsWin);
            GameObjectUtil.SetActive(component.fail, !info.IsWin);
        }
    }
}

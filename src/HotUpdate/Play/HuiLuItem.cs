/*
 * Drives one cell of the smelting list. Each cell pairs a bag item with how many copies of it are
 * picked, and shows "picked/held" under the item's icon, quality frame and title. The list hands
 * each cell a HuiLuItemData through OnRefreshCell, and the cell copies its fields locally. Tapping
 * a cell acts as a single choice: picking a cell picks all held copies of that item and clears
 * every other cell. Each of these changes is reported through CallInfoChange.
 */
using Google.Protobuf.Collections;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Row model shared with the list; count is the number of copies currently picked for smelting,
    /// zero when unpicked.
    /// </summary>
    public class HuiLuItemData
    {
        public ItemEntity data;
        public int count;
    }
    
    public class HuiLuItem : LoopScrollCellItemDelegate
    {
        private HuiLuItemComponent component;
        private ItemEntity data;
        private int count;
        private BaseView view;
        
        public HuiLuItem(BaseView view)
        {
            this.view = view;
        }

        public override void OnRefreshCell(GameObject cell, object data)
        {
            // Copies the row's fields rather than keeping the row, so a change to count here
            // reaches the row only when written back, as the picking branch of OnClickInfo does.
            this.data = ((HuiLuItemData)data).data;
            this.count = ((HuiLuItemData)data).count;
            LoadData();
        }

        protected override void OnFingerRelease(object param)
        {
            RefreshData();
        }

        public override void OnCreateCell(GameObject cell)
        {
            component = new HuiLuItemComponent(cell.transform);
            component.di.OnClickEvent = OnClickInfo;
        }

        private void LoadData()
        {
            view.LoadTex2d(UIAssetDefine.AtLoadItem + data.itemBaseDB.icon, component.icon);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(data.quality), component.dii);
            view.LoadTex2d("AtLoad/HuiLu/center_huanguang_1.png", component.fd);
            view.LoadTex2d("AtLoad/HuiLu/bg_xi_zhong.png", component.imagef);
            component.title_Txt.text = data.itemBaseDB.title;
            RefreshData();
        }

        private void RefreshData()
        {
            // A count at or below zero is shown as zero; e.g. count 3 with 5 held gives "3/5".
            if (count > 0)
            {
                component.numTxt.text = $"{count}/{Count}";
            }
            else
            {
                component.numTxt.text = $"0/{Count}";
            }
        }

        /// <summary>
        /// The held amount is read from the bag on every access, so it follows bag changes without
        /// the row being refreshed.
        /// </summary>
        private int Count
        {
            get
            {
                return (int)ManagedSingleton<BagData>.Ins.GetItemNum(data.itemId);
            }
        }

        private void OnClickInfo()
        {
            if (count <= 0)
            {
                if (Count <= 0)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("没有可选择的道具"));
                    return;
                }
                
                // Walks every row of the list: the row at this cell's layoutCellId takes the full
                // held amount and reports a gain worth that item's panaceaCount, while every other
                // picked row reports its removal and drops to zero.
                HuiLuItemData[] datas = GetDatas();
                for (int i = 0; i < datas.Length; i++)
                {
                    if (i == layoutCellId)
                    {
                        datas[i].count = Count;
                        count = datas[i].count;
                        CallInfoChange(HuiLuItem_Click.IsAdd, 0, datas[i].data.itemBaseDB.panaceaCount, datas[i].data);
                        RefreshData();
                        continue;
                    }
                    
                    if (datas[i].count > 0)
                    {
                        CallInfoChange(HuiLuItem_Click.IsRemove, datas[i].count, 0, datas[i].data);
                        datas[i].count = 0;
                    }
                }
            }
            else
            {
                // Unpicking reports the removal of the whole picked amount.
                CallInfoChange(HuiLuItem_Click.IsRemove, count, 0, data);
                count = 0;
                RefreshData();
            }
        }
    }
}

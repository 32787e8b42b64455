/*
 * Draws and handles one cell of the window's left list, whose data is an int: a stone id on the
 * material tab (curTabId 1019) or a level id otherwise. SetData picks RefreshStone or RefreshEquip
 * from the window's curTabId, and each fills the icon, quality frame, name, selection frame and
 * red dot. A click calls back SetChooseMertical with the stone and recipe ids, or SetChooseEquips
 * with the level id.
 */
using AOT;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class CreatEquipPropItem : LoopScrollCellItemDelegate
    {
        private TargeCreatEquipsItemComponent component;
        /// <summary>
        /// Owning window, read for curTabId and EquipsId and called back on click.
        /// </summary>
        CreatEquipMainWindow win;
        /// <summary>
        /// Entry last drawn, sent back to the window by OnClickItem.
        /// </summary>
        private int id;
        int type;
        int idx;
        int creatId;

        public CreatEquipPropItem(CreatEquipMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new TargeCreatEquipsItemComponent(trans);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            // Null data leaves the cell as it was.
            if (data != null)
            {
                if (win.curTabId == 1019)
                {
                    RefreshStone(data);
                }
                else
                {
                    RefreshEquip(data);
                }
            }
        }

        void RefreshEquip(object data)
        {
            var item = ManagedSingleton<CreatEquipData>.Ins.GetEquipsInfo(win.curTabId, (int)data);
            // With no info for this level the cell is left unchanged, including the id a click
            // would send.
            if (item == null)
                return;    
            id = (int)data;
            win.LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.icon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(item.itemBaseDB.quality), component.mTransform.GetComponent<Image>());
            // The label comes from the recipe for slot 5 of this level.
            ManufactureDB minfo = DB.Get<ManufactureDB>(ManagedSingleton<CreatEquipData>.Ins.GetCreatId(win.curTabId, (int)data, 5));
            component.name.text = Lang.Ins.DBGet(minfo.name);
            GameObjectUtil.SetActive(component.mash, false);
            GameObjectUtil.SetActive(component.count, false);
            GameObjectUtil.SetActive(component.select, win.EquipsId == (int)data);
            // Red dots come from HDManager with sub id 1021 or 1022, depending on which TabSort
            // entry the tab matches; on other tabs the dot is left as it was.
            if (win.curTabId == ManagedSingleton<CreatEquipData>.Ins.TabSort[1])
            {
                GameObjectUtil.SetActive(component.hD, HDManager.Ins.GetState(HDManager.GetHDID(122, 1021, id)));
            }
            else if (win.curTabId == ManagedSingleton<CreatEquipData>.Ins.TabSort[2])
            {
                GameObjectUtil.SetActive(component.hD, HDManager.Ins.GetState(HDManager.GetHDID(122, 1022, id)));

            }

        }
        void RefreshStone(object data)
        {
            // Uses the first ManufactureDB whose thirdTypeId is this stone and stores its id, so a
            // click need not search again.
            foreach (var v in DB.GetAll<ManufactureDB>())
            {
                if (v.Value.thirdTypeId == (int)data)
                {
                    id = (int)data;
                    creatId = v.Value.id;
                    var item = ManagedSingleton<CreatEquipData>.Ins.GetMerticalItem(v.Value.id);
                    win.LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.icon.GetComponent<Image>());
                    win.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(item.itemBaseDB.quality), component.mTransform.GetComponent<Image>());
                    component.name.text = Lang.Ins.DBGet(DB.Get<ManufactureDB>(creatId).name);
                    GameObjectUtil.SetActive(component.mash, false);
                    GameObjectUtil.SetActive(component.count, false);
                    GameObjectUtil.SetActive(component.select, win.EquipsId == (int)data);
                    bool isNum = false;
                    // The dot shows with at least one costEquip held and silver for one craft;
                    // specialCost is not checked here.
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(v.Value.costEquip) >= 1 && ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver) >= v.Value.COST_silver)
                    {
                        isNum = true;
                    }
                    GameObjectUtil.SetActive(component.hD, isNum);
                    return;
                }
            }
        }

        void OnClickItem()
        {
            if (win.curTabId == 1019)
            {
                win.SetChooseMertical(id, creatId);
            }
            else
            {
                win.SetChooseEquips(id);
            }
        }

    }
}

/*
 * Fills one cell of a looping scroll list with an equipment item's frame, icon, quality corner
 * text, level, forge level and equipped marker. Initialize caches the child widgets and gets
 * DungeonEquipPopWindow from WindowManager, and that window supplies both texture loading and the
 * FightTeamId used for the equipped check. SetData stores the EquipInfo and calls Refresh.
 * OnRegister hooks Refresh to the put-on and take-off events so the marker follows changes, and
 * OnSelectedChanged toggles the selection frame.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonEquipItem : LoopScrollCellItemDelegate
    {
        private Image Bg;//背景
        private Image Icon;//图标
        private Image SelectedIma;//选中遮罩
        private GameObject UpIma;//上阵UI
        private Text strongTxt;

        public Text lvTxt;

        public Text quaTxt;
        public EquipInfo Equip { get; private set; }

        private DungeonEquipPopWindow win;
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Bg = transform.GetComponent<Image>();//背景
            Icon = transform.Find("Icon").GetComponent<Image>();//图标
            SelectedIma = transform.Find("SelectedIma").GetComponent<Image>();//选中框
            UpIma = transform.Find("UpIma").gameObject;//装备上阵标志
            strongTxt = transform.Find("Strong/StrongTxt").GetComponent<Text>();//锻造等级
            lvTxt = transform.Find("LvGrp/LvTxt").GetComponent<Text>();//等级
            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();//品质角标

            // The window is fetched once per cell, so Refresh always uses the window instance that
            // existed when the cell was initialized.
            win = Singleton<WindowManager>.Ins.Get<DungeonEquipPopWindow>();
        }

        public override void SetData(object data)
        {
            // `as` yields null for data that is not an EquipInfo, and Refresh then dereferences
            // Equip.db, so data must be an EquipInfo.
            Equip = data as EquipInfo;
            Refresh();
        }



        public override void OnRegister()
        {
            base.OnRegister();
            Event.EventModule.Ins.WatchEvent(EventId.Equip_PutOn_OK, Refresh);
            Event.EventModule.Ins.WatchEvent(EventId.Equip_TakeOff_OK, Refresh);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Equip_PutOn_OK, Refresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Equip_TakeOff_OK, Refresh);
        }


        public void Refresh()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Equip.db.quality), Bg);//边框背景
            win.LoadTex2d(UIAssetDefine.AtLoadItem + Equip.db.icon, Icon);//图标
            quaTxt.text = UIConfigure.NumToSprite(Equip.db.jieLevel, Equip.db.quality);//品质角标
            lvTxt.text = string.Format("{0}", Equip.lv);

            // The item counts as equipped only when the team's equipment collection contains this
            // EquipInfo under its equality.
            if (ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(win.FightTeamId).Contains(Equip))// 装备已上阵
            {
                GameObjectUtil.SetActive(UpIma, true);
            }
            else // 装备未上阵
            {
                GameObjectUtil.SetActive(UpIma, false);
            }
            // 锻造等级
            if (Equip.strength == 0) // 尚未锻造
            {
                strongTxt.text = "-";
            }
            else
            {
                strongTxt.text = "+" + Equip.strength.ToString();
            }
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            if (IsSelected)
            {
                GameObjectUtil.SetActive(SelectedIma.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(SelectedIma.gameObject, false);
            }
        }
    }
}

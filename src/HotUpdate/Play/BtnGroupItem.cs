/*
 * Renders one entry of a looping scroll list of conquest menu buttons and routes its click.
 * Initialize binds the icon, text and button children of the cell, and SetData then fills them
 * from a BtnInfo. The click handler reads that stored BtnInfo, so SetData must run before the
 * button can be clicked.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BtnGroupItem : LoopScrollCellItemDelegate
    {
        private Transform         transform;
        private Text              txt;
        private BtnInfo           saleData;
        private S3Button          buyBtn;
        private Image             icon;
        private LoopScrollCellList cellGroup;
        private ConquerMainWindow win;
        public BtnGroupItem(ConquerMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            icon           = transform.Find("ActiviIcon").GetComponent<Image>();
            txt            = transform.Find("DesTxt").GetComponent<Text>();
            buyBtn         = transform.Find("CellIcon").GetComponent<S3Button>();
            buyBtn.OnClickEvent = OnClickBtn;
        }

        private void OnClickBtn()
        {
            // Button id 1 goes through the team dungeon entry and opens ConquerFight from its
            // callback; every other id opens the battle record view.
            if (saleData.id == 1)
            {
                TeamData.Ins.EnterDungeonChestHasTeam(
                    () => { WindowManager.Ins.Open<ConquerFight>(); });
            }
            else
            {
                WindowManager.Ins.Open<ConquerRecordView>();
            }
        }

        public override void SetData(object data)
        {
            saleData = data as BtnInfo;
            txt.text  = Lang.Ins.Get(saleData.name);
            win.LoadTex2d(UIAssetDefine.AtLoadConquer + saleData.icon, icon);
        }
    }
}

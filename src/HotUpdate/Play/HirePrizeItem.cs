/*
 * Fills one reused cell of a looping scroll list with a prize row. The data is a string of two
 * '='-separated numbers: a PrizeDB id and the odds. The row shows the first item entry, or the
 * first currency entry when ItemStruct is null. It displays that entry's icon, quality frame,
 * amount, the prize name and the odds, and the highlight background appears only on cell 0.
 */
using System.Linq;
using AOT;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine.UI;
using UnityEngine;
namespace HotUpdate.Play
{
    public class HirePrizeItem : LoopScrollCellItemDelegate
    {
        private Image bgOn;
        private Image prizeIcon;
        private Image prizeBg;
        private Text name;
        private Text prizeNum;
        private Text odds;
        private int prizeId;
        private BaseView view;

        public HirePrizeItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bgOn = transform.Find("BgOn").GetComponent<Image>();
            prizeBg = transform.Find("Prize").GetComponent<Image>();
            prizeIcon = transform.Find("Prize/PrizeIcon").GetComponent<Image>();
            name = transform.Find("NameTxt").GetComponent<Text>();
            prizeNum = transform.Find("Prize/PrizeNum").GetComponent<Text>();
            odds = transform.Find("OddsTxt").GetComponent<Text>();
        }

        /// <summary>
        /// The odds are in hundredths of a percent, so "…=2550" becomes "25.5%". A missing prize
        /// logs an error and returns, and the reused cell keeps whatever it showed before.
        /// </summary>
        public override void SetData(object data)
        {
            var m = (data as string).ToIntArr('=');
            var db = DB.Get<PrizeDB>(m[0]);
            if (db == null)
            {
                LogUtil.LogError($"奖励id={m[0]}不存在");
                return;
            }
            ItemBaseDB itemDB;
            if (db.ItemStruct != null)
            {
                itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(db.ItemStruct.First().Key);
                prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(db.ItemStruct.First().Key, db.ItemStruct.First().Value);
            }
            else
            {
                itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(db.CurrencyStruct1.First().Key);
                prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(db.CurrencyStruct1.First().Key, db.CurrencyStruct1.First().Value);
            }
            this.view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, prizeIcon);
            this.view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), prizeBg);
            name.text = Lang.Ins.DBGet(db.name);
            odds.text = string.Format("{0}%", m[1] / 100f);
            bgOn.SetActive(CellIdx == 0);
        }
    }
}

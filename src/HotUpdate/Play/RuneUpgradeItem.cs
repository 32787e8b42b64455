/*
 * Fills one row of the upgrade result list from a RuneInfo: icon, quality frame, name, current
 * level, the level before the batch, and attempts against successes.
 */
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RuneUpgradeItem : LoopScrollCellItemDelegate
    {
        private Image iconBg;
        private Image icon;
        private Text desTxt;
        private Text nameTxt;
        private Text lvTxt;
        private Text fromLv;

        private Text toLv;
        
        private RuneUpgradeWindow win;

        public override void Initialize( LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            iconBg = transform.Find("Icon").GetComponent<Image>();
            icon = transform.Find("Icon/IconIma").GetComponent<Image>();
            desTxt = transform.Find("DesTxt").GetComponent<Text>();
            nameTxt = transform.Find("NameTxt").GetComponent<Text>();
            lvTxt = transform.Find("Icon/Lv/LvTxt").GetComponent<Text>();
            
            fromLv = transform.Find("UpGrp/FromLv").GetComponent<Text>();
            toLv = transform.Find("UpGrp/ToLv").GetComponent<Text>();
            
            win = WindowManager.Ins.Get<RuneUpgradeWindow>();
        }

        
        public override void SetData(object data)
        {
            base.SetData(data);
            RuneInfo her = data as RuneInfo;
            // The images are skipped when no RuneUpgradeWindow is found.
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + her.db.icon, icon);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(her.db.quality), iconBg);
            nameTxt.text = Lang.Ins.DBGet(her.db.name)??"";

            // Shows MAX only when the level exactly equals maxLevel.
            var lvTxt2 = her.level == her.db.maxLevel ? "MAX" : her.level.ToString();
            lvTxt.text = lvTxt2 ?? "";
            toLv.text = $"LV.{her.level}";
            var allCount = her.UpgradeCountCache;
            var succCount = her.SuccCountCache;
            // The starting level is derived from successes: level 7 with 3 successes shows LV.4
            // going to LV.7.
            fromLv.text = "LV." + (her.level-succCount).ToString();
            desTxt.text = string.Format(Lang.Ins.Get("升级{0}次，成功{1}次"), allCount, succCount);  
        }
    }
}

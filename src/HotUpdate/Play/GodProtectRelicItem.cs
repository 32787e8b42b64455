/*
 * Fills one row of a relic list for a god-protect entry and handles that row's upgrade button.
 * SetData takes the entry type and a relic position and reads the entry from GodProtectAbsData.
 * While the entry is inactive, it swaps in a relic record fetched straight from the DB, so a
 * preview is still shown with the button greyed. The upgrade click rechecks the stored entry and
 * position against active state, max level and item stock before sending RelicUpgrade. Initialize
 * must run before SetData, because it creates the component that SetData writes to.
 */
using System.Linq;
using System.Text;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodProtectRelicItem : LoopListViewItem2Delegate
    {
        private GodProtectRelicItemComponent component;
        private GodProtectRelicWindow win;
        private GodProtectInfo info;
        private int position;
        public GodProtectRelicItem(GodProtectRelicWindow window)
        {
            win = window;
        }
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);

            component = new GodProtectRelicItemComponent(transform);
            // The button label is set once here because it does not depend on row data.
            component.upgrade_Txt.text = AOT.Singleton<Lang>.Ins.Get("升级");
            component.upgrade_Btn.OnClickEvent = OnClickUpgradeBtn;
        }


        public void SetData(int type, int pos)
        {
            info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(type);
            position = pos;
            // Record for the relic's current state; it is replaced below when the entry is
            // inactive.
            GodProtectRelicDB db = info.GetRelicDB(pos);
            if (!info.IsActive)
            {
                // The key is built from the entry id, the position and 1.
                db = DB.Get<GodProtectRelicDB>(DBId.GetId(info.Id, pos, 1));
            }
               

            component.name_Txt.text = AOT.Singleton<Lang>.Ins.DBGet(db.name);
            component.lev_Txt.text = db.level.ToString();
            component.des_Txt.text = GetAttrDes(db);
            component.rateTip_Txt.text = string.Format( AOT.Singleton<Lang>.Ins.Get("升级成功概率： {0}"), db.successRate.ToString()) + "%";
            win.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.icon_Ima);
            var itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.RelicCostId);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.upgradeCost_Ima);
            // Active entries show the live upgrade cost; inactive ones show the first cost value
            // of the preview record, e.g. a record whose first cost pair holds 5 shows 5.
            if(info.IsActive)
            {
                component.upgrade_Btn.SetDefault();
                component.upgradeCost_Txt.text = info.GetRelicUpgradeCostNum(pos).ToString();
            }
            else
            {
                component.upgrade_Btn.SetGray(true);
                component.upgradeCost_Txt.text = db.COST_ItemStruct.First().Value.ToString();
            }
          
            // At max level the cost, button and rate tip are hidden, and only the full-level image
            // shows.
            bool full = info.IsMaxRelicLevel(pos);
            GameObjectUtil.SetActive(component.fullLevel_Ima, full);
            GameObjectUtil.SetActive(component.upgradeCost, !full);
            GameObjectUtil.SetActive(component.upgrade_Btn, !full);
            GameObjectUtil.SetActive(component.rateTip, !full);
        }

        /// <summary>
        /// Builds one line per attribute, joined by newlines; a pair whose value is not above zero
        /// still adds its separator, which leaves a blank line.
        /// </summary>
        public string GetAttrDes(GodProtectRelicDB db)
        {
            StringBuilder str = new StringBuilder();
            bool first = true;
            foreach (var pair in db.ATTR_AttributeStruct)
            {
                if (!first)
                {
                    str.Append('\n');
                }

                first = false;
                if (pair.Value > 0)
                {
                    str.Append(AttrUtils.GetAttrName(pair.Key));
                    str.Append(AttrUtils.GetAttrValueStr(pair.Key, pair.Value));
                }
            }

            return str.ToString();
        }

        /// <summary>
        /// The checks run in order: no data, inactive, max level, then item stock with a message
        /// template. The request is sent only when all of them pass.
        /// </summary>
        private void OnClickUpgradeBtn()
        {
            if (info == null)
            {
                return;
            }
            if(!info.IsActive)
            {
                TipsUtils.OpenTips("神佑尚未解锁，无法升级");
                return;
            }

            if (info.IsMaxRelicLevel(position))
            {
                TipsUtils.OpenTips("当前遗物等级已满级，无需升级");
                return;
            }
            if (!TipsUtils.CheckItemEnough(info.RelicCostId, info.GetRelicUpgradeCostNum(position), true, AOT.Singleton<Lang>.Ins.Get("{0}不足，无法升级")))
            {
                return;
            }
            
            BaseRequester<GodProtectRequester>.Ins.RelicUpgrade(info.Id, position);

        }


    }

}

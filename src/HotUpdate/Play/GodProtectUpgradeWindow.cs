/*
 * A popup that shows one god protect's current skill and the text for its next level.
 * GodProtectWindow opens it with a GodProtectInfo as the data. SwitchView fills the title, level,
 * head image and both descriptions from the info's skill DB and next-level skill DB. A black mask
 * is shown while the popup is open and closes the popup when clicked.
 */
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using SuperScrollView;
using Spine;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 神佑升级界面
    /// </summary>
    public class GodProtectUpgradeWindow : DoWindow//界面
    {
        private GodProtectUpgradePanelComponent component;

        public GodProtectUpgradeWindow()
        {
            LoadViewPrefab("GodProtect/GodProtectUpgradePanel.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The bg image's rectangle is registered as this popup's PopArea.
            areas.Add(AreaType.PopArea, component.bg.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodProtectUpgradePanelComponent(this.Transform);

            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The mask is turned on here and off in OnHide before the base hide, so it only covers
            // the screen while the popup is showing.
            GameObjectUtil.SetActive(component.blackMask, true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // If the data is null, is not a GodProtectInfo, or has no skill DB, nothing is written
            // and the text from the last showing stays.
            if (data != null)
            {
                var info = data as GodProtectInfo;
                if (info == null)
                {
                    return;
                }
                var db = info.GodProtectSkillDB;
                if (db == null)
                {
                    return;
                }
                component.title_Txt.text = Lang.Ins.DBGet(db.name);
                component.lv_Txt.text = db.level.ToString();
                // The head icon path is the god protect asset prefix joined with the DB's headIcon
                // name.
                LoadTex2d(UIAssetDefine.AtLoadGodProtect + info.GodProtectDB.headIcon, component.godHead_Ima);
                component.des_Txt.text = TipsUtils.DescribeChange(db.descId, db.describeParam);

                var nextDB = info.NextGodProtectSkillDB;
                // When there is no next-level DB, the current level is shown instead; for example
                // level 5 shows "LV.5". The next description then becomes the max-level text.
                component.nextLv_Txt.text = nextDB != null ? string.Format("LV.{0}", nextDB.level) : string.Format("LV.{0}", db.level);
                component.nextDes_Txt.text = nextDB != null ? Lang.Ins.DBGet(db.upSkillDesc, db.upSkillDescParam) : Lang.Ins.Get("已满级");
            }
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.blackMask, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        //绑定按钮事件
        private void BindBtn()
        {
            component.closeBtn.OnClickEvent = Close;
            // Both the close button and the black mask close the popup.
            component.blackMask.OnClickEvent = Close;
        }
    }
}

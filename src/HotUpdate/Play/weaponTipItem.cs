/*
 * Fills one equipment tip panel inside a ContrastTipsWindows. SetData shows a preview of the
 * window's equip at level 1 with no strength, while SetGetData shows the window's oldequip as worn
 * and hides the panel when there is none. Both paths set the frame, icon, name and level, then
 * rebuild the attribute rows and hide the add widget. Attribute rows are pooled across calls, and
 * clear destroys their objects.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class weaponTipItem
    {
        private Transform transform;
        private WeaponTIpsComponent component;
        private ContrastTipsWindows win;
        private EquipInfo equipInfo;
        private List<AttrInfoItem> attrItems = new List<AttrInfoItem>();

        public weaponTipItem()
        {
        }

        /// <summary>
        /// Wraps the panel's widgets and sets the fixed label texts once.
        /// </summary>
        public weaponTipItem(Transform transform)
        {
            component = new WeaponTIpsComponent(transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            component.getUp_txt.text = Lang.Ins.Get("已穿戴");
            component.fightTxt.text = Lang.Ins.Get("穿戴效果");
            component.growthTxt.text = Lang.Ins.Get("拥有效果");
        }

        public void SetData(ContrastTipsWindows win)
        {
            this.win = win;
            // A fresh EquipInfo with only db taken from the equip, so the shown stats are level 1,
            // strength 0 values rather than the owned item's.
            equipInfo = new EquipInfo();
            equipInfo.db = win.equip.db;
            equipInfo.lv = 1;
            equipInfo.strength = 0;
            GameObjectUtil.SetActive(component.getUp, false);
            GameObjectUtil.SetActive(component.upIcon, true);
            LoadBgImg();
            RefreshWeaponInfo();
            RefreshAttrGroup();
            component.addName_Txt.text = Lang.Ins.Get("预计战力加成");
            SetAdd();
        }

        public void SetGetData(ContrastTipsWindows win)
        {
            this.win = win;
            // The window's object is used directly rather than a new EquipInfo.
            equipInfo = win.oldequip;
            if (equipInfo == null)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.upIcon, false);
            GameObjectUtil.SetActive(component.getUp, true);
            LoadBgImg();
            RefreshWeaponInfo();
            RefreshAttrGroup();
            component.addName_Txt.text = Lang.Ins.Get("战力加成");
            SetAdd();
        }

        private void SetAdd()
        {
            GameObjectUtil.SetActive(component.add.gameObject, false);
        }

        /// <summary>
        /// Qualities 0 to 9 each choose a frame image, loaded from the tips path onto the panel
        /// root's Image.
        /// </summary>
        private void LoadBgImg()
        {
            string picname = null;
            switch (equipInfo.db.quality)
            {
                case 0:
                    picname = "framebg_tips_bai.png";
                    break;
                case 1:
                    picname = "framebg_tips_lv.png";
                    break;
                case 2:
                    picname = "framebg_tips_lan.png";
                    break;
                case 3:
                    picname = "framebg_tips_zi.png";
                    break;
                case 4:
                    picname = "framebg_tips_cheng.png";
                    break;
                case 5:
                    picname = "framebg_tips_hong.png";
                    break;
                case 6:
                    picname = "framebg_tips_jing.png";
                    break;
                case 7:
                    picname = "framebg_tips_qing.png";
                    break;
                case 8:
                    picname = "framebg_tips_feng.png";
                    break;
                case 9:
                    picname = "framebg_tips_cai.png";
                    break;
            }
            win.LoadTex2d(UIAssetDefine.AtLoadTips + picname, component.mTransform.GetComponent<Image>());
        }

        private void RefreshWeaponInfo()
        {
            // Quality picks both the square icon frame here and the name colour below.
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(equipInfo.db.quality), component.itemBg_Ima);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + equipInfo.db.icon, component.itemIcon_ima);
            component.qua_Txt.text = UIConfigure.NumToSprite(equipInfo.db.jieLevel, equipInfo.db.quality);
            component.lv_Txt.text = equipInfo.lv.ToString();
            // The element icon shows only when race is not 0.
            GameObjectUtil.SetActive(component.ele_Ima, equipInfo.db.race != 0);
            if (equipInfo.db.race != 0)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + DB.Get<RaceDB>(equipInfo.db.race).icon, component.ele_Ima);
            }
            component.name_Txt.text = $"<color=#{UIConfigure.GetQualityColor(equipInfo.db.quality)}>{Lang.Ins.DBGet(equipInfo.db.name)}</color>";
            // Strength 0 hides the star group; otherwise e.g. strength 3 shows "+3". SetData
            // always takes the hidden branch.
            if (equipInfo.strength == 0)
            {
                GameObjectUtil.SetActive(component.starGrp.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.starGrp.gameObject, true);
                component.star_Txt.text = "+" + equipInfo.strength.ToString();
            }
            component.type_txt.text = win.GetTypeString(ItemType.AddEquipItem);
        }

        /// <summary>
        /// Hides all pooled rows, then fills fight attributes first and growth attributes after
        /// with one running index; e.g. 3 fight and 2 growth use rows 0 to 2 under fightAttr and 3
        /// to 4 under growthAttr. New rows are created under fightAttr and then placed by
        /// SetParent, so a row can move between groups across calls.
        /// </summary>
        private void RefreshAttrGroup()
        {
            foreach (AttrInfoItem item in attrItems)
            {
                item.SetActive(false);
            }
            Dictionary<int, BigInt> dictionary = ManagedSingleton<EquipData>.Ins.GetFightAttrValue(equipInfo);
            Dictionary<int, BigInt> dictGrow = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(equipInfo);
            int num = 0;
            for (int i = 0; i < dictionary.Count; i++)
            {
                if (attrItems.Count < num + 1)
                {
                    GameObject go = Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(go.transform));
                }
                attrItems[num].SetParent(component.fightAttr.transform);
                attrItems[num].SetActive(isActive: true);
                attrItems[num].SetData(dictionary.ElementAt(i).Key, dictionary.ElementAt(i).Value);
                num++;
            }
            for (int j = 0; j < dictGrow.Count; j++)
            {
                if (attrItems.Count < num + 1)
                {
                    GameObject go2 = Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(go2.transform));
                }
                attrItems[num].SetParent(component.growthAttr.transform);
                attrItems[num].SetActive(isActive: true);
                attrItems[num].SetData(dictGrow.ElementAt(j).Key, dictGrow.ElementAt(j).Value);
                num++;
            }
            // Forces the layout to recompute now so the panel's size matches the new row count in
            // this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.attrInfo.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Destroys the game object of each non-null row.
        /// </summary>
        public void clear()
        {
            for (int i = 0; i < attrItems.Count; i++)
            {
                if (attrItems[i] != null)
                {
                    Object.Destroy(attrItems[i]._transform.gameObject);
                }
            }
        }
    }
}

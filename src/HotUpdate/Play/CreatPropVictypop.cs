/*
 * Popup that announces a newly obtained item. SwitchView stores the ItemEntity and draws its icon,
 * quality frame and name, plus its tier for equipment or its count for other items. Clicking the
 * item opens the equipment tip or the common item pop. When the popup hides, equipment that is not
 * in the RoleEquip stash, and whose idx is not -1, is shown again in a NewEquipTipWindow.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using HotUpdate.UI;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CreatPropVictypop : DoWindow
    {
        CreatGetPropPopComponent component;

        private ItemEntity item;
        public CreatPropVictypop()
        {
            this.LoadViewPrefab("AwakenEquip/CreatGetPropPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                item = data as ItemEntity;
                // Draw runs only when data is given, so a null argument keeps the previous item
                // and display.
                Draw();
            }
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new CreatGetPropPopComponent(Transform);

            component.mark.OnClickEvent=Close;
            component.equip.OnClickEvent=OnTipShow;
        }

        protected override void OnHide()
        {
            base.OnHide();
            if (item != null && item.itemType == ItemType.Equip && item.idx != -1&&
                item.stashType!=StashType.RoleEquip)
            {
                //拷贝一份弹窗使用
                var copiedItem = item.CopyFrom();
                copiedItem.stashType = StashType.Bag;
                if (copiedItem != null)
                    Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI,
                        new NewEquipTipWindow.Data() { itemData = copiedItem });
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Singleton<Lang>.Ins.Get("恭喜获得新装备");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        void Draw()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem+this.item.itemBaseDB.icon, component.icon);
            //品质
            LoadTex2d(UIAssetDefine.AtLoadCommon
                          + UIConfigure.GetQuaSquareImg(this.item.quality), component.equip.GetComponent<Image>());
            // Equipment shows its tier and the new-equipment title. Other items show their count
            // and the new-item title, which replaces the title set in OnFixedLanguage.
            if (this.item.itemType == ItemType.Equip)
            {
                component.jie.text = string.Format(Singleton<Lang>.Ins.Get("{0}阶"), (item.itemBaseDB as AwakenEquipDB).jieLevel);
                component.title.text = Singleton<Lang>.Ins.Get("恭喜获得新装备");
            }
            else
            {
                component.jie.text = item.count.ToString();
                 component.title.text = Singleton<Lang>.Ins.Get("恭喜获得新道具");
            }
            component.name.text = this.item.itemName;
        }

        void OnTipShow()
        {
            // Equipment opens a NewEquipTipWindow for the item itself, while other items open the
            // common pop by item id.
            if (item.itemType == ItemType.Equip)
            {
                var data = new NewEquipTipWindow.Data() { itemData = this.item};
                Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, data);
            }
            else
            {
                TipsUtils.OpenCommonItemPop(item.itemId);
            }
        }
    }
}

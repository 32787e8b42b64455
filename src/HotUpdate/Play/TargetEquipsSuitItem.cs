/*
 * Draws one cell of the suit list and forwards clicks to the owning window. SetData resolves the
 * suit's EquipSuitAchievementDB from the cell's int id, loads its icon, quality background and
 * name, shows how many of 8 slots are lit, parses its childs string into item ids and marks the
 * cell selected when the window's EquipsId matches. SetHD then uses those ids, the worn equipment
 * and the suit's SuitData entry to decide whether the cell's HD marker shows.
 */
using AOT;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TargetEquipsSuitItem : LoopScrollCellItemDelegate
    {
        TargeCreatEquipsItemComponent component;
        TargetEquipSuitMainWindow win;
        int id;
        int type;
        int idx;
        bool isSelec;
        EquipSuitAchievementDB itemData;

        /// <summary>
        /// Item ids from the suit's childs string, cleared and refilled on each SetData so a reused
        /// cell holds only its current suit.
        /// </summary>
        List<int> equipids = new List<int>();
        public TargetEquipsSuitItem(TargetEquipSuitMainWindow win)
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
            // Null data leaves the cell showing its previous suit.
            if (data == null) return;
            itemData = ManagedSingleton<ActivationEquipSuitData>.Ins.GetEquipsInfo((int)data);
            id = (int)data;

            win.LoadTex2d(UIAssetDefine.AtLoadItem + this.itemData.icon, this.component.icon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(this.itemData.quality), this.component.mTransform.GetComponent<Image>());
            this.component.name.text = Singleton<Lang>.Ins.DBGet(this.itemData.name);

            int count = ManagedSingleton<ActivationEquipSuitData>.Ins.GetSuitActiveCount((int)data);
            // A count of 8 or more shows green "8/8" with the mask hidden; lower counts show white
            // "count/8" with the mask shown.
            if (count >= 8)
            {
                GameObjectUtil.SetActive(component.mash, false);
                this.component.count.text = "<color=#46D750>8/8</color>";
            }
            else
            {
                GameObjectUtil.SetActive(component.mash, true);
                GameObjectUtil.SetActive(component.count, true);
                this.component.count.text = string.Format("<color=#ffffff>{0}/8</color>", count);
            }

            equipids.Clear();
            // childs is split on '=' only, e.g. "11=12=13" gives ids 11, 12 and 13 in that order.
            var group = itemData.childs.Split('=');
            for (int i = 0; i < group.Length; i++)
            {
                equipids.Add(group[i].ToInt());
            }

            GameObjectUtil.SetActive(component.select, win.EquipsId == (int)data);
            SetHD();
        }

        public void SetHD()
        {
            bool hd = false;
            // Only the first listed id's jieLevel is compared below, so equipids must be
            // non-empty.
            var awakenEquipDB = DB.Get<AwakenEquipDB>(equipids[0]);
            for (int i = 0; i < 8; i++)
            {
                var wearItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(i);

                if (wearItem != null && ManagedSingleton<ActivationEquipSuitData>.Ins.IsContain(wearItem.itemId))
                {
                    // A slot counts as unlit when the suit group has no SuitData entry, its status
                    // array is too short to reach slot i, or status[i] is not 1.
                    if (!ManagedSingleton<ActivationEquipSuitData>.Ins.SuitData.ContainsKey(itemData.group) ||
                        ManagedSingleton<ActivationEquipSuitData>.Ins.SuitData[itemData.group].status.Length <= i || ManagedSingleton<ActivationEquipSuitData>.Ins.SuitData[itemData.group].status[i] != 1)
                    {
                        // The marker shows as soon as one worn, contained item in an unlit slot
                        // meets the suit's quality and the first item's jieLevel; for example
                        // quality 4 and jieLevel 2 against a worn item of quality 5 and jieLevel 2
                        // qualifies.
                        if (itemData.quality <= wearItem.quality && awakenEquipDB.jieLevel <= (wearItem.itemBaseDB as AwakenEquipDB).jieLevel)
                        {
                            hd = true;
                            break;
                        }
                    }
                }
            }

            GameObjectUtil.SetActive(component.hD, hd);
        }

        private void OnClickItem()
        {
            win.SetChooseEquips(id);
        }
    }
}

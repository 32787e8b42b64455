/*
 * Lays out one row of up to six equipment slots inside a scrolling list and records which
 * equipment ids the row holds. Initialize takes the showing EquipWindow's slot template, and
 * SetData clones it once per new index, places each clone, and reuses the clones on later calls.
 * HasEquipInfo answers from the equipIds array filled by SetData, and SetItemSelect forwards to a
 * slot's own selection. OnClear clears and unregisters every slot created so far.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class EquipGroupItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Grows only; slot i is created the first time a row has an entry at index i and is reused
        /// for every later row bound to this cell.
        /// </summary>
        private List<EquipItem> equipItems = new List<EquipItem>();
        private GameObject equipItem;
        /// <summary>
        /// Fixed at six, so SetData needs a list of at most six entries; 0 marks an empty or null
        /// slot.
        /// </summary>
        private int[] equipIds = new int[6];
        private EquipWindow win;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            win = Singleton<WindowManager>.Ins.GetShowed<EquipWindow>();
            equipItem = win.GetEquipItem();
        }

        public override void OnClear()
        {
            base.OnClear();
            for (var i = 0; i < equipItems.Count; i++)
            {
                equipItems[i].OnClear();
                equipItems[i].OnUnRegister();
            }
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            var equipInfo = data as List<EquipInfo>;
            System.Array.Clear(equipIds, 0, equipIds.Length);
            for (var i = 0; i < equipInfo.Count; i++)
            {
                if (equipItems.Count - 1 < i)
                {
                    // The first three slots sit at x = 56, 177, 298 and the next three at 435,
                    // 556, 677, leaving a wider gap between the two halves.
                    var x = i < 3 ? (56 + 121 * i) : (435 + 121 * (i - 3));
                    var go = Object.Instantiate(equipItem, Transform);
                    var trs = go.GetComponent<RectTransform>();
                    trs.anchoredPosition = new Vector2(x, 0);
                    equipItems.Add(new EquipItem(go.transform));
                }

                // A null entry records id 0, so HasEquipInfo(0) is true for any row with a null
                // entry or fewer than six entries.
                equipIds[i] = equipInfo[i] == null ? 0 : equipInfo[i].db.id;
                equipItems[i].SetData(equipInfo[i]);
                // Registration follows SetData because EquipItem.OnRegister reads the bound info
                // to choose its events and HD id.
                equipItems[i].OnRegister();
            }
        }

        public void SetItemSelect(int idx)
        {
            equipItems[idx].SetSelect();
        }

        public bool HasEquipInfo(int equipId)
        {
            for (var i = 0; i < equipIds.Length; i++)
            {
                if (equipIds[i] == equipId)
                    return true;
            }

            return false;
        }
    }
}

/*
 * Tracks equipment wash state: a free wash count, an item to jump to, and per-equipment lists of
 * signed attribute lock entries. Because Clean sets the dictionary to null, CheckLockState needs
 * Initialize to have run since the last Clean.
 */
using System.Collections.Generic;
using UnityEngine;
using AOT;
using Proto;

namespace HotUpdate.Play
{
    public class EquipWashData : DataSingleton<EquipWashData>
    {
        /// <summary>
        /// Keyed by equipment idx. Each entry stores an attribute index a as a+1 or -(a+1), so that
        /// attribute 0 still has distinct positive and negative forms.
        /// </summary>
        private Dictionary<int, List<int>> washLockDict;
        public ItemEntity EquipWashJumpItem { get; set; }
        public int WashFreeCount { get; set; }
        public override void Initialize()
        {
            base.Initialize();
            washLockDict = new Dictionary<int, List<int>>();
        }

        public override void Clean()
        {
            base.Clean();
            WashFreeCount = 0;
            washLockDict = null;
            EquipWashJumpItem = null;
        }

        /// <summary>
        /// For attr_idx 2, an entry of 3 returns 1 and an entry of -3 returns -1. The first
        /// matching entry in the list decides the result. An unknown idx, or no match, returns 0.
        /// </summary>
        public int CheckLockState(int idx, int attr_idx)
        {
            List<int> list;
            if (washLockDict.TryGetValue(idx, out list))
            {
                int index = 0;
                for (int i = 0, max = list.Count; i < max; i++)
                {
                    index = list[i];
                    if (index == attr_idx + 1)
                    {
                        return 1;
                    }

                    if (index == -attr_idx - 1)
                    {
                        return -1;
                    }
                }
            }

            return 0;
        }
    }
}

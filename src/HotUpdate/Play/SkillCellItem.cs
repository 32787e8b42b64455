/*
 * Groups a row's GameObject, its starting row index and its master-skill items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SkillCellItem
    {
        public int rowIndex;    // 列表中的几行开始
        public GameObject cellObj;
        public List<SkillMasterItem> items;
    }
}

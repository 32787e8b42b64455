/*
 * Holds one equipment entry's state next to its table row: level, strength, cost figures, cell,
 * and where it is worn.
 */
using System.Collections.Generic;
using System;

namespace HotUpdate.Play
{
    public class EquipInfo
    {
        public int lv;//等级
        public int strength;//强化
        public int upgradeCostId;
        public int upgradeCostNum;
        public int maxUpgradeCostNum;
        public int strengthCostId;
        public int strengthCostNum;
        public int strengthParam;
        public int cell;
        public bool isPutOn;
        public List<int> teams = new List<int>();
        public EquipDB db;
        /// <summary>
        /// Team equipment (equipType 0) is worn per team through the teams list; other types use
        /// the single isPutOn flag.
        /// </summary>
        public bool IsPutOn(int teamId)
        {
            if (db.equipType == 0)
            {
                return teams.Contains(teamId);
            }
            else
            {
                return isPutOn;
            }
        }
    }
}

/*
 * Tracks one fetter group for a set of magic weapons: its level rows, the weapons it covers, and
 * per-level activation and reward-claimed flags. InitStatus must run first. It builds both flag
 * lists with LevelDB.Count + 1 entries, indexed by fetter level, with index 0 before the first
 * level. UpdateStatus overwrites the flags from incoming lists and moves CurIndex to the first
 * unclaimed level. CheckActiveStatus recomputes activation from the weapons' own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 玩家光 神器绊印信息
    /// </summary>
    public class MagicWeaponFetterInfo
    {
        //组别
        public int Group { get; set; }
        public string FetterName { get; set; }
        public List<MagicWeaponFetterDB> LevelDB { get; set; }
        public List<MagicWeaponInfo> MagicWeaponInfoList { get; set; }
        public List<bool> ActiveStatus { get; set; }
        public List<bool> PrizeStatus { get; set; }
        public long HDID { get; set; }

        /// <summary>
        /// Starts at 1. The setter clamps into 0..LevelDB.Count, so LevelDB must be set before any
        /// assignment; with 3 levels, setting 5 stores 3.
        /// </summary>
        private int curIndex = 1;
        public int CurIndex
        {
            get
            {
                return curIndex;
            }
            set
            {
                curIndex = Mathf.Clamp(value, 0, LevelDB.Count);
            }
        }
        
        //玩家从后端获取到信息后检查激活状态
        public void CheckActiveStatus()
        {
            // Level i+1 is judged from row i. activeType 1 needs every weapon active, and any
            // other type needs every ResonanceLevel to be at least activeParam. The loop stops at
            // the first unmet level: with levels 1 and 2 met and 3 unmet, flags 1 and 2 become
            // true, 3 becomes false and 4 keeps its old value.
            for (int i = 0; i < LevelDB.Count; i++)
            {
                MagicWeaponFetterDB db = LevelDB[i];
                if (db.activeType == 1)
                {
                    //需全部神器已激活
                    List<MagicWeaponInfo> valid = MagicWeaponInfoList.Where(x => x.IsActive == false).ToList();
                    if (valid.Count > 0)
                    {
                        ActiveStatus[i + 1] = false;
                        break;
                    }

                    ActiveStatus[i + 1] = true;
                }
                else
                {
                    //需全部神器共鸣等级达到参数
                    List<MagicWeaponInfo> valid = MagicWeaponInfoList.Where(x => x.ResonanceLevel < db.activeParam).ToList();
                    if (valid.Count > 0)
                    {
                        ActiveStatus[i + 1] = false;
                        break;
                    }
                    ActiveStatus[i + 1] = true;
                }
            }
        }

        /// <summary>
        /// Copies incoming flags index by index while the existing list lengths stay fixed. Extra
        /// incoming entries are dropped and missing ones keep their old value. PrizeStatus is
        /// indexed with the same i, so it must be at least as long as ActiveStatus.
        /// </summary>
        public void UpdateStatus(List<bool> _activeStatus, List<bool> _prizeStatus)
        {
            CurIndex = 1;
            for (int i = 0; i < ActiveStatus.Count; i++)
            {
                if (i < _activeStatus.Count)
                {
                    ActiveStatus[i] = _activeStatus[i];
                }
                if (i < _prizeStatus.Count)
                {
                    PrizeStatus[i] = _prizeStatus[i];
                }
            }
            // Index 0 is skipped, and if every level is claimed CurIndex stays 1. For example,
            // PrizeStatus [false, true, false, false] gives CurIndex 2.
            for (int i = 1; i < PrizeStatus.Count; i++)
            {
                if (!PrizeStatus[i])
                {
                    //第一个未领取的绊印
                    CurIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Existing non-empty flag lists are kept; only null or empty ones are rebuilt as all
        /// false.
        /// </summary>
        public void InitStatus()
        {
            CurIndex = 0;
            if (ActiveStatus == null || ActiveStatus.Count <= 0)
            {
                ActiveStatus = Enumerable.Repeat(false, LevelDB.Count+1).ToList();
            }
            if (PrizeStatus == null || PrizeStatus.Count <= 0)
            {
                PrizeStatus = Enumerable.Repeat(false, LevelDB.Count + 1).ToList();
            }
        }
    }
}

/*
 * Plain data holder linking a row's index and Transform with its CultivateItem list; the empty
 * constructor leaves items null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class CultivateRowItem
    {
        /// <summary>
        /// 行的角标
        /// </summary>
        public int rowIndex;
        /// <summary>
        /// 行的变换
        /// </summary>
        public Transform transform;
        public List<CultivateItem> items;
        public CultivateRowItem()
        {
        }
    }
}

/*
 * Holds one compose-or-transform entry for a magic weapon item on a tab layer: the id it turns
 * into, the source item ids and counts it needs, and a map from consumed item id to the ids it can
 * become.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 道具合成与转换的信息
    /// </summary>
    public class MagicWeaponComposeAndTransformItemInfo
    {
        public int Level { get; set; } //页签层数
        public int MagicWeaponId { get; set; } //光神器id
        public int TargetId { get; set; } = -1;//目标转换ID
        public List<int> SourceIdList { get; set; } = new List<int>();//需要的原材料ID列表 (底层则为空)
        public List<int> CostNumList { get; set; } = new List<int>();//需要的原材料数量列表
        /// <summary>
        /// 消耗的道具 Id：可转换的道具列表
        /// </summary>
        public Dictionary<int, List<int>> CostDic { get; set; } = new Dictionary<int, List<int>>();

        /// <summary>
        /// True exactly when SourceIdList is empty, which marks a bottom-layer entry that has no
        /// source materials.
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                if (SourceIdList.Count <= 0) return true;
                return false;
            }
        }
    }
}

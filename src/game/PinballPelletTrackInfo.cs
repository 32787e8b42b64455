/*
 * Holds one launch's record: the launch metadata, the final score and multiple, one track node per
 * collision event and the names of whitelisted objects hit. It formats this record as a CSV row.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 小球轨迹信息。
    /// </summary>
    public class PinballPelletTrackInfo
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public float Force { get; set; }
        public float Gravity { get; set; }
        public int Score { get; set; }
        public int Multiple { get; set; }
        
        public List<PinballPelletTrackNode> TrackNodeList = new List<PinballPelletTrackNode>();
        
        /// <summary>
        /// Names of the whitelisted objects entered; their count fills the row's Count column.
        /// </summary>
        public List<string> RoutePointList = new List<string>();

        public override string ToString()
        {
            StringBuilder str = new StringBuilder("");
            // Emits id, name, force, route count, multiple and score, each followed by a comma, in
            // the header's order; the track nodes are not included.
            str.Append(ID.ToString() + ",");
            str.Append(Name + ",");
            
            // 力量
            str.Append(Force.ToString() + ",");
            
            // 碰撞物体总数
            int count = RoutePointList.Count;
            str.Append(count.ToString() + ",");
            
            // 秘密奖励倍率
            str.Append(Multiple.ToString() + ",");
            
            // 得分
            str.Append(Score.ToString() + ",");
            
            return str.ToString();
        }

        public void Clear()
        {
            // Empties the node and route lists but keeps the metadata, which ClearPelletTrackInfo
            // restamps.
            foreach (var trackNode in TrackNodeList)
            {
                trackNode.Clear();
            }
            
            TrackNodeList.Clear();
            RoutePointList.Clear();
        }
    }
}

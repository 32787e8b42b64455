/*
 * Describes one collision event of the ball: the event type, the other object's name and material,
 * and the contact points, each formatted as a compact text segment.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace game
{
    /// <summary>
    /// 轨迹节点。
    /// </summary>
    public class PinballPelletTrackNode
    {
        public EventPinballTrackType TrackType { get; set; } // 碰撞类型
        
        public string ContactName { get; set; } // 物体名
        
        public string MaterialName { get; set; } // 材质名
        
        public List<TrackNodeContactPoint2D> ContactPoint2DList = new List<TrackNodeContactPoint2D>();

        /// <summary>
        /// The type comes first, then name_material. With contacts, each point follows as
        /// V(x_y)-P(x_y)|, for example TypeEnter-A_B-V(1_2)-P(3_4)|; without contacts the segment
        /// ends A_B|.
        /// </summary>
        public override string ToString()
        {
            int count = ContactPoint2DList.Count;
            
            StringBuilder str = new StringBuilder("");
            str.Append(TrackType.ToString()+"-");
            
            if (count > 0)
            {
                str.Append(ContactName+"_"+MaterialName+"-");
                
                foreach (var trackNodePoint in ContactPoint2DList)
                {
                    str.Append(trackNodePoint.ToString());
                }
            }
            else
            {
                str.Append(ContactName+"_"+MaterialName+"|");
            }

            return str.ToString();
        }

        /// <summary>
        /// Only the contact points are cleared; the type and names stay.
        /// </summary>
        public void Clear()
        {
            ContactPoint2DList.Clear();
        }
    }

    public class TrackNodeContactPoint2D
    {
        /// <summary>
        /// Relative velocity of the two bodies at this contact.
        /// </summary>
        public Vector2 Velocity { get; set; }
        public Vector2 Position { get; set; }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder("");
            str.Append("V(" + Velocity.x + "_" + Velocity.y + ")-");
            str.Append("P(" + Position.x + "_" + Position.y + ")|");
            
            return str.ToString();
        }
    }
}

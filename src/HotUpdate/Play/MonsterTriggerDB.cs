/*
 * Describes one monster trigger area in a scene, with a triggered flag that callers set.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class MonsterTriggerDB
    {
        public int id { get; set; }
        public int sceneID { get; set; }
        public string targetArea { get; set; }

        private Vector2 mPosition;
        public Vector2 position
        {
            // Parses targetArea again on every read, as x=y=r. x and y become a position through
            // MapTools.CoordToPosition, and r is divided by 50, so 100 gives a radius of 2. radius
            // stays 0 until position has been read. With fewer than three parts, the last computed
            // position is returned. Parts that are not integers make int.Parse throw.
            get
            {
                if (!string.IsNullOrEmpty(targetArea))
                {
                    string[] cs = targetArea.Split('=');
                    if (cs.Length >= 3)
                    {
                        mPosition = MapTools.CoordToPosition(new Point(int.Parse(cs[0]), int.Parse(cs[1])), sceneID);
                        radius = int.Parse(cs[2]) / 50f;//Position坐标系使用
                    }
                }
                return mPosition;
            }
        }
        public float radius { get; private set; }
        public bool triggered { get; set; }
    }
}

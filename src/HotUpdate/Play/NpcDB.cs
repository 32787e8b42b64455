/*
 * Holds one NPC's placement and display data. Patrol turns the raw patrol string into waypoints
 * the first time it is read, and it logs and returns null for a malformed path. showInTask stores
 * its value wrapped in underscores.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class NpcDB
    {
        public int id { get; set; }
        public string name { get; set; }

        public int asset { get; set; }

        public int rotation { get; set; }

        public bool ignoreFaceToLeader { get; set; }

        public int sceneID { get; set; }

        public string point { get; set; }

        private UnityEngine.Vector2[] mPatrol;

        public string patrol { get; set; }

        public UnityEngine.Vector2[] Patrol
        {
            get
            {
                // Expects at least two ';'-separated x,y nodes, with consecutive nodes at least 1
                // apart. Example: "0,0;3,4" gives two points 5 apart and is accepted, while
                // "0,0;0,0.5" fails the distance check.
                if (mPatrol == null && !string.IsNullOrEmpty(patrol))
                {
                    string[] ss = patrol.Split(';');
                    if (ss.Length >= 2)
                    {
                        mPatrol = new UnityEngine.Vector2[ss.Length];
                        for (int i = 0, max = ss.Length; i < max; i++)
                        {
                            string[] xy = ss[i].Split(',');
                            if (xy.Length != 2)
                            {
                                LogUtil.LogError(string.Format("npc巡逻路径格式错误:{0},{1}", id, patrol));
                                // Any bad node discards the whole path, including nodes already
                                // parsed.
                                mPatrol = null;
                                break;
                            }

                            mPatrol[i] = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
                            if (i > 0)
                            {
                                if ((mPatrol[i] - mPatrol[i - 1]).magnitude < 1)
                                {
                                    LogUtil.LogError(string.Format("npc巡逻路径二节点之间距离过短:{0},{1}", id, patrol));
                                    mPatrol = null;
                                    break;
                                }
                            }
                            
                        }

                    }
                    else
                    {
                        // With fewer than two nodes, only an error is logged and mPatrol stays
                        // null.
                        LogUtil.LogError(string.Format("npc巡逻路径格式错误，至少二个节点:{0},{1}", id, patrol));
                    }
                    // patrol is emptied whether or not parsing succeeded. A failed path is not
                    // tried again, and later reads return null.
                    patrol = string.Empty;
                }
                return mPatrol;
            }
        }

        public string describe { get; set; }
        public int dialog { get; set; }

        public string funcs { get; set; }

        public bool nearestShortcut { get; set; }

        public int chat { get; set; }

        public float chatFrequency { get; set; }

        public string headIcon { get; set; }

        public string showInTask
        {
            get { return mShowTasks; }
            // The getter returns the wrapped form, not what was set: "12" is stored and returned
            // as "_12_", and null or empty becomes an empty string. Before any set, the getter
            // returns null.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    mShowTasks = string.Empty;
                }
                else
                {
                    mShowTasks = string.Format("_{0}_", value);
                }
            }
        }

        private string mShowTasks;
        public bool finding;
        public bool hideInMapUI { get; set; }
    }
}

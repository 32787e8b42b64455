/*
 * A straight-segment barrier defined by two map coordinates. Initialize parses the endpoints from
 * the WallDB shape string. Only when both ends parse to non-zero positions does it record the
 * effect row and start loading its prefab. Release destroys the spawned instances and frees the
 * load handles. A move is blocked when its path crosses the segment, except that a move starting
 * on the segment is never stopped, so a unit standing on the line can leave it.
 */
using System.Collections.Generic;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 线墙
    /// </summary>
    public class LineWall : IWall
    {
        /// <summary>
        /// Both ends stay Vector2.zero until parsing succeeds; while either is zero the wall blocks
        /// nothing.
        /// </summary>
        private Vector2 start = Vector2.zero;
        private Vector2 end = Vector2.zero;

        private List<GameObject> wallObjects;
        private List<int> wallSers;

        private EffectDB collisionDB;

        public WallShapeType Type => WallShapeType.Line;

        public void Initialize(WallDB db)
        {
            // Expected form: two 'x=y' integer pairs joined by '_'; any malformed part returns
            // early, leaving the wall inert with no effect loaded.
            string[] values = db.shapeValue.Split('_');
            if (values.Length != 2)
            {
                return;
            }
            // One Point is reused for both ends, since each pair is converted to a position before
            // the next pair overwrites it.
            Point point = new Point();
            for (int i = 0; i < 2; i++)
            {
                string value = values[i];
                if (string.IsNullOrEmpty(value) || !value.Contains("="))
                {
                    return;
                }
                var posvalue = value.Split('=');
                if (posvalue.Length != 2)
                {
                    return;
                }
                point.x = System.Convert.ToInt32(posvalue[0]);
                point.y = System.Convert.ToInt32(posvalue[1]);
                if (i == 0)
                {
                    start = MapTools.CoordToPosition(point);
                }
                else
                {
                    end = MapTools.CoordToPosition(point);
                }
            }
            // An end that maps to the zero position is treated like a parse failure, so no effect
            // is loaded.
            if (start == Vector2.zero || end == Vector2.zero)
            {
                return;
            }

            collisionDB = DB.Get<EffectDB>(db.effect);
            var path = Effect.GetEffectPath(collisionDB.asset);
            LoadWall(path);
        }

        public void Release()
        {
            if (wallObjects != null)
            {
                for (int i = wallObjects.Count - 1; i >= 0; i--)
                {
                    Object.Destroy(wallObjects[i]);
                }
                wallObjects = null;
            }

            if (wallSers != null)
            {
                for (int i = wallSers.Count - 1; i >= 0; i--)
                {
                    AssetModule.Ins.Release(wallSers[i]);
                }
                wallSers = null;
            }
            // The effect row is dropped too, so a released wall holds no database data.
            collisionDB = null;
        }

        public bool IsInside(Vector2 point)
        {
            return false;
        }

        public bool IsWalkable(Vector2 from, Vector2 to, bool effectTip)
        {
            if (start != Vector2.zero && end != Vector2.zero)
            {
                //对于线段上的点，不认为相交
                if (LineUtil.IsOnLineSegment(start, end, from))
                {
                    return true;
                }
                if (LineUtil.IntersectsLine(start, end, from, to))
                {
                    return false;
                }
            }
            return true;
        }

        public bool Check(Vector2 from, Vector2 to, out Vector2 target)
        {
            target = Vector2.zero;
            if (start != Vector2.zero && end != Vector2.zero)
            {
                // A start on the segment reports no hit, matching IsWalkable, which lets such a
                // move through.
                if (LineUtil.IsOnLineSegment(start, end, from))
                {
                    return false;
                }
                if (LineUtil.IntersectsLine(start, end, from, to))
                {
                    // Crossing move: the step along the move direction is the start's distance to
                    // the segment minus 1. Example: a start 6 units from the segment gives a
                    // 5-unit step toward to; a distance of 1 or less leaves target at Vector2.zero
                    // while still returning true.
                    float ndis = LineUtil.GetDistancePoint2LineSegment(start, end, from);
                    ndis = ndis - 1;
                    if (ndis > 0)
                    {
                        target = from + (to - from).normalized * ndis;
                    }
                    return true;
                }
            }
            return false;
        }

        private void LoadWall(string Path)
        {
            wallObjects = new List<GameObject>();
            wallSers = new List<int>();

            int ret = AssetModule.Ins.LoadAsync<GameObject>(Path,
                delegate (int id, GameObject asset)
                {
                    if (asset != null)
                    {
                        GameObject target = Object.Instantiate(asset, Container.EffectRoot) as GameObject;
                        // Unlike the circle and rectangle walls, the instance gets no position
                        // here; only its layer is set.
                        target.transform.SetLayer(18);
                        wallObjects.Add(target);
                    }
                }
            );
            wallSers.Add(ret);
        }
    }
}

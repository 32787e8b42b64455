/*
 * Models a circular barrier on the map: a centre parsed from map coordinates, a radius, and an
 * effect prefab placed at the centre. Initialize parses the WallDB shape string and then starts
 * the asynchronous effect load. Release later destroys the spawned instances and returns the load
 * handles. Movement queries treat the rim as a barrier in both directions: a move may not cross it
 * inward or outward, and Check computes where such a crossing move should stop.
 */
using HotUpdate.Asset;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 圆形墙
    /// </summary>
    public class CircleWal : IWall
    {
        /// <summary>
        /// Ground-plane centre used by every movement query; while it is Vector2.zero, IsWalkable
        /// allows every move and Check reports no hit.
        /// </summary>
        private Vector2 position = Vector2.zero;
        /// <summary>
        /// World-space centre used to place the effect and read by DrawGraphics; the (Vector3,
        /// float) constructor sets only this and radius, so the 2D centre stays zero and that wall
        /// blocks no movement.
        /// </summary>
        public Vector3 position3d = Vector2.zero;
        public float radius; // 墙半径

        /// <summary>
        /// Spawned instances and the matching AssetModule load handles, both created in LoadWall
        /// and emptied in Release; they stay null until a load has started.
        /// </summary>
        private List<GameObject> wallObjects;
        private List<int> wallSers;

        public WallShapeType Type => WallShapeType.Circle;

        public CircleWal() { }
        /// <summary>
        /// Parses the shape only; no effect is loaded.
        /// </summary>
        public CircleWal(string shapeValue) { Read(shapeValue); }

        public CircleWal(Vector3 position3d, float radius)
        {
            this.position3d = position3d;
            this.radius = radius;
        }

        public void Initialize(WallDB db)
        {
            Read(db.shapeValue);

            var path = Effect.GetEffectPath(DB.Get<EffectDB>(db.effect).asset);
            LoadWall(path);
        }

        public void Release()
        {
            // Release nulls both lists, so a second call does nothing.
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
        }

        public bool IsInside(Vector2 point)
        {
            float distance = Vector2.Distance(point, position);
            // Strict comparison: a point exactly on the rim is not inside.
            return distance < radius;
        }

        public bool IsWalkable(Vector2 from, Vector2 to, bool effectTip)
        {
            if (position == Vector2.zero || radius <= 0)
            {
                return true;
            }
            // A start exactly on the rim falls into the inside branch, so that move is allowed
            // only if it ends strictly inside.
            if (Vector2.Distance(from, position) > radius)
            {
                // 出墙时判定
                return Vector2.Distance(to, position) > radius;
            }
            else
            {
                // 入墙时，判定
                return Vector2.Distance(to, position) < radius;
            }
        }

        public bool Check(Vector2 from, Vector2 to, out Vector2 target)
        {
            target = Vector2.zero;
            if (position == Vector2.zero || radius <= 0)
            {
                return false;
            }
            float distance = Vector2.Distance(from, position);
            if (distance > radius)
            {
                // 出墙时判定
                if (Vector2.Distance(to, position) <= radius)
                {
                    // Radial gap from the start to the rim, less 1, used as the step along the
                    // move direction. Example: radius 5 and a start 10 from the centre give 10 - 5
                    // - 1 = 4, so target lies 4 units from the start toward the destination; a gap
                    // of 1 or less leaves target at Vector2.zero while still returning true.
                    distance = distance - radius - 1;
                    if (distance > 0)
                    {
                        target = from + (to - from).normalized * distance;
                    }
                    return true;
                }
            }
            else
            {
                // 入墙时，判定
                if (Vector2.Distance(to, position) >= radius)
                {
                    // Moves the start's gap to the rim minus 1 along the move direction, so the
                    // stop point stays at least 1 unit inside the rim. When the start is within
                    // 1 unit of the rim, target stays Vector2.zero.
                    distance = radius - distance - 1;
                    if (distance > 0)
                    {
                        target = from + (to - from).normalized * distance;
                    }
                    return true;
                }
            }
            return false;
        }

        private void Read(string shapeValue)
        {
            // Expected form is three integers joined by '=': coordinate x, coordinate y, radius.
            // Any other count returns early, leaving position and radius at zero so the wall
            // blocks nothing.
            var values = shapeValue.Split('=');
            if (values.Length != 3)
            {
                return;
            }
            Point point = new Point();
            point.x = System.Convert.ToInt32(values[0]);
            point.y = System.Convert.ToInt32(values[1]);
            position = MapTools.CoordToPosition(point);
            position3d = MapTools.CoordToPosition3D(point);
            // Example: a third value of 150 gives radius 150 / 50 = 3.
            radius = System.Convert.ToInt32(values[2]) / 50.0f;
        }

        private void LoadWall(string Path)
        {
            wallObjects = new List<GameObject>();
            wallSers = new List<int>();

            // The callback runs once the asset is ready and parents a new instance under
            // EffectRoot at position3d; the returned handle is kept so Release can free it.
            int ret = AssetModule.Ins.LoadAsync<GameObject>(Path,
                delegate (int id, GameObject asset)
                {
                    if (asset != null)
                    {
                        GameObject target = Object.Instantiate(asset,
                            Container.EffectRoot) as GameObject;
                        target.transform.localPosition = position3d;
                        wallObjects.Add(target);
                    }
                }
            );
            wallSers.Add(ret);
        }
    }
}

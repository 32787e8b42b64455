/*
 * A rectangular wall that acts only as a visual. Initialize parses two corner coordinates into a
 * world centre and half-extents, then loads its effect prefab at that centre. Its movement queries
 * never block: IsInside and Check always return false and IsWalkable always returns true.
 * DrawGraphics reads position3d and size to outline it.
 */
using System.Collections.Generic;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class RectangleWal : IWall
    {
        /// <summary>
        /// Half-width along world x and half-depth along world z, both derived in Read.
        /// </summary>
        public Vector2 size;
        public Vector3 position3d = Vector2.zero;

        private List<GameObject> wallObjects;
        private List<int> wallSers;

        public WallShapeType Type => WallShapeType.Rectangle;

        public RectangleWal() { }
        public RectangleWal(string shapeValue) { Read(shapeValue); }

        public void Initialize(WallDB db)
        {
            Read(db.shapeValue);

            var path = Effect.GetEffectPath(DB.Get<EffectDB>(db.effect).asset);
            LoadWall(path);
        }

        public void Release()
        {
            if (wallObjects != null)
            {
                // Instances already destroyed elsewhere compare equal to null under Unity's object
                // equality and are skipped.
                foreach (var wallObject in wallObjects)
                {
                    if (wallObject != null)
                    {
                        Object.Destroy(wallObject);
                    }
                }
                wallObjects = null;
            }
            if (wallSers != null)
            {
                foreach (var wallSer in wallSers)
                {
                    AssetModule.Ins.Release(wallSer);
                }
                wallSers = null;
            }
        }

        public bool IsInside(Vector2 point)
        {
            return false;
        }

        public bool IsWalkable(Vector2 from, Vector2 to, bool effectTip)
        {
            return true;
        }

        public bool Check(Vector2 from, Vector2 to, out Vector2 target)
        {
            target = Vector2.zero;
            return false;
        }

        private void Read(string shapeValue)
        {
            // Splitting on both '=' and '_' turns 'x1=y1_x2=y2' into four integers: one corner,
            // then the opposite corner. Any other count leaves centre and size at zero.
            var values = shapeValue.Split(new char[] { '=', '_' });
            if (values.Length != 4)
            {
                return;
            }
            Point left_down = new Point();
            Point right_up = new Point();
            left_down.x = System.Convert.ToInt32(values[0]);
            left_down.y = System.Convert.ToInt32(values[1]);
            right_up.x = System.Convert.ToInt32(values[2]);
            right_up.y = System.Convert.ToInt32(values[3]);

            Vector3 position1 = MapTools.CoordToPosition3D(left_down);
            Vector3 position2 = MapTools.CoordToPosition3D(right_up);
            position3d = (position1 + position2) / 2;
            // Example: corners at world x 0 and 10 and z 0 and 4 give centre x 5, z 2 and size (5,
            // 2); Abs makes the order of the two corners irrelevant.
            size = new Vector2(Mathf.Abs(position1.x / 2 - position2.x / 2), Mathf.Abs(position1.z / 2 - position2.z / 2));
        }

        private void LoadWall(string Path)
        {
            wallObjects = new List<GameObject>();
            wallSers = new List<int>();

            int ret = AssetModule.Ins.LoadAsync<GameObject>(Path,
                delegate (int id, GameObject asset)
                {
                    // The wallObjects check skips instantiation when the load completes after
                    // Release has nulled the list.
                    if (asset != null && wallObjects != null)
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

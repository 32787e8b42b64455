/*
 * Keeps the active walls keyed by WallDB id and answers movement queries against all of them. Add
 * builds a wall from its WallDB row according to shapeType and initializes it. Remove and Clear
 * release walls before dropping them. CheckAvailable requires every wall to allow a move, while
 * Check returns the stop point from the first wall that reports a hit.
 */
using AOT;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class WallLogicer : Singleton<WallLogicer>
    {
        private readonly Dictionary<int, IWall> walls = new Dictionary<int, IWall>();

        public override void Initialize()
        {
            base.Initialize();
        }

        public Dictionary<int, IWall> GetAll()
        {
            // Returns the live dictionary rather than a copy; DrawGraphics enumerates it on every
            // gizmo pass.
            return walls;
        }

        public void Add(int id)
        {
            // Duplicate ids, missing rows and empty shape strings are ignored without any message.
            if (walls.ContainsKey(id))
                return;
            WallDB db = DB.Get<WallDB>(id);
            if (db == null)
                return;
            if (string.IsNullOrEmpty(db.shapeValue))
            {
                return;
            }

            IWall wall;
            // shapeType 0 is a line, 1 a circle and 2 a rectangle; any other value adds nothing.
            if (db.shapeType == 0)
            {
                wall = new LineWall();
            }
            else if (db.shapeType == 1)
            {
                wall = new CircleWal();
            }
            else if (db.shapeType == 2)
            {
                wall = new RectangleWal();
            }
            else
            {
                return;
            }

            // The wall is initialized before it is stored; one whose shape fails to parse is still
            // stored but blocks nothing.
            wall.Initialize(db);
            walls.Add(id, wall);
        }

        public void Remove(int id)
        {
            if (walls.TryGetValue(id, out IWall obj))
            {
                obj.Release();
                walls.Remove(id);
            }
        }

        public void Clear()
        {
            if (walls.Count > 0)
            {
                foreach (var kvp in walls)
                {
                    kvp.Value.Release();
                }
                walls.Clear();
            }
        }

        public bool CheckAvailable(Vector2 from, Vector2 to, bool effectTip)
        {
            if (walls.Count > 0)
            {
                foreach (var kvp in walls)
                {
                    // Stops at the first wall that forbids the move.
                    if (!kvp.Value.IsWalkable(from, to, effectTip))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public Vector2 Check(Vector2 from, Vector2 to)
        {
            if (walls.Count > 0)
            {
                Vector2 pos;
                foreach (var kvp in walls)
                {
                    // Dictionary enumeration order decides which wall wins when several report a
                    // hit; the returned point can be Vector2.zero when the start is within 1 unit
                    // of the wall.
                    if (kvp.Value.Check(from, to, out pos))
                    {
                        return pos;
                    }
                }
            }
            // No hit: the destination is returned unchanged.
            return to;
        }

        public bool CheckAvailable(Vector3 from, Vector3 to, bool effectTip)
        {
            // Projects onto the ground plane using x and z and drops the height.
            return CheckAvailable(new Vector2(from.x, from.z), new Vector2(to.x, to.z), effectTip);
        }
    }
}

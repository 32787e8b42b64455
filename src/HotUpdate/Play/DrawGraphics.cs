/*
 * Debug-draws walls as scene gizmos through Unity's OnDrawGizmos callback. Each pass outlines
 * every wall registered in WallLogicer, then a single circle set through SetWall, then any walls
 * added through AddWall. Each wall is sent on its Type to a shape-specific drawer; circles are
 * drawn red and rectangles yellow on the XZ plane.
 */
using HotUpdate.Asset;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DrawGraphics : MonoBehaviour
    {
        private CircleWal circleWall;
        /// <summary>
        /// Despite the name, this list holds any IWall and is drawn through the same type switch as
        /// the registered walls.
        /// </summary>
        private List<IWall> rectangleWalls;

        public void SetWall(CircleWal _wall)
        {
            circleWall = _wall;
        }
        public void AddWall(IWall _wall)
        {
            if (rectangleWalls == null)
                rectangleWalls = new List<IWall>();
            rectangleWalls.Add(_wall);
        }
        public void RemoveWall(IWall _wall)
        {
            if (rectangleWalls == null)
                return;
            // List.Remove drops only the first matching entry, so a wall added twice needs two
            // calls.
            rectangleWalls.Remove(_wall);
        }

        private void OnDrawGizmos()
        {
            // GetAll returns WallLogicer's live dictionary, so walls added or removed there show
            // up on the next draw.
            foreach (var wall in WallLogicer.Ins.GetAll().Values)
            {
                DrawWall(wall);
            }
            if (circleWall != null)
            {
                DrawCircle(circleWall);
            }
            if (rectangleWalls != null)
            {
                foreach (var wall in rectangleWalls)
                {
                    DrawWall(wall);
                }
            }
        }
        private static void DrawWall(IWall wall)
        {
            // Types other than the three listed draw nothing.
            switch (wall.Type)
            {
                case WallShapeType.Circle:
                    DrawCircle(wall as CircleWal);
                    break;
                case WallShapeType.Line:
                    DrawLine(wall as LineWall);
                    break;
                case WallShapeType.Rectangle:
                    DrawRectangle(wall as RectangleWal);
                    break;
            }
        }

        private static void DrawCircle(CircleWal wall)
        {
            // 100 segments give 3.6 degrees per step; the loop runs i = 0 through 100, so the
            // point at 360 degrees meets the first one and closes the ring.
            int segments = 100;
            float deltaAngle = 360f / segments;
            Vector3 lastPoint = Vector3.zero;

            Gizmos.color = Color.red;
            for (int i = 0; i <= segments; i++)
            {
                float angle = i * deltaAngle * Mathf.Deg2Rad;
                // The ring lies in the XZ plane, scaled by the radius and offset by the wall's
                // world centre.
                Vector3 point = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * wall.radius + wall.position3d;
                if (i > 0)
                {
                    Gizmos.DrawLine(lastPoint, point);
                }
                lastPoint = point;
            }
            Gizmos.DrawLine(lastPoint, new Vector3(Mathf.Cos(0), Mathf.Sin(0), 0) * wall.radius + wall.position3d);
        }
        private static void DrawLine(LineWall wall)
        {
        }
        private static void DrawRectangle(RectangleWal wall)
        {
            // size holds half-extents, so each corner is position3d plus or minus size on x and z;
            // the four lines trace the outline corner to corner.
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(wall.position3d + new Vector3(-wall.size.x, 0, -wall.size.y), wall.position3d + new Vector3(wall.size.x, 0, -wall.size.y));
            Gizmos.DrawLine(wall.position3d + new Vector3(wall.size.x, 0, -wall.size.y), wall.position3d + new Vector3(wall.size.x, 0, wall.size.y));
            Gizmos.DrawLine(wall.position3d + new Vector3(wall.size.x, 0, wall.size.y), wall.position3d + new Vector3(-wall.size.x, 0, wall.size.y));
            Gizmos.DrawLine(wall.position3d + new Vector3(-wall.size.x, 0, wall.size.y), wall.position3d + new Vector3(-wall.size.x, 0, -wall.size.y));
        }
    }
}

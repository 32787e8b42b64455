/*
 * Integer 2D grid coordinate with a neighborhood test and a conversion to a Unity Vector2.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    public struct Point
    {
        public static readonly Point zero = new Point(0, 0);

        public int x;
        public int y;
        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// 坐标是否相近
        /// </summary>
        /// <param name="coord1"></param>
        /// <param name="coord2"></param>
        /// <returns></returns>
        public static bool IsNearby(Point coord1, Point coord2)
        {
            // Nearby means both axis differences are at most 1, so the eight surrounding cells and
            // the point itself qualify. For example, (3,4) and (4,5) are nearby, while (3,4) and
            // (5,4) are not.
            bool isNearby = false;
            if (Math.Abs(coord1.x - coord2.x) < 2
                && Math.Abs(coord1.y - coord2.y) < 2)
            {
                isNearby = true;
            }

            return isNearby;
        }

        /// <summary>
        /// Defers to ValueType equality, which compares the x and y fields, so it agrees with ==.
        /// </summary>
        public override readonly bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override readonly int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// ValueType.ToString returns the type name, not the coordinates.
        /// </summary>
        public override readonly string ToString()
        {
            return base.ToString();
        }
        
        public readonly Vector2 ToVector2()
        {
            return new Vector2(x, y);
        }
        
        public static bool operator ==(Point p1, Point p2)
        {
            return p1.x == p2.x && p1.y == p2.y;
        }

        public static bool operator !=(Point p1, Point p2)
        {
            return p1.x != p2.x || p1.y != p2.y;
        }
    }
}

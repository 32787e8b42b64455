using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// A wall shape on the map, set up from a WallDB record.
    /// </summary>
    public interface IWall
    {
        WallShapeType Type { get; }

        void Initialize(WallDB db);
        void Release();
        /// <summary>
        /// Tests a single point against the wall.
        /// </summary>
        bool IsInside(Vector2 point);

        /// <summary>
        /// 是否能够移动过去
        /// </summary>
        /// <param name="from">起始位置</param>
        /// <param name="to">期望到达位置</param>
        /// <param name="effectTip">特效提示</param>
        /// <returns></returns>
        bool IsWalkable(Vector2 from, Vector2 to, bool effectTip);

        /// <summary>
        /// 目标位置（与边的交点）
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        bool Check(Vector2 from, Vector2 to, out Vector2 target);
    }
}

namespace HotUpdate.Play
{
    /// <summary>
    /// Unity layers of scene objects, beside GameLayer's.
    /// </summary>
    public enum LayerEnum
    {
        /// <summary>
        /// 可碰撞（点选）的物件
        /// </summary>
        Collision = 15,
    }
}

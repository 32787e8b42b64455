namespace HotUpdate
{
    /// <summary>
    /// 静态渲染裁剪用的常量
    /// </summary>
    public static class StaticRenderConstValue
    {
        /// <summary>
        /// 视锥平面数（左右下上近远）
        /// </summary>
        public const int FrustumPlanesCount = 6;
    }
}

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 动画纹理  对象池缓存
    /// </summary>
    public class CacheEmoji : CacheBase
    {
        /// <summary>
        /// Pooled animated sprite entry.
        /// </summary>
        public SpritAnim spanim;
    }
}

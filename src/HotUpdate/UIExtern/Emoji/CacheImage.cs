using UnityEngine.UI;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 图标Image 对象池缓存
    /// </summary>
    public class CacheImage : CacheBase
    {
        /// <summary>
        /// Pooled static icon entry.
        /// </summary>
        public Image Image { get; set; }
    }
}

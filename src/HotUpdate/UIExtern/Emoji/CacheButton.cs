/*
 * Pooled element that keeps references to a Button and an Image.
 */
using UnityEngine.UI;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 按键  对象池缓存
    /// </summary>
    public class CacheButton : CacheBase
    {
        public Image Image;
        public Button Button;
    }
}

/*
 * Pooled link element; CreateLink fills its Button and Text from one template clone.
 */
using UnityEngine.UI;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 假显示Image（无显示 只显示文本）
    /// </summary>
    public class CacheDummyImage : CacheBase
    {
        public Button Button;
        public Text Text;
    }
}

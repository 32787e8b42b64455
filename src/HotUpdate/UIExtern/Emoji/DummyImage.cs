/*
 * An Image that clears its mesh, so it draws nothing but still takes raycasts.
 */
using UnityEngine.UI;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 用于点击事件响应的Image
    /// </summary>
    public class DummyImage : Image
    {
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}

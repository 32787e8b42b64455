/*
 * Outline effect whose colour and width can be read and changed at runtime through small wrapper
 * members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 文字描边，颜色和宽度可在运行时修改
    /// </summary>
    public class TextOutline : Outline
    {
        public Color OutlineColor => effectColor;

        public float OutlineWidth => effectDistance.x;

        public void ModifyOutlineColor(Color color)
        {
            effectColor = color;
        }

        /// <summary>
        /// 描边宽度（像素），0 为不描边
        /// </summary>
        public void ModifyOutlineWidth(float width)
        {
            effectDistance = new Vector2(width, -width);
            // A width of 0 or less disables the effect, so no outline is drawn; OutlineWidth reads
            // only x.
            enabled = width > 0f;
        }
    }
}

/*
 * ContentSizeFitter that, after the base fit, pads the width by sidex, optionally capped at maxX,
 * and pads the height by sidey. The padding is applied only on axes whose fit mode is not
 * Unconstrained.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class ContentSizeFiltterEX: ContentSizeFitter
    {
        /// <summary>
        /// A maxX of 0 or less means no cap. The cap applies after padding: a fitted width of 300
        /// with sidex 20 and maxX 280 gives 280.
        /// </summary>
        public float maxX = -1;
        public float sidex = 0;
        public float sidey = 0;
        public override void SetLayoutHorizontal()
        {
            base.SetLayoutHorizontal();
            if (horizontalFit != FitMode.Unconstrained)
            {
                var selT = transform as RectTransform;
                float len = selT.sizeDelta.x + sidex;
                if (maxX > 0 && len > maxX)
                {
                    len = maxX;
                }
                selT.sizeDelta = new Vector2(len, selT.sizeDelta.y);
            }
        }
        public override void SetLayoutVertical()
        {
            base.SetLayoutVertical();
            if (verticalFit != FitMode.Unconstrained)
            {
                var selT = transform as RectTransform;
                // Height padding has no cap.
                selT.sizeDelta = new Vector2(selT.sizeDelta.x, selT.sizeDelta.y + sidey);
            }
        }
    }
}

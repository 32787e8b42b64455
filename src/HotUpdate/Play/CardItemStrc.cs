/*
 * Per-card display options: index, panel, whether clicks are allowed, quality size, shown count
 * and selection display.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CardItemStrc
    {
        public int index { get; set; }
        public int panelIndex;
        public bool canClick = true;//某些情况不可点击
        public int quaSize = 24;
        public int showCount = -1;
        public bool showSelect = true;
    }
}

/*
 * Cell view for the potion wall list; its SetData ignores the row.
 */
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;

namespace game
{
    public class PotionWallItem : EnhancedScrollerCellView
    {
        public void SetData(PotionItemData data)
        {
        }
    }
}

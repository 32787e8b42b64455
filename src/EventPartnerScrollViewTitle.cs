/*
 * Scroller cell for section-title rows, holding only the title label.
 */
using EnhancedUI.EnhancedScroller;
using TMPro;

public class EventPartnerScrollViewTitle: EnhancedScrollerCellView
{
    public TMP_Text textTitle;
}

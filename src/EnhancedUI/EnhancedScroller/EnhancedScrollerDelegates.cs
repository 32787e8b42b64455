/*
 * Declares the callback types and the data-source interface through which an enhanced scroller
 * asks its owner for a cell count, per-cell sizes and cell views, and reports cell creation,
 * reuse, recycling, visibility, scrolling, snapping and tweening changes; only signatures are
 * here.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewInstantiated(EnhancedScroller scroller, EnhancedScrollerCellView cellView);

    public delegate void CellViewReused(EnhancedScroller scroller, EnhancedScrollerCellView cellView);

    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);

    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);

    /// <summary>
    /// Receives the start and end values and the share of time still remaining, and returns the
    /// value to use at that moment.
    /// </summary>
    public delegate float CustomTweenFunction(float start, float end, float remainingTimePercentage);

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);

    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);

    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);

    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}

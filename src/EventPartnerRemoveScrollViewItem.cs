/// <summary>
/// Message carrying the info of one scroll row, compared by Type, PlayfabId and Title.
/// </summary>
public class EventPartnerRemoveScrollViewItem
{
    public EventPartnerScrollViewItem.ScrollViewItemInfo Info;
}

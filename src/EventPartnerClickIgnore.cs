/// <summary>
/// Message published when a scroll row's ignore button is clicked, carrying that row.
/// </summary>
public class EventPartnerClickIgnore
{
    public EventPartnerScrollViewItem.ScrollViewItemInfo Info;
}

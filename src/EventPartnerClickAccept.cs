/// <summary>
/// Message published when a scroll row's accept button is clicked, carrying that row.
/// </summary>
public class EventPartnerClickAccept
{
    public EventPartnerScrollViewItem.ScrollViewItemInfo Info;
}

/// <summary>
/// Message published when a scroll row's invite button is clicked, carrying that row.
/// </summary>
public class EventPartnerClickInvite
{
    public EventPartnerScrollViewItem.ScrollViewItemInfo Info;
}

/// <summary>
/// Match event data; a PartnerId ending in 'R' delays the main panel's tip.
/// </summary>
public class EventPartnerMatchSuccess
{
    public string NamePartner;
    public string IconPartner;
    public string NameComponent;
    public int SlotId;
    public string PartnerId;
}

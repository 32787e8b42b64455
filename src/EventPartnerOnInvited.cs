/// <summary>
/// Empty event; the main panel shows its application button one frame later.
/// </summary>
public class EventPartnerOnInvited
{
    
}

/// <summary>
/// Empty event; on receiving it, the main panel hides the application button's parent object.
/// </summary>
public class EventPartnerHideApplicationBtn
{
    
}

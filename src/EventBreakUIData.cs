/// <summary>
/// Holds the addresses of the main, info and both pack panels.
/// </summary>
public class EventBreakUIData
{
    public string MainPanelUrl { get; set; }
    public string InfoPanelUrl { get; set; }
    public string ChainPackPanelUrl { get; set; }
    public string NormalPackPanelUrl { get; set; }
}

/// <summary>
/// Event data carrying a camera type number and a drag flag that defaults to true.
/// </summary>
public class SwitchVirtualCameraEvent
{
    public int type;
    public bool isDrag = true;
}

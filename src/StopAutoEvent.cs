/// <summary>
/// Event payload carrying a single IsDrawing flag.
/// </summary>
public class StopAutoEvent {
    public bool IsDrawing;
}

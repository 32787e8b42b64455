/// <summary>
/// A red dot on the screen that RedPointManager keeps up to date: it is told whether its key (or
/// a key below it) needs the player's attention.
/// </summary>
public interface IUIRedPoint
{
    void SetRedPointState(bool state);
}

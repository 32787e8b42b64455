/*
 * Empty event class: publishing it carries only the signal, no data.
 */
namespace GameCore
{
    #region Event

    public class VIPAdPackDataEvent
    {
    }

    #endregion
}

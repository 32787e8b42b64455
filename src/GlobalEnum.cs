/// <summary>
/// Fixed ids the code names instead of reading them from a table.
/// </summary>
public static class GlobalEnum
{
    /// <summary>
    /// Ids of TriggerPackManager rows that are raised from code.
    /// </summary>
    public static class TriggerPackID
    {
        /// <summary>The wasteland (aquarium map) pack, raised when an aquarium round starts.</summary>
        public const int WasteLandPack = 6001001;
    }
}

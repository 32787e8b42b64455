public enum ReportDataType
{
    Scene,
    NPC,
}

/// <summary>
/// One report entry, either about a scene or about an NPC, chosen by type; id identifies the
/// reported item.
/// </summary>
public class ReportData
{
    public ReportDataType type;
    public int id;
    public string playFabId;
    public string content { get; set; }
}

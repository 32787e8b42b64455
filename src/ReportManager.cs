/// <summary>
/// One report entry of the given type (ReportDataType in GameCore/Constants.cs); id identifies the
/// reported item.
/// </summary>
public class ReportData
{
    public ReportDataType type;
    public int id;
    public string playFabId;
    public string content { get; set; }
}

/// <summary>
/// Plain fields for one opponent entry; OpponentItem reads playFabID and info.
/// </summary>
public class OpponentItemData
{
    public string playFabID;
    public string info;
    public int BombID;
    public float power;
    public bool isRobot;
    public int target_group;
    public int target_source;
}

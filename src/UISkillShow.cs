/// <summary>
/// Skill display event: its type, charge and execute seconds, and a start flag.
/// </summary>
public class UISkillShow
{
    public int type;
    public float chargingTime;
    public float executeTime;
    public bool isStart;
}

/// <summary>
/// Message pairing a component index with a grade, both set by its constructor.
/// </summary>
public class EventPartnerComponentUpgrade
{
    public int ComponentIndex;
    public int Grade;

    public EventPartnerComponentUpgrade(int componentIndex, int grade)
    {
        ComponentIndex = componentIndex;
        Grade = grade;
    }
}

/// <summary>
/// Event payload class holding a single integer field, num.
/// </summary>
public class ShowResidueNumEvent
{
    public int num;
}

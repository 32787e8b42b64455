/*
 * Indexes time parts from Year (0) through Second (5), largest unit first.
 */
namespace HotUpdate.Play
{
public enum TimeStringIdx
{
    Year,
    Month,
    Day,
    Hour,
    Minute,
    Second,
}

}

/*
 * Three periods with implicit values 0, 1 and 2; a default value is Today.
 */
namespace HotUpdate.Play
{
    public enum SeasonPermitTaskType
    {
        Today,
        Week,
        Season,
    }
}

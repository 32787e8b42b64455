/*
 * Enum of illustration kinds with explicit values 0 to 4, where 0 is None.
 */
namespace HotUpdate.Play
{
    public enum IllustrationType
    {
        None = 0,
        Actor = 1,
        Pet = 2, //宠物
        Necklace = 3, //项链
        Ring = 4, //戒指 
    }
}


/*
 * Declares an empty UI view type with only a parameterless constructor.
 */
namespace HotUpdate.Play
{
    public class PlatformView : UIView
    {
        public PlatformView()
        {
        }
    }
}

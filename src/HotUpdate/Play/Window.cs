/*
 * Empty BaseWindow subclass; WindowManager's generic methods accept only its subclasses.
 */
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class Window : BaseWindow
    {
    }
}

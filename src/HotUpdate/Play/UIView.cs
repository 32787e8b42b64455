/*
 * Empty BaseView subclass that ViewManager's generic methods require as their type constraint.
 */
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class UIView : BaseView
    {
    }
}

// Stand-in for Sirenix Odin Inspector (an editor inspector plug-in): ShowInInspector, a plain attribute with no effect outside the editor.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ShowInInspectorAttribute : Attribute
    {
    }
}

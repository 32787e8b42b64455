/*
 * Marker attribute deriving from Unity's PropertyAttribute; it declares no members of its own.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    public class DisplayOnly : PropertyAttribute
    {
    }
}

/*
 * Empty marker component; HoleMask treats enabled instances as click-through holes.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    public class CustomStencilImage : MonoBehaviour
    {
        
    }
}

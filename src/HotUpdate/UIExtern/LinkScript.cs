/*
 * Component holding three untyped Unity object references, assignable in the inspector.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{ 
    public class LinkScript : MonoBehaviour
    {
        public Object sp1;
        public Object sp2;
        public Object sp3;
    }
}

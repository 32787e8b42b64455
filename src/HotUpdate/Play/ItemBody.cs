/*
 * Places item bodies under the container's item root.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class ItemBody : UnitBody
    {
        protected override Transform Parent => Container.ItemRoot;
    }
}

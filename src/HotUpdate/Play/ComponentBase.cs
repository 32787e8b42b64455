/*
 * Stores a Transform, then calls overridable CustomInitControls so subclasses initialise with
 * mTransform already set.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class ComponentBase
    {
        public Transform mTransform;
        public ComponentBase(Transform transform)
        {
            mTransform = transform;
            CustomInitControls();
        }

        protected virtual void CustomInitControls()
        {
        }
    }

}

/*
 * Caches the child named ScrollView under the given transform as a GameObject when it is
 * constructed.
 */
using UnityEngine;

namespace HotUpdate.Play {
    public class MonthCardComponent : ComponentBase
    {
        [HideInInspector] public GameObject scrollView;
        
        public MonthCardComponent(Transform transform) : base(transform) {
            scrollView  = mTransform.Find("ScrollView").gameObject;
        }
    }
}

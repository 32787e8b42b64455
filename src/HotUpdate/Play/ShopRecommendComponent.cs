/*
 * Holds the three nested levels of a scroll area as GameObjects: ScrollView, its Viewport and the
 * Viewport's Content. Each Find walks down from mTransform, and a missing level makes the
 * constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopRecommendComponent : ComponentBase
    {
        [HideInInspector] public UnityEngine.GameObject scrollView;
        [HideInInspector] public UnityEngine.GameObject viewport;
        [HideInInspector] public UnityEngine.GameObject content;
        public ShopRecommendComponent(Transform transform) : base(transform)
        {
            scrollView = mTransform.Find("ScrollView").gameObject;
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
        }
    }
}

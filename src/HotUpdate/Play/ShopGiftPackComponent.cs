/*
 * Caches the GameObjects of a scroll view, its viewport and its content, found once by path under
 * the constructor's transform, so callers reach them without searching the hierarchy again.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopGiftPackComponent : ComponentBase
    {
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        public ShopGiftPackComponent(Transform transform) : base(transform)
        {
            scrollView = mTransform.Find("ScrollView").gameObject;
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
        }
    }
}

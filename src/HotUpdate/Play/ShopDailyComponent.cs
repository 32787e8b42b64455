/*
 * Binds a daily shop page's ScrollView, its Viewport and its Content as GameObjects, each resolved
 * once by path in the constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopDailyComponent : ComponentBase
    {
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        public ShopDailyComponent(Transform transform) : base(transform)
        {
            scrollView = mTransform.Find("ScrollView").gameObject;
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
        } 
    }
}

/*
 * Wraps a bag panel's transform and, when constructed, finds its main area, background image,
 * empty-state text and the scroll view's viewport and content objects by fixed child paths,
 * storing them in public fields. Each path must match the prefab hierarchy: Transform.Find returns
 * null for a missing child, so the GetComponent or gameObject call after it would throw.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponBagComponent : ComponentBase
    {
        [HideInInspector]
        public Image di;

        [HideInInspector]
        public Text empty_txt;

        [HideInInspector]
        public GameObject mainArea;

        [HideInInspector]
        public GameObject magic_scroll;

        [HideInInspector]
        public GameObject viewport;

        [HideInInspector]
        public GameObject content;

        public MagicWeaponBagComponent(Transform transform) : base(transform)
        {
            di = mTransform.Find("MainArea/di").GetComponent<Image>();

            empty_txt = mTransform.Find("MainArea/empty_txt").GetComponent<Text>();

            mainArea = mTransform.Find("MainArea").gameObject;

            magic_scroll = mTransform.Find("MainArea/magic_scroll").gameObject;

            viewport = mTransform.Find("MainArea/magic_scroll/Viewport").gameObject;

            content = mTransform.Find("MainArea/magic_scroll/Viewport/Content").gameObject;

        }

    }
}

/*
 * Gives code access to one festive-day entry's button, two images and label. The constructor finds
 * each named child of the passed transform once and caches its component, and a missing child
 * makes it throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class FestiveDayItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button bg;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image suo;
        [HideInInspector]
        public Text text;

        public FestiveDayItemComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("bg").GetComponent<S3Button>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            suo = mTransform.Find("Suo").GetComponent<Image>();
            text = mTransform.Find("text").GetComponent<Text>();
        }
    }
}

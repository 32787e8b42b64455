/*
 * Fetches the background, image, text and effect object of one list item from fixed child paths
 * directly under the item's transform. The references are kept for later updates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EntranceSystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Text entranceTxt;
        [HideInInspector]
        public GameObject effect;
        public EntranceSystemItemComponent(Transform transform):base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            entranceTxt = mTransform.Find("entranceTxt").GetComponent<Text>();
            // The effect is held as the GameObject itself, not as a component on it.
            effect = mTransform.Find("effect").gameObject;
        }
    }
}

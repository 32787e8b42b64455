/*
 * Caches a Bg image and, nested under it, an Icon image and two tip texts, all found by path under
 * mTransform in the constructor. Because all three are children of Bg, deactivating the Bg
 * GameObject hides all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdOccupyComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Text tips1;
        [HideInInspector]
        public Text tips2;
        public StrongholdOccupyComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            icon = mTransform.Find("Bg/Icon").GetComponent<Image>();
            tips1 = mTransform.Find("Bg/Tips1").GetComponent<Text>();
            tips2 = mTransform.Find("Bg/Tips2").GetComponent<Text>();
        }
    }
}

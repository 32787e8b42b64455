/*
 * Caches the Image found at the child path Head under mTransform in a public field; if the Head
 * node is missing, construction throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdFactionItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image head;
        public StrongholdFactionItemComponent(Transform transform) : base(transform)
        {
            head = mTransform.Find("Head").GetComponent<Image>();
        }
    }
}

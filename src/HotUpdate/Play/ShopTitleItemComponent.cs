/*
 * Caches the single Text on the Txt child of mTransform, and the constructor throws if Txt is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopTitleItemComponent : ComponentBase
    {
        [HideInInspector] public UnityEngine.UI.Text txt;
        public ShopTitleItemComponent(Transform transform) : base(transform)
        {
            txt = mTransform.Find("Txt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}

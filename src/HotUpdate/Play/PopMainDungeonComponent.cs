/*
 * Looks up the background image and its child text under the given transform so views can set
 * them; both paths must exist or construction throws.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopMainDungeonComponent: ComponentBase
    {
        [HideInInspector]public UnityEngine.UI.Image bg_img;
        [HideInInspector]public UnityEngine.UI.Text txt;
        
        public PopMainDungeonComponent(Transform transform): base(transform)
        {
            bg_img = mTransform.Find("bg_img").GetComponent<UnityEngine.UI.Image>();
            txt = mTransform.Find("bg_img/txt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}

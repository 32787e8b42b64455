/*
 * Finds the label background image and its child text template under the given transform; a
 * missing path makes the constructor throw.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopStrComponent: ComponentBase
    {
        [HideInInspector]public UnityEngine.UI.Image txtbg;
        [HideInInspector]public UnityEngine.UI.Text txttmp;
        
        public PopStrComponent(Transform transform): base(transform)
        {
            txtbg = mTransform.Find("txtbg").GetComponent<UnityEngine.UI.Image>();
            txttmp = mTransform.Find("txtbg/txttmp").GetComponent<UnityEngine.UI.Text>();
        }
    }
}

/*
 * Caches a popup's text background image "txtbg" and the "txttmp" text inside it.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PopDropStrComponent : ComponentBase
    {
        [HideInInspector] public Image txtbg;
        [HideInInspector] public Text txttmp;

        public PopDropStrComponent(Transform transform) : base(transform)
        {
            txtbg = mTransform.Find("txtbg").GetComponent<Image>();
            txttmp = mTransform.Find("txtbg/txttmp").GetComponent<Text>();
        }
    }
}

/*
 * Binds a small popup's three nodes, a Mark button, the Content image and its Txt label, to fields
 * when constructed; a missing path makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CreatGetPropFailPopComponent : ComponentBase
    {
        [HideInInspector]    public S3Button mark;
        [HideInInspector]    public Image content;
        [HideInInspector]    public Text txt;
        public CreatGetPropFailPopComponent(Transform transform) : base(transform)
        {
            
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            content = mTransform.Find("Content").GetComponent<Image>();
            txt = mTransform.Find("Content/Txt").GetComponent<Text>();

        }
    }
}

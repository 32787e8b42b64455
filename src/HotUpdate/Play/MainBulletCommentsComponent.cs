/*
 * Looks up a Text node and a content node by name under mTransform in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainBulletCommentsComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text bulletItem;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;



        public MainBulletCommentsComponent(Transform transform) : base(transform)
        {
            // If either node is missing, Find returns null and this access throws.
            bulletItem = mTransform.Find("bulletItem").GetComponent<Text>();
            content = mTransform.Find("content").gameObject;
        }
    }
}

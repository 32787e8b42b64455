/*
 * Binds a popup's nodes to fields in the constructor: a Mark button, the Content image with its
 * title text, and an equip button. The icon, jie and name children are looked up beneath
 * Content/equip. Every path is resolved once, relative to mTransform, and a missing one throws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CreatGetPropPopComponent : ComponentBase
    {
        [HideInInspector]    public S3Button mark;
        [HideInInspector]    public S3Button equip;
        [HideInInspector]    public Image content;
        [HideInInspector]    public Image icon;
        [HideInInspector]    public Text title;
        [HideInInspector]    public Text jie;
        [HideInInspector]    public Text name;
        public CreatGetPropPopComponent(Transform transform) : base(transform)
        {
            
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            equip = mTransform.Find("Content/equip").GetComponent<S3Button>();
            content = mTransform.Find("Content").GetComponent<Image>();
            icon = mTransform.Find("Content/equip/icon").GetComponent<Image>();
            title = mTransform.Find("Content/title").GetComponent<Text>();
            jie = mTransform.Find("Content/equip/jie").GetComponent<Text>();
            name = mTransform.Find("Content/equip/name").GetComponent<Text>();

        }
    }
}

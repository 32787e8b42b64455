/*
 * Binds a tab item's nodes once at construction: the bg button with its bgIcon child, the Selecbg
 * image with its icon child, and a separate HD image. Each lookup throws if its path is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class EquipTabItemComponent : ComponentBase
    {
        [HideInInspector]    public S3Button bg;
        [HideInInspector]    public Image bgIcon;
        [HideInInspector]    public Image selecbg;
        [HideInInspector]    public Image icon;
        [HideInInspector]    public Image hD;
        public EquipTabItemComponent(Transform transform) : base(transform)
        {
            
            bg = mTransform.Find("bg").GetComponent<S3Button>();
            bgIcon = mTransform.Find("bg/bgIcon").GetComponent<Image>();
            selecbg = mTransform.Find("Selecbg").GetComponent<Image>();
            icon = mTransform.Find("Selecbg/icon").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();

        }
    }
}

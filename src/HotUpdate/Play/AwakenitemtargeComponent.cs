/*
 * Caches a tab cell's icon, lock overlay, red dot image and name label from fixed child paths. The
 * lock overlay is a child of icon, so hiding icon also hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using static HotUpdate.Play.SystemId;

namespace HotUpdate.Play
{
    public class AwakenitemtargeComponent : ComponentBase
    {
        [HideInInspector] public Image icon;
        [HideInInspector] public Image lock_Ima;
        [HideInInspector] public Image hD;

        [HideInInspector] public Text itemName;

        public AwakenitemtargeComponent(UnityEngine.Transform transform) : base(transform)
        {
            icon = mTransform.Find("icon").GetComponent<Image>();
            lock_Ima = mTransform.Find("icon/lock_Ima").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();

            itemName = mTransform.Find("itemName").GetComponent<Text>();
        }
    }
}

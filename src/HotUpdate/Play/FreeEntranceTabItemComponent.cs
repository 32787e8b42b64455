/*
 * Finds the tab cell's background, icon, lock overlay, HD image and name text by child path, once,
 * in the constructor. A missing child makes that lookup throw a NullReferenceException.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FreeEntranceTabItemComponent : ComponentBase
    {
        [HideInInspector] public Image bg;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image lock_Ima;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text name;

        public FreeEntranceTabItemComponent(Transform transform) : base(transform)
        {
            bg = transform.Find("bg").GetComponent<Image>();
            icon = transform.Find("icon").GetComponent<Image>();
            lock_Ima = transform.Find("icon/lock_Ima").GetComponent<Image>();
            hD = transform.Find("HD").GetComponent<Image>();
            name = transform.Find("name").GetComponent<Text>();
        }
    }
}

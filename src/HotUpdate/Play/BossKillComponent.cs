/*
 * Resolves the boss-kill view's background, head and flag images, and the flag group, from fixed
 * child paths at construction. Find matches names exactly, so the capitalised names here must
 * match the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BossKillComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg_Img;
        [HideInInspector]
        public Image head_Img;
        [HideInInspector]
        public Image flag_Img;
        [HideInInspector]
        public GameObject flag_Group;
        public BossKillComponent(Transform transform) : base(transform)
        {
            bg_Img = mTransform.Find("Bg_Img").GetComponent<Image>();
            head_Img = mTransform.Find("Head_Img").GetComponent<Image>();
            flag_Img = mTransform.Find("Flag_Group/Flag_Img").GetComponent<Image>();
            flag_Group = mTransform.Find("Flag_Group").gameObject;
        }
    }
}

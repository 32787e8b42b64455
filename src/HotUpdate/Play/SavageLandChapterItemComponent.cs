/*
 * Holds references to the parts of one chapter entry: a name background with an image and text
 * under it, and a player background with an icon. The constructor finds each part by its child
 * path under the given transform.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandChapterItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image name_bg;
        [HideInInspector]
        public Image hd_ima;
        [HideInInspector]
        public Image player_bg;
        [HideInInspector]
        public Image player_icon;
        [HideInInspector]
        public Text name_txt;

        /// <summary>
        /// Each path must exist under the transform. Transform.Find returns null for a missing
        /// child, and the GetComponent call that follows then throws.
        /// </summary>
        public SavageLandChapterItemComponent(Transform transform) : base(transform)
        {
            name_bg = mTransform.Find("name_bg").GetComponent<Image>();
            hd_ima = mTransform.Find("name_bg/hd_ima").GetComponent<Image>();
            player_bg = mTransform.Find("player_bg").GetComponent<Image>();
            player_icon = mTransform.Find("player_bg/player_icon").GetComponent<Image>();
            name_txt = mTransform.Find("name_bg/name_txt").GetComponent<Text>();
        }
    }
}

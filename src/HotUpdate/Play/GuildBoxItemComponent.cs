/*
 * Holds one Image, found in the constructor by calling Find with an empty path on the transform
 * given to the base class.
 */
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using HotUpdate.UIExtern;

    public class GuildBoxItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image guildBoxItem;
        
        public GuildBoxItemComponent(Transform transform) : base(transform)
        {
            guildBoxItem = mTransform.Find("").GetComponent<Image>();
        }
    }
}

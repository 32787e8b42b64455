/*
 * Caches the Image, Text and GameObject references of one arena actor cell. Each reference is
 * found once by its child path under the given transform, so callers can set the widgets directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ArenaActorItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image actorIma;
        [HideInInspector]
        public Image raceIcon;
        [HideInInspector]
        public Image star;
        [HideInInspector]
        public Image quality;
        [HideInInspector]
        public Text starTxt;
        [HideInInspector]
        public Text qualityTxt;
        [HideInInspector]
        public GameObject info;


        /// <summary>
        /// The paths are relative to mTransform from the base class. Transform.Find returns null
        /// for a missing child, so renaming any node in the prefab makes GetComponent throw here.
        /// </summary>
        public ArenaActorItemComponent(Transform transform) : base(transform)
        {
            actorIma = mTransform.Find("Info/ActorIma").GetComponent<Image>();
            raceIcon = mTransform.Find("Info/RaceIcon").GetComponent<Image>();
            star = mTransform.Find("Info/Star").GetComponent<Image>();
            quality = mTransform.Find("Quality").GetComponent<Image>();
            starTxt = mTransform.Find("Info/Star/StarTxt").GetComponent<Text>();
            qualityTxt = mTransform.Find("Quality/QualityTxt").GetComponent<Text>();
            info = mTransform.Find("Info").gameObject;
        }
    }
}

/*
 * Looks up the share screen's widgets by fixed child paths under the root transform, once, in the
 * constructor, and exposes them as public fields for ActorShareWindow to drive. Each path must
 * exist in the loaded prefab; a renamed or moved child makes Find return null, and the
 * GetComponent call after it then throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ActorShareComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button goBack_Btn;
        [HideInInspector]
        public Image bigBg;
        [HideInInspector]
        public Image qualityImg;
        /// <summary>
        /// The window keeps this image hidden and uses it as the template it clones for every
        /// portrait.
        /// </summary>
        [HideInInspector]
        public Image imgItem;
        [HideInInspector]
        public Image shadowImg;
        [HideInInspector]
        public GameObject imgView;
        [HideInInspector]
        public ToggleGroupEX botToggleGroup;
        public ActorShareComponent(Transform transform) : base(transform)
        {
            goBack_Btn = mTransform.Find(@"Bot_bg/Bot_Bar/GoBack_Btn").GetComponent<S3Button>();
            bigBg = mTransform.Find(@"MainArea/BigBg").GetComponent<Image>();
            qualityImg = mTransform.Find(@"MainArea/QualityImg").GetComponent<Image>();
            imgItem = mTransform.Find(@"MainArea/ImgItem").GetComponent<Image>();
            shadowImg = mTransform.Find(@"MainArea/shadowImg").GetComponent<Image>();
            imgView = mTransform.Find(@"MainArea/ImgView").gameObject;
            botToggleGroup = mTransform.Find(@"Bot_bg/BotToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }
}

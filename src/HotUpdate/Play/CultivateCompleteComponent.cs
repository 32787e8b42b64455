/*
 * Looks up the widgets of a cultivation-complete popup once, in the constructor, from fixed child
 * paths under the given transform. It stores each result in a public field: S3Button, Image, Text,
 * or a bare GameObject for the Container and Effect nodes. Other code then fills these fields with
 * content.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class CultivateCompleteComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these fields out of the Unity Inspector, since they are assigned
        /// by path lookup rather than by dragging references in the editor.
        /// </summary>
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public Image desBg;
        [HideInInspector]
        public Image level_Ima;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Image kuang;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image image;
        [HideInInspector]
        public Image light;
        [HideInInspector]
        public Image cultivate;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text quitTxt;
        [HideInInspector]
        public Text level_Txt;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text desTxt;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject effect;

        /// <summary>
        /// Every path is resolved relative to mTransform. If a node is missing, Find returns null
        /// and the chained GetComponent or .gameObject access throws, so the hierarchy must contain
        /// every path listed here.
        /// </summary>
        public CultivateCompleteComponent(Transform transform) : base(transform)
        {
            this.mark = mTransform.Find("Mark").GetComponent<S3Button>();
            this.desBg = mTransform.Find("Container/DesBg").GetComponent<Image>();
            this.level_Ima = mTransform.Find("Container/Cultivate/Level_Ima").GetComponent<Image>();
            this.icon = mTransform.Find("Container/Cultivate/Icon").GetComponent<Image>();
            this.ima = mTransform.Find("Container/Cultivate/Ima").GetComponent<Image>();
            this.kuang = mTransform.Find("Container/Cultivate/Kuang").GetComponent<Image>();
            this.bg = mTransform.Find("Container/Cultivate/Bg").GetComponent<Image>();
            this.image = mTransform.Find("Container/Image").GetComponent<Image>();
            this.light = mTransform.Find("Container/Light").GetComponent<Image>();
            // This Image sits on the Cultivate node, which is also the parent of Level_Ima, Icon,
            // Ima, Kuang and Bg above.
            this.cultivate = mTransform.Find("Container/Cultivate").GetComponent<Image>();
            this.titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<Text>();
            this.quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
            // This Text is nested one level deeper, under Level_Ima, rather than directly under
            // Cultivate.
            this.level_Txt = mTransform.Find("Container/Cultivate/Level_Ima/Level_Txt").GetComponent<Text>();
            this.name = mTransform.Find("Container/Name").GetComponent<Text>();
            this.desTxt = mTransform.Find("Container/DesBg/DesTxt").GetComponent<Text>();
            // Container and Effect are kept as GameObjects, not components, and Effect sits beside
            // Container rather than inside it.
            this.container = mTransform.Find("Container").gameObject;
            this.effect = mTransform.Find("Effect").gameObject;
        }
    }
}

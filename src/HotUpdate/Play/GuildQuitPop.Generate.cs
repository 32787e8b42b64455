/*
 * Caches the controls of a guild-quit popup once, at construction, from its root Transform. The
 * Mark node sits beside ContentPanel, and every other node is inside ContentPanel, which is itself
 * bound as an Image. Lookups run in order with no null checks, so a renamed node stops the
 * constructor at that line.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildQuitPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public S3Button confrimBtn;
        [HideInInspector]
        public S3Button cancelBtn;
        [HideInInspector]
        public Image contentPanel;
        [HideInInspector]
        public Image tips;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public Text tipsTxt;
        [HideInInspector]
        public Text limitTxt;
        [HideInInspector]
        public Text confrimTxt;
        [HideInInspector]
        public Text cancelTxt;

        public GuildQuitPopComponent(Transform transform) : base(transform)
        {
            // Bound from the node named Mark. The path string, not the field name, has to match
            // the hierarchy.
            this.mark = this.mTransform.Find("Mark").GetComponent<S3Button>();
            this.closeBtn = this.mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            // ConfrimBtn and CancelBtn each carry their own label child, bound below as confrimTxt
            // and cancelTxt.
            this.confrimBtn = this.mTransform.Find("ContentPanel/ConfrimBtn").GetComponent<S3Button>();
            this.cancelBtn = this.mTransform.Find("ContentPanel/CancelBtn").GetComponent<S3Button>();
            this.contentPanel = this.mTransform.Find("ContentPanel").GetComponent<Image>();
            this.tips = this.mTransform.Find("ContentPanel/Tips").GetComponent<Image>();
            this.line = this.mTransform.Find("ContentPanel/Line").GetComponent<Image>();
            this.titleTxt = this.mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            // tipsTxt and limitTxt are both children of the Tips node, which is bound above as an
            // Image.
            this.tipsTxt = this.mTransform.Find("ContentPanel/Tips/TipsTxt").GetComponent<Text>();
            this.limitTxt = this.mTransform.Find("ContentPanel/Tips/LimitTxt").GetComponent<Text>();
            this.confrimTxt = this.mTransform.Find("ContentPanel/ConfrimBtn/ConfrimTxt").GetComponent<Text>();
            this.cancelTxt = this.mTransform.Find("ContentPanel/CancelBtn/CancelTxt").GetComponent<Text>();

        }
    }
}

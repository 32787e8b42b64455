/*
 * Binds the popup's child nodes to typed fields once, when the component is built from its root
 * Transform. Later code reads these fields instead of searching the hierarchy again. Each field is
 * filled by a fixed path lookup, and nothing here rebinds them afterward.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeCumulativeHurtRankPrizePopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Text title;
        [HideInInspector]
        public Text level;
        [HideInInspector]
        public Text prize;
        [HideInInspector]
        public GameObject prizePack;

        public GuildPracticeCumulativeHurtRankPrizePopComponent(Transform transform) : base(transform)
        {
            // Mask sits directly under the root, while the close button and the three texts are
            // all children of Container/Top.
            this.mask = this.mTransform.Find("Mask").GetComponent<S3Button>();
            this.closeBtn = this.mTransform.Find("Container/Top/CloseBtn").GetComponent<S3Button>();
            this.container = this.mTransform.Find("Container").GetComponent<Image>();
            this.title = this.mTransform.Find("Container/Top/Title").GetComponent<Text>();
            this.level = this.mTransform.Find("Container/Top/Level").GetComponent<Text>();
            this.prize = this.mTransform.Find("Container/Top/Prize").GetComponent<Text>();
            this.prizePack = this.mTransform.Find("Container/PrizeGrp/PrizePack").gameObject;

        }
    }
}

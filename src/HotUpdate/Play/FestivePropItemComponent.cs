/*
 * Gives code access to the parts of one festive prize entry through fields. The constructor finds
 * each named child of the given transform once, so callers can set the icon, count and quality
 * texts without searching the hierarchy again.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class FestivePropItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button prizeIcon;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image quaBg;
        [HideInInspector]
        public Text prizeNum;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text actor_Qua;
        [HideInInspector]
        public Text jie;
        [HideInInspector]
        public GameObject all;

        public FestivePropItemComponent(Transform transform) : base(transform)
        {
            // Most parts sit under the All child, while bg hangs directly off the root. all keeps
            // All's GameObject itself, so callers can reach that whole group at once, for example
            // to show or hide it.
            prizeIcon = mTransform.Find("All/PrizeIcon").GetComponent<S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            quaBg = mTransform.Find("All/QuaBg").GetComponent<Image>();
            prizeNum = mTransform.Find("All/PrizeNum").GetComponent<Text>();
            quaTxt = mTransform.Find("All/QuaTxt").GetComponent<Text>();
            actor_Qua = mTransform.Find("All/Actor_Qua").GetComponent<Text>();
            jie = mTransform.Find("All/jie").GetComponent<Text>();
            all = mTransform.Find("All").gameObject;
        }
    }
}

/*
 * Looks up and caches the parts of the training panel in its constructor, all found by fixed paths
 * under the child "Train_Grp": the panel root and background, a title bar and its text, a
 * Viewport/Content pair, an EffectPoint with a text child, and the getMoneyBtn button with its
 * icon, finger image and tip text. Nothing is read or written after construction, so code using
 * the panel works directly on these public fields.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

namespace HotUpdate.Play
{
    public class TrainComponent : ComponentBase
    {
        [HideInInspector] public S3Button getMoneyBtn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image titleBg;
        [HideInInspector] public Image moneyIcon;
        [HideInInspector] public Image finger;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text moneyTip;
        [HideInInspector] public Text text;
        [HideInInspector] public GameObject train_Grp;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject effectPoint;

        public TrainComponent(Transform transform) : base(transform)
        {
            // Transform.Find returns null for a missing path, so GetComponent on that result
            // throws. Any renamed or moved child breaks construction.
            getMoneyBtn = mTransform.Find("Train_Grp/getMoneyBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Train_Grp/Bg").GetComponent<Image>();
            titleBg = mTransform.Find("Train_Grp/TitleBg").GetComponent<Image>();
            moneyIcon = mTransform.Find("Train_Grp/getMoneyBtn/moneyIcon").GetComponent<Image>();
            finger = mTransform.Find("Train_Grp/getMoneyBtn/finger").GetComponent<Image>();
            titleTxt = mTransform.Find("Train_Grp/TitleBg/TitleTxt").GetComponent<Text>();
            moneyTip = mTransform.Find("Train_Grp/getMoneyBtn/moneyTip").GetComponent<Text>();
            text = mTransform.Find("Train_Grp/EffectPoint/Text").GetComponent<Text>();
            train_Grp = mTransform.Find("Train_Grp").gameObject;
            viewport = mTransform.Find("Train_Grp/Viewport").gameObject;
            // Content is nested under Viewport, the layout a scroll view expects.
            content = mTransform.Find("Train_Grp/Viewport/Content").gameObject;
            effectPoint = mTransform.Find("Train_Grp/EffectPoint").gameObject;
        }
    }
}

/*
 * Collects the references of the stage prize popup, each looked up by path under mTransform in the
 * constructor. MainArea holds a TopContain header and a Container. The header has the close
 * button, icon, title, stage and need texts. The Container carries a ToggleGroupEX and the
 * RewardList scroll view, whose Viewport/Content object is kept in content.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationPrizePopComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;

        [HideInInspector] public S3Button closeBtn;

        [HideInInspector] public S3Button iconImg;

        [HideInInspector] public Image line;

        [HideInInspector] public Image viewport;

        [HideInInspector] public Text title_Txt;

        [HideInInspector] public Text stageTxt;

        [HideInInspector] public Text needTxt;

        [HideInInspector] public GameObject mainArea;

        [HideInInspector] public GameObject topContain;

        [HideInInspector] public GameObject rewardList;

        [HideInInspector] public GameObject content;

        [HideInInspector] public ToggleGroupEX container;

        public MeditationPrizePopComponent(Transform transform) : base(transform)
        {
            // mask, closeBtn and iconImg are all S3Buttons. The constructor attaches no handlers
            // to them, so the popup's owner has to wire each one.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
            iconImg = mTransform.Find("MainArea/TopContain/IconImg").GetComponent<S3Button>();
            line = mTransform.Find("MainArea/TopContain/Line").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/Container/RewardList/Viewport").GetComponent<Image>();
            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
            stageTxt = mTransform.Find("MainArea/TopContain/StageTxt").GetComponent<Text>();
            needTxt = mTransform.Find("MainArea/TopContain/NeedTxt").GetComponent<Text>();
            // mainArea, topContain, rewardList and content are stored as GameObjects rather than
            // components, for callers that need the whole object, such as to show, hide or parent
            // rows under it.
            mainArea = mTransform.Find("MainArea").gameObject;
            topContain = mTransform.Find("MainArea/TopContain").gameObject;
            rewardList = mTransform.Find("MainArea/Container/RewardList").gameObject;
            content = mTransform.Find("MainArea/Container/RewardList/Viewport/Content").gameObject;
            container = mTransform.Find("MainArea/Container").GetComponent<ToggleGroupEX>();
        }
    }
}

/*
 * Holds references for the stage list panel: a close button; title, stage and needed-score texts;
 * and a StageScrollView whose Viewport/Content object is kept in content. Each is found by path
 * under mTransform in the constructor.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationStageComponent : ComponentBase
    {
        [HideInInspector] public S3Button stageCloseBtn;

        [HideInInspector] public Image stageScrollView;

        [HideInInspector] public Image viewport;

        [HideInInspector] public Text stageTitleTxt;

        [HideInInspector] public Text stageTxt;

        [HideInInspector] public Text needScoreTxt;

        [HideInInspector] public GameObject content;

        public MeditationStageComponent(Transform transform) : base(transform)
        {
            // stageCloseBtn gets no click handler here; whoever owns the panel must attach it.
            stageCloseBtn = mTransform.Find("StageCloseBtn").GetComponent<S3Button>();
            stageScrollView = mTransform.Find("StageScrollView").GetComponent<Image>();
            viewport = mTransform.Find("StageScrollView/Viewport").GetComponent<Image>();
            stageTitleTxt = mTransform.Find("StageTitleTxt").GetComponent<Text>();
            stageTxt = mTransform.Find("StageTxt").GetComponent<Text>();
            needScoreTxt = mTransform.Find("NeedScoreTxt").GetComponent<Text>();
            content = mTransform.Find("StageScrollView/Viewport/Content").gameObject;
        }
    }
}

/*
 * Holds the child references of one stage prize row, each resolved once by path under mTransform.
 * MeditationPrizeItem creates it in Initialize, then in SetData writes the texts and toggles
 * curImg.
 */
namespace HotUpdate.Play
{
    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationPrizeItemComponent : ComponentBase
    {
        [HideInInspector] public Image image;

        [HideInInspector] public Image curImg;

        [HideInInspector] public Image stage;

        [HideInInspector] public Text stageTxt;

        [HideInInspector] public Text needScore;

        [HideInInspector] public Text prizeNum;

        public MeditationPrizeItemComponent(Transform transform) : base(transform)
        {
            image = mTransform.Find("Image").GetComponent<Image>();
            curImg = mTransform.Find("curImg").GetComponent<Image>();
            stage = mTransform.Find("Stage").GetComponent<Image>();
            // stageTxt is a child of the Stage image, so a prefab change to one affects the
            // other's path.
            stageTxt = mTransform.Find("Stage/StageTxt").GetComponent<Text>();
            needScore = mTransform.Find("NeedScore").GetComponent<Text>();
            prizeNum = mTransform.Find("PrizeNum").GetComponent<Text>();
        }
    }
}

/*
 * Holds the child references of one meditation ranking row, resolved by path under mTransform when
 * the constructor runs. MeditationRankItem creates it in Initialize. It then shows or hides
 * headBg, colorBg and title, and loads textures into colorBg, rankIcon, headPhoto, kuang and
 * title.
 */
namespace HotUpdate.Play
{
    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationRankItemComponent : ComponentBase
    {
        [HideInInspector] public Image colorBg;

        [HideInInspector] public Image di;

        [HideInInspector] public Image diwen;

        [HideInInspector] public Image rankIcon;

        [HideInInspector] public Image headBg;

        [HideInInspector] public Image headPhoto;

        [HideInInspector] public Image kuang;

        [HideInInspector] public Image title;

        [HideInInspector] public Image score;

        [HideInInspector] public Text rankNum;

        [HideInInspector] public Text titleTxt;

        [HideInInspector] public Text name_Txt;

        [HideInInspector] public Text scoreTxt;

        public MeditationRankItemComponent(Transform transform) : base(transform)
        {
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
            headBg = mTransform.Find("HeadBg").GetComponent<Image>();
            // headPhoto, kuang and title all sit under HeadBg, with kuang nested in headPhoto, so
            // deactivating HeadBg hides the whole head block.
            headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            title = mTransform.Find("HeadBg/title").GetComponent<Image>();
            score = mTransform.Find("Score").GetComponent<Image>();
            // rankNum is a child of rankIcon and titleTxt is a child of title, so each text is
            // hidden along with its image.
            rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<Text>();
            titleTxt = mTransform.Find("HeadBg/title/titleTxt").GetComponent<Text>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
            scoreTxt = mTransform.Find("Score/ScoreTxt").GetComponent<Text>();
        }
    }
}

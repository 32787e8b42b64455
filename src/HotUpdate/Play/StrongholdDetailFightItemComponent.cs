/*
 * Caches references to the child UI elements of one entry that has two mirrored sides, so other
 * code can fill them in. The constructor looks up every node by path under the inherited
 * mTransform and stores the Image, Text, S3Button and GameObject it finds in public fields.
 * Elements with suffix 1 sit under Player1 and those with suffix 2 under Player2, while Bg, Timer
 * and Vs are shared. Nothing here reads or changes the fields after construction.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdDetailFightItemComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button headBg1;
        [HideInInspector]
        public S3Button headBg2;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image headIcon1;
        [HideInInspector]
        public Image kuang1;
        [HideInInspector]
        public Image titleIcon1;
        [HideInInspector]
        public Image titleIcon2;
        [HideInInspector]
        public Image kuang2;
        [HideInInspector]
        public Image power2;
        [HideInInspector]
        public Image headIcon2;
        [HideInInspector]
        public Text guildName2;
        [HideInInspector]
        public Text name2;
        [HideInInspector]
        public Text title_Txt2;
        [HideInInspector]
        public Text powerNum2;
        [HideInInspector]
        public Text timer;
        [HideInInspector]
        public Text powerNum1;
        [HideInInspector]
        public Text guildName1;
        [HideInInspector]
        public Text name1;
        [HideInInspector]
        public Text title_Txt1;
        [HideInInspector]
        public GameObject player1;
        [HideInInspector]
        public GameObject player2;
        [HideInInspector]
        public GameObject vs;
        /// <summary>
        /// base(transform) runs before this body, and every lookup goes through the inherited
        /// mTransform. No lookup depends on another, so their order can change. A missing path
        /// makes Transform.Find return null, and the chained GetComponent or gameObject then throws
        /// NullReferenceException, which aborts construction.
        /// </summary>
        public StrongholdDetailFightItemComponent(Transform transform) : base(transform)
        {
            // HeadBg1 and HeadBg2 are fetched as S3Button rather than Image. Their head icon,
            // frame and title nodes are found beneath them.
            headBg1 = mTransform.Find("Player1/HeadBg1").GetComponent<S3Button>();
            headBg2 = mTransform.Find("Player2/HeadBg2").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            headIcon1 = mTransform.Find("Player1/HeadBg1/HeadIcon1").GetComponent<Image>();
            kuang1 = mTransform.Find("Player1/HeadBg1/Kuang1").GetComponent<Image>();
            titleIcon1 = mTransform.Find("Player1/HeadBg1/TitleIcon1").GetComponent<Image>();
            titleIcon2 = mTransform.Find("Player2/HeadBg2/TitleIcon2").GetComponent<Image>();
            kuang2 = mTransform.Find("Player2/HeadBg2/Kuang2").GetComponent<Image>();
            // On side 2 both the Power2 node and its PowerNum2 text are cached, but on side 1 only
            // PowerNum1 is kept.
            power2 = mTransform.Find("Player2/Power2").GetComponent<Image>();
            headIcon2 = mTransform.Find("Player2/HeadBg2/HeadIcon2").GetComponent<Image>();
            guildName2 = mTransform.Find("Player2/GuildName2").GetComponent<Text>();
            name2 = mTransform.Find("Player2/Name2").GetComponent<Text>();
            // The title text sits three levels down, under TitleIcon2, so moving the title icon in
            // the hierarchy changes this path as well.
            title_Txt2 = mTransform.Find("Player2/HeadBg2/TitleIcon2/Title_Txt2").GetComponent<Text>();
            powerNum2 = mTransform.Find("Player2/Power2/PowerNum2").GetComponent<Text>();
            timer = mTransform.Find("Timer").GetComponent<Text>();
            powerNum1 = mTransform.Find("Player1/Power1/PowerNum1").GetComponent<Text>();
            guildName1 = mTransform.Find("Player1/GuildName1").GetComponent<Text>();
            name1 = mTransform.Find("Player1/Name1").GetComponent<Text>();
            title_Txt1 = mTransform.Find("Player1/HeadBg1/TitleIcon1/Title_Txt1").GetComponent<Text>();
            // Player1, Player2 and Vs are kept as GameObjects rather than components, so a whole
            // side can be shown or hidden with SetActive.
            player1 = mTransform.Find("Player1").gameObject;
            player2 = mTransform.Find("Player2").gameObject;
            vs = mTransform.Find("Vs").gameObject;
        }
    }
}

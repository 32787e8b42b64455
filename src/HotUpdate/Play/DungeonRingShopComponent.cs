/*
 * Binds the dungeon-ring shop panel: the constructor follows fixed paths under mTransform and
 * stores two S3Buttons, one Image and five Texts in public fields for callers.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonRingShopComponent : ComponentBase
    {
        [HideInInspector] public S3Button iconImg;
        [HideInInspector] public S3Button quiBtn;

        /// <summary>
        /// ShopList is bound as an Image rather than a GameObject, so the node must carry an Image
        /// component or the field stays null.
        /// </summary>
        [HideInInspector] public Image shopList;

        [HideInInspector] public Text shopTitle;
        [HideInInspector] public Text timeDesTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text numTxt;

        public DungeonRingShopComponent(Transform transform) : base(transform)
        {
            // IconImg inside rewardBox is held as a button; NumTxt below shares the same rewardBox
            // parent.
            iconImg = mTransform.Find("MainArea/TopContainer/rewardBox/IconImg").GetComponent<S3Button>();
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();

            shopList = mTransform.Find("MainArea/Container/Panel/ShopContainer/ShopList").GetComponent<Image>();

            shopTitle = mTransform.Find("MainArea/Container/Panel/ShopContainer/ShopImg/ShopTitle").GetComponent<Text>();
            // TimeDesTxt and TimeTxt sit directly under ShopContainer, at the same level as
            // ShopImg, not inside it.
            timeDesTxt = mTransform.Find("MainArea/Container/Panel/ShopContainer/TimeDesTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/Container/Panel/ShopContainer/TimeTxt").GetComponent<Text>();
            group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<Text>();
            numTxt = mTransform.Find("MainArea/TopContainer/rewardBox/NumTxt").GetComponent<Text>();
        }
    }
}

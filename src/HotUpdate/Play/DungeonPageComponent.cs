/*
 * Collects references to the dungeon page's UI pieces by looking up fixed child paths under the
 * given transform, once, at construction. The constructor stores each S3Button, Image, Text or
 * GameObject it finds in a public field, so code holding the component reads and drives these
 * controls directly without searching the hierarchy again. Every path is relative to mTransform
 * and starts at MainArea. The lookups are independent of one another, and all of these paths must
 * already exist when the constructor runs.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    /// <summary>
    /// Each field is assigned exactly once, in the constructor, and is never reassigned within this
    /// class; HideInInspector keeps them out of the Unity inspector.
    /// </summary>
    public class DungeonPageComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button quiBtn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button entranceBtn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button moppingUpBtn;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button prize;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button costIcon;
        [UnityEngine.HideInInspector]public HotUpdate.UIExtern.S3Button help_Btn;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image bgIcon;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image bgIma;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image panel;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image necklaceIcon;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image scrollView;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image prizeIcon;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image necklacePrize;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Image limitBg;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text necklaceCount;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text costTxt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text name;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text difficultTxt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text limitTxt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text group_Txt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text prizeCount;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text text;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text advertNum;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text freeTxt;
        [UnityEngine.HideInInspector]public UnityEngine.UI.Text EntranceBtnTextT;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject advert;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject buttons;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject freeCount;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject advertImas;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject oddsGroup;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject necklace;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject bg;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject cost;
        [UnityEngine.HideInInspector]public UnityEngine.GameObject container;
        /// <summary>
        /// The base constructor runs before this body, so whatever it sets, mTransform included, is
        /// in place for every lookup below. If a path is missing, Transform.Find returns null and
        /// the chained GetComponent or gameObject access throws NullReferenceException, which
        /// aborts construction and leaves the later fields unset. If a node exists but lacks the
        /// requested component, GetComponent yields null and the field stays null without any
        /// error.
        /// </summary>
        public DungeonPageComponent(Transform transform) : base(transform)
        {
            // Find walks a slash-separated path one level at a time, so QuiBtn is reached only
            // through MainArea, BotContainer and Bot_Bg in that order. A same-named node elsewhere
            // in the hierarchy is not matched.
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<HotUpdate.UIExtern.S3Button >();
            entranceBtn = mTransform.Find("MainArea/Container/Panel/Bot/Buttons/EntranceBtn").GetComponent<HotUpdate.UIExtern.S3Button >();
            moppingUpBtn = mTransform.Find("MainArea/Container/Panel/Bot/Buttons/MoppingUpBtn").GetComponent<HotUpdate.UIExtern.S3Button >();
            prize = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Prize").GetComponent<HotUpdate.UIExtern.S3Button >();
            costIcon = mTransform.Find("MainArea/Container/Panel/Bot/Text/Cost/CostIcon").GetComponent<HotUpdate.UIExtern.S3Button >();
            help_Btn = mTransform.Find("MainArea/TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button >();
            bgIcon = mTransform.Find("MainArea/Container/Bg/BgIcon").GetComponent<UnityEngine.UI.Image >();
            bgIma = mTransform.Find("MainArea/Container/Bg/BgIma").GetComponent<UnityEngine.UI.Image >();
            // panel is the Image on the Panel node itself, which is also the parent of the Level,
            // PrizeGroup and Bot subtrees used by most of the other paths.
            panel = mTransform.Find("MainArea/Container/Panel").GetComponent<UnityEngine.UI.Image >();
            // necklaceIcon and necklaceCount sit under NecklacePrize (necklacePrize), and all
            // three sit under the Necklace node stored in necklace, so deactivating necklace hides
            // them together.
            necklaceIcon = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Necklace/NecklacePrize/NecklaceIcon").GetComponent<UnityEngine.UI.Image >();
            scrollView = mTransform.Find("MainArea/Container/Panel/Level/ScrollView").GetComponent<UnityEngine.UI.Image >();
            prizeIcon = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Prize/PrizeIcon").GetComponent<UnityEngine.UI.Image >();
            necklacePrize = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Necklace/NecklacePrize").GetComponent<UnityEngine.UI.Image >();
            limitBg = mTransform.Find("MainArea/Container/Panel/Bot/Text/LimitBg").GetComponent<UnityEngine.UI.Image >();
            necklaceCount = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Necklace/NecklacePrize/NecklaceCount").GetComponent<UnityEngine.UI.Text >();
            costTxt = mTransform.Find("MainArea/Container/Panel/Bot/Text/Cost/CostTxt").GetComponent<UnityEngine.UI.Text >();
            name = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Name").GetComponent<UnityEngine.UI.Text >();
            difficultTxt = mTransform.Find("MainArea/Container/Panel/Level/DifficultTxt").GetComponent<UnityEngine.UI.Text >();
            limitTxt = mTransform.Find("MainArea/Container/Panel/Bot/Text/LimitBg/LimitTxt").GetComponent<UnityEngine.UI.Text >();
            group_Txt = mTransform.Find("MainArea/TopContainer/Group_Txt").GetComponent<UnityEngine.UI.Text >();
            prizeCount = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Prize/PrizeCount").GetComponent<UnityEngine.UI.Text >();
            // text is the label inside MoppingUpBtn, just as EntranceBtnTextT is the label inside
            // EntranceBtn.
            text = mTransform.Find("MainArea/Container/Panel/Bot/Buttons/MoppingUpBtn/Text").GetComponent<UnityEngine.UI.Text >();
            advertNum = mTransform.Find("MainArea/Container/Panel/Bot/Text/Advert/AdvertNum").GetComponent<UnityEngine.UI.Text >();
            freeTxt = mTransform.Find("MainArea/Container/Panel/Bot/Text/FreeCount/FreeTxt").GetComponent<UnityEngine.UI.Text >();
            EntranceBtnTextT = mTransform.Find("MainArea/Container/Panel/Bot/Buttons/EntranceBtn/Text").GetComponent<UnityEngine.UI.Text >();
            // From here on the fields keep the GameObject rather than a component, which gives
            // access to SetActive. advert is the parent of AdvertNum (advertNum), freeCount of
            // FreeTxt (freeTxt), and cost of CostIcon and CostTxt.
            advert = mTransform.Find("MainArea/Container/Panel/Bot/Text/Advert").gameObject;
            buttons = mTransform.Find("MainArea/Container/Panel/Bot/Buttons").gameObject;
            freeCount = mTransform.Find("MainArea/Container/Panel/Bot/Text/FreeCount").gameObject;
            advertImas = mTransform.Find("MainArea/Container/Panel/Bot/Buttons/AdvertImas").gameObject;
            oddsGroup = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Necklace/OddsGroup").gameObject;
            necklace = mTransform.Find("MainArea/Container/Panel/PrizeGroup/Necklace").gameObject;
            // bg is the parent of BgIcon and BgIma. container holds both Bg and Panel, so it is an
            // ancestor of every node bound here except those under TopContainer and BotContainer.
            bg = mTransform.Find("MainArea/Container/Bg").gameObject;
            cost = mTransform.Find("MainArea/Container/Panel/Bot/Text/Cost").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
        }
    }
}

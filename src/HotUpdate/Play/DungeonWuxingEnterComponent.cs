/*
 * Binds the entry panel's buttons, images, labels and group objects to public fields. It does this
 * by resolving fixed child paths once, inside the constructor. The fields keep the references
 * found at that moment and are not looked up again if the hierarchy changes later. The paths,
 * component types and nesting must match the prefab exactly. Nothing here sets text, sprites or
 * click handlers; the filled fields are the whole result.
 */
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    /// <summary>
    /// Every path below is resolved relative to mTransform, and the body runs only after the base
    /// constructor returns. mTransform must already point at the panel root at that point.
    /// </summary>
    public class DungeonWuxingEnterComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector only keeps these public fields out of Unity's Inspector view. The
        /// constructor assigns each of the 35 fields, so whatever they held before is overwritten.
        /// </summary>
        [HideInInspector]public S3Button getPrizeBtn;
        [HideInInspector]public S3Button cost;
        [HideInInspector]public S3Button entranceBtn;
        [HideInInspector]public S3Button costIcon;
        [HideInInspector]public S3Button quitBtn;
        [HideInInspector]public S3Button advert;
        [HideInInspector]public S3Button moppingUpBtn;
        [HideInInspector]public Image hD;
        [HideInInspector]public Image limitBg;
        [HideInInspector]public Image enterIma;
        [HideInInspector]public Image enterBg;
        [HideInInspector]public Image botIma;
        [HideInInspector]public Image topIma;
        [HideInInspector]public Image wuxingIcon;
        [HideInInspector]public Text freeTxt;
        [HideInInspector]public Text advertNum;
        [HideInInspector]public Text costTxt;
        [HideInInspector]public Text text;
        [HideInInspector]public Text limitTxt;
        [HideInInspector]public Text prizeEmptyTxt;
        [HideInInspector]public Text prizeTxt;
        [HideInInspector]public Text hurtTxt;
        [HideInInspector]public Text hurtNumTxt;
        [HideInInspector]public Text stageTxt;
        [HideInInspector]public Text stageLevel;
        [HideInInspector]public Text txt;
        [HideInInspector]public Text getPrizeBtnTxt;
        [HideInInspector]public Text EntranceBtnTextT;
        [HideInInspector]public GameObject costGroup;
        [HideInInspector]public GameObject prize;
        [HideInInspector]public GameObject prizeGroup;
        [HideInInspector]public GameObject buttons;
        [HideInInspector]public GameObject bot;
        [HideInInspector]public GameObject adertIma;
        [HideInInspector]public GameObject top;
        /// <summary>
        /// Transform.Find returns null when any segment of a path is missing. Calling GetComponent
        /// or gameObject on that null throws NullReferenceException, so construction fails. A node
        /// that exists but lacks the requested component instead yields a null field without
        /// throwing.
        /// </summary>
        public DungeonWuxingEnterComponent(Transform transform) : base(transform) { 
            getPrizeBtn = mTransform.Find("MainArea/Container/GetPrizeBtn").GetComponent<S3Button>();
            cost = mTransform.Find("MainArea/Container/CostGroup/Cost").GetComponent<S3Button>();
            entranceBtn = mTransform.Find("MainArea/Container/Buttons/EntranceBtn").GetComponent<S3Button>();
            // CostIcon sits under Cost, so this child node must carry its own S3Button for the
            // field to be set.
            costIcon = mTransform.Find("MainArea/Container/CostGroup/Cost/CostIcon").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/QuitBtn").GetComponent<S3Button>();
            advert = mTransform.Find("MainArea/Container/CostGroup/Advert").GetComponent<S3Button>();
            moppingUpBtn = mTransform.Find("MainArea/Container/Buttons/MoppingUpBtn").GetComponent<S3Button>();
            // HD is a child of GetPrizeBtn, so deactivating the button's GameObject also hides
            // this image.
            hD = mTransform.Find("MainArea/Container/GetPrizeBtn/HD").GetComponent<Image>();
            limitBg = mTransform.Find("MainArea/Container/LimitBg").GetComponent<Image>();
            enterIma = mTransform.Find("MainArea/Container/EnterIma").GetComponent<Image>();
            enterBg = mTransform.Find("MainArea/Container/EnterBg").GetComponent<Image>();
            botIma = mTransform.Find("MainArea/Bg/Bot/BotIma").GetComponent<Image>();
            topIma = mTransform.Find("MainArea/Bg/Top/TopIma").GetComponent<Image>();
            wuxingIcon = mTransform.Find("MainArea/Container/WuxingIcon").GetComponent<Image>();
            freeTxt = mTransform.Find("MainArea/Container/CostGroup/FreeTxt").GetComponent<Text>();
            advertNum = mTransform.Find("MainArea/Container/CostGroup/Advert/AdvertNum").GetComponent<Text>();
            costTxt = mTransform.Find("MainArea/Container/CostGroup/Cost/CostTxt").GetComponent<Text>();
            // The generically named text field is the MoppingUpBtn label. EntranceBtnTextT further
            // down is the EntranceBtn label, and both nodes are called Text in the prefab.
            text = mTransform.Find("MainArea/Container/Buttons/MoppingUpBtn/Text").GetComponent<Text>();
            limitTxt = mTransform.Find("MainArea/Container/LimitBg/LimitTxt").GetComponent<Text>();
            // PrizeEmptyTxt and PrizeTxt are siblings inside RecordBox, next to the PrizeGroup
            // container bound below.
            prizeEmptyTxt = mTransform.Find("MainArea/Container/RecordBox/PrizeEmptyTxt").GetComponent<Text>();
            prizeTxt = mTransform.Find("MainArea/Container/RecordBox/PrizeTxt").GetComponent<Text>();
            hurtTxt = mTransform.Find("MainArea/Container/RecordBox/Hurt/HurtTxt").GetComponent<Text>();
            hurtNumTxt = mTransform.Find("MainArea/Container/RecordBox/Hurt/HurtNumTxt").GetComponent<Text>();
            stageTxt = mTransform.Find("MainArea/Container/RecordBox/Stage/StageTxt").GetComponent<Text>();
            stageLevel = mTransform.Find("MainArea/Container/RecordBox/Stage/StageIma/StageLevel").GetComponent<Text>();
            // The txt field is the label under RecordBox/Max.
            txt = mTransform.Find("MainArea/Container/RecordBox/Max/Txt").GetComponent<Text>();
            getPrizeBtnTxt = mTransform.Find("MainArea/Container/GetPrizeBtn/GetPrizeBtnTxt").GetComponent<Text>();
            EntranceBtnTextT = mTransform.Find("MainArea/Container/Buttons/EntranceBtn/Text").GetComponent<Text>();
            costGroup = mTransform.Find("MainArea/Container/CostGroup").gameObject;
            // Prize is a child of PrizeGroup, so deactivating prizeGroup hides prize whatever
            // prize's own active flag is.
            prize = mTransform.Find("MainArea/Container/RecordBox/PrizeGroup/Prize").gameObject;
            prizeGroup = mTransform.Find("MainArea/Container/RecordBox/PrizeGroup").gameObject;
            buttons = mTransform.Find("MainArea/Container/Buttons").gameObject;
            bot = mTransform.Find("MainArea/Bg/Bot").gameObject;
            // AdertIma is looked up under Buttons, not under CostGroup, where the advert button
            // and its count live.
            adertIma = mTransform.Find("MainArea/Container/Buttons/AdertIma").gameObject;
            // top and bot are the parents of topIma and botIma bound earlier, so each pair refers
            // to one subtree.
            top = mTransform.Find("MainArea/Bg/Top").gameObject;
        } 
    }
}

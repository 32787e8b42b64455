/*
 * Binds a selection panel's buttons, images, labels and group objects to public fields by
 * resolving fixed child paths once in the constructor. It reuses the MainArea/Container/CostGroup
 * and MainArea/Bg layout that DungeonWuxingEnterComponent binds. It reads CostIcon as an Image
 * rather than an S3Button and adds a FreeCount subgroup. No behaviour is attached here; a single
 * missing path aborts construction, and the fields are the whole result.
 */
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    /// <summary>
    /// All paths are relative to mTransform, which must reference the panel root before the body
    /// runs.
    /// </summary>
    public class DungeonWuxingSelectComponent : ComponentBase
    {
        [HideInInspector]public S3Button autoWearBtn;
        [HideInInspector]public S3Button quitBtn;
        [HideInInspector]public S3Button challengeBtn;
        [HideInInspector]public S3Button cost;
        [HideInInspector]public S3Button godBless;
        [HideInInspector]public S3Button advert;
        [HideInInspector]public Image blessBg;
        [HideInInspector]public Image addBtn;
        [HideInInspector]public Image blessArrow;
        [HideInInspector]public Image blessAttr;
        [HideInInspector]public Image blessIma;
        [HideInInspector]public Image attr2Arrow;
        [HideInInspector]public Image attr2Icon;
        [HideInInspector]public Image hD;
        [HideInInspector]public Image attr1Arrow;
        [HideInInspector]public Image attr1Icon;
        [HideInInspector]public Image botIma;
        [HideInInspector]public Image topIma;
        [HideInInspector]public Image limitBg;
        [HideInInspector]public Image costIcon;
        [HideInInspector]public Image Add_BtnLockIconI;
        [HideInInspector]public Image Add_BtnLockIconI1;
        [HideInInspector]public Text costTxt;
        [HideInInspector]public Text countTxt;
        [HideInInspector]public Text advertNum;
        [HideInInspector]public Text freeTxt;
        [HideInInspector]public Text limitTxt;
        [HideInInspector]public Text autoMerge_Txt;
        [HideInInspector]public Text describe2;
        [HideInInspector]public Text describe1;
        /// <summary>
        /// The name field holds the Title/Name label and is unrelated to the transform's own name.
        /// </summary>
        [HideInInspector]public Text name;
        [HideInInspector]public Text ChallengeBtnAutoMerge_TxtT;
        [HideInInspector]public GameObject costGroup;
        [HideInInspector]public GameObject assistTeam;
        [HideInInspector]public GameObject actorTeam;
        [HideInInspector]public GameObject bot;
        [HideInInspector]public GameObject freeCount;
        [HideInInspector]public GameObject top;
        /// <summary>
        /// A missing path segment makes Find return null, and the chained GetComponent or
        /// gameObject then throws NullReferenceException. A present node without the requested
        /// component leaves that field null instead.
        /// </summary>
        public DungeonWuxingSelectComponent(Transform transform) : base(transform) { 
            autoWearBtn = mTransform.Find("MainArea/Container/AutoWearBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/Container/QuitBtn").GetComponent<S3Button>();
            challengeBtn = mTransform.Find("MainArea/Container/ChallengeBtn").GetComponent<S3Button>();
            cost = mTransform.Find("MainArea/Container/CostGroup/Cost").GetComponent<S3Button>();
            // GodBless is a button and also the parent of BlessBg, AddBtn, BlessAttr and BlessIma,
            // so deactivating it hides all four.
            godBless = mTransform.Find("MainArea/Container/GodBless").GetComponent<S3Button>();
            advert = mTransform.Find("MainArea/Container/CostGroup/Advert").GetComponent<S3Button>();
            blessBg = mTransform.Find("MainArea/Container/GodBless/BlessBg").GetComponent<Image>();
            // AddBtn is bound as an Image, not an S3Button.
            addBtn = mTransform.Find("MainArea/Container/GodBless/AddBtn").GetComponent<Image>();
            // BlessArrow is nested inside BlessAttr, so it follows BlessAttr's active state.
            blessArrow = mTransform.Find("MainArea/Container/GodBless/BlessAttr/BlessArrow").GetComponent<Image>();
            blessAttr = mTransform.Find("MainArea/Container/GodBless/BlessAttr").GetComponent<Image>();
            blessIma = mTransform.Find("MainArea/Container/GodBless/BlessIma").GetComponent<Image>();
            // Attr1 and Attr2 share one layout: an icon with a nested arrow plus a description
            // label. They fill attr1Icon, attr1Arrow and describe1, and the matching attr2 fields.
            attr2Arrow = mTransform.Find("MainArea/Container/Attr/Attr2/Attr2Icon/Attr2Arrow").GetComponent<Image>();
            attr2Icon = mTransform.Find("MainArea/Container/Attr/Attr2/Attr2Icon").GetComponent<Image>();
            hD = mTransform.Find("MainArea/Container/AutoWearBtn/HD").GetComponent<Image>();
            attr1Arrow = mTransform.Find("MainArea/Container/Attr/Attr1/Attr1Icon/Attr1Arrow").GetComponent<Image>();
            attr1Icon = mTransform.Find("MainArea/Container/Attr/Attr1/Attr1Icon").GetComponent<Image>();
            botIma = mTransform.Find("MainArea/Bg/Bot/BotIma").GetComponent<Image>();
            topIma = mTransform.Find("MainArea/Bg/Top/TopIma").GetComponent<Image>();
            limitBg = mTransform.Find("MainArea/Container/LimitBg").GetComponent<Image>();
            // CostIcon is read as an Image here, whereas DungeonWuxingEnterComponent reads the
            // same relative path as an S3Button.
            costIcon = mTransform.Find("MainArea/Container/CostGroup/Cost/CostIcon").GetComponent<Image>();
            // The two LockIcon images come from Actor2 and Actor3 under ActorTeam, and the
            // trailing 1 marks the Actor3 one. No lock icon is bound for any other actor slot.
            Add_BtnLockIconI = mTransform.Find("MainArea/Container/ActorTeam/Actor2/Add_Btn/LockIcon").GetComponent<Image>();
            Add_BtnLockIconI1 = mTransform.Find("MainArea/Container/ActorTeam/Actor3/Add_Btn/LockIcon").GetComponent<Image>();
            costTxt = mTransform.Find("MainArea/Container/CostGroup/Cost/CostTxt").GetComponent<Text>();
            // CountTxt and FreeTxt both live in FreeCount, bound below as freeCount, so toggling
            // that object shows or hides both labels together.
            countTxt = mTransform.Find("MainArea/Container/CostGroup/FreeCount/CountTxt").GetComponent<Text>();
            advertNum = mTransform.Find("MainArea/Container/CostGroup/Advert/AdvertNum").GetComponent<Text>();
            freeTxt = mTransform.Find("MainArea/Container/CostGroup/FreeCount/FreeTxt").GetComponent<Text>();
            limitTxt = mTransform.Find("MainArea/Container/LimitBg/LimitTxt").GetComponent<Text>();
            // Two nodes are named AutoMerge_Txt: this one under AutoWearBtn, and the one under
            // ChallengeBtn bound as ChallengeBtnAutoMerge_TxtT.
            autoMerge_Txt = mTransform.Find("MainArea/Container/AutoWearBtn/AutoMerge_Txt").GetComponent<Text>();
            describe2 = mTransform.Find("MainArea/Container/Attr/Attr2/Describe2").GetComponent<Text>();
            describe1 = mTransform.Find("MainArea/Container/Attr/Attr1/Describe1").GetComponent<Text>();
            name = mTransform.Find("MainArea/Container/Title/Name").GetComponent<Text>();
            ChallengeBtnAutoMerge_TxtT = mTransform.Find("MainArea/Container/ChallengeBtn/AutoMerge_Txt").GetComponent<Text>();
            costGroup = mTransform.Find("MainArea/Container/CostGroup").gameObject;
            // AssistTeam and ActorTeam are kept only as GameObjects, and the two lock icons are
            // the only ActorTeam children bound here.
            assistTeam = mTransform.Find("MainArea/Container/AssistTeam").gameObject;
            actorTeam = mTransform.Find("MainArea/Container/ActorTeam").gameObject;
            bot = mTransform.Find("MainArea/Bg/Bot").gameObject;
            freeCount = mTransform.Find("MainArea/Container/CostGroup/FreeCount").gameObject;
            // top and bot are the parents of topIma and botIma bound earlier.
            top = mTransform.Find("MainArea/Bg/Top").gameObject;
        } 
    }
}

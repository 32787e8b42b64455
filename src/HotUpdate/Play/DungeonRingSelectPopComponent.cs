/*
 * Binds the dungeon-ring selection popup. The constructor resolves fixed paths under mTransform,
 * all at or below the Container node, and stores S3Button, Image and Text components plus five
 * GameObjects in public fields. These fields are the class's only state, and callers set texts,
 * images and visibility through them. Each lookup stands alone, so adding a widget takes one new
 * field and one Find line with its exact hierarchy path.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonRingSelectPopComponent : ComponentBase
    {
        /// <summary>
        /// Four buttons. godBless and autoWearBtn are also parents of several images and texts
        /// bound below.
        /// </summary>
        [HideInInspector] public S3Button godBless;
        [HideInInspector] public S3Button challengeBtn;
        [HideInInspector] public S3Button autoWearBtn;
        [HideInInspector] public S3Button quitBtn;

        /// <summary>
        /// Twelve images, declared and assigned out of numeric order. Six of them, jobIma0–5, sit
        /// under AttrInfo/UseJob. hD sits under AutoWearBtn, and blessIma, addBtn, blessAttr and
        /// blessBg sit under GodBless.
        /// </summary>
        [HideInInspector] public Image blessIma;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image addBtn;
        [HideInInspector] public Image blessAttr;
        [HideInInspector] public Image blessBg;
        [HideInInspector] public Image jobIma5;
        [HideInInspector] public Image container;
        [HideInInspector] public Image jobIma3;
        [HideInInspector] public Image jobIma2;
        [HideInInspector] public Image jobIma1;
        [HideInInspector] public Image jobIma0;
        [HideInInspector] public Image jobIma4;

        [HideInInspector] public Text autoMerge_Txt;
        [HideInInspector] public Text ChallengeBtnAutoMerge_TxtT;
        [HideInInspector] public Text UseJobTxtT;

        [HideInInspector] public GameObject useJob;
        [HideInInspector] public GameObject actorTeam;
        [HideInInspector] public GameObject equipTeam;
        [HideInInspector] public GameObject limitItem;
        [HideInInspector] public GameObject limitGroup;

        public DungeonRingSelectPopComponent(Transform transform) : base(transform)
        {
            godBless = mTransform.Find("Container/GodBless").GetComponent<S3Button>();
            challengeBtn = mTransform.Find("Container/ChallengeBtn").GetComponent<S3Button>();
            autoWearBtn = mTransform.Find("Container/AutoWearBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<S3Button>();

            blessIma = mTransform.Find("Container/GodBless/BlessIma").GetComponent<Image>();
            hD = mTransform.Find("Container/AutoWearBtn/HD").GetComponent<Image>();
            addBtn = mTransform.Find("Container/GodBless/AddBtn").GetComponent<Image>();
            blessAttr = mTransform.Find("Container/GodBless/BlessAttr").GetComponent<Image>();
            blessBg = mTransform.Find("Container/GodBless/BlessBg").GetComponent<Image>();
            jobIma5 = mTransform.Find("Container/AttrInfo/UseJob/JobIma5").GetComponent<Image>();
            // The Container node itself is read as an Image, so the popup's root panel must carry
            // an Image component; otherwise this field stays null.
            container = mTransform.Find("Container").GetComponent<Image>();
            jobIma3 = mTransform.Find("Container/AttrInfo/UseJob/JobIma3").GetComponent<Image>();
            jobIma2 = mTransform.Find("Container/AttrInfo/UseJob/JobIma2").GetComponent<Image>();
            jobIma1 = mTransform.Find("Container/AttrInfo/UseJob/JobIma1").GetComponent<Image>();
            jobIma0 = mTransform.Find("Container/AttrInfo/UseJob/JobIma0").GetComponent<Image>();
            jobIma4 = mTransform.Find("Container/AttrInfo/UseJob/JobIma4").GetComponent<Image>();

            // Two Text nodes share the name AutoMerge_Txt, one under AutoWearBtn and one under
            // ChallengeBtn. Only the parent segment of each path tells them apart, so it must stay
            // in both paths.
            autoMerge_Txt = mTransform.Find("Container/AutoWearBtn/AutoMerge_Txt").GetComponent<Text>();
            ChallengeBtnAutoMerge_TxtT = mTransform.Find("Container/ChallengeBtn/AutoMerge_Txt").GetComponent<Text>();
            // This node is simply named Txt; only the full path through UseJob selects it.
            UseJobTxtT = mTransform.Find("Container/AttrInfo/UseJob/Txt").GetComponent<Text>();

            useJob = mTransform.Find("Container/AttrInfo/UseJob").gameObject;
            actorTeam = mTransform.Find("Container/ActorTeam").gameObject;
            equipTeam = mTransform.Find("Container/EquipTeam").gameObject;
            // limitItem is a child of limitGroup, and useJob is the parent of the jobIma images
            // and UseJobTxtT. Deactivating either parent therefore hides its children too.
            limitItem = mTransform.Find("Container/AttrInfo/LimitGroup/LimitItem").gameObject;
            limitGroup = mTransform.Find("Container/AttrInfo/LimitGroup").gameObject;
        }
    }
}

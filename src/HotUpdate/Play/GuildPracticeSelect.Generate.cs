/*
 * Looks up the twenty-eight widgets of this screen's hierarchy from its root Transform and stores
 * them in public fields for the rest of the screen's code. topIma, botIma and top sit under
 * MainArea/Bg; every other lookup goes through MainArea/Container. The constructor runs these
 * lookups in order with no checks, so the hierarchy has to match every path exactly, and a missing
 * node throws partway through.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeSelectComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button challengeBtn;
        [HideInInspector]
        public S3Button autoWearBtn;
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public S3Button godBless;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image limitBg;
        [HideInInspector]
        public Image addBtn;
        [HideInInspector]
        public Image blessAttr;
        [HideInInspector]
        public Image blessIma;
        [HideInInspector]
        public Image blessArrow;
        [HideInInspector]
        public Image attr1Arrow;
        [HideInInspector]
        public Image attr1Icon;
        [HideInInspector]
        public Image botIma;
        [HideInInspector]
        public Image topIma;
        [HideInInspector]
        public Image blessBg;
        [HideInInspector]
        public Image Add_BtnLockIconI;
        [HideInInspector]
        public Image Add_BtnLockIconI1;
        [HideInInspector]
        public Text describe1;
        [HideInInspector]
        public Text countTxt;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text autoMerge_Txt;
        [HideInInspector]
        public Text freeTxt;
        [HideInInspector]
        public Text limitTxt;
        [HideInInspector]
        public Text ChallengeBtnAutoMerge_TxtT;
        [HideInInspector]
        public GameObject actorTeam;
        [HideInInspector]
        public GameObject assistTeam;
        [HideInInspector]
        public GameObject freeCount;
        [HideInInspector]
        public GameObject top;

        public GuildPracticeSelectComponent(Transform transform) : base(transform)
        {
            // The four S3Button fields are direct children of Container, and several fields below
            // are found inside them. hD and autoMerge_Txt sit under AutoWearBtn, and addBtn,
            // blessAttr, blessIma and blessBg sit under GodBless.
            this.challengeBtn = this.mTransform.Find("MainArea/Container/ChallengeBtn").GetComponent<S3Button>();
            this.autoWearBtn = this.mTransform.Find("MainArea/Container/AutoWearBtn").GetComponent<S3Button>();
            this.quitBtn = this.mTransform.Find("MainArea/Container/QuitBtn").GetComponent<S3Button>();
            this.godBless = this.mTransform.Find("MainArea/Container/GodBless").GetComponent<S3Button>();
            this.hD = this.mTransform.Find("MainArea/Container/AutoWearBtn/HD").GetComponent<Image>();
            this.limitBg = this.mTransform.Find("MainArea/Container/LimitBg").GetComponent<Image>();
            // addBtn is bound as an Image even though its node name ends in Btn, so that node
            // needs an Image component.
            this.addBtn = this.mTransform.Find("MainArea/Container/GodBless/AddBtn").GetComponent<Image>();
            this.blessAttr = this.mTransform.Find("MainArea/Container/GodBless/BlessAttr").GetComponent<Image>();
            this.blessIma = this.mTransform.Find("MainArea/Container/GodBless/BlessIma").GetComponent<Image>();
            // blessArrow sits inside BlessAttr, which makes it a grandchild of GodBless.
            this.blessArrow = this.mTransform.Find("MainArea/Container/GodBless/BlessAttr/BlessArrow").GetComponent<Image>();
            // attr1Arrow is a child of Attr1Icon, which is bound separately on the next line. Both
            // hang under Attr/Attr1 together with describe1.
            this.attr1Arrow = this.mTransform.Find("MainArea/Container/Attr/Attr1/Attr1Icon/Attr1Arrow").GetComponent<Image>();
            this.attr1Icon = this.mTransform.Find("MainArea/Container/Attr/Attr1/Attr1Icon").GetComponent<Image>();
            this.botIma = this.mTransform.Find("MainArea/Bg/Bot/BotIma").GetComponent<Image>();
            this.topIma = this.mTransform.Find("MainArea/Bg/Top/TopIma").GetComponent<Image>();
            this.blessBg = this.mTransform.Find("MainArea/Container/GodBless/BlessBg").GetComponent<Image>();
            // The two lock icons come from the Add_Btn of Actor2 and Actor3 inside ActorTeam. Both
            // leaves are named LockIcon, so the actor segment is what separates them.
            this.Add_BtnLockIconI = this.mTransform.Find("MainArea/Container/ActorTeam/Actor2/Add_Btn/LockIcon").GetComponent<Image>();
            this.Add_BtnLockIconI1 = this.mTransform.Find("MainArea/Container/ActorTeam/Actor3/Add_Btn/LockIcon").GetComponent<Image>();
            this.describe1 = this.mTransform.Find("MainArea/Container/Attr/Attr1/Describe1").GetComponent<Text>();
            // countTxt and freeTxt both live under CostGroup/FreeCount, and that node's GameObject
            // is also kept as freeCount below.
            this.countTxt = this.mTransform.Find("MainArea/Container/CostGroup/FreeCount/CountTxt").GetComponent<Text>();
            this.name = this.mTransform.Find("MainArea/Container/Title/Name").GetComponent<Text>();
            this.autoMerge_Txt = this.mTransform.Find("MainArea/Container/AutoWearBtn/AutoMerge_Txt").GetComponent<Text>();
            this.freeTxt = this.mTransform.Find("MainArea/Container/CostGroup/FreeCount/FreeTxt").GetComponent<Text>();
            this.limitTxt = this.mTransform.Find("MainArea/Container/LimitBg/LimitTxt").GetComponent<Text>();
            // This field and autoMerge_Txt both resolve a node named AutoMerge_Txt, one under
            // ChallengeBtn and one under AutoWearBtn. Swapping the parent segment would bind the
            // wrong label.
            this.ChallengeBtnAutoMerge_TxtT = this.mTransform.Find("MainArea/Container/ChallengeBtn/AutoMerge_Txt").GetComponent<Text>();
            // actorTeam and assistTeam are held as GameObjects, so their child slots are reached
            // from these objects rather than through fields here.
            this.actorTeam = this.mTransform.Find("MainArea/Container/ActorTeam").gameObject;
            this.assistTeam = this.mTransform.Find("MainArea/Container/AssistTeam").gameObject;
            this.freeCount = this.mTransform.Find("MainArea/Container/CostGroup/FreeCount").gameObject;
            // top is the same Top node whose child TopIma was bound above as topIma.
            this.top = this.mTransform.Find("MainArea/Bg/Top").gameObject;

        }
    }
}

/*
 * Binds a climb-dungeon selection panel's UI to typed fields. The constructor hands the root
 * Transform to ComponentBase, then resolves each child by a slash-separated path under the
 * inherited mTransform. For each child it stores either a component (S3Button, Image or Text) or
 * the bare GameObject. Nothing here reads or changes the UI; the lookups run once, eagerly, so the
 * prefab hierarchy must match every path exactly, names and case included. Every path here starts
 * at MainArea, so renaming or moving that node breaks all of them at once.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonClimbSelectComponent : ComponentBase {
        /// <summary>
        /// HideInInspector only keeps these public fields out of the Unity Inspector display; their
        /// values come from the constructor lookups.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button challengeBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button fastKillBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button infoBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button prizePreview;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button autoWearBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button godBless;
        [HideInInspector]
        public UnityEngine.UI.Image lvMaxImg;
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Image raceIma;
        [HideInInspector]
        public UnityEngine.UI.Image raceBg;
        [HideInInspector]
        public UnityEngine.UI.Image addBtn;
        [HideInInspector]
        public UnityEngine.UI.Image blessAttr;
        [HideInInspector]
        public UnityEngine.UI.Image blessIma;
        [HideInInspector]
        public UnityEngine.UI.Image blessBg;
        [HideInInspector]
        public UnityEngine.UI.Image blessLimit;
        [HideInInspector]
        public UnityEngine.UI.Image prizeIcon;
        [HideInInspector]
        public UnityEngine.UI.Image prizeBg;
        [HideInInspector]
        public UnityEngine.UI.Image topIma;
        [HideInInspector]
        public UnityEngine.UI.Image prizeTxtBg;
        [HideInInspector]
        public UnityEngine.UI.Image prizeLayer;
        [HideInInspector]
        public UnityEngine.UI.Image bigbg2;
        [HideInInspector]
        public UnityEngine.UI.Image Add_BtnLockIconI;
        [HideInInspector]
        public UnityEngine.UI.Image Add_BtnLockIconI1;
        [HideInInspector]
        public UnityEngine.UI.Text prizeNum;
        [HideInInspector]
        public UnityEngine.UI.Text autoMerge_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text prizeTxt;
        [HideInInspector]
        public UnityEngine.UI.Text title;
        [HideInInspector]
        public UnityEngine.UI.Text challengeMerge_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text prizeLayerTxt;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text fastKillMerge_Txt;
        /// <summary>
        /// GameObject fields take the found Transform's gameObject directly, so they only need the
        /// node to exist, not any particular component.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject tower;
        [HideInInspector]
        public UnityEngine.GameObject assistTeam;
        [HideInInspector]
        public UnityEngine.GameObject actorTeam;
        [HideInInspector]
        public UnityEngine.GameObject limitGroup;
        [HideInInspector]
        public UnityEngine.GameObject conditon;
        [HideInInspector]
        public UnityEngine.GameObject btnContent;
        [HideInInspector]
        public UnityEngine.GameObject mainArea;
        /// <summary>
        /// Resolves every reference in one pass. Transform.Find returns null for a missing path,
        /// and calling GetComponent or gameObject on that null throws NullReferenceException, so
        /// one broken path aborts construction. If the node exists but lacks the requested
        /// component, GetComponent gives a value that compares equal to null, and the failure shows
        /// only when the field is used.
        /// </summary>
        public DungeonClimbSelectComponent(Transform transform) : base(transform) {
            // The assignments do not depend on each other, so their order carries no meaning; each
            // path is relative to mTransform, so MainArea must be a direct child of it.
            quitBtn = mTransform.Find("MainArea/Container/QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            challengeBtn = mTransform.Find("MainArea/Container/BtnContent/ChallengeBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            fastKillBtn = mTransform.Find("MainArea/Container/BtnContent/FastKillBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            infoBtn = mTransform.Find("MainArea/InfoBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            prizePreview = mTransform.Find("MainArea/PrizePreview").GetComponent<HotUpdate.UIExtern.S3Button>();
            autoWearBtn = mTransform.Find("MainArea/Container/AutoWearBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            godBless = mTransform.Find("MainArea/Container/GodBless").GetComponent<HotUpdate.UIExtern.S3Button>();
            // lvMaxImg and, further down, txt resolve through ChallengeBtn/LvMaxImg, so they
            // depend on the challenge button's subtree staying intact.
            lvMaxImg = mTransform.Find("MainArea/Container/BtnContent/ChallengeBtn/LvMaxImg").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("MainArea/Container/AutoWearBtn/HD").GetComponent<UnityEngine.UI.Image>();
            raceIma = mTransform.Find("MainArea/Container/Conditon/RaceBg/RaceIma").GetComponent<UnityEngine.UI.Image>();
            raceBg = mTransform.Find("MainArea/Container/Conditon/RaceBg").GetComponent<UnityEngine.UI.Image>();
            // addBtn is fetched as an Image, not an S3Button, so only Image members are reachable
            // through this field.
            addBtn = mTransform.Find("MainArea/Container/GodBless/AddBtn").GetComponent<UnityEngine.UI.Image>();
            blessAttr = mTransform.Find("MainArea/Container/GodBless/BlessAttr").GetComponent<UnityEngine.UI.Image>();
            blessIma = mTransform.Find("MainArea/Container/GodBless/BlessIma").GetComponent<UnityEngine.UI.Image>();
            blessBg = mTransform.Find("MainArea/Container/GodBless/BlessBg").GetComponent<UnityEngine.UI.Image>();
            blessLimit = mTransform.Find("MainArea/Container/GodBless/BlessLimit").GetComponent<UnityEngine.UI.Image>();
            prizeIcon = mTransform.Find("MainArea/PrizePreview/PrizeBg/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
            prizeBg = mTransform.Find("MainArea/PrizePreview/PrizeBg").GetComponent<UnityEngine.UI.Image>();
            topIma = mTransform.Find("MainArea/TopIma").GetComponent<UnityEngine.UI.Image>();
            prizeTxtBg = mTransform.Find("MainArea/PrizePreview/PrizeTxtBg").GetComponent<UnityEngine.UI.Image>();
            prizeLayer = mTransform.Find("MainArea/PrizePreview/PrizeLayer").GetComponent<UnityEngine.UI.Image>();
            bigbg2 = mTransform.Find("MainArea/Container/bigbg2").GetComponent<UnityEngine.UI.Image>();
            // Both lock icons share the relative tail Add_Btn/LockIcon; only the Actor2 and Actor3
            // path segments decide which node each field gets.
            Add_BtnLockIconI = mTransform.Find("MainArea/Container/ActorTeam/Actor2/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
            Add_BtnLockIconI1 = mTransform.Find("MainArea/Container/ActorTeam/Actor3/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
            prizeNum = mTransform.Find("MainArea/PrizePreview/PrizeBg/PrizeNum").GetComponent<UnityEngine.UI.Text>();
            autoMerge_Txt = mTransform.Find("MainArea/Container/AutoWearBtn/AutoMerge_Txt").GetComponent<UnityEngine.UI.Text>();
            prizeTxt = mTransform.Find("MainArea/PrizePreview/PrizeTxtBg/PrizeTxt").GetComponent<UnityEngine.UI.Text>();
            title = mTransform.Find("MainArea/Title").GetComponent<UnityEngine.UI.Text>();
            challengeMerge_Txt = mTransform.Find("MainArea/Container/BtnContent/ChallengeBtn/ChallengeMerge_Txt").GetComponent<UnityEngine.UI.Text>();
            prizeLayerTxt = mTransform.Find("MainArea/PrizePreview/PrizeLayer/PrizeLayerTxt").GetComponent<UnityEngine.UI.Text>();
            // txt is the child named in lower case under LvMaxImg; Find matches names
            // case-sensitively, so a node named Txt would not be found here.
            txt = mTransform.Find("MainArea/Container/BtnContent/ChallengeBtn/LvMaxImg/txt").GetComponent<UnityEngine.UI.Text>();
            fastKillMerge_Txt = mTransform.Find("MainArea/Container/BtnContent/FastKillBtn/FastKillMerge_Txt").GetComponent<UnityEngine.UI.Text>();
            // mainArea is fetched last, but the earlier lookups do not use it; each one walks its
            // full path from mTransform again.
            tower = mTransform.Find("MainArea/Tower").gameObject;
            assistTeam = mTransform.Find("MainArea/Container/AssistTeam").gameObject;
            actorTeam = mTransform.Find("MainArea/Container/ActorTeam").gameObject;
            // limitGroup lies inside Conditon, which is also stored as conditon, so both fields
            // point into the same subtree.
            limitGroup = mTransform.Find("MainArea/Container/Conditon/LimitGroup").gameObject;
            conditon = mTransform.Find("MainArea/Container/Conditon").gameObject;
            btnContent = mTransform.Find("MainArea/Container/BtnContent").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
        }
    }
}

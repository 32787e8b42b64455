/*
 * Collects references to a defeat result panel's button, images, texts and group objects by
 * walking fixed child paths from the inherited mTransform in the constructor. The panel has
 * separate branches under Container (ArenaInfo, MoneyMouseInfo and DungeonInfo), plus nodes such
 * as CountDown, QuitTxt and Light directly under Container. This class exposes all of them at
 * once. Any path that doesn't exist makes Find return null, and the constructor then throws.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonDefeatComponent : ComponentBase {
        /// <summary>
        /// mark is the only lookup not under Container; it must be a direct child of mTransform.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [HideInInspector]
        public UnityEngine.UI.Image prizeItem;
        [HideInInspector]
        public UnityEngine.UI.Image prizeInfo;
        [HideInInspector]
        public UnityEngine.UI.Image scoreIcon;
        [HideInInspector]
        public UnityEngine.UI.Image headIcon;
        [HideInInspector]
        public UnityEngine.UI.Image strongWay;
        [HideInInspector]
        public UnityEngine.UI.Image kuang;
        [HideInInspector]
        public UnityEngine.UI.Image light;
        /// <summary>
        /// PrizeGroupPrizeItemI and prizeItem both point to a node named PrizeItem, one under
        /// MoneyMouseInfo/PrizeGroup and one under ArenaInfo/PrizeInfo/PrizeGroup.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image PrizeGroupPrizeItemI;
        [HideInInspector]
        public UnityEngine.UI.Text moneyNameTxt;
        [HideInInspector]
        public UnityEngine.UI.Text challengeCount;
        [HideInInspector]
        public UnityEngine.UI.Text challengeTxt;
        [HideInInspector]
        public UnityEngine.UI.Text name;
        [HideInInspector]
        public UnityEngine.UI.Text scoreTxt;
        [HideInInspector]
        public UnityEngine.UI.Text flag_txt;
        [HideInInspector]
        public UnityEngine.UI.Text playerName;
        [HideInInspector]
        public UnityEngine.UI.Text countDown;
        [HideInInspector]
        public UnityEngine.UI.Text quitTxt;
        [HideInInspector]
        public UnityEngine.GameObject prizeGroup;
        [HideInInspector]
        public UnityEngine.GameObject arenaInfo;
        [HideInInspector]
        public UnityEngine.GameObject moneyMouseInfo;
        [HideInInspector]
        public UnityEngine.GameObject content;
        [HideInInspector]
        public UnityEngine.GameObject dungeonInfo;
        [HideInInspector]
        public UnityEngine.GameObject MoneyMouseInfoPrizeGroup;
        /// <summary>
        /// Each lookup is independent and runs once; if a node exists but lacks the requested Image
        /// or Text, the field compares equal to null and the error appears only when it is used.
        /// </summary>
        public DungeonDefeatComponent(Transform transform) : base(transform) {
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            prizeItem = mTransform.Find("Container/ArenaInfo/PrizeInfo/PrizeGroup/PrizeItem").GetComponent<UnityEngine.UI.Image>();
            prizeInfo = mTransform.Find("Container/ArenaInfo/PrizeInfo").GetComponent<UnityEngine.UI.Image>();
            scoreIcon = mTransform.Find("Container/ArenaInfo/PlayerInfo/ScoreIcon").GetComponent<UnityEngine.UI.Image>();
            headIcon = mTransform.Find("Container/ArenaInfo/PlayerInfo/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
            strongWay = mTransform.Find("Container/DungeonInfo/StrongWay").GetComponent<UnityEngine.UI.Image>();
            kuang = mTransform.Find("Container/ArenaInfo/PlayerInfo/HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
            light = mTransform.Find("Container/Light").GetComponent<UnityEngine.UI.Image>();
            PrizeGroupPrizeItemI = mTransform.Find("Container/MoneyMouseInfo/PrizeGroup/PrizeItem").GetComponent<UnityEngine.UI.Image>();
            moneyNameTxt = mTransform.Find("Container/MoneyMouseInfo/NameBg/MoneyNameTxt").GetComponent<UnityEngine.UI.Text>();
            // challengeCount is a child of the ChallengeTxt node, so the two texts move together
            // in the hierarchy.
            challengeCount = mTransform.Find("Container/ArenaInfo/PrizeInfo/ChallengeTxt/ChallengeCount").GetComponent<UnityEngine.UI.Text>();
            challengeTxt = mTransform.Find("Container/ArenaInfo/PrizeInfo/ChallengeTxt").GetComponent<UnityEngine.UI.Text>();
            // name reads from DungeonInfo/Image/name, while flag_txt reads from a different node
            // also called Image directly under Container; only the full paths keep them apart.
            name = mTransform.Find("Container/DungeonInfo/Image/name").GetComponent<UnityEngine.UI.Text>();
            scoreTxt = mTransform.Find("Container/ArenaInfo/PlayerInfo/ScoreTxt").GetComponent<UnityEngine.UI.Text>();
            flag_txt = mTransform.Find("Container/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
            playerName = mTransform.Find("Container/ArenaInfo/PlayerInfo/PlayerName").GetComponent<UnityEngine.UI.Text>();
            countDown = mTransform.Find("Container/CountDown").GetComponent<UnityEngine.UI.Text>();
            quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<UnityEngine.UI.Text>();
            // prizeGroup and MoneyMouseInfoPrizeGroup are two different PrizeGroup nodes told
            // apart only by their parent branch; both are taken as plain GameObjects.
            prizeGroup = mTransform.Find("Container/ArenaInfo/PrizeInfo/PrizeGroup").gameObject;
            arenaInfo = mTransform.Find("Container/ArenaInfo").gameObject;
            moneyMouseInfo = mTransform.Find("Container/MoneyMouseInfo").gameObject;
            // content sits under the StrongWay image, so the strongWay Image and this GameObject
            // share one subtree.
            content = mTransform.Find("Container/DungeonInfo/StrongWay/Content").gameObject;
            dungeonInfo = mTransform.Find("Container/DungeonInfo").gameObject;
            MoneyMouseInfoPrizeGroup = mTransform.Find("Container/MoneyMouseInfo/PrizeGroup").gameObject;
        }
    }
}

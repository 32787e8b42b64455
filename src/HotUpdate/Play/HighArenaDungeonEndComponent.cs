/*
 * Collects references to the widgets of a high-arena dungeon end screen, which the prefab groups
 * under four roots. Mark is one root. Rank holds a top summary, left and right labels, and a
 * rankcontent list with a HighArenaEndItem row. victory holds a content block with level, stars,
 * protectScore progress and up/down indicators, plus a scrollable prize list. Container holds the
 * vic and def branches, an Effect object and a quit label. The constructor resolves each field
 * once by path from mTransform and stores it; nothing here sets text, sprites or visibility, so a
 * moved prefab node must be matched by its path string here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaDungeonEndComponent : ComponentBase
    {
        /// <summary>
        /// Mark, Rank and victory are fetched as S3Buttons, and they are also the roots that most
        /// of the other paths below descend from. The same node therefore acts both as a clickable
        /// control and as a container for other fields.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button rank;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button victory;
        [HideInInspector]
        public UnityEngine.UI.Image top;
        [HideInInspector]
        public UnityEngine.UI.Image right;
        [HideInInspector]
        public UnityEngine.UI.Image left;
        [HideInInspector]
        public UnityEngine.UI.Image down;
        [HideInInspector]
        public UnityEngine.UI.Image up;
        [HideInInspector]
        public UnityEngine.UI.Image value;
        [HideInInspector]
        public UnityEngine.UI.Image progress;
        [HideInInspector]
        public UnityEngine.UI.Image level;
        [HideInInspector]
        public UnityEngine.UI.Image levelbg;
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Image noDownStar;
        /// <summary>
        /// light and defLightI point at the Light child of Container/vic and Container/def
        /// respectively. The two branches mirror each other, and flag_txt and ImageFlag_txtT mirror
        /// each other the same way under their Image children.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image light;
        /// <summary>
        /// pointupDownI and pointupUpI, under pointnum/pointup, mirror down and up, which sit under
        /// ranknum/rankup. Each of the two counters therefore gets its own pair of indicator
        /// images.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image pointupDownI;
        [HideInInspector]
        public UnityEngine.UI.Image defLightI;
        [HideInInspector]
        public UnityEngine.UI.Image pointupUpI;
        [HideInInspector]
        public UnityEngine.UI.Text die;
        [HideInInspector]
        public UnityEngine.UI.Text flag_txt;
        [HideInInspector]
        public UnityEngine.UI.Text kill;
        [HideInInspector]
        public UnityEngine.UI.Text rankup;
        [HideInInspector]
        public UnityEngine.UI.Text ranknum;
        [HideInInspector]
        public UnityEngine.UI.Text blessTxt;
        [HideInInspector]
        public UnityEngine.UI.Text quitTxt;
        [HideInInspector]
        public UnityEngine.UI.Text prizetxt;
        [HideInInspector]
        public UnityEngine.UI.Text pointup;
        [HideInInspector]
        public UnityEngine.UI.Text pointnum;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text score;
        [HideInInspector]
        public UnityEngine.UI.Text name_Txt;
        /// <summary>
        /// name and name_Txt are different nodes: name is victory/content/name, while name_Txt is
        /// the row label inside Rank/rankcontent/HighArenaEndItem.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Text name;
        [HideInInspector]
        public UnityEngine.UI.Text totalScore;
        [HideInInspector]
        public UnityEngine.UI.Text help;
        [HideInInspector]
        public UnityEngine.UI.Text topNameT;
        [HideInInspector]
        public UnityEngine.UI.Text rightTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text ImageFlag_txtT;
        /// <summary>
        /// HighArenaEndItemName_TxtT through HighArenaEndItemName_TxtT4 and name_Txt all resolve
        /// the same path, so these six fields are one Text. Find returns the first child named
        /// HighArenaEndItem, so any further rows with that name are not reached through these
        /// fields.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Text HighArenaEndItemName_TxtT;
        [HideInInspector]
        public UnityEngine.UI.Text topLevelT;
        [HideInInspector]
        public UnityEngine.UI.Text HighArenaEndItemName_TxtT1;
        [HideInInspector]
        public UnityEngine.UI.Text HighArenaEndItemName_TxtT2;
        [HideInInspector]
        public UnityEngine.UI.Text HighArenaEndItemName_TxtT3;
        [HideInInspector]
        public UnityEngine.UI.Text HighArenaEndItemName_TxtT4;
        [HideInInspector]
        public UnityEngine.GameObject vic;
        /// <summary>
        /// viewport and content sit under victory/prize/prizecontent, with content nested inside
        /// viewport, three levels below prize. Each is still looked up by its own full path from
        /// the root.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject viewport;
        [HideInInspector]
        public UnityEngine.GameObject def;
        [HideInInspector]
        public UnityEngine.GameObject victorys;
        [HideInInspector]
        public UnityEngine.GameObject stars;
        [HideInInspector]
        public UnityEngine.GameObject rankcontent;
        [HideInInspector]
        public UnityEngine.GameObject protectScore;
        [HideInInspector]
        public UnityEngine.GameObject prize;
        [HideInInspector]
        public UnityEngine.GameObject prizecontent;
        [HideInInspector]
        public UnityEngine.GameObject effect;
        [HideInInspector]
        public UnityEngine.GameObject content;
        [HideInInspector]
        public UnityEngine.GameObject victoryContent;


        /// <summary>
        /// The base constructor runs first with the same transform, so mTransform is ready here.
        /// Lookups run top to bottom; a missing path makes Find return null and the chained
        /// GetComponent or gameObject throws, leaving every later field unassigned. Parents and
        /// children are resolved independently. For example, progress and its child value each use
        /// a full path from the root, so moving protectScore means editing several strings.
        /// </summary>
        public HighArenaDungeonEndComponent(Transform transform): base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            rank = mTransform.Find("Rank").GetComponent<HotUpdate.UIExtern.S3Button>();
            victory = mTransform.Find("victory").GetComponent<HotUpdate.UIExtern.S3Button>();
            top = mTransform.Find("Rank/top").GetComponent<UnityEngine.UI.Image>();
            right = mTransform.Find("Rank/right").GetComponent<UnityEngine.UI.Image>();
            left = mTransform.Find("Rank/left").GetComponent<UnityEngine.UI.Image>();
            // down and up sit one level below rankup, which is itself fetched as a Text under
            // ranknum. The same branch thus supplies a Text through rankup and Images through its
            // children.
            down = mTransform.Find("victory/content/noDownStar/ranknum/rankup/down").GetComponent<UnityEngine.UI.Image>();
            up = mTransform.Find("victory/content/noDownStar/ranknum/rankup/up").GetComponent<UnityEngine.UI.Image>();
            value = mTransform.Find("victory/content/protectScore/progress/value").GetComponent<UnityEngine.UI.Image>();
            progress = mTransform.Find("victory/content/protectScore/progress").GetComponent<UnityEngine.UI.Image>();
            level = mTransform.Find("victory/content/levelbg/level").GetComponent<UnityEngine.UI.Image>();
            levelbg = mTransform.Find("victory/content/levelbg").GetComponent<UnityEngine.UI.Image>();
            icon = mTransform.Find("victory/content/icon").GetComponent<UnityEngine.UI.Image>();
            noDownStar = mTransform.Find("victory/content/noDownStar").GetComponent<UnityEngine.UI.Image>();
            light = mTransform.Find("Container/vic/Light").GetComponent<UnityEngine.UI.Image>();
            pointupDownI = mTransform.Find("victory/content/noDownStar/pointnum/pointup/down").GetComponent<UnityEngine.UI.Image>();
            defLightI = mTransform.Find("Container/def/Light").GetComponent<UnityEngine.UI.Image>();
            pointupUpI = mTransform.Find("victory/content/noDownStar/pointnum/pointup/up").GetComponent<UnityEngine.UI.Image>();
            // die, kill, help, topNameT and topLevelT are all Text children of Rank/top, while top
            // itself is fetched as an Image.
            die = mTransform.Find("Rank/top/die").GetComponent<UnityEngine.UI.Text>();
            flag_txt = mTransform.Find("Container/vic/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
            kill = mTransform.Find("Rank/top/kill").GetComponent<UnityEngine.UI.Text>();
            rankup = mTransform.Find("victory/content/noDownStar/ranknum/rankup").GetComponent<UnityEngine.UI.Text>();
            ranknum = mTransform.Find("victory/content/noDownStar/ranknum").GetComponent<UnityEngine.UI.Text>();
            blessTxt = mTransform.Find("victory/content/noDownStar/blessTxt").GetComponent<UnityEngine.UI.Text>();
            quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<UnityEngine.UI.Text>();
            prizetxt = mTransform.Find("victory/prize/prizetxt").GetComponent<UnityEngine.UI.Text>();
            pointup = mTransform.Find("victory/content/noDownStar/pointnum/pointup").GetComponent<UnityEngine.UI.Text>();
            pointnum = mTransform.Find("victory/content/noDownStar/pointnum").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("Rank/left/txt").GetComponent<UnityEngine.UI.Text>();
            score = mTransform.Find("victory/content/protectScore/Score").GetComponent<UnityEngine.UI.Text>();
            name_Txt = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("victory/content/name").GetComponent<UnityEngine.UI.Text>();
            totalScore = mTransform.Find("victory/content/totalScore").GetComponent<UnityEngine.UI.Text>();
            help = mTransform.Find("Rank/top/help").GetComponent<UnityEngine.UI.Text>();    
            topNameT = mTransform.Find("Rank/top/name").GetComponent<UnityEngine.UI.Text>();
            rightTxtT = mTransform.Find("Rank/right/txt").GetComponent<UnityEngine.UI.Text>();
            ImageFlag_txtT = mTransform.Find("Container/def/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
            HighArenaEndItemName_TxtT = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            topLevelT = mTransform.Find("Rank/top/level").GetComponent<UnityEngine.UI.Text>();
            HighArenaEndItemName_TxtT1 = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            HighArenaEndItemName_TxtT2 = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            HighArenaEndItemName_TxtT3 = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            HighArenaEndItemName_TxtT4 = mTransform.Find("Rank/rankcontent/HighArenaEndItem/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            // vic and def are kept as GameObjects rather than components, which gives a handle for
            // activating or deactivating each whole branch. Their Light and flag_txt children are
            // fetched separately above.
            vic = mTransform.Find("Container/vic").gameObject;
            viewport = mTransform.Find("victory/prize/prizecontent/Viewport").gameObject;
            def = mTransform.Find("Container/def").gameObject;
            victorys = mTransform.Find("victory/content/victorys").gameObject;
            stars = mTransform.Find("victory/content/stars").gameObject;
            rankcontent = mTransform.Find("Rank/rankcontent").gameObject;
            protectScore = mTransform.Find("victory/content/protectScore").gameObject;
            prize = mTransform.Find("victory/prize").gameObject;
            prizecontent = mTransform.Find("victory/prize/prizecontent").gameObject;
            // Container/Effect is held only as a GameObject; none of its components is fetched.
            effect = mTransform.Find("Container/Effect").gameObject;    
            content = mTransform.Find("victory/prize/prizecontent/Viewport/Content").gameObject;
            // victoryContent is victory/content, the parent of victorys, stars, protectScore, icon
            // and levelbg above. Here it is taken as a GameObject, while those children were
            // resolved separately by full path.
            victoryContent = mTransform.Find("victory/content").gameObject;

        }

    }
}

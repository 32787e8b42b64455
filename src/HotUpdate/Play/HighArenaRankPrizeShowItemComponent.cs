/*
 * Binds the background images, rank icon, rank number text and the scroll viewport and content of
 * one rank-reward row. Each is looked up by a fixed child path under the transform given to the
 * constructor, and nothing else happens here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaRankPrizeShowItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image colorBg;

        [HideInInspector]
        public Image di;

        [HideInInspector]
        public Image diwen;

        [HideInInspector]
        public Image rankIcon;

        [HideInInspector]
        public Image cellGroup;


        [HideInInspector]
        public Text rankNum;

        [HideInInspector]
        public GameObject viewport;

        [HideInInspector]
        public GameObject content;

        public HighArenaRankPrizeShowItemComponent(Transform transform)
          : base(transform)
        {
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
            cellGroup = mTransform.Find("CellGroup").GetComponent<Image>();
            rankNum = mTransform.Find("RankNum").GetComponent<Text>();
            // viewport and content sit under CellGroup and are held as GameObjects, while
            // CellGroup's own Image is held in cellGroup.
            viewport = mTransform.Find("CellGroup/Viewport").gameObject;
            content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
        }
    }
}

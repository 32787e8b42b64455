/*
 * Caches the parts of a prize row: three background images, a rank number text, and a CellGroup
 * whose Viewport and Content nodes are kept as GameObjects. All paths are relative to the row's
 * own transform, read through mTransform after the base constructor has run.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GodsPrizeComponent:ComponentBase
    {
        [HideInInspector]
        public Image colorBg;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image diwen;
        [HideInInspector]
        public Image cellGroup;
        [HideInInspector]
        public Text rankNum;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// A path with no matching node makes the chained call throw NullReferenceException, and
        /// later fields stay unset.
        /// </summary>
        public GodsPrizeComponent(Transform transform) : base(transform)
        {
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            cellGroup = mTransform.Find("CellGroup").GetComponent<Image>();
            rankNum = mTransform.Find("RankNum").GetComponent<Text>();
            viewport = mTransform.Find("CellGroup/Viewport").gameObject;
            content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
        }
        
    }
}

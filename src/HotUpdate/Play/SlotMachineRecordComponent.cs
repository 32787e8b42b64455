/*
 * Binds named children of the slot machine record prefabs to typed fields, so windows and cells
 * can use them without repeated lookups. Each of the three classes takes a root Transform and
 * passes it to ComponentBase, which makes mTransform available. Each constructor then resolves
 * every field by a fixed child path under that root. The record popup uses the first class, each
 * record row the second, and each prize cell inside a row the third. If a child is renamed or
 * moved, Transform.Find returns null and the constructor throws rather than leaving the field
 * unset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SlotMachineRecordComponent : ComponentBase
    {
        [HideInInspector] public UIExtern.S3Button mask_btn;
        [HideInInspector] public UIExtern.S3Button close;
        [HideInInspector] public Image popArea;
        [HideInInspector] public Image line;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public GameObject rankingView;
        [HideInInspector] public GameObject content;

        /// <summary>
        /// Paths are relative to the popup root. content sits under the scrolling view's Viewport,
        /// and popArea is the image whose RectTransform the window registers as its pop area.
        /// </summary>
        public SlotMachineRecordComponent(Transform transform) : base(transform)
        {
            mask_btn = mTransform.Find("mask_btn").GetComponent<UIExtern.S3Button>();
            close = mTransform.Find("PopArea/close").GetComponent<UIExtern.S3Button>();
            popArea = mTransform.Find("PopArea").GetComponent<Image>();
            line = mTransform.Find("PopArea/title_txt/line").GetComponent<Image>();
            viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<Image>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
            rankingView = mTransform.Find("PopArea/RankingView").gameObject;
            content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
        }
    }

    public class SlotMachineRecordItemComponent : ComponentBase
    {
        [HideInInspector] public Image di;
        [HideInInspector] public Text time_txt;
        [HideInInspector] public GameObject time;
        [HideInInspector] public GameObject cellGroup;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        /// <summary>
        /// Used by SlotMachineRecordItem: time_txt shows the record time, and cellGroup carries the
        /// nested scrolling list of prizes.
        /// </summary>
        public SlotMachineRecordItemComponent(Transform transform) : base(transform)
        {
            di = mTransform.Find("Di").GetComponent<Image>();
            time_txt = mTransform.Find("Time/Time_txt").GetComponent<Text>();
            time = mTransform.Find("Time").gameObject;
            cellGroup = mTransform.Find("CellGroup").gameObject;
            viewport = mTransform.Find("CellGroup/Viewport").gameObject;
            content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
        }
    }

    public class slotprizeItemComponent : ComponentBase
    {
        [HideInInspector] public UIExtern.S3Button lookBtn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image iconBg;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text quaNum;
        [HideInInspector] public GameObject freeItem;

        /// <summary>
        /// All seven lookups go through the FreeItem child, so a cell without it fails on the first
        /// lookup.
        /// </summary>
        public slotprizeItemComponent(Transform transform) : base(transform)
        {
            lookBtn = mTransform.Find("FreeItem/lookBtn").GetComponent<UIExtern.S3Button>();
            bg = mTransform.Find("FreeItem/Bg").GetComponent<Image>();
            iconBg = mTransform.Find("FreeItem/IconBg").GetComponent<Image>();
            numTxt = mTransform.Find("FreeItem/NumTxt").GetComponent<Text>();
            quaTxt = mTransform.Find("FreeItem/QuaTxt").GetComponent<Text>();
            quaNum = mTransform.Find("FreeItem/QuaNum").GetComponent<Text>();
            freeItem = mTransform.Find("FreeItem").gameObject;
        }
    }

}

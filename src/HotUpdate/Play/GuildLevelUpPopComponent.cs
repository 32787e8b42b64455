/*
 * Gathers the widgets of a popup into public fields: a Mark button at the root and a ContentPanel
 * holding a title, a close button, a line and an Info block. Info lays out five numbered rows,
 * each made of a TextN label, an OldValueN text, an ArrowN image and an UpValueN text. The digit
 * in each field name matches the digit in its node name. All lookups run once in the constructor,
 * against paths relative to the given transform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildLevelUpPopComponent : ComponentBase
    {
        /// <summary>
        /// mark is found directly under the root, outside ContentPanel, while closeBtn sits inside
        /// ContentPanel; both are S3Buttons.
        /// </summary>
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        /// <summary>
        /// Fields are declared and looked up in no row order, so when adding or changing a row,
        /// match fields by their digit, not by their position in the list.
        /// </summary>
        [HideInInspector] public Image arrow5;
        [HideInInspector] public Image arrow4;
        [HideInInspector] public Image arrow3;
        [HideInInspector] public Image arrow1;
        [HideInInspector] public Image arrow2;
        [HideInInspector] public Image info;
        [HideInInspector] public Image line;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Text text2;
        [HideInInspector] public Text upValue3;
        [HideInInspector] public Text upValue2;
        [HideInInspector] public Text upValue1;
        [HideInInspector] public Text oldValue5;
        [HideInInspector] public Text oldValue4;
        [HideInInspector] public Text oldValue3;
        [HideInInspector] public Text oldValue1;
        [HideInInspector] public Text text1;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text upValue4;
        [HideInInspector] public Text text5;
        [HideInInspector] public Text text4;
        [HideInInspector] public Text text3;
        [HideInInspector] public Text oldValue2;
        [HideInInspector] public Text upValue5;

        /// <summary>
        /// A missing path makes Transform.Find return null and the chained GetComponent throw, so
        /// renaming any node under ContentPanel/Info stops construction of the whole popup.
        /// </summary>
        public GuildLevelUpPopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            arrow5 = mTransform.Find("ContentPanel/Info/Arrow5").GetComponent<Image>();
            arrow4 = mTransform.Find("ContentPanel/Info/Arrow4").GetComponent<Image>();
            arrow3 = mTransform.Find("ContentPanel/Info/Arrow3").GetComponent<Image>();
            arrow1 = mTransform.Find("ContentPanel/Info/Arrow1").GetComponent<Image>();
            arrow2 = mTransform.Find("ContentPanel/Info/Arrow2").GetComponent<Image>();
            // info is fetched as an Image, so the Info node must carry an Image component as well
            // as being the parent of all the row widgets.
            info = mTransform.Find("ContentPanel/Info").GetComponent<Image>();
            line = mTransform.Find("ContentPanel/Line").GetComponent<Image>();
            // contentPanel is also read as an Image; it is the parent of every widget here except
            // mark.
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            text2 = mTransform.Find("ContentPanel/Info/Text2").GetComponent<Text>();
            upValue3 = mTransform.Find("ContentPanel/Info/UpValue3").GetComponent<Text>();
            upValue2 = mTransform.Find("ContentPanel/Info/UpValue2").GetComponent<Text>();
            upValue1 = mTransform.Find("ContentPanel/Info/UpValue1").GetComponent<Text>();
            oldValue5 = mTransform.Find("ContentPanel/Info/OldValue5").GetComponent<Text>();
            oldValue4 = mTransform.Find("ContentPanel/Info/OldValue4").GetComponent<Text>();
            oldValue3 = mTransform.Find("ContentPanel/Info/OldValue3").GetComponent<Text>();
            oldValue1 = mTransform.Find("ContentPanel/Info/OldValue1").GetComponent<Text>();
            text1 = mTransform.Find("ContentPanel/Info/Text1").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            upValue4 = mTransform.Find("ContentPanel/Info/UpValue4").GetComponent<Text>();
            text5 = mTransform.Find("ContentPanel/Info/Text5").GetComponent<Text>();
            text4 = mTransform.Find("ContentPanel/Info/Text4").GetComponent<Text>();
            text3 = mTransform.Find("ContentPanel/Info/Text3").GetComponent<Text>();
            oldValue2 = mTransform.Find("ContentPanel/Info/OldValue2").GetComponent<Text>();
            upValue5 = mTransform.Find("ContentPanel/Info/UpValue5").GetComponent<Text>();
        }
    }
}

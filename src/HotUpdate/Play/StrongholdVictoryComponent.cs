/*
 * Binds the stronghold victory panel. It has a Mark button, a Close image, a Light image, an
 * Effect object and a flag_txt label. A ToggleGroupEX holds a slider, a background and a
 * ToggleLayout with one ToggleEx. A ScrollView's Content holds one Item button. Most fields point
 * into that single Item: head photo and frame, rank icon and number, name, guild name, score and
 * kill-count rows, selection marks and backgrounds. Everything is resolved once in the constructor
 * from fixed paths under mTransform, so the prefab layout and names must match these strings.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdVictoryComponent : ComponentBase
    {   
        /// <summary>
        /// item is the S3Button on the one child named Item. The item-level fields below are bound
        /// to that child only, and any other children under Content are not covered by them.
        /// </summary>
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button item;
        [HideInInspector] public UnityEngine.UI.Image slider;
        [HideInInspector] public UnityEngine.UI.Image bg_Ima;
        [HideInInspector] public UnityEngine.UI.Image close;
        /// <summary>
        /// selectKuang lives under the Select object, so it shows or hides with select. kuang is a
        /// child of headPhoto, which is a child of headBg, so hiding either parent also hides the
        /// frame. titleIcon and its Title_Txt also sit under headBg.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image selectKuang;
        [HideInInspector] public UnityEngine.UI.Image kuang;
        [HideInInspector] public UnityEngine.UI.Image headPhoto;
        [HideInInspector] public UnityEngine.UI.Image headBg;
        [HideInInspector] public UnityEngine.UI.Image rankIcon;
        [HideInInspector] public UnityEngine.UI.Image diwen;
        [HideInInspector] public UnityEngine.UI.Image di;
        [HideInInspector] public UnityEngine.UI.Image titleIcon;
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image selectEff1;
        [HideInInspector] public UnityEngine.UI.Image selectEff;
        /// <summary>
        /// light and close hang directly under Container, outside the ScrollView, so hiding
        /// scrollView leaves them shown.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image light;
        [HideInInspector] public UnityEngine.UI.Image colorBg;
        /// <summary>
        /// rankNum is the text inside RankIcon and moves or hides with it.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text rankNum;
        /// <summary>
        /// txt and ToggleExTxtT read the same path, so they are one Text. The same holds for
        /// toggleEx and ToggleLayoutToggleEx. Writing through either name changes the single label
        /// or object.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text txt;
        [HideInInspector] public UnityEngine.UI.Text flag_txt;
        [HideInInspector] public UnityEngine.UI.Text title_Txt;
        [HideInInspector] public UnityEngine.UI.Text name_Txt;
        [HideInInspector] public UnityEngine.UI.Text guildName;
        [HideInInspector] public UnityEngine.UI.Text scoreCount_Txt;
        /// <summary>
        /// otherTitle_Txt and otherCount_Txt sit under the KillCount object, and scoreTitle_Txt and
        /// scoreCount_Txt sit under Score. Deactivating killCount or score hides that title and
        /// number pair together.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text otherTitle_Txt;
        [HideInInspector] public UnityEngine.UI.Text otherCount_Txt;
        [HideInInspector] public UnityEngine.UI.Text scoreTitle_Txt;
        [HideInInspector] public UnityEngine.UI.Text ToggleExTxtT;
        [HideInInspector] public GameObject select;
        [HideInInspector] public GameObject scrollView;
        [HideInInspector] public GameObject effect;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject toggleLayout;
        [HideInInspector] public GameObject toggleEx;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject killCount;
        [HideInInspector] public GameObject score;
        [HideInInspector] public GameObject ToggleLayoutToggleEx;
        [HideInInspector] public ToggleGroupEX toggleGroup;

        /// <summary>
        /// The order of lookups does not matter, as each Find starts from mTransform. If a path is
        /// missing, Find returns null and the chained GetComponent or gameObject access throws, so
        /// the panel fails at construction. If only the component is missing, the field stays null
        /// and the failure comes later, where the field is used.
        /// </summary>
        public StrongholdVictoryComponent(Transform transform): base (transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            item = mTransform.Find("Container/ScrollView/Viewport/Content/Item").GetComponent<S3Button>();
            slider = mTransform.Find("Container/ToggleGroup/Slider").GetComponent<UnityEngine.UI.Image>();
            bg_Ima = mTransform.Find("Container/ToggleGroup/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            close = mTransform.Find("Container/Close").GetComponent<UnityEngine.UI.Image>();
            selectKuang = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Select/SelectKuang").GetComponent<UnityEngine.UI.Image>();
            kuang = mTransform.Find("Container/ScrollView/Viewport/Content/Item/HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
            headPhoto = mTransform.Find("Container/ScrollView/Viewport/Content/Item/HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
            headBg = mTransform.Find("Container/ScrollView/Viewport/Content/Item/HeadBg").GetComponent<UnityEngine.UI.Image>();
            rankIcon = mTransform.Find("Container/ScrollView/Viewport/Content/Item/RankIcon").GetComponent<UnityEngine.UI.Image>();
            diwen = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Diwen").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Di").GetComponent<UnityEngine.UI.Image>();
            titleIcon = mTransform.Find("Container/ScrollView/Viewport/Content/Item/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Bg").GetComponent<UnityEngine.UI.Image>();
            selectEff1 = mTransform.Find("Container/ScrollView/Viewport/Content/Item/SelectEff1").GetComponent<UnityEngine.UI.Image>();
            selectEff = mTransform.Find("Container/ScrollView/Viewport/Content/Item/SelectEff").GetComponent<UnityEngine.UI.Image>();
            light = mTransform.Find("Container/Light").GetComponent<UnityEngine.UI.Image>();
            colorBg = mTransform.Find("Container/ScrollView/Viewport/Content/Item/ColorBg").GetComponent<UnityEngine.UI.Image>();
            rankNum = mTransform.Find("Container/ScrollView/Viewport/Content/Item/RankIcon/RankNum").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("Container/ToggleGroup/ToggleLayout/ToggleEx/Txt").GetComponent<UnityEngine.UI.Text>();
            flag_txt = mTransform.Find("Container/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
            title_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            name_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            guildName = mTransform.Find("Container/ScrollView/Viewport/Content/Item/GuildName").GetComponent<UnityEngine.UI.Text>();
            scoreCount_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Score/ScoreCount_Txt").GetComponent<UnityEngine.UI.Text>();
            otherTitle_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/KillCount/OtherTitle_Txt").GetComponent<UnityEngine.UI.Text>();
            otherCount_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/KillCount/OtherCount_Txt").GetComponent<UnityEngine.UI.Text>();
            scoreTitle_Txt = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Score/ScoreTitle_Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleExTxtT = mTransform.Find("Container/ToggleGroup/ToggleLayout/ToggleEx/Txt").GetComponent<UnityEngine.UI.Text>();
            select = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Select").gameObject;
            scrollView = mTransform.Find("Container/ScrollView").gameObject;
            effect = mTransform.Find("Container/Effect").gameObject;
            viewport = mTransform.Find("Container/ScrollView/Viewport").gameObject;
            toggleLayout = mTransform.Find("Container/ToggleGroup/ToggleLayout").gameObject;
            toggleEx = mTransform.Find("Container/ToggleGroup/ToggleLayout/ToggleEx").gameObject;
            content = mTransform.Find("Container/ScrollView/Viewport/Content").gameObject;
            killCount = mTransform.Find("Container/ScrollView/Viewport/Content/Item/KillCount").gameObject;
            score = mTransform.Find("Container/ScrollView/Viewport/Content/Item/Score").gameObject;
            ToggleLayoutToggleEx = mTransform.Find("Container/ToggleGroup/ToggleLayout/ToggleEx").gameObject;
            // toggleGroup is the ToggleGroupEX on the ToggleGroup node, the common parent of
            // slider, bg_Ima and the toggle layout fields.
            toggleGroup = mTransform.Find("Container/ToggleGroup").GetComponent<ToggleGroupEX>();  	
        }
    }
}

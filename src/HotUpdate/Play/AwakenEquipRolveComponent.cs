/*
 * Binds named children of a UI hierarchy to typed fields once, in the constructor, so other code
 * can reach its buttons, images, texts and list containers without searching the hierarchy again.
 * Each field is found by a path relative to mTransform, and nothing in this code reassigns a field
 * afterwards. The paths must match the hierarchy exactly. A renamed or moved child makes
 * Transform.Find return null, and the GetComponent call that follows throws, which stops
 * construction.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0414
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no behaviour of its own; everything it exposes is set by its constructor.
    /// </summary>
    public class AwakenEquipRolveComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public references out of the Inspector, since they are
        /// filled from code rather than edited there.
        /// </summary>
        [HideInInspector]public S3Button mask;
        [HideInInspector]public S3Button jie;
        [HideInInspector]public S3Button clickclose;
        [HideInInspector]public S3Button getBtn;
        [HideInInspector]public S3Button qua;
        [HideInInspector]public S3Button closeBtn;
        [HideInInspector]public Image quaList;
        [HideInInspector]public Image firstPassBg;
        [HideInInspector]public Image passBg;
        [HideInInspector]public Image viewport;
        [HideInInspector]public Image container;
        [HideInInspector]public Image arr;
        [HideInInspector]public Image jieList;
        [HideInInspector]public Image passListViewportI;
        [HideInInspector]public Image JieArrI;
        [HideInInspector]public Text jie_txt;
        [HideInInspector]public Text qua_txt;
        [HideInInspector]public Text fJName;
        [HideInInspector]public Text getTxt;
        [HideInInspector]public Text titleTxt;
        [HideInInspector]public Text qua_level_txt;
        /// <summary>
        /// Both this field and qua_level_txt point at children named qua_level_txt. This one is the
        /// child under Container/Jie, and the other is the child under Container/Qua.
        /// </summary>
        [HideInInspector]public Text JieQua_level_txtT;
        [HideInInspector]public GameObject passList;
        [HideInInspector]public GameObject content;
        [HideInInspector]public GameObject firstPassList;
        [HideInInspector]public GameObject JieListViewport;
        [HideInInspector]public GameObject ViewportContent;
        [HideInInspector]public GameObject QuaListViewport;
        [HideInInspector]public GameObject ViewportContent1;
        [HideInInspector]public GameObject ViewportContent2;

        /// <summary>
        /// Every lookup below goes through mTransform, so it must be usable as soon as the base
        /// constructor returns.
        /// </summary>
        public AwakenEquipRolveComponent(Transform transform) : base(transform) {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            jie = mTransform.Find("Container/Jie").GetComponent<S3Button>();
            clickclose = mTransform.Find("Container/clickclose").GetComponent<S3Button>();
            getBtn = mTransform.Find("Container/getBtn").GetComponent<S3Button>();
            qua = mTransform.Find("Container/Qua").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/closeBtn").GetComponent<S3Button>();
            quaList = mTransform.Find("Container/QuaList").GetComponent<Image>();
            firstPassBg = mTransform.Find("Container/firstPassBg").GetComponent<Image>();
            passBg = mTransform.Find("Container/passBg").GetComponent<Image>();
            // This is the viewport of firstPassList. The viewport of passList is held in
            // passListViewportI.
            viewport = mTransform.Find("Container/firstPassList/Viewport").GetComponent<Image>();
            container = mTransform.Find("Container").GetComponent<Image>();
            arr = mTransform.Find("Container/Qua/Arr").GetComponent<Image>();
            jieList = mTransform.Find("Container/JieList").GetComponent<Image>();
            passListViewportI = mTransform.Find("Container/passList/Viewport").GetComponent<Image>();
            JieArrI = mTransform.Find("Container/Jie/Arr").GetComponent<Image>();
            jie_txt = mTransform.Find("Container/Jie/Jie_txt").GetComponent<Text>();
            qua_txt = mTransform.Find("Container/Qua/Qua_txt").GetComponent<Text>();
            fJName = mTransform.Find("Container/FJName").GetComponent<Text>();
            getTxt = mTransform.Find("Container/getBtn/getTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/titleTxt").GetComponent<Text>();
            qua_level_txt = mTransform.Find("Container/Qua/qua_level_txt").GetComponent<Text>();
            JieQua_level_txtT = mTransform.Find("Container/Jie/qua_level_txt").GetComponent<Text>();
            // These lookups take .gameObject instead of a component, so the child only has to
            // exist and needs no particular component.
            passList = mTransform.Find("Container/passList").gameObject;
            content = mTransform.Find("Container/firstPassList/Viewport/Content").gameObject;
            firstPassList = mTransform.Find("Container/firstPassList").gameObject;
            JieListViewport = mTransform.Find("Container/JieList/Viewport").gameObject;
            // The content fields map to their lists as follows: ViewportContent belongs to
            // passList, ViewportContent1 to QuaList, ViewportContent2 to JieList, and content to
            // firstPassList.
            ViewportContent = mTransform.Find("Container/passList/Viewport/Content").gameObject;
            QuaListViewport = mTransform.Find("Container/QuaList/Viewport").gameObject;
            ViewportContent1 = mTransform.Find("Container/QuaList/Viewport/Content").gameObject;
            ViewportContent2 = mTransform.Find("Container/JieList/Viewport/Content").gameObject;
        }
    }
}

/*
 * Binds the odds-pool popup's widgets by path under the given transform: the Mark backdrop and
 * close buttons, the ContentPanel with its title, description and left column, and the OddsGroup
 * scroll viewport. Every lookup runs once in the constructor, and a missing path throws there, so
 * the prefab hierarchy must match these strings.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopOddsPoolComponent: ComponentBase
    {
        [HideInInspector]public HotUpdate.UIExtern.S3Button mark;
        [HideInInspector]public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector]public UnityEngine.UI.Image contentPanel;
        [HideInInspector]public UnityEngine.UI.Image line;
        [HideInInspector]public UnityEngine.UI.Image topBg;
        [HideInInspector]public UnityEngine.UI.Image botBg;
        [HideInInspector]public UnityEngine.UI.Image viewport;
        [HideInInspector]public UnityEngine.UI.Text titleTxt;
        [HideInInspector]public UnityEngine.UI.Text desTxt;
        [HideInInspector]public UnityEngine.UI.Text columnTxt;
        [HideInInspector]public UnityEngine.UI.Text oddsTxt;
        /// <summary>
        /// left, bg and leftContent form the left column; the TopBg and BotBg images sit inside bg.
        /// </summary>
        [HideInInspector]public GameObject left;
        [HideInInspector]public GameObject bg;
        [HideInInspector]public GameObject leftContent;
        [HideInInspector]public GameObject oddsGroup;
        /// <summary>
        /// Parent node inside the scroll viewport, distinct from the contentPanel root above it.
        /// </summary>
        [HideInInspector]public GameObject content;
        
        public PopOddsPoolComponent(Transform transform): base(transform)
        {
            // Paths are relative to mTransform from ComponentBase; buttons are resolved as
            // S3Button, so each node must carry that component or the field is null.
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("ContentPanel/Title/Line").GetComponent<UnityEngine.UI.Image>();
            topBg = mTransform.Find("ContentPanel/Left/Bg/TopBg").GetComponent<UnityEngine.UI.Image>();
            botBg = mTransform.Find("ContentPanel/Left/Bg/BotBg").GetComponent<UnityEngine.UI.Image>();
            viewport = mTransform.Find("ContentPanel/OddsGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
            titleTxt = mTransform.Find("ContentPanel/Title/TitleTxt").GetComponent<UnityEngine.UI.Text>();
            desTxt = mTransform.Find("ContentPanel/DesTxt").GetComponent<UnityEngine.UI.Text>();
            columnTxt = mTransform.Find("ContentPanel/Left/ColumnTxt").GetComponent<UnityEngine.UI.Text>();
            oddsTxt = mTransform.Find("ContentPanel/Left/OddsTxt").GetComponent<UnityEngine.UI.Text>();
            left = mTransform.Find("ContentPanel/Left").gameObject;
            bg = mTransform.Find("ContentPanel/Left/Bg").gameObject;
            leftContent = mTransform.Find("ContentPanel/Left/LeftContent").gameObject;
            oddsGroup = mTransform.Find("ContentPanel/OddsGroup").gameObject;
            content = mTransform.Find("ContentPanel/OddsGroup/Viewport/Content").gameObject;
        }
    }
}

/*
 * Binds the guild totem selection popup: a Mark button, and a ContentPanel holding a title, close
 * and confirm buttons, and a scrolling TotemGroup. The ToggleGroupEX sits on the TotemGroup node.
 * The constructor resolves all fields once from mTransform, including the parts of one TotemItem
 * entry inside the list's Content.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildTotemSelectPopComponent : ComponentBase 
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button confirmBtn;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image line;
        [HideInInspector] public Image viewport;
        /// <summary>
        /// bgOn, bg, totemIma and totemLoge come from the child named TotemItem under Content.
        /// Transform.Find returns the first child matching a name, so if Content holds several
        /// TotemItem nodes, these fields refer to the first one only.
        /// </summary>
        [HideInInspector] public Image bgOn;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image totemIma;
        [HideInInspector] public Image totemLoge;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text confirmTxt;
        [HideInInspector] public GameObject content;
        /// <summary>
        /// totemItem is that same entry's GameObject, and content is its parent. Both the entry and
        /// the container it sits in can be reached from this component.
        /// </summary>
        [HideInInspector] public GameObject totemItem;
        [HideInInspector] public ToggleGroupEX totemGroup;

        public GuildTotemSelectPopComponent(Transform transform)  : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
            confirmBtn = mTransform.Find("ContentPanel/ConfirmBtn").GetComponent<S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            line = mTransform.Find("ContentPanel/Line").GetComponent<Image>();
            viewport = mTransform.Find("ContentPanel/TotemGroup/Viewport").GetComponent<Image>();
            bgOn = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content/TotemItem/BgOn").GetComponent<Image>();
            bg = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content/TotemItem/Bg").GetComponent<Image>();
            totemIma = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content/TotemItem/TotemIma").GetComponent<Image>();
            totemLoge = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content/TotemItem/TotemLoge").GetComponent<Image>();
            titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            confirmTxt = mTransform.Find("ContentPanel/ConfirmBtn/ConfirmTxt").GetComponent<Text>();
            content = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content").gameObject;
            totemItem = mTransform.Find("ContentPanel/TotemGroup/Viewport/Content/TotemItem").gameObject;
            // totemGroup is read from the TotemGroup node, which is an ancestor of Viewport and
            // Content, not from Content itself.
            totemGroup = mTransform.Find("ContentPanel/TotemGroup").GetComponent<ToggleGroupEX>();
        }

    }
}

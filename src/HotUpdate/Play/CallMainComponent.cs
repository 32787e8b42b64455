/*
 * Binds the fixed children of a screen to public fields at construction: a Bg image, MainArea with
 * its TabInfo child, and BotContainer, which holds Bg with its Ima child, a scrolling tab strip at
 * Tabs/Viewport/Content, and a Points object. Each lookup is a path relative to mTransform, so
 * renaming or moving a child in the hierarchy breaks its line.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class CallMainComponent : ComponentBase
    {
        [HideInInspector] public Image bg;
        [HideInInspector] public Image ima;
        [HideInInspector] public Image BotContainerBgI;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject tabInfo;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject tabs;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject points;
        /// <summary>
        /// If a path is missing, Find returns null and the following GetComponent or gameObject
        /// access throws, so construction stops at that line.
        /// </summary>
        public CallMainComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            ima = mTransform.Find("BotContainer/Bg/Ima").GetComponent<Image>();
            BotContainerBgI = mTransform.Find("BotContainer/Bg").GetComponent<Image>();
            mainArea = mTransform.Find("MainArea").gameObject;
            tabInfo = mTransform.Find("MainArea/TabInfo").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            tabs = mTransform.Find("BotContainer/Tabs").gameObject;
            viewport = mTransform.Find("BotContainer/Tabs/Viewport").gameObject;
            content = mTransform.Find("BotContainer/Tabs/Viewport/Content").gameObject;
            points = mTransform.Find("BotContainer/Points").gameObject;
        }
    }
}

/*
 * Caches widget references for the call tab item and the call upgrade panel by looking up fixed
 * child paths under mTransform from ComponentBase. Each lookup chains GetComponent directly onto
 * Find, so the prefab hierarchy must match these paths exactly. A renamed or moved child throws a
 * NullReferenceException when the component is built, not later when the widget is used.
 * HideInInspector keeps these public fields out of the Inspector; they are filled only in the
 * constructors.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallTabItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button group;
        [HideInInspector] public Image ima;
        [HideInInspector] public Image time;
        [HideInInspector] public Image hD;
        [HideInInspector] public Image lockIma;
        [HideInInspector] public Image lockIcon;
        [HideInInspector] public Text tabName;
        [HideInInspector] public Text limitTxt;
        
        /// <summary>
        /// Group is the tab's button and every other widget sits beneath it, so hiding Group hides
        /// the whole tab; limitTxt sits under time and is visible only when time is.
        /// </summary>
        public CallTabItemComponent(Transform transform) : base(transform)
        {
            group = mTransform.Find("Group").GetComponent<S3Button>();
            ima = mTransform.Find("Group/Ima").GetComponent<Image>();
            time = mTransform.Find("Group/time").GetComponent<Image>();
            hD = mTransform.Find("Group/HD").GetComponent<Image>();
            lockIma = mTransform.Find("Group/LockIma").GetComponent<Image>();
            lockIcon = mTransform.Find("Group/LockIma/LockIcon").GetComponent<Image>();
            tabName = mTransform.Find("Group/TabName").GetComponent<Text>();
            limitTxt = mTransform.Find("Group/time/limitTxt").GetComponent<Text>();
        }
    }
    
    public class CallUpgradeComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public Image container;
        [HideInInspector] public Image light;
        [HideInInspector] public Image image;
        [HideInInspector] public Image frame_bg;
        [HideInInspector] public Image level_bg_ima;
        [HideInInspector] public Image cur_level_ima;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text close_txt;
        [HideInInspector] public Text cur_level_txt;
        [HideInInspector] public Text next_level_txt;
        [HideInInspector] public GameObject effect;
        [HideInInspector] public GameObject light_effect;
        [HideInInspector] public GameObject content;

        /// <summary>
        /// All visible parts sit under container, while mask is a separate button beside it;
        /// effect, light_effect and content are kept as GameObjects rather than components.
        /// </summary>
        public CallUpgradeComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("mask").GetComponent<S3Button>();
            container = mTransform.Find("container").GetComponent<Image>();
            light = mTransform.Find("container/light").GetComponent<Image>();
            image = mTransform.Find("container/image").GetComponent<Image>();
            frame_bg = mTransform.Find("container/frame_bg").GetComponent<Image>();
            level_bg_ima = mTransform.Find("container/level_bg_ima").GetComponent<Image>();
            cur_level_ima = mTransform.Find("container/cur_level_ima").GetComponent<Image>();
            title_txt = mTransform.Find("container/title_txt").GetComponent<Text>();
            close_txt = mTransform.Find("container/close_txt").GetComponent<Text>();
            cur_level_txt = mTransform.Find("container/cur_level_txt").GetComponent<Text>();
            next_level_txt = mTransform.Find("container/next_level_txt").GetComponent<Text>();
            effect = mTransform.Find("container/effect").gameObject;
            light_effect = mTransform.Find("container/light_effect").gameObject;
            content = mTransform.Find("container/content").gameObject;
        }
    }
}

/*
 * Caches the controls of a rule pop-up: a root Mark button, and a Container holding a top bar and
 * a ContentPanel. The top bar has the close button, a line and a time text; the ContentPanel's
 * scroll group holds the Mail_tex text. The constructor passes the transform to ComponentBase and
 * fills each public field once from mTransform by a fixed path.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GodsFightRulePopComponent:ComponentBase
    {
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image contentPanel;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Text time_tex;
        [HideInInspector]
        public Text mail_tex;
        [HideInInspector]
        public GameObject topContainer;
        /// <summary>
        /// 组
        /// </summary>
        [HideInInspector]
        public GameObject item_Grp;
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// A path with no matching node throws NullReferenceException from the chained call and
        /// leaves later fields unset. mail_tex lies inside content, so its text sits in the
        /// scrolled region rather than in the top bar.
        /// </summary>
        public GodsFightRulePopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            contentPanel = mTransform.Find("Container/ContentPanel").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport").GetComponent<Image>();
            time_tex = mTransform.Find("Container/TopContainer/time_tex").GetComponent<Text>();
            mail_tex = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport/Content/Mail_tex").GetComponent<Text>();
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            item_Grp = mTransform.Find("Container/ContentPanel/Item_Grp").gameObject;
            content = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport/Content").gameObject;
        }
        
    }
}

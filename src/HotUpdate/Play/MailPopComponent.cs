/*
 * Caches references to the mail popup prefab's children by fixed hierarchy paths, all resolved
 * once in the constructor relative to mTransform, so ItemMailPopWindow can reach them as fields.
 * The paths must match the prefab's hierarchy: Transform.Find returns null for a missing child,
 * and calling GetComponent or gameObject on that null throws during construction. Fields are typed
 * by the component each child is expected to carry, such as S3Button for clickable parts and Image
 * for panels.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MailPopComponent: ComponentBase
    {
        /// <summary>
        /// Backdrop button. The popup shows it in OnShow, hides it in OnHide, and closes when it is
        /// tapped.
        /// </summary>
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button receive_btn;
        [HideInInspector] public Image container;
        [HideInInspector] public Image line;
        /// <summary>
        /// Declared as an Image, but the popup also reads the LoopScrollCellList on the same object
        /// to list rewards.
        /// </summary>
        [HideInInspector] public Image receive_Grp;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image pullChen_Img;
        [HideInInspector] public Image Receive_GrpViewportI;
        [HideInInspector] public Text rece_tex;
        [HideInInspector] public Text pullChen_Txt;
        [HideInInspector] public Text mail_tex;
        [HideInInspector] public Text time_tex;
        [HideInInspector] public GameObject item_Grp;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject ViewportContent;
        
        public MailPopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/TopContainer/CloseBtn").GetComponent<S3Button>();
            receive_btn = mTransform.Find("Container/BotContainer/Receive_btn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            receive_Grp = mTransform.Find("Container/BotContainer/Receive_Grp").GetComponent<Image>();
            contentPanel = mTransform.Find("Container/ContentPanel").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport").GetComponent<Image>();
            pullChen_Img = mTransform.Find("Container/BotContainer/PullChen_Img").GetComponent<Image>();
            // The viewport under receive_Grp, reached by its full path; its Content child is
            // cached separately as ViewportContent.
            Receive_GrpViewportI = mTransform.Find("Container/BotContainer/Receive_Grp/Viewport").GetComponent<Image>();
            rece_tex = mTransform.Find("Container/BotContainer/Receive_btn/rece_tex").GetComponent<Text>();
            pullChen_Txt = mTransform.Find("Container/BotContainer/PullChen_Img/PullChen_Txt").GetComponent<Text>();
            // The mail body text sits inside the scrolling Item_Grp content, not under
            // BotContainer.
            mail_tex = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport/Content/Mail_tex").GetComponent<Text>();
            time_tex = mTransform.Find("Container/TopContainer/time_tex").GetComponent<Text>();
            item_Grp = mTransform.Find("Container/ContentPanel/Item_Grp").gameObject;
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            botContainer = mTransform.Find("Container/BotContainer").gameObject;
            content = mTransform.Find("Container/ContentPanel/Item_Grp/Viewport/Content").gameObject;
            ViewportContent = mTransform.Find("Container/BotContainer/Receive_Grp/Viewport/Content").gameObject;
        }
    }
}

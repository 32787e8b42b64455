/*
 * Holds references to the skill info popup's widgets, found once by fixed child paths under the
 * root given to the base constructor. The fields are public so the window code reads them
 * directly, and HideInInspector keeps them out of the Unity inspector.
 */
namespace HotUpdate.Play
{
    public class WeaponSpiritSkillInfoComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button close_btn;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image contentPanel;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image line;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image skill_scroll;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image skill_info;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image arrow_img;
        /// <summary>
        /// Title text of ContentPanel, found at ContentPanel/title_txt.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text ContentPanelTitle_txtT;
        /// <summary>
        /// Transform.Find returns null for a path that no longer exists, and GetComponent on that
        /// null throws, so renaming any node in the prefab breaks construction; all paths are
        /// relative to mTransform.
        /// </summary>
        public WeaponSpiritSkillInfoComponent(UnityEngine.Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_btn = mTransform.Find("ContentPanel/close_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("ContentPanel/line").GetComponent<UnityEngine.UI.Image>();
            skill_scroll = mTransform.Find("ContentPanel/skill_scroll").GetComponent<UnityEngine.UI.Image>();
            // skill_info and arrow_img sit inside the scroll Content, so they move with it when it
            // scrolls.
            skill_info = mTransform.Find("ContentPanel/skill_scroll/Viewport/Content/skill_info").GetComponent<UnityEngine.UI.Image>();
            arrow_img = mTransform.Find("ContentPanel/skill_scroll/Viewport/Content/arrow_img").GetComponent<UnityEngine.UI.Image>();
            ContentPanelTitle_txtT = mTransform.Find("ContentPanel/title_txt").GetComponent<UnityEngine.UI.Text>();
            // viewport and content are kept as GameObjects rather than as components.
            viewport = mTransform.Find("ContentPanel/skill_scroll/Viewport").gameObject;
            content = mTransform.Find("ContentPanel/skill_scroll/Viewport/Content").gameObject;
        }
    }
}

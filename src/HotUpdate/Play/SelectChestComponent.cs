/*
 * Binds the chest-selection view's widgets to fields by looking each one up by path under the root
 * transform given to the constructor. The window builds it once after its prefab is loaded and
 * then reads these fields to wire buttons, fill texts and images, and get the two scroll areas.
 * All lookups happen in the constructor, so the prefab hierarchy must match every path or
 * construction fails.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SelectChestComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; they are filled in
        /// code by the constructor, not by assigning references in the editor.
        /// </summary>
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button close_btn;
        [HideInInspector] public S3Button confirm_btn;
        [HideInInspector] public Image container;
        [HideInInspector] public Image source_item;
        [HideInInspector] public Image source_icon_img;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text confirm_btn_txt;
        [HideInInspector] public Text des_txt;
        [HideInInspector] public Text select_num_txt;
        [HideInInspector] public Text source_name_txt;
        [HideInInspector] public Text source_actor_qua_txt;
        [HideInInspector] public Text source_qua_txt;
        [HideInInspector] public Text source_num_txt;
        [HideInInspector] public Text select_txt;
        [HideInInspector] public Text select_des_txt;
        [HideInInspector] public GameObject select_scroll;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject pool_scroll;
        [HideInInspector] public GameObject ViewportContent;

        /// <summary>
        /// Paths are relative to mTransform from ComponentBase. Transform.Find returns null for a
        /// path that does not exist, and calling GetComponent on that null throws, so one renamed
        /// or moved child stops the whole constructor.
        /// </summary>
        public SelectChestComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            close_btn = mTransform.Find("Container/close_btn").GetComponent<S3Button>();
            confirm_btn = mTransform.Find("Container/confirm_btn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            source_item = mTransform.Find("Container/source_item").GetComponent<Image>();
            source_icon_img = mTransform.Find("Container/source_item/source_icon_img").GetComponent<Image>();
            viewport = mTransform.Find("Container/select_scroll/Viewport").GetComponent<Image>();
            title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();
            confirm_btn_txt = mTransform.Find("Container/confirm_btn/confirm_btn_txt").GetComponent<Text>();
            des_txt = mTransform.Find("Container/des_txt").GetComponent<Text>();
            select_num_txt = mTransform.Find("Container/source_item/select_txt/select_num_txt").GetComponent<Text>();
            source_name_txt = mTransform.Find("Container/source_item/source_name_txt").GetComponent<Text>();
            source_actor_qua_txt = mTransform.Find("Container/source_item/source_actor_qua_txt").GetComponent<Text>();
            source_qua_txt = mTransform.Find("Container/source_item/source_qua_txt").GetComponent<Text>();
            source_num_txt = mTransform.Find("Container/source_item/source_num_txt").GetComponent<Text>();
            select_txt = mTransform.Find("Container/source_item/select_txt").GetComponent<Text>();
            select_des_txt = mTransform.Find("Container/select_des_txt").GetComponent<Text>();
            // The scroll roots are kept as GameObjects so the window can fetch their loop-list
            // components itself: select_scroll shows the picked rewards and pool_scroll shows the
            // full prize pool.
            select_scroll = mTransform.Find("Container/select_scroll").gameObject;
            content = mTransform.Find("Container/select_scroll/Viewport/Content").gameObject;
            pool_scroll = mTransform.Find("Container/pool_scroll").gameObject;
            ViewportContent = mTransform.Find("Container/pool_scroll/Viewport/Content").gameObject;
        }
    }
}

/*
 * Wraps a compose popup's transform and, in its constructor, resolves every widget it needs by
 * fixed child paths under the root. These are the mask, the quantity group with its reduce and add
 * buttons and input, the compose and close buttons, and the source, target and single item slots
 * with their icons and count texts. The widgets are stored in public fields for other code to
 * read. No events are wired and no state is set here. Each lookup depends on the prefab keeping
 * the same names and nesting, and a missing child makes construction throw.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponComposePopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;

        [HideInInspector]
        public S3Button reduce_btn;

        [HideInInspector]
        public S3Button add_btn;

        [HideInInspector]
        public S3Button num_txt;

        [HideInInspector]
        public S3Button compose_btn;

        [HideInInspector]
        public S3Button source_item;

        [HideInInspector]
        public S3Button target_item;

        [HideInInspector]
        public S3Button item;

        [HideInInspector]
        public S3Button close_btn;

        [HideInInspector]
        public Image item_icon_img;

        [HideInInspector]
        public Image source_icon_img;

        [HideInInspector]
        public Image target_icon_img;

        [HideInInspector]
        public Image num_input;

        [HideInInspector]
        public Image container;

        [HideInInspector]
        public Text source_num_txt;

        [HideInInspector]
        public Text cost_num_txt;

        [HideInInspector]
        public Text transform_num_txt;

        [HideInInspector]
        public Text des_txt;

        [HideInInspector]
        public Text placeholder;

        [HideInInspector]
        public Text title_txt;

        [HideInInspector]
        public Text item_num_txt;

        [HideInInspector]
        public Text compose_btn_txt;

        [HideInInspector]
        public GameObject num_group;

        /// <summary>
        /// All paths are relative to mTransform from ComponentBase, and every widget except Mask
        /// sits under the Container node. The lookups run in sequence, so the first missing or
        /// misnamed child throws and leaves the fields after it unassigned.
        /// </summary>
        public MagicWeaponComposePopComponent(Transform transform) : base(transform)
        {
            // Mask is a direct child of the root beside Container, not inside it, so it can cover
            // the area around the dialog.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();

            reduce_btn = mTransform.Find("Container/num_group/reduce_btn").GetComponent<S3Button>();

            add_btn = mTransform.Find("Container/num_group/add_btn").GetComponent<S3Button>();

            // num_txt is fetched as an S3Button component even though its name suggests text, so
            // the object at this path must carry an S3Button or the field ends up null.
            num_txt = mTransform.Find("Container/num_group/num_input/num_txt").GetComponent<S3Button>();

            compose_btn = mTransform.Find("Container/compose_btn").GetComponent<S3Button>();

            source_item = mTransform.Find("Container/source_item").GetComponent<S3Button>();

            target_item = mTransform.Find("Container/target_item").GetComponent<S3Button>();

            item = mTransform.Find("Container/Item").GetComponent<S3Button>();

            close_btn = mTransform.Find("Container/close_btn").GetComponent<S3Button>();

            item_icon_img = mTransform.Find("Container/Item/item_icon_img").GetComponent<Image>();

            source_icon_img = mTransform.Find("Container/source_item/source_icon_img").GetComponent<Image>();

            target_icon_img = mTransform.Find("Container/target_item/target_icon_img").GetComponent<Image>();

            // num_input is read as an Image, and num_txt and Placeholder are found beneath it.
            num_input = mTransform.Find("Container/num_group/num_input").GetComponent<Image>();

            // The Container root itself is fetched as an Image, so that node must have an Image
            // component.
            container = mTransform.Find("Container").GetComponent<Image>();

            source_num_txt = mTransform.Find("Container/source_item/source_num_txt").GetComponent<Text>();

            cost_num_txt = mTransform.Find("Container/source_item/cost_num_txt").GetComponent<Text>();

            transform_num_txt = mTransform.Find("Container/target_item/transform_num_txt").GetComponent<Text>();

            des_txt = mTransform.Find("Container/des_txt").GetComponent<Text>();

            placeholder = mTransform.Find("Container/num_group/num_input/Placeholder").GetComponent<Text>();

            title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();

            item_num_txt = mTransform.Find("Container/Item/item_num_txt").GetComponent<Text>();

            compose_btn_txt = mTransform.Find("Container/compose_btn/compose_btn_txt").GetComponent<Text>();

            // Unlike its child buttons, num_group is kept as a GameObject rather than a component.
            num_group = mTransform.Find("Container/num_group").gameObject;

        }

    }
}

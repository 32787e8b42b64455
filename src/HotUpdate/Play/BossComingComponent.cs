/*
 * Looks up a fixed tree of child objects under the given transform once, in the constructor, and
 * keeps them in public fields that other code drives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BossComingComponent : ComponentBase
    {

        /// <summary>
        /// Public so other code can reach them, but hidden in the Inspector, so they are filled
        /// only by the constructor lookups below.
        /// </summary>
        [HideInInspector] public Image bg_img;
        [HideInInspector] public Image flag_img;
        [HideInInspector] public Image top_item;
        [HideInInspector] public Image bottom_item;
        [HideInInspector] public Text level_txt;
        [HideInInspector] public Text boss_name_txt;
        [HideInInspector] public GameObject main_group;
        [HideInInspector] public GameObject info_group;
        [HideInInspector] public GameObject warning_group;
        [HideInInspector] public GameObject top_group;
        [HideInInspector] public GameObject bottom_group;
        [HideInInspector] public GameObject model_group;
        [HideInInspector] public GameObject model_parent;

        public BossComingComponent(Transform transform) : base(transform)
        {
            // The base constructor runs first, and these paths are relative to its mTransform.
            // Transform.Find returns null for a missing path, so GetComponent or .gameObject then
            // throws a NullReferenceException. Renaming or moving a child in the prefab breaks
            // construction.
            bg_img = mTransform.Find("bg_img").GetComponent<Image>();
            flag_img = mTransform.Find("main_group/flag_img").GetComponent<Image>();
            top_item = mTransform.Find("main_group/warning_group/top_group/top_item").GetComponent<Image>();
            bottom_item = mTransform.Find("main_group/warning_group/bottom_group/bottom_item").GetComponent<Image>();
            level_txt = mTransform.Find("main_group/info_group/level_txt").GetComponent<Text>();
            boss_name_txt = mTransform.Find("main_group/info_group/boss_name_txt").GetComponent<Text>();
            // Groups are stored as GameObjects, not components. The nesting is main_group >
            // info_group / warning_group (top_group, bottom_group) / model_group > model_parent.
            main_group = mTransform.Find("main_group").gameObject;
            info_group = mTransform.Find("main_group/info_group").gameObject;
            warning_group = mTransform.Find("main_group/warning_group").gameObject;
            top_group = mTransform.Find("main_group/warning_group/top_group").gameObject;
            bottom_group = mTransform.Find("main_group/warning_group/bottom_group").gameObject;
            model_group = mTransform.Find("main_group/model_group").gameObject;
            model_parent = mTransform.Find("main_group/model_group/model_parent").gameObject;

        }
    }
}

/*
 * Looks up the widgets of the function-preview view by fixed hierarchy paths, for the preview
 * window to fill in.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play{
    public class FunctionPreviewComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button prizeItem;
        [HideInInspector]
        public Image function_bg;
        [HideInInspector]
        public Text des_txt;
        [HideInInspector]
        public Text tips_txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text quit_txt;
        [HideInInspector]
        public GameObject popArea;
        [HideInInspector]
        public GameObject prize_list;

        /// <summary>
        /// Every lookup uses a path relative to the root transform, and each result is dereferenced
        /// right away, so renaming or moving a node in the prefab breaks construction. PrizeItem is
        /// the template that the window clones into prize_list, and popArea is the panel whose
        /// height the window resizes.
        /// </summary>
        public FunctionPreviewComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            prizeItem = mTransform.Find("MainArea/PopArea/PrizeItem").GetComponent<S3Button>();
            function_bg = mTransform.Find("MainArea/PopArea/function_bg").GetComponent<Image>();
            des_txt = mTransform.Find("MainArea/PopArea/des_txt").GetComponent<Text>();
            tips_txt = mTransform.Find("MainArea/PopArea/tips_txt").GetComponent<Text>();
            title_txt = mTransform.Find("MainArea/PopArea/title_txt").GetComponent<Text>();
            quit_txt = mTransform.Find("MainArea/BottomArea/quit_txt").GetComponent<Text>();
            popArea = mTransform.Find("MainArea/PopArea").gameObject;
            prize_list = mTransform.Find("MainArea/PopArea/prize_list").gameObject;
        }
    }
}

/*
 * Gathers the rune search popup's widgets into fields in its constructor, resolving each by a
 * fixed path below mTransform. The title and close button sit under MainArea/TopContain, and the
 * scroll list sits under MainArea/Container/DesList.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RuneSearchPropertyComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public Image lineImg;
        [HideInInspector] public GameObject mainArea;
        
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public GameObject topContain;

        [HideInInspector] public GameObject desList;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        /// <summary>
        /// Read as a ToggleGroupEX from MainArea/Container, the same node whose DesList child holds
        /// the list, so that node must carry this component.
        /// </summary>
        [HideInInspector] public ToggleGroupEX container;


        public RuneSearchPropertyComponent(Transform transform) : base(transform)
        {
            // Mask is found on the root, outside MainArea.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();

            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
            lineImg = mTransform.Find("MainArea/TopContain/lineImg").GetComponent<Image>();
            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
            desList = mTransform.Find("MainArea/Container/DesList").gameObject;
            viewport = mTransform.Find("MainArea/Container/DesList/Viewport").gameObject;
            content = mTransform.Find("MainArea/Container/DesList/Viewport/Content").gameObject;
            mainArea = mTransform.Find("MainArea").gameObject;
            topContain = mTransform.Find("MainArea/TopContain").gameObject;
            container = mTransform.Find("MainArea/Container").GetComponent<ToggleGroupEX>();
        }
    }
}

/*
 * Caches the search property panel's parts from fixed paths under the given transform. The
 * backdrop Mask button sits at the root. The close button, divider and title sit in
 * MainArea/TopContain, and the description scroll list sits in MainArea/Container/DesList.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using static HotUpdate.Play.SystemId;

namespace HotUpdate.Play
{
    public class AwakenSearchPropertyComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;

        [HideInInspector] public Image lineImg;

        [HideInInspector] public Text title_Txt;

        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject topContain;
        [HideInInspector] public GameObject desList;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;
        [HideInInspector] public ToggleGroupEX container;

        public AwakenSearchPropertyComponent(UnityEngine.Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
            lineImg = mTransform.Find("MainArea/TopContain/lineImg").GetComponent<Image>();

            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();

            mainArea = mTransform.Find("MainArea").gameObject;
            topContain = mTransform.Find("MainArea/TopContain").gameObject;
            desList = mTransform.Find("MainArea/Container/DesList").gameObject;
            viewport = mTransform.Find("MainArea/Container/DesList/Viewport").gameObject;
            content = mTransform.Find("MainArea/Container/DesList/Viewport/Content").gameObject;
            // The ToggleGroupEX is taken from MainArea/Container, which is also the parent of
            // DesList, so the list items sit inside the toggle group's subtree.
            container = mTransform.Find("MainArea/Container").GetComponent<ToggleGroupEX>();
        }
    }
}

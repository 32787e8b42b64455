/*
 * Holds the plain record for one tab, with its id and table row, and the wrapper for the main
 * window prefab. The wrapper looks up the close button, content area and tab list by fixed child
 * paths when it is constructed.
 */
using HotUpdate.UIExtern;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// FreeEntranceMainWindow.SetTab builds one of these per table row and copies the id from the
    /// row.
    /// </summary>
    public class FreeEntranceTabInfo
    {
        public int id;
        public FreeEntranceTabDB db;
    }

    public class FreeEntranceMainComponent : ComponentBase
    {
        [HideInInspector] public S3Button blackMask;
        [HideInInspector] public S3Button close_Btn;
        [HideInInspector] public Image Close_BtnImgI;
        [HideInInspector] public GameObject mainArea;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        public FreeEntranceMainComponent(Transform transform) : base(transform)
        {
            blackMask = mTransform.Find("BlackMask").GetComponent<S3Button>();
            close_Btn = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn").GetComponent<S3Button>();
            Close_BtnImgI = mTransform.Find("FixArea/Bot_Bg/img/Close_Btn/img").GetComponent<Image>();
            // Parent under which FreeEntranceMainWindow.OpenView places each sub-view.
            mainArea = mTransform.Find("MainArea").gameObject;
            tab = mTransform.Find("Tab").gameObject;
            viewport = mTransform.Find("Tab/Viewport").gameObject;
            content = mTransform.Find("Tab/Viewport/Content").gameObject;
        }
    }
}

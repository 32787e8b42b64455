/*
 * Looks up the controls of a god-protect pop-up once, in the constructor: the mark and two
 * buttons, the wear button's background and label, the MainArea object, and a ToggleGroupEX on
 * GodProtectPack.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonGodProtectPopComponent : ComponentBase {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button wearBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector]
        public UnityEngine.UI.Image wearBtnBg;
        [HideInInspector]
        public UnityEngine.UI.Text wearBtnTxt;
        [HideInInspector]
        public UnityEngine.GameObject mainArea;
        /// <summary>
        /// godProtectPack is fetched as a ToggleGroupEX component, so the GodProtectPack node must
        /// carry that component or the field compares equal to null.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX godProtectPack;
        public DungeonGodProtectPopComponent(Transform transform) : base(transform) {
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            wearBtn = mTransform.Find("MainArea/Container/WearBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("MainArea/Container/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // wearBtnBg and wearBtnTxt are children of WearBtn, so moving them out from under it
            // breaks these paths.
            wearBtnBg = mTransform.Find("MainArea/Container/WearBtn/WearBtnBg").GetComponent<UnityEngine.UI.Image>();
            wearBtnTxt = mTransform.Find("MainArea/Container/WearBtn/WearBtnTxt").GetComponent<UnityEngine.UI.Text>();
            mainArea = mTransform.Find("MainArea").gameObject;
            godProtectPack = mTransform.Find("MainArea/Container/GodProtectPack").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
    }
}

/*
 * Gathers the references for an equipment pop-up. Its constructor looks up fixed paths under the
 * inherited mTransform and keeps the mark and three buttons, the equip item's images and texts,
 * and the MainArea and two EquipPack objects. Most item visuals are children of the EquipItem
 * button, so that node's layout decides whether the lookups succeed.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonEquipPopComponent : ComponentBase {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button equipItem;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button wearBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Image lvGrp;
        [HideInInspector]
        public UnityEngine.UI.Image strong;
        [HideInInspector]
        public UnityEngine.UI.Image upIma;
        [HideInInspector]
        public UnityEngine.UI.Text lvTxt;
        [HideInInspector]
        public UnityEngine.UI.Text quaTxt;
        [HideInInspector]
        public UnityEngine.UI.Text strongTxt;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.GameObject mainArea;
        [HideInInspector]
        public UnityEngine.GameObject equipPack1;
        [HideInInspector]
        public UnityEngine.GameObject equipPack2;
        /// <summary>
        /// All lookups run in the constructor; a missing path makes Find return null and the
        /// following GetComponent or gameObject access throw, so construction fails outright.
        /// </summary>
        public DungeonEquipPopComponent(Transform transform) : base(transform) {
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            equipItem = mTransform.Find("MainArea/Container/EquipItem").GetComponent<HotUpdate.UIExtern.S3Button>();
            wearBtn = mTransform.Find("MainArea/Container/WearBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("MainArea/Container/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            icon = mTransform.Find("MainArea/Container/EquipItem/Icon").GetComponent<UnityEngine.UI.Image>();
            // lvTxt below is resolved through LvGrp, and strongTxt through Strong, so those Text
            // fields depend on their parent Image nodes keeping these names.
            lvGrp = mTransform.Find("MainArea/Container/EquipItem/LvGrp").GetComponent<UnityEngine.UI.Image>();
            strong = mTransform.Find("MainArea/Container/EquipItem/Strong").GetComponent<UnityEngine.UI.Image>();
            upIma = mTransform.Find("MainArea/Container/EquipItem/UpIma").GetComponent<UnityEngine.UI.Image>();
            lvTxt = mTransform.Find("MainArea/Container/EquipItem/LvGrp/LvTxt").GetComponent<UnityEngine.UI.Text>();
            quaTxt = mTransform.Find("MainArea/Container/EquipItem/QuaTxt").GetComponent<UnityEngine.UI.Text>();
            strongTxt = mTransform.Find("MainArea/Container/EquipItem/Strong/StrongTxt").GetComponent<UnityEngine.UI.Text>();
            // txt is the label inside WearBtn, found by the capitalised node name Txt.
            txt = mTransform.Find("MainArea/Container/WearBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            mainArea = mTransform.Find("MainArea").gameObject;
            // equipPack1 and equipPack2 are only located as GameObjects, so these nodes need no
            // component of their own.
            equipPack1 = mTransform.Find("MainArea/Container/EquipPack1").gameObject;
            equipPack2 = mTransform.Find("MainArea/Container/EquipPack2").gameObject;
        }
    }
}

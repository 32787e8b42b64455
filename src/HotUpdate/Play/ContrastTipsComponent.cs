//自动生成请勿修改
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// Holds the shared parts of the comparison tips prefab: the Mark and CancleBtn buttons, the
    /// cancel button's label, and seven content panels.
    /// </summary>
    public class ContrastTipsComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mark;
        [HideInInspector]
        public S3Button cancleBtn;
        [HideInInspector]
        public Text cancleBtnTxt;
        [HideInInspector]
        public GameObject contentGod;
        [HideInInspector]
        public GameObject contentPet;
        [HideInInspector]
        public GameObject contentCard;
        [HideInInspector]
        public GameObject contentWeapon;
        [HideInInspector]
        public GameObject ContentHead;
        [HideInInspector]
        public GameObject ContentWeaponSpirit;
        [HideInInspector]
        public GameObject ContentMagicWeapon;
        /// <summary>
        /// Each path is a direct child of the root held in mTransform. If one is missing, Find
        /// returns null and the chained call throws.
        /// </summary>
        public ContrastTipsComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();;
            cancleBtn = mTransform.Find("CancleBtn").GetComponent<S3Button>();;
            cancleBtnTxt = mTransform.Find("CancleBtn/CancleBtnTxt").GetComponent<Text>();;
            // The seven panels are kept as GameObjects, which the window turns into transforms and
            // shows or hides one at a time.
            contentGod = mTransform.Find("ContentGod").gameObject;
            contentPet = mTransform.Find("ContentPet").gameObject;
            contentCard = mTransform.Find("ContentCard").gameObject;
            contentWeapon = mTransform.Find("ContentWeapon").gameObject;
            ContentHead = mTransform.Find("ContentHead").gameObject;
            ContentWeaponSpirit = mTransform.Find("ContentWeaponSpirit").gameObject;
            ContentMagicWeapon = mTransform.Find("ContentMagicWeapon").gameObject;
        }
    }
}

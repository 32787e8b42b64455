/*
 * Binds the widgets of one festive task row to fields, looking each one up by its path under the
 * row's transform when the row is constructed. The row has a description text, a progress bar with
 * its text, a jump button, a HasGetIcon marker with text and two reward slots under RightGroup,
 * ItemBg_Btn and ItemBg_Btn2. The two slots share the same child layout. Fields for the second
 * slot carry the ItemBg_Btn2 prefix plus an I (Image) or T (Text) suffix, while fields for the
 * first slot use the bare child names.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public partial class FestiveTaskItemComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public references out of the Unity Inspector. They are set
        /// only in code, by the constructor below.
        /// </summary>
        [UnityEngine.HideInInspector] public S3Button itemBg_Btn2;
[UnityEngine.HideInInspector] public S3Button jumpBtn;
[UnityEngine.HideInInspector] public S3Button itemBg_Btn;
[UnityEngine.HideInInspector] public Image di;
[UnityEngine.HideInInspector] public Image blackMask;
[UnityEngine.HideInInspector] public Image maskProgress;
[UnityEngine.HideInInspector] public Image arrow;
[UnityEngine.HideInInspector] public Image mask;
[UnityEngine.HideInInspector] public Image hasGetIcon;
[UnityEngine.HideInInspector] public Image hD;
[UnityEngine.HideInInspector] public Image icon_Ima;
[UnityEngine.HideInInspector] public Image rightGroup;
[UnityEngine.HideInInspector] public Image progressBar;
[UnityEngine.HideInInspector] public Image progress;
[UnityEngine.HideInInspector] public Image jumpImg;
[UnityEngine.HideInInspector] public Image ItemBg_Btn2ArrowI;
[UnityEngine.HideInInspector] public Image ItemBg_Btn2MaskI;
[UnityEngine.HideInInspector] public Image ItemBg_Btn2Icon_ImaI;
[UnityEngine.HideInInspector] public Image ItemBg_Btn2HDI;
[UnityEngine.HideInInspector] public Text jie;
[UnityEngine.HideInInspector] public Text actor_Qua;
[UnityEngine.HideInInspector] public Text quaTxt;
[UnityEngine.HideInInspector] public Text desc_Txt;
[UnityEngine.HideInInspector] public Text num_Txt;
[UnityEngine.HideInInspector] public Text hasGet_Txt;
[UnityEngine.HideInInspector] public Text progress_Txt;
[UnityEngine.HideInInspector] public Text jumpTxt;
[UnityEngine.HideInInspector] public Text ItemBg_Btn2QuaTxtT;
[UnityEngine.HideInInspector] public Text ItemBg_Btn2Actor_QuaT;
[UnityEngine.HideInInspector] public Text ItemBg_Btn2JieT;
[UnityEngine.HideInInspector] public Text ItemBg_Btn2Num_TxtT;


        /// <summary>
        /// Every path must exist under the row and carry the requested component type.
        /// Transform.Find returns null for a missing path, and the chained GetComponent then
        /// throws, so renaming or moving any child in the prefab breaks construction of the whole
        /// row. Lookups are relative to mTransform from ComponentBase.
        /// </summary>
        public FestiveTaskItemComponent(Transform transform) : base(transform)
        {
            // Both reward buttons sit under RightGroup, while JumpBtn hangs directly off the row
            // root.
            itemBg_Btn2 = mTransform.Find("RightGroup/ItemBg_Btn2").GetComponent<S3Button>();
jumpBtn = mTransform.Find("JumpBtn").GetComponent<S3Button>();
itemBg_Btn = mTransform.Find("RightGroup/ItemBg_Btn").GetComponent<S3Button>();
di = mTransform.Find("Di").GetComponent<Image>();
blackMask = mTransform.Find("RightGroup/BlackMask").GetComponent<Image>();
maskProgress = mTransform.Find("RightGroup/MaskProgress").GetComponent<Image>();
arrow = mTransform.Find("RightGroup/ItemBg_Btn/Arrow").GetComponent<Image>();
mask = mTransform.Find("RightGroup/ItemBg_Btn/Mask").GetComponent<Image>();
hasGetIcon = mTransform.Find("HasGetIcon").GetComponent<Image>();
hD = mTransform.Find("RightGroup/ItemBg_Btn/HD").GetComponent<Image>();
icon_Ima = mTransform.Find("RightGroup/ItemBg_Btn/Icon_Ima").GetComponent<Image>();
// RightGroup itself must carry an Image component, not only its children.
rightGroup = mTransform.Find("RightGroup").GetComponent<Image>();
progressBar = mTransform.Find("Progress/ProgressBar").GetComponent<Image>();
progress = mTransform.Find("Progress").GetComponent<Image>();
jumpImg = mTransform.Find("JumpBtn/JumpImg").GetComponent<Image>();
// The second reward slot resolves the same child names as ItemBg_Btn (Arrow, Mask, Icon_Ima, HD),
// but under ItemBg_Btn2.
ItemBg_Btn2ArrowI = mTransform.Find("RightGroup/ItemBg_Btn2/Arrow").GetComponent<Image>();
ItemBg_Btn2MaskI = mTransform.Find("RightGroup/ItemBg_Btn2/Mask").GetComponent<Image>();
ItemBg_Btn2Icon_ImaI = mTransform.Find("RightGroup/ItemBg_Btn2/Icon_Ima").GetComponent<Image>();
ItemBg_Btn2HDI = mTransform.Find("RightGroup/ItemBg_Btn2/HD").GetComponent<Image>();
jie = mTransform.Find("RightGroup/ItemBg_Btn/jie").GetComponent<Text>();
actor_Qua = mTransform.Find("RightGroup/ItemBg_Btn/Actor_Qua").GetComponent<Text>();
quaTxt = mTransform.Find("RightGroup/ItemBg_Btn/QuaTxt").GetComponent<Text>();
desc_Txt = mTransform.Find("Desc_Txt").GetComponent<Text>();
num_Txt = mTransform.Find("RightGroup/ItemBg_Btn/Num_Txt").GetComponent<Text>();
// HasGet_Txt is a child of HasGetIcon, so hiding the icon's object also hides this text.
hasGet_Txt = mTransform.Find("HasGetIcon/HasGet_Txt").GetComponent<Text>();
progress_Txt = mTransform.Find("Progress/Progress_Txt").GetComponent<Text>();
jumpTxt = mTransform.Find("JumpBtn/JumpTxt").GetComponent<Text>();
// These Text children mirror QuaTxt, Actor_Qua, jie and Num_Txt of the first slot, in the same
// order of use.
ItemBg_Btn2QuaTxtT = mTransform.Find("RightGroup/ItemBg_Btn2/QuaTxt").GetComponent<Text>();
ItemBg_Btn2Actor_QuaT = mTransform.Find("RightGroup/ItemBg_Btn2/Actor_Qua").GetComponent<Text>();
ItemBg_Btn2JieT = mTransform.Find("RightGroup/ItemBg_Btn2/jie").GetComponent<Text>();
ItemBg_Btn2Num_TxtT = mTransform.Find("RightGroup/ItemBg_Btn2/Num_Txt").GetComponent<Text>();

        }
    }
}

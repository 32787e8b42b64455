/*
 * Binds the parts of a summon panel prefab to public fields so other code can drive them without
 * repeating hierarchy paths. The constructor resolves every reference once, using fixed child
 * paths under the transform handed to the base class. The paths show the layout: a Buttons group
 * split into Left, Mid and Right columns, a Des description panel, a Currency display, a SearchBtn
 * and a Bg2 backdrop. The object holds only these references and has no behaviour of its own.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    /// <summary>
    /// Holds direct references to the panel's buttons, images, labels and layout groups. All of
    /// them are assigned in the constructor rather than serialized.
    /// </summary>
    public class CallActorComponent : ComponentBase
    {
        /// <summary>
        /// Every field is public but hidden from the Inspector, because it is filled by path lookup
        /// in the constructor and not by assignment in the editor.
        /// </summary>
        [HideInInspector]
        public S3Button callBtn1;
        [HideInInspector]
        public S3Button cost2;
        [HideInInspector]
        public S3Button searchBtn;
        [HideInInspector]
        public S3Button cost1;
        [HideInInspector]
        public S3Button currency;
        [HideInInspector]
        public S3Button callBtn2;
        [HideInInspector]
        public S3Button freeBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image cost1Icon;
        [HideInInspector]
        public Image cost2Icon;
        [HideInInspector]
        public Image advertIcon;
        [HideInInspector]
        public Image currencyIcon;
        [HideInInspector]
        public Image advert;
        [HideInInspector]
        public Image leftLine;
        [HideInInspector]
        public Image bgIma;
        [HideInInspector]
        public Image searchIcon;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image bg2;
        [HideInInspector]
        public Image limitbg;
        [HideInInspector]
        public Image rightLine;
        [HideInInspector]
        public Image DesBgI;
        [HideInInspector]
        public Text promiseTxt;
        [HideInInspector]
        public Text limitTxt;
        [HideInInspector]
        public Text num;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text callBtn1Txt;
        [HideInInspector]
        public Text callBtn2Txt;
        [HideInInspector]
        public Text cost2Num;
        [HideInInspector]
        public Text cost1Num;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text advertTxt;
        [HideInInspector]
        public Text searchTxt;
        [HideInInspector]
        public Text currencyNum;
        [HideInInspector]
        public GameObject right;
        [HideInInspector]
        public GameObject mid;
        [HideInInspector]
        public GameObject left;
        [HideInInspector]
        public GameObject buttons;
        [HideInInspector]
        public GameObject des;

        /// <summary>
        /// Each lookup is relative to mTransform, the root given to the base constructor.
        /// Transform.Find returns null for a path that does not exist, so renaming or moving any
        /// listed child in the prefab makes the following GetComponent call throw and stops
        /// construction. The order of the lookups does not matter.
        /// </summary>
        public CallActorComponent(Transform transform) : base(transform)
        {
            // Cost1 and Cost2 are bound as S3Button rather than as plain images, so the cost
            // displays can take clicks as well as show an amount.
            callBtn1 = mTransform.Find("Buttons/Mid/CallBtn1").GetComponent<S3Button>();
            cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<S3Button>();
            searchBtn = mTransform.Find("SearchBtn").GetComponent<S3Button>();
            cost1 = mTransform.Find("Buttons/Mid/Cost1").GetComponent<S3Button>();
            currency = mTransform.Find("Currency").GetComponent<S3Button>();
            callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<S3Button>();
            freeBtn = mTransform.Find("Buttons/Left/FreeBtn").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            // Icons and amounts are nested under their cost button, so Cost1Icon and Cost1Num move
            // together with Cost1 when the prefab is rearranged.
            cost1Icon = mTransform.Find("Buttons/Mid/Cost1/Cost1Icon").GetComponent<Image>();
            cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<Image>();
            advertIcon = mTransform.Find("Buttons/Left/Advert/AdvertIcon").GetComponent<Image>();
            currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            advert = mTransform.Find("Buttons/Left/Advert").GetComponent<Image>();
            // The Des children (lines, limit badge, background and the texts below) are all found
            // under the Des group, which is also kept as a whole GameObject at the end.
            leftLine = mTransform.Find("Des/LeftLine").GetComponent<Image>();
            bgIma = mTransform.Find("Currency/BgIma").GetComponent<Image>();
            searchIcon = mTransform.Find("SearchBtn/SearchIcon").GetComponent<Image>();
            icon = mTransform.Find("Bg2/icon").GetComponent<Image>();
            bg2 = mTransform.Find("Bg2").GetComponent<Image>();
            limitbg = mTransform.Find("Des/limitbg").GetComponent<Image>();
            rightLine = mTransform.Find("Des/RightLine").GetComponent<Image>();
            DesBgI = mTransform.Find("Des/bg").GetComponent<Image>();
            promiseTxt = mTransform.Find("Des/PromiseTxt").GetComponent<Text>();
            limitTxt = mTransform.Find("Des/limitbg/limitTxt").GetComponent<Text>();
            num = mTransform.Find("Des/Num").GetComponent<Text>();
            quaTxt = mTransform.Find("Des/QuaTxt").GetComponent<Text>();
            callBtn1Txt = mTransform.Find("Buttons/Mid/CallBtn1/CallBtn1Txt").GetComponent<Text>();
            callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<Text>();
            cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<Text>();
            cost1Num = mTransform.Find("Buttons/Mid/Cost1/Cost1Num").GetComponent<Text>();
            txt = mTransform.Find("Buttons/Left/FreeBtn/Txt").GetComponent<Text>();
            advertTxt = mTransform.Find("Buttons/Left/Advert/AdvertTxt").GetComponent<Text>();
            searchTxt = mTransform.Find("SearchBtn/SearchTxt").GetComponent<Text>();
            currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<Text>();
            // The column and group roots are kept as GameObjects instead of components, so whole
            // sections such as one button column or the description panel can be shown or hidden
            // in one step.
            right = mTransform.Find("Buttons/Right").gameObject;
            mid = mTransform.Find("Buttons/Mid").gameObject;
            left = mTransform.Find("Buttons/Left").gameObject;
            buttons = mTransform.Find("Buttons").gameObject;
            des = mTransform.Find("Des").gameObject;
        }
    }
}

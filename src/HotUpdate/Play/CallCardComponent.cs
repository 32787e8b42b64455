/*
 * Gathers a panel's controls into public fields: a progress bar with level and search button, an
 * upgrade button with an effect parent, and a currency readout. Buttons is split into Left and
 * Right sides, each holding a call button and a cost button. Every field is resolved by path from
 * the root transform in the constructor, and the class declares no other state. Because the two
 * sides mirror each other, fields ending in 1 live under Left and those ending in 2 under Right.
 */
namespace HotUpdate.Play
{
    public class CallCardComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button searchBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button cost2;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button callBtn1;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button cost1;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button upgradeBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button callBtn2;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button currency;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image progressBar;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image cost2Icon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image cost1Icon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image currencyIcon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bgIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image lv;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image lightIma;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text upgradeBtnTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text currencyNum;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text lvTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text cost1Num;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn1Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn2Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text progressTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text cost2Num;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject left;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject buttons;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject right;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effectParent;

        public CallCardComponent(UnityEngine.Transform transform) : base(transform)
        {
            // Lookups are relative to mTransform, inherited from ComponentBase. Transform.Find
            // returns null for an absent path, and the chained GetComponent then throws, stopping
            // construction.
            searchBtn = mTransform.Find("ProgressBar/SearchBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Cost2 is fetched as an S3Button, and its icon and number text are children of that
            // button node rather than of CallBtn2.
            cost2 = mTransform.Find("Buttons/Right/Cost2").GetComponent<HotUpdate.UIExtern.S3Button>();
            callBtn1 = mTransform.Find("Buttons/Left/CallBtn1").GetComponent<HotUpdate.UIExtern.S3Button>();
            cost1 = mTransform.Find("Buttons/Left/Cost1").GetComponent<HotUpdate.UIExtern.S3Button>();
            upgradeBtn = mTransform.Find("UpgradeBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            callBtn2 = mTransform.Find("Buttons/Right/CallBtn2").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Currency is likewise a button whose children CurrencyIcon, BgIma and CurrencyNum are
            // read below.
            currency = mTransform.Find("Currency").GetComponent<HotUpdate.UIExtern.S3Button>();
            // ProgressBar is read as an Image and also parents SearchBtn, Lv, LightIma and
            // ProgressTxt, so renaming it breaks each of those paths.
            progressBar = mTransform.Find("ProgressBar").GetComponent<UnityEngine.UI.Image>();
            cost2Icon = mTransform.Find("Buttons/Right/Cost2/Cost2Icon").GetComponent<UnityEngine.UI.Image>();
            ima = mTransform.Find("Ima").GetComponent<UnityEngine.UI.Image>();
            cost1Icon = mTransform.Find("Buttons/Left/Cost1/Cost1Icon").GetComponent<UnityEngine.UI.Image>();
            currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<UnityEngine.UI.Image>();
            bgIma = mTransform.Find("Currency/BgIma").GetComponent<UnityEngine.UI.Image>();
            // Lv is an Image that also contains LvTxt, which is looked up by extending this path.
            lv = mTransform.Find("ProgressBar/Lv").GetComponent<UnityEngine.UI.Image>();
            lightIma = mTransform.Find("ProgressBar/LightIma").GetComponent<UnityEngine.UI.Image>();
            // Bg and Ima are direct children of the root, outside every group above.
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            upgradeBtnTxt = mTransform.Find("UpgradeBtn/UpgradeBtnTxt").GetComponent<UnityEngine.UI.Text>();
            currencyNum = mTransform.Find("Currency/CurrencyNum").GetComponent<UnityEngine.UI.Text>();
            lvTxt = mTransform.Find("ProgressBar/Lv/LvTxt").GetComponent<UnityEngine.UI.Text>();
            cost1Num = mTransform.Find("Buttons/Left/Cost1/Cost1Num").GetComponent<UnityEngine.UI.Text>();
            callBtn1Txt = mTransform.Find("Buttons/Left/CallBtn1/CallBtn1Txt").GetComponent<UnityEngine.UI.Text>();
            callBtn2Txt = mTransform.Find("Buttons/Right/CallBtn2/CallBtn2Txt").GetComponent<UnityEngine.UI.Text>();
            progressTxt = mTransform.Find("ProgressBar/ProgressTxt").GetComponent<UnityEngine.UI.Text>();
            cost2Num = mTransform.Find("Buttons/Right/Cost2/Cost2Num").GetComponent<UnityEngine.UI.Text>();
            // Left, Right and Buttons are kept as GameObjects only, giving handles to show or hide
            // a whole side or both sides at once.
            left = mTransform.Find("Buttons/Left").gameObject;
            buttons = mTransform.Find("Buttons").gameObject;
            right = mTransform.Find("Buttons/Right").gameObject;
            // EffectParent sits inside UpgradeBtn, so deactivating the upgrade button's GameObject
            // also hides anything placed under it.
            effectParent = mTransform.Find("UpgradeBtn/EffectParent").gameObject;
        }
    }
}

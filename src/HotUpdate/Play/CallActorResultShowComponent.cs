/*
 * Binds a result screen's widgets into public fields: a Mask button, two call buttons each with
 * icon, label and number text, a coin readout, a title area, a scrolling Container and an
 * EffectPoint node. Every lookup is a path relative to the root transform handed to the
 * constructor, and all fields are filled before the constructor returns. The class declares no
 * other state and adds no behaviour, so code using it sets texts, sprites and listeners through
 * these fields.
 */
namespace HotUpdate.Play
{
    public class CallActorResultShowComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button callBtn2;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button callBtn1;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image callBtn2Icon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image callBtn1Icon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image container;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image icon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image coin;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image dI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn2Num;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text backTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn1Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text title_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn1Num;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text callBtn2Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text coinTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject botContainer;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject buttons;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject topContainer;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effectPoint;

        public CallActorResultShowComponent(UnityEngine.Transform transform) : base(transform)
        {
            // Each path is relative to mTransform, inherited from ComponentBase. A path that is
            // absent throws on the chained call, while a node that exists but lacks the requested
            // component leaves the field null instead.
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            callBtn2 = mTransform.Find("BotContainer/Buttons/CallBtn2").GetComponent<HotUpdate.UIExtern.S3Button>();
            callBtn1 = mTransform.Find("BotContainer/Buttons/CallBtn1").GetComponent<HotUpdate.UIExtern.S3Button>();
            // The icon, number and text paths nest under their own button node, so both call
            // buttons must keep these child names for the lookups below to resolve.
            callBtn2Icon = mTransform.Find("BotContainer/Buttons/CallBtn2/CallBtn2Icon").GetComponent<UnityEngine.UI.Image>();
            callBtn1Icon = mTransform.Find("BotContainer/Buttons/CallBtn1/CallBtn1Icon").GetComponent<UnityEngine.UI.Image>();
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            ima = mTransform.Find("Ima").GetComponent<UnityEngine.UI.Image>();
            // Coin/Icon fills the field icon, which belongs to the coin readout rather than to
            // either call button.
            icon = mTransform.Find("Coin/Icon").GetComponent<UnityEngine.UI.Image>();
            coin = mTransform.Find("Coin").GetComponent<UnityEngine.UI.Image>();
            dI = mTransform.Find("TopContainer/DI").GetComponent<UnityEngine.UI.Image>();
            callBtn2Num = mTransform.Find("BotContainer/Buttons/CallBtn2/CallBtn2Num").GetComponent<UnityEngine.UI.Text>();
            backTxt = mTransform.Find("BotContainer/BackTxt").GetComponent<UnityEngine.UI.Text>();
            callBtn1Txt = mTransform.Find("BotContainer/Buttons/CallBtn1/CallBtn1Txt").GetComponent<UnityEngine.UI.Text>();
            title_Txt = mTransform.Find("TopContainer/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            callBtn1Num = mTransform.Find("BotContainer/Buttons/CallBtn1/CallBtn1Num").GetComponent<UnityEngine.UI.Text>();
            callBtn2Txt = mTransform.Find("BotContainer/Buttons/CallBtn2/CallBtn2Txt").GetComponent<UnityEngine.UI.Text>();
            coinTxt = mTransform.Find("Coin/CoinTxt").GetComponent<UnityEngine.UI.Text>();
            // Nodes that only need to be shown, hidden or parented to are kept as GameObjects
            // rather than components; viewport and content sit under Container, whose Image is
            // held separately in container.
            viewport = mTransform.Find("Container/viewport").gameObject;
            content = mTransform.Find("Container/viewport/content").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
            buttons = mTransform.Find("BotContainer/Buttons").gameObject;
            topContainer = mTransform.Find("TopContainer").gameObject;
            // EffectPoint is looked up as a direct child of the root, outside both TopContainer
            // and BotContainer.
            effectPoint = mTransform.Find("EffectPoint").gameObject;
        }
    }
}

/*
 * Binds the stronghold situation view to fields by resolving each child path under mTransform from
 * ComponentBase. A Tab node holds a slider, a layered background (Bg_Ima over Bg_di_Ima) and a
 * ToggleGroup with two toggles, ToggleEX1 and ToggleEX2. Two list groups follow, PersonGroup and
 * GuildGroup, each with a Viewport and Content. Around them sit the title, tips, a guild badge, a
 * flag with its logo, and the occupy, gain and record texts. Every path must exist, or
 * Transform.Find returns null and the chained call throws.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSituationComponent:ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn = null;
        [HideInInspector]
        public UnityEngine.UI.Image slider = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg_di_Ima = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg_Ima = null;
        [HideInInspector]
        public UnityEngine.UI.Image tab = null;
        [HideInInspector]
        public UnityEngine.UI.Image botIma = null;
        [HideInInspector]
        public UnityEngine.UI.Image viewport = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg = null;
        [HideInInspector]
        public UnityEngine.UI.Image line = null;
        [HideInInspector]
        public UnityEngine.UI.Image di = null;
        [HideInInspector]
        public UnityEngine.UI.Image guild = null;
        [HideInInspector]
        public UnityEngine.UI.Image flogLogo = null;
        [HideInInspector]
        public UnityEngine.UI.Image flog = null;
        [HideInInspector]
        public UnityEngine.UI.Image GuildGroupViewportI = null;
        [HideInInspector]
        public UnityEngine.UI.Text tips = null;
        [HideInInspector]
        public UnityEngine.UI.Text txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text title = null;
        [HideInInspector]
        public UnityEngine.UI.Text guildName = null;
        [HideInInspector]
        public UnityEngine.UI.Text occupyTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text gainTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text recordTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleEX2TxtT = null;
        [HideInInspector]
        public GameObject content = null;
        [HideInInspector]
        public GameObject personGroup = null;
        [HideInInspector]
        public GameObject toggleEX1 = null;
        [HideInInspector]
        public GameObject toggleEX2 = null;
        [HideInInspector]
        public GameObject guildGroup = null;
        [HideInInspector]
        public GameObject ViewportContent = null;
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX toggleGroup = null;

        /// <summary>
        /// Lookups are independent, so their order only decides which missing child throws first.
        /// </summary>
        public StrongholdSituationComponent(Transform transform)  : base(transform)
        {
            quitBtn = mTransform.Find("QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            slider = mTransform.Find("Tab/Slider").GetComponent<UnityEngine.UI.Image>();
            // Bg_di_Ima is nested inside Bg_Ima, which is nested inside Tab, so the three images
            // form one chain.
            bg_di_Ima = mTransform.Find("Tab/Bg_Ima/Bg_di_Ima").GetComponent<UnityEngine.UI.Image>();
            bg_Ima = mTransform.Find("Tab/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            tab = mTransform.Find("Tab").GetComponent<UnityEngine.UI.Image>();
            botIma = mTransform.Find("BotIma").GetComponent<UnityEngine.UI.Image>();
            // This is PersonGroup's Viewport, held as an Image. GuildGroup's viewport goes to
            // GuildGroupViewportI instead.
            viewport = mTransform.Find("PersonGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("Line").GetComponent<UnityEngine.UI.Image>();
            // Di sits under Bg, so it is a layer of the background, not a top-level image.
            di = mTransform.Find("Bg/Di").GetComponent<UnityEngine.UI.Image>();
            guild = mTransform.Find("Guild").GetComponent<UnityEngine.UI.Image>();
            // FlogLogo is a child of Flog, so it moves and hides together with the flag image.
            flogLogo = mTransform.Find("Flog/FlogLogo").GetComponent<UnityEngine.UI.Image>();
            flog = mTransform.Find("Flog").GetComponent<UnityEngine.UI.Image>();
            GuildGroupViewportI = mTransform.Find("GuildGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
            tips = mTransform.Find("Tips").GetComponent<UnityEngine.UI.Text>();
            // Both toggles have a child named Txt. This one, under ToggleEX1, goes to txt; the one
            // under ToggleEX2 goes to ToggleEX2TxtT.
            txt = mTransform.Find("Tab/ToggleGroup/ToggleEX1/Txt").GetComponent<UnityEngine.UI.Text>();
            title = mTransform.Find("Title").GetComponent<UnityEngine.UI.Text>();
            // GuildName is a Text inside the Guild image.
            guildName = mTransform.Find("Guild/GuildName").GetComponent<UnityEngine.UI.Text>();
            occupyTxt = mTransform.Find("OccupyTxt").GetComponent<UnityEngine.UI.Text>();
            gainTxt = mTransform.Find("GainTxt").GetComponent<UnityEngine.UI.Text>();
            recordTxt = mTransform.Find("RecordTxt").GetComponent<UnityEngine.UI.Text>();
            ToggleEX2TxtT = mTransform.Find("Tab/ToggleGroup/ToggleEX2/Txt").GetComponent<UnityEngine.UI.Text>();
            // This is the person list's Content. The guild list's Content is kept in
            // ViewportContent.
            content = mTransform.Find("PersonGroup/Viewport/Content").gameObject;
            personGroup = mTransform.Find("PersonGroup").gameObject;
            // The two toggles are held as GameObjects. Their labels are bound separately as txt
            // and ToggleEX2TxtT.
            toggleEX1 = mTransform.Find("Tab/ToggleGroup/ToggleEX1").gameObject;
            toggleEX2 = mTransform.Find("Tab/ToggleGroup/ToggleEX2").gameObject;
            guildGroup = mTransform.Find("GuildGroup").gameObject;
            // Despite the generic name, this is GuildGroup/Viewport/Content, the guild counterpart
            // of content.
            ViewportContent = mTransform.Find("GuildGroup/Viewport/Content").gameObject;
            // ToggleGroupEX from HotUpdate.UIExtern is read from Tab/ToggleGroup, the parent of
            // toggleEX1 and toggleEX2.
            toggleGroup = mTransform.Find("Tab/ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
    }
}

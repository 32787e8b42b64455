/*
 * Binds the stronghold settlement panel's UI to fields in one constructor pass, resolving every
 * child path under mTransform from ComponentBase. Mark sits at the root; everything else lies
 * under Container. Container holds a victory block, a settle block, a tab strip driven by a
 * ToggleGroupEX, and two scrolling lists, PersonGroup and GuildGroup, each with its own Viewport
 * and Content. Every path must exist: a missing one makes Transform.Find return null, and the
 * chained call then throws. Some children are bound twice under different field names, so both
 * fields refer to the same object.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSettleComponent:ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mark = null;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button close = null;
        [HideInInspector]
        public UnityEngine.UI.Image image1 = null;
        [HideInInspector]
        public UnityEngine.UI.Image image2 = null;
        [HideInInspector]
        public UnityEngine.UI.Image slider = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg_Ima = null;
        [HideInInspector]
        public UnityEngine.UI.Image light = null;
        [HideInInspector]
        public UnityEngine.UI.Text victoryTitle = null;
        [HideInInspector]
        public UnityEngine.UI.Text settleTitle = null;
        [HideInInspector]
        public UnityEngine.UI.Text txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleExTxtT = null;
        [HideInInspector]
        public UnityEngine.GameObject victory = null;
        [HideInInspector]
        public UnityEngine.GameObject toggleEx = null;
        [HideInInspector]
        public UnityEngine.GameObject guildGroup = null;
        [HideInInspector]
        public UnityEngine.GameObject effect = null;
        [HideInInspector]
        public UnityEngine.GameObject content = null;
        [HideInInspector]
        public UnityEngine.GameObject viewport = null;
        [HideInInspector]
        public UnityEngine.GameObject personGroup = null;
        [HideInInspector]
        public UnityEngine.GameObject settle = null;
        [HideInInspector]
        public UnityEngine.GameObject ToggleGroupToggleEx = null;
        [HideInInspector]
        public UnityEngine.GameObject ViewportContent = null;
        [HideInInspector]
        public UnityEngine.GameObject GuildGroupViewport = null;
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX toggleGroup = null;

        /// <summary>
        /// Lookups are independent of each other, so their order only decides which missing path
        /// throws first.
        /// </summary>
        public StrongholdSettleComponent(Transform transform)  : base(transform)
        {
            // Mark is looked up directly under the root, outside Container, unlike every other
            // member here.
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            close = mTransform.Find("Container/Close").GetComponent<HotUpdate.UIExtern.S3Button>();
            image1 = mTransform.Find("Container/Victory/Image1").GetComponent<UnityEngine.UI.Image>();
            image2 = mTransform.Find("Container/Settle/Image2").GetComponent<UnityEngine.UI.Image>();
            // Slider, Bg_Ima and ToggleEx are children of the same ToggleGroup object that
            // toggleGroup binds.
            slider = mTransform.Find("Container/ToggleGroup/Slider").GetComponent<UnityEngine.UI.Image>();
            bg_Ima = mTransform.Find("Container/ToggleGroup/Bg_Ima").GetComponent<UnityEngine.UI.Image>();
            light = mTransform.Find("Container/Light").GetComponent<UnityEngine.UI.Image>();
            victoryTitle = mTransform.Find("Container/Victory/VictoryTitle").GetComponent<UnityEngine.UI.Text>();
            settleTitle = mTransform.Find("Container/Settle/SettleTitle").GetComponent<UnityEngine.UI.Text>();
            // This is the same path as the next line, so txt and ToggleExTxtT hold the same Text;
            // a change through either shows in both.
            txt = mTransform.Find("Container/ToggleGroup/ToggleEx/Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleExTxtT = mTransform.Find("Container/ToggleGroup/ToggleEx/Txt").GetComponent<UnityEngine.UI.Text>();
            victory = mTransform.Find("Container/Victory").gameObject;
            // This is the same path as ToggleGroupToggleEx, so both fields hold the one ToggleEx
            // object.
            toggleEx = mTransform.Find("Container/ToggleGroup/ToggleEx").gameObject;
            guildGroup = mTransform.Find("Container/GuildGroup").gameObject;
            effect = mTransform.Find("Container/Effect").gameObject;
            // This is the person list's Content. The guild list's Content is stored in
            // ViewportContent, so the two fields should not be confused by name.
            content = mTransform.Find("Container/PersonGroup/Viewport/Content").gameObject;
            viewport = mTransform.Find("Container/PersonGroup/Viewport").gameObject;
            personGroup = mTransform.Find("Container/PersonGroup").gameObject;
            settle = mTransform.Find("Container/Settle").gameObject;
            ToggleGroupToggleEx = mTransform.Find("Container/ToggleGroup/ToggleEx").gameObject;
            // Despite the generic name, this is GuildGroup/Viewport/Content, the counterpart of
            // content for the guild list.
            ViewportContent = mTransform.Find("Container/GuildGroup/Viewport/Content").gameObject;
            GuildGroupViewport = mTransform.Find("Container/GuildGroup/Viewport").gameObject;
            // ToggleGroupEX comes from HotUpdate.UIExtern. It is fetched from the ToggleGroup node
            // itself, the parent of slider, bg_Ima and toggleEx.
            toggleGroup = mTransform.Find("Container/ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
    }
}

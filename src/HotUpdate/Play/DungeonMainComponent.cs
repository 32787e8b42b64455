/*
 * Resolves references for the dungeon main screen in its constructor: a help button and group text
 * under TopContainer, background images, a Container object, and a ToggleGroupEX with two tabs,
 * ToggleEX1 and ToggleEX2, under BotContainer/Tab. Each path is relative to the inherited
 * mTransform and must exist, or Find returns null and construction throws.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonMainComponent : ComponentBase {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button help_Btn;
        [HideInInspector]
        public UnityEngine.UI.Image bigBg;
        [HideInInspector]
        public UnityEngine.UI.Image botContainer;
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Image lock_Ima;
        /// <summary>
        /// ToggleEX2HDI and ToggleEX2TxtT are the HD and Txt nodes of the second tab; hD and txt
        /// are the same-named nodes of the first tab.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image ToggleEX2HDI;
        [HideInInspector]
        public UnityEngine.UI.Text group_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        [HideInInspector]
        public UnityEngine.UI.Text ToggleEX2TxtT;
        [HideInInspector]
        public UnityEngine.GameObject container;
        [HideInInspector]
        public HotUpdate.UIExtern.ToggleGroupEX toggleGroup;
        public DungeonMainComponent(Transform transform) : base(transform) {
            help_Btn = mTransform.Find("TopContainer/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            bigBg = mTransform.Find("BigBg").GetComponent<UnityEngine.UI.Image>();
            // botContainer is read as an Image, so the BotContainer node itself must carry one,
            // not only its children.
            botContainer = mTransform.Find("BotContainer").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX1/HD").GetComponent<UnityEngine.UI.Image>();
            lock_Ima = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/Lock_Ima").GetComponent<UnityEngine.UI.Image>();
            ToggleEX2HDI = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/HD").GetComponent<UnityEngine.UI.Image>();
            group_Txt = mTransform.Find("TopContainer/Group_Txt").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX1/Txt").GetComponent<UnityEngine.UI.Text>();
            ToggleEX2TxtT = mTransform.Find("BotContainer/Tab/ToggleGroup/ToggleEX2/Txt").GetComponent<UnityEngine.UI.Text>();
            container = mTransform.Find("Container").gameObject;
            toggleGroup = mTransform.Find("BotContainer/Tab/ToggleGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
        }
    }
}

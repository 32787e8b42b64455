/*
 * Binds a guild creation panel's widgets by looking up fixed child paths under the given transform
 * and storing their components in public fields. Everything happens in the constructor, which runs
 * after the base constructor has received the same transform and then reads mTransform from it.
 * Each S3Button, Image and Text field is filled with Find followed by GetComponent, and each
 * GameObject field takes the found child's gameObject. The lookups run eagerly, one after another,
 * so a renamed or moved child in the prefab makes construction fail right away rather than when
 * the field is first used.
 */
#region Automatic code generation, please do not modify
namespace HotUpdate.Play
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;

    /// <summary>
    /// The fields are public and have no initialisers, so they hold references only once the
    /// constructor below has finished; the shown code never reassigns them afterwards.
    /// </summary>
    public class GuildCreateComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector, so they cannot be
        /// assigned there and depend on the constructor lookups alone.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button createBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button cost;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button reduce;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button add;
        [HideInInspector]
        public UnityEngine.UI.Image di;
        [HideInInspector]
        public UnityEngine.UI.Image allowToggle;
        [HideInInspector]
        public UnityEngine.UI.Image option;
        [HideInInspector]
        public UnityEngine.UI.Image forbidToggle;
        [HideInInspector]
        public UnityEngine.UI.Image condPanel;
        [HideInInspector]
        public UnityEngine.UI.Image decInput;
        [HideInInspector]
        public UnityEngine.UI.Image layer;
        [HideInInspector]
        public UnityEngine.UI.Image ima;
        [HideInInspector]
        public UnityEngine.UI.Image botIma;
        [HideInInspector]
        public UnityEngine.UI.Image costIcon;
        [HideInInspector]
        public UnityEngine.UI.Image viewport;
        [HideInInspector]
        public UnityEngine.UI.Image mask;
        [HideInInspector]
        public UnityEngine.UI.Image line;
        [HideInInspector]
        public UnityEngine.UI.Image nameInput;
        [HideInInspector]
        public UnityEngine.UI.Image conditionToggle;
        [HideInInspector]
        public UnityEngine.UI.Image DeclarationImaI;
        [HideInInspector]
        public UnityEngine.UI.Image AllowToggleImaI;
        [HideInInspector]
        public UnityEngine.UI.Text waveTxt;
        [HideInInspector]
        public UnityEngine.UI.Text layerTxt;
        [HideInInspector]
        public UnityEngine.UI.Text conditionTxt;
        [HideInInspector]
        public UnityEngine.UI.Text condTxt;
        [HideInInspector]
        public UnityEngine.UI.Text forbidTxt;
        [HideInInspector]
        public UnityEngine.UI.Text costNum;
        [HideInInspector]
        public UnityEngine.UI.Text createTxt;
        [HideInInspector]
        public UnityEngine.UI.Text allowTxt;
        [HideInInspector]
        public UnityEngine.UI.Text nameTxt;
        [HideInInspector]
        public UnityEngine.UI.Text nameHolder;
        [HideInInspector]
        public UnityEngine.UI.Text nameLimitTxt;
        [HideInInspector]
        public UnityEngine.UI.Text decTxt;
        [HideInInspector]
        public UnityEngine.UI.Text nameContentTxt;
        [HideInInspector]
        public UnityEngine.UI.Text decContentTxt;
        [HideInInspector]
        public UnityEngine.UI.Text decLimitTxt;
        [HideInInspector]
        public UnityEngine.UI.Text decHolder;
        [HideInInspector]
        public GameObject declaration;
        [HideInInspector]
        public GameObject condition;
        [HideInInspector]
        public GameObject forbid;
        [HideInInspector]
        public GameObject name;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject totemGroup;
        [HideInInspector]
        public GameObject allow;

        public GuildCreateComponent(Transform transform) : base(transform)
        {
            // If Find gets no child at the path it returns null, and the chained GetComponent call
            // then throws, which stops the whole constructor. If the child exists but lacks the
            // component, the field is left without a usable component instead.
            this.createBtn = mTransform.Find("CreateBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.cost = mTransform.Find("Cost").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Each slash steps one level down: this path goes from mTransform to Container, then
            // CondPanel, then Reduce. The name at each level must match the hierarchy for the
            // lookup to succeed.
            this.reduce = mTransform.Find("Container/CondPanel/Reduce").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.add = mTransform.Find("Container/CondPanel/Add").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
            // AllowToggle is bound twice, here and as the parent of AllowToggleImaI and AllowTxt
            // below, so changing that node affects three fields.
            this.allowToggle = mTransform.Find("Container/Option/Allow/AllowToggle").GetComponent<UnityEngine.UI.Image>();
            this.option = mTransform.Find("Container/Option").GetComponent<UnityEngine.UI.Image>();
            this.forbidToggle = mTransform.Find("Container/Option/Forbid/ForbidToggle").GetComponent<UnityEngine.UI.Image>();
            this.condPanel = mTransform.Find("Container/CondPanel").GetComponent<UnityEngine.UI.Image>();
            this.decInput = mTransform.Find("Container/Declaration/DecInput").GetComponent<UnityEngine.UI.Image>();
            this.layer = mTransform.Find("Container/CondPanel/Layer").GetComponent<UnityEngine.UI.Image>();
            // There are two children named Ima, one under Container/Name and one under
            // Container/Declaration. Because the paths keep them apart, this field and
            // DeclarationImaI point at different images.
            this.ima = mTransform.Find("Container/Name/Ima").GetComponent<UnityEngine.UI.Image>();
            this.botIma = mTransform.Find("BotIma").GetComponent<UnityEngine.UI.Image>();
            // CostIcon and CostNum sit under the Cost object, whose S3Button is bound above, so
            // the icon and the number are parts of that button.
            this.costIcon = mTransform.Find("Cost/CostIcon").GetComponent<UnityEngine.UI.Image>();
            // Viewport, the Content object bound further down, and TotemGroup form one nested
            // chain. Changing the structure of TotemGroup breaks all three lookups.
            this.viewport = mTransform.Find("TotemGroup/Viewport").GetComponent<UnityEngine.UI.Image>();
            this.mask = mTransform.Find("Mask").GetComponent<UnityEngine.UI.Image>();
            this.line = mTransform.Find("Line").GetComponent<UnityEngine.UI.Image>();
            this.nameInput = mTransform.Find("Container/Name/NameInput").GetComponent<UnityEngine.UI.Image>();
            this.conditionToggle = mTransform.Find("Container/Option/Condition/ConditionToggle").GetComponent<UnityEngine.UI.Image>();
            this.DeclarationImaI = mTransform.Find("Container/Declaration/Ima").GetComponent<UnityEngine.UI.Image>();
            this.AllowToggleImaI = mTransform.Find("Container/Option/Allow/AllowToggle/Ima").GetComponent<UnityEngine.UI.Image>();
            this.waveTxt = mTransform.Find("Container/CondPanel/Layer/WaveTxt").GetComponent<UnityEngine.UI.Text>();
            this.layerTxt = mTransform.Find("Container/CondPanel/Layer/LayerTxt").GetComponent<UnityEngine.UI.Text>();
            this.conditionTxt = mTransform.Find("Container/Option/Condition/ConditionToggle/ConditionTxt").GetComponent<UnityEngine.UI.Text>();
            this.condTxt = mTransform.Find("Container/CondPanel/CondTxt").GetComponent<UnityEngine.UI.Text>();
            this.forbidTxt = mTransform.Find("Container/Option/Forbid/ForbidToggle/ForbidTxt").GetComponent<UnityEngine.UI.Text>();
            this.costNum = mTransform.Find("Cost/CostNum").GetComponent<UnityEngine.UI.Text>();
            this.createTxt = mTransform.Find("CreateBtn/CreateTxt").GetComponent<UnityEngine.UI.Text>();
            this.allowTxt = mTransform.Find("Container/Option/Allow/AllowToggle/AllowTxt").GetComponent<UnityEngine.UI.Text>();
            this.nameTxt = mTransform.Find("Container/Name/NameTxt").GetComponent<UnityEngine.UI.Text>();
            // The name input has two Text children: NameHolder here and NameContentTxt below. The
            // declaration input has the same pair, DecHolder and DecContentTxt.
            this.nameHolder = mTransform.Find("Container/Name/NameInput/NameHolder").GetComponent<UnityEngine.UI.Text>();
            this.nameLimitTxt = mTransform.Find("Container/Name/NameLimitTxt").GetComponent<UnityEngine.UI.Text>();
            this.decTxt = mTransform.Find("Container/Declaration/DecTxt").GetComponent<UnityEngine.UI.Text>();
            this.nameContentTxt = mTransform.Find("Container/Name/NameInput/NameContentTxt").GetComponent<UnityEngine.UI.Text>();
            this.decContentTxt = mTransform.Find("Container/Declaration/DecInput/DecContentTxt").GetComponent<UnityEngine.UI.Text>();
            this.decLimitTxt = mTransform.Find("Container/Declaration/DecLimitTxt").GetComponent<UnityEngine.UI.Text>();
            this.decHolder = mTransform.Find("Container/Declaration/DecInput/DecHolder").GetComponent<UnityEngine.UI.Text>();
            // GameObject fields skip GetComponent and need only the child to exist, but a missing
            // child still throws, because gameObject is read from the null result of Find.
            this.declaration = mTransform.Find("Container/Declaration").gameObject;
            this.condition = mTransform.Find("Container/Option/Condition").gameObject;
            this.forbid = mTransform.Find("Container/Option/Forbid").gameObject;
            // Container/Name is the parent of the ima, nameInput, nameTxt and nameLimitTxt lookups
            // above.
            this.name = mTransform.Find("Container/Name").gameObject;
            this.container = mTransform.Find("Container").gameObject;
            this.content = mTransform.Find("TotemGroup/Viewport/Content").gameObject;
            this.totemGroup = mTransform.Find("TotemGroup").gameObject;
            // Allow is the last lookup. Its descendants AllowToggle, AllowTxt and the toggle's Ima
            // were already bound earlier in the constructor.
            this.allow = mTransform.Find("Container/Option/Allow").gameObject;
        }
    }
}
#endregion

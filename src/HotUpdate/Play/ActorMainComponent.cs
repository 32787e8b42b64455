/*
 * Binds the main actor screen's prefab hierarchy to typed fields in one pass of path lookups in
 * the constructor, and leaves all behaviour to code that reads these fields. The hierarchy has two
 * parts. BotArea/BotContainer holds five tab buttons (Actor, WeaponSpirit, QuenchedBody, Rune,
 * Card), each with Icon, LockIma and Txt children. MainArea holds the attribute, disassemble and
 * top-container buttons, the team groups and the equipment scroll list. Fields are declared by
 * type (buttons, images, texts, game objects) rather than by area, so the constructor is the place
 * to see where each one lives.
 */
namespace HotUpdate.Play {
    public class ActorMainComponent : ComponentBase
    {
        /// <summary>
        /// actor_Btn, weaponSpirit_Btn, quenchedBody_Btn, rune_Btn and card_Btn are the bottom
        /// tabs; the other S3Button fields live under MainArea.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button actor_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button weaponSpirit_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button quenchedBody_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button disassembleBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button autoMerge_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button rune_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button attributeBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button magicWeapon_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button card_Btn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button illustationBtn;
        /// <summary>
        /// content is the Image on MainArea/Content, which also contains the equipment list; it is
        /// a different object from ViewportContent further down.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image content;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image icon_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image di;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image auto_btn_hd;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image line;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Card_BtnLockImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Rune_BtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Rune_BtnHDI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image WeaponSpirit_BtnLockImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Rune_BtnLockImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image WeaponSpirit_BtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image QuenchedBody_BtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Actor_BtnLockImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Actor_BtnHDI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Actor_BtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Card_BtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image QuenchedBody_BtnLockImaI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image QuenchedBody_BtnHDI;
        /// <summary>
        /// The trailing 1 does not mean the first slot: Add_BtnLockIconI1 is bound under Actor3,
        /// while Add_BtnLockIconI is bound under Actor2.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Add_BtnLockIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image IllustationBtnIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Add_BtnLockIconI1;
        /// <summary>
        /// txt is the label of MagicWeapon_Btn, not a general text field.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text disassembleBtnTxt;
        /// <summary>
        /// power_Txt is the text inside AttributeBtn, next to icon_Ima and img under the same
        /// button.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text power_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text autoMerge_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text QuenchedBody_BtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text Rune_BtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text Actor_BtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text Card_BtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text IllustationBtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text WeaponSpirit_BtnTxtT;
        /// <summary>
        /// These GameObject fields are whole groups. assistTeam, equipTeam and actorTeam sit under
        /// TopContainer; equipList comes with its Viewport and Content; botContainer is the parent
        /// of the five bottom tabs.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject assistTeam;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject equipTeam;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject equipList;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject actorTeam;
        /// <summary>
        /// viewport is kept as a GameObject, so code that needs one of its components must call
        /// GetComponent on it.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject botContainer;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject ViewportContent;
        

        /// <summary>
        /// Every path is relative to mTransform, the root handed to the base constructor.
        /// Transform.Find returns null for a missing path, so renaming or moving any of these nodes
        /// in the prefab makes the chained call throw here and the component fails to construct. A
        /// node that exists without the requested component just leaves its field null.
        /// </summary>
        public ActorMainComponent(UnityEngine.Transform transform) : base(transform)
        {
            // Bottom tabs and MainArea buttons are interleaved here; the order does not matter
            // because each lookup is independent of the others.
            actor_Btn = mTransform.Find("BotArea/BotContainer/Actor_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            weaponSpirit_Btn = mTransform.Find("BotArea/BotContainer/WeaponSpirit_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            quenchedBody_Btn = mTransform.Find("BotArea/BotContainer/QuenchedBody_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            disassembleBtn = mTransform.Find("MainArea/DisassembleBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            autoMerge_Btn = mTransform.Find("MainArea/TopContainer/AutoMerge_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            rune_Btn = mTransform.Find("BotArea/BotContainer/Rune_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            attributeBtn = mTransform.Find("MainArea/AttributeBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            magicWeapon_Btn = mTransform.Find("MainArea/TopContainer/MagicWeapon_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            card_Btn = mTransform.Find("BotArea/BotContainer/Card_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            illustationBtn = mTransform.Find("MainArea/TopContainer/IllustationBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            content = mTransform.Find("MainArea/Content").GetComponent<UnityEngine.UI.Image>();
            // Iconbg_Ima is only passed through on the way to Icon_Ima and is not kept as a field.
            icon_Ima = mTransform.Find("MainArea/AttributeBtn/Iconbg_Ima/Icon_Ima").GetComponent<UnityEngine.UI.Image>();
            img = mTransform.Find("MainArea/AttributeBtn/img").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("MainArea/Di").GetComponent<UnityEngine.UI.Image>();
            // auto_btn_hd is a child of AutoMerge_Btn, next to autoMerge_Txt, which is bound
            // further down.
            auto_btn_hd = mTransform.Find("MainArea/TopContainer/AutoMerge_Btn/auto_btn_hd").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("MainArea/Line").GetComponent<UnityEngine.UI.Image>();
            // Every bottom tab has LockIma, Icon and Txt children, but only Actor_Btn, Rune_Btn
            // and QuenchedBody_Btn also have an HD child bound here.
            Card_BtnLockImaI = mTransform.Find("BotArea/BotContainer/Card_Btn/LockIma").GetComponent<UnityEngine.UI.Image>();
            Rune_BtnIconI = mTransform.Find("BotArea/BotContainer/Rune_Btn/Icon").GetComponent<UnityEngine.UI.Image>();
            Rune_BtnHDI = mTransform.Find("BotArea/BotContainer/Rune_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            WeaponSpirit_BtnLockImaI = mTransform.Find("BotArea/BotContainer/WeaponSpirit_Btn/LockIma").GetComponent<UnityEngine.UI.Image>();
            Rune_BtnLockImaI = mTransform.Find("BotArea/BotContainer/Rune_Btn/LockIma").GetComponent<UnityEngine.UI.Image>();
            WeaponSpirit_BtnIconI = mTransform.Find("BotArea/BotContainer/WeaponSpirit_Btn/Icon").GetComponent<UnityEngine.UI.Image>();
            QuenchedBody_BtnIconI = mTransform.Find("BotArea/BotContainer/QuenchedBody_Btn/Icon").GetComponent<UnityEngine.UI.Image>();
            Actor_BtnLockImaI = mTransform.Find("BotArea/BotContainer/Actor_Btn/LockIma").GetComponent<UnityEngine.UI.Image>();
            Actor_BtnHDI = mTransform.Find("BotArea/BotContainer/Actor_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            Actor_BtnIconI = mTransform.Find("BotArea/BotContainer/Actor_Btn/Icon").GetComponent<UnityEngine.UI.Image>();
            Card_BtnIconI = mTransform.Find("BotArea/BotContainer/Card_Btn/Icon").GetComponent<UnityEngine.UI.Image>();
            QuenchedBody_BtnLockImaI = mTransform.Find("BotArea/BotContainer/QuenchedBody_Btn/LockIma").GetComponent<UnityEngine.UI.Image>();
            QuenchedBody_BtnHDI = mTransform.Find("BotArea/BotContainer/QuenchedBody_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            // The ActorTeam slots are reached through the Actor2/Add_Btn and Actor3/Add_Btn paths.
            // Only their LockIcon images are cached, not the Add_Btn buttons themselves.
            Add_BtnLockIconI = mTransform.Find("MainArea/TopContainer/ActorTeam/Actor2/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
            IllustationBtnIconI = mTransform.Find("MainArea/TopContainer/IllustationBtn/Icon").GetComponent<UnityEngine.UI.Image>();
            Add_BtnLockIconI1 = mTransform.Find("MainArea/TopContainer/ActorTeam/Actor3/Add_Btn/LockIcon").GetComponent<UnityEngine.UI.Image>();
            // The text labels follow, each resolved from the Txt child or the named text child of
            // its button.
            txt = mTransform.Find("MainArea/TopContainer/MagicWeapon_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            disassembleBtnTxt = mTransform.Find("MainArea/DisassembleBtn/DisassembleBtnTxt").GetComponent<UnityEngine.UI.Text>();
            power_Txt = mTransform.Find("MainArea/AttributeBtn/Power_Txt").GetComponent<UnityEngine.UI.Text>();
            autoMerge_Txt = mTransform.Find("MainArea/TopContainer/AutoMerge_Btn/AutoMerge_Txt").GetComponent<UnityEngine.UI.Text>();
            QuenchedBody_BtnTxtT = mTransform.Find("BotArea/BotContainer/QuenchedBody_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            Rune_BtnTxtT = mTransform.Find("BotArea/BotContainer/Rune_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            Actor_BtnTxtT = mTransform.Find("BotArea/BotContainer/Actor_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            Card_BtnTxtT = mTransform.Find("BotArea/BotContainer/Card_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            IllustationBtnTxtT = mTransform.Find("MainArea/TopContainer/IllustationBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            WeaponSpirit_BtnTxtT = mTransform.Find("BotArea/BotContainer/WeaponSpirit_Btn/Txt").GetComponent<UnityEngine.UI.Text>();
            // These are bound through .gameObject rather than a component, which needs only the
            // node to exist, so none of them can come out null once Find succeeds.
            assistTeam = mTransform.Find("MainArea/TopContainer/AssistTeam").gameObject;
            equipTeam = mTransform.Find("MainArea/TopContainer/EquipTeam").gameObject;
            equipList = mTransform.Find("MainArea/Content/EquipList").gameObject;
            actorTeam = mTransform.Find("MainArea/TopContainer/ActorTeam").gameObject;
            viewport = mTransform.Find("MainArea/Content/EquipList/Viewport").gameObject;
            botContainer = mTransform.Find("BotArea/BotContainer").gameObject;
            // ViewportContent is the innermost node of the equipment list, below
            // EquipList/Viewport.
            ViewportContent = mTransform.Find("MainArea/Content/EquipList/Viewport/Content").gameObject;
            
        } 
    }
}

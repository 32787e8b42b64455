/*
 * Looks up the boss panel's UI elements once and keeps them in public fields. The constructor
 * resolves each element by a slash-separated path under mTransform, and every path starts at
 * Boss_Group. Buttons are stored as S3Button, bars and sprites as Image, labels as Text, and the
 * remaining nodes as bare GameObjects. This class assigns the fields only in its constructor and
 * holds no other state.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// The only behaviour is the constructor. Every field below is null until the constructor
    /// reaches its assignment.
    /// </summary>
    public class MainBossComponent : ComponentBase
    {
        /// <summary>
        /// Three of the four S3Button fields sit on direct children of Boss_Group. level_Group is
        /// the exception: it lies two levels deeper, under Bg_Img.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button challenge_Btn;

        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button fastKill_Btn;

        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button level_Group;

        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button boss_Btn;

        /// <summary>
        /// now_Bar, trans_Bar and next_Bar are siblings under Hp_Bg_Img. That parent's own Image is
        /// kept separately in hp_Bg_Img.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image now_Bar;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image trans_Bar;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image next_Bar;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image hp_Bg_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image wuxing_Icon_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image name_Bg_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image timer_Icon_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image head_Frame_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image head_Icon_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image timer_Bg_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image timer_Bar;

        /// <summary>
        /// tip, rot and img form a chain in which each node is the child of the one before, all
        /// under Spot_Img. monsterNum sits at the end of the same chain.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image tip;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image rot;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image level_HD_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image head_img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image light_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image icon_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image boss_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Bg_ImgBg_ImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image FastKill_BtnBg_ImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Challenge_BtnBg_ImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Boss_BtnIcon_ImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Challenge_BtnIcon_ImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image Boss_BtnBg_ImgI;

        /// <summary>
        /// The two Text fields ending in T follow the same parent-plus-node naming, and both
        /// resolve to a Btn_Txt node. btn_Txt is a third Btn_Txt, under Boss_Btn.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text hp_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text hp_Bar_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text timer_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text level_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text monsterNum;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text btn_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text loop_Point_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text loop_Level_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text name_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text level_Num_Txt;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text FastKill_BtnBtn_TxtT;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text Challenge_BtnBtn_TxtT;

        /// <summary>
        /// These last fields hold GameObjects, not components, so their nodes need no particular
        /// component for the lookup to succeed.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect_Parent2;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect_Parent1;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject spot_Img;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject boss_Info_Group;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject boss_Group;



        /// <summary>
        /// Each Transform.Find returns null when its path does not exist. The chained GetComponent
        /// or gameObject access then throws NullReferenceException, so fields assigned earlier stay
        /// set and later ones stay null. A node that exists but lacks the requested component gives
        /// a null field without throwing.
        /// </summary>
        public MainBossComponent(Transform transform) : base(transform)
        {
            challenge_Btn = mTransform.Find("Boss_Group/Challenge_Btn").GetComponent<S3Button>();
            fastKill_Btn = mTransform.Find("Boss_Group/FastKill_Btn").GetComponent<S3Button>();
            // This path goes through Bg_Img rather than hanging directly off Boss_Group like the
            // other three buttons.
            level_Group = mTransform.Find("Boss_Group/Bg_Img/Level_Group").GetComponent<S3Button>();
            boss_Btn = mTransform.Find("Boss_Group/Boss_Btn").GetComponent<S3Button>();
            now_Bar = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img/Now_Bar").GetComponent<Image>();
            trans_Bar = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img/Trans_Bar").GetComponent<Image>();
            next_Bar = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img/Next_Bar").GetComponent<Image>();
            // Every Find starts again from mTransform, so the order of these assignments carries
            // no dependency. A parent such as Hp_Bg_Img can be looked up after its child bars.
            hp_Bg_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img").GetComponent<Image>();
            wuxing_Icon_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Name_Bg_Img/Wuxing_Icon_Img").GetComponent<Image>();
            name_Bg_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Name_Bg_Img").GetComponent<Image>();
            timer_Icon_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Timer_Bg_Img/Timer_Icon_Img").GetComponent<Image>();
            head_Frame_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Head_Frame_Img").GetComponent<Image>();
            head_Icon_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Head_Frame_Img/Head_Icon_Img").GetComponent<Image>();
            timer_Bg_Img = mTransform.Find("Boss_Group/Boss_Info_Group/Timer_Bg_Img").GetComponent<Image>();
            timer_Bar = mTransform.Find("Boss_Group/Boss_Info_Group/Timer_Bg_Img/Timer_Bar").GetComponent<Image>();
            tip = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/tip").GetComponent<Image>();
            rot = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/tip/rot").GetComponent<Image>();
            img = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/tip/rot/img").GetComponent<Image>();
            level_HD_Img = mTransform.Find("Boss_Group/Bg_Img/Level_Group/Level_HD_Img").GetComponent<Image>();
            head_img = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/head_img").GetComponent<Image>();
            light_Img = mTransform.Find("Boss_Group/Bg_Img/Light_Img").GetComponent<Image>();
            icon_Img = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/Icon_Img").GetComponent<Image>();
            // Boss_Group/Bg_Img is the direct Bg_Img. The nested one under it is fetched
            // separately into Bg_ImgBg_ImgI.
            bg_Img = mTransform.Find("Boss_Group/Bg_Img").GetComponent<Image>();
            boss_Img = mTransform.Find("Boss_Group/Bg_Img/Boss_Img").GetComponent<Image>();
            // Find walks into Bg_Img and then into its child Bg_Img, so this is a different Image
            // from bg_Img two lines above.
            Bg_ImgBg_ImgI = mTransform.Find("Boss_Group/Bg_Img/Bg_Img").GetComponent<Image>();
            FastKill_BtnBg_ImgI = mTransform.Find("Boss_Group/FastKill_Btn/Bg_Img").GetComponent<Image>();
            Challenge_BtnBg_ImgI = mTransform.Find("Boss_Group/Challenge_Btn/Bg_Img").GetComponent<Image>();
            Boss_BtnIcon_ImgI = mTransform.Find("Boss_Group/Boss_Btn/Icon_Img").GetComponent<Image>();
            Challenge_BtnIcon_ImgI = mTransform.Find("Boss_Group/Challenge_Btn/Icon_Img").GetComponent<Image>();
            Boss_BtnBg_ImgI = mTransform.Find("Boss_Group/Boss_Btn/Bg_Img").GetComponent<Image>();
            hp_Txt = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img/Hp_Txt").GetComponent<Text>();
            hp_Bar_Txt = mTransform.Find("Boss_Group/Boss_Info_Group/Hp_Bg_Img/Hp_Bar_Txt").GetComponent<Text>();
            timer_Txt = mTransform.Find("Boss_Group/Boss_Info_Group/Timer_Bg_Img/Timer_Txt").GetComponent<Text>();
            level_Txt = mTransform.Find("Boss_Group/Bg_Img/Level_Group/Level_Txt").GetComponent<Text>();
            // At six segments (Boss_Group, Bg_Img, Spot_Img, tip, rot, monsterNum), this is the
            // deepest path here. A rename of any of those nodes breaks it.
            monsterNum = mTransform.Find("Boss_Group/Bg_Img/Spot_Img/tip/rot/monsterNum").GetComponent<Text>();
            btn_Txt = mTransform.Find("Boss_Group/Boss_Btn/Btn_Txt").GetComponent<Text>();
            loop_Point_Txt = mTransform.Find("Boss_Group/Bg_Img/Level_Group/Loop_Point_Txt").GetComponent<Text>();
            loop_Level_Txt = mTransform.Find("Boss_Group/Bg_Img/Level_Group/Loop_Level_Txt").GetComponent<Text>();
            name_Txt = mTransform.Find("Boss_Group/Boss_Info_Group/Name_Bg_Img/Name_Txt").GetComponent<Text>();
            level_Num_Txt = mTransform.Find("Boss_Group/Bg_Img/Level_Group/Level_Num_Txt").GetComponent<Text>();
            FastKill_BtnBtn_TxtT = mTransform.Find("Boss_Group/FastKill_Btn/Btn_Txt").GetComponent<Text>();
            Challenge_BtnBtn_TxtT = mTransform.Find("Boss_Group/Challenge_Btn/Btn_Txt").GetComponent<Text>();
            // The two effect parents are looked up under different buttons: Effect_Parent2 under
            // Challenge_Btn and Effect_Parent1 under Boss_Btn.
            effect_Parent2 = mTransform.Find("Boss_Group/Challenge_Btn/Effect_Parent2").gameObject;
            effect_Parent1 = mTransform.Find("Boss_Group/Boss_Btn/Effect_Parent1").gameObject;
            spot_Img = mTransform.Find("Boss_Group/Bg_Img/Spot_Img").gameObject;
            boss_Info_Group = mTransform.Find("Boss_Group/Boss_Info_Group").gameObject;
            // Boss_Group is the first segment of every earlier path, so if it were missing the
            // very first lookup would already have thrown.
            boss_Group = mTransform.Find("Boss_Group").gameObject;
        }
    }
}

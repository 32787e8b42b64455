/*
 * Looks up a panel of four skill slots, three actor slots and a GodProtectBtn once, in the
 * constructor, by fixed child paths under the given transform. Each skill slot follows
 * MainSkillGroup/MainSkillItemN, and each actor slot follows
 * MainActorGroup/MainActorItemN/ActorBg/Info. Skill slot 1 and actor slot 1 get short field names.
 * The later slots get prefixed or suffixed names whose numbering does not match the slot number,
 * so read a field's slot from its path. Only references are stored; nothing is shown, hidden or
 * set here.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// The suffixed fields follow several numbering schemes, so check the path in the constructor
    /// before assuming which slot a field belongs to.
    /// </summary>
    public class MainSkillComponent : ComponentBase
    {
        //---------UI组件------------

        [HideInInspector]
		public S3Button mainSkillItem1;

		[HideInInspector]
		public S3Button actorIcon;

		[HideInInspector]
		public S3Button mainSkillItem2;

		[HideInInspector]
		public S3Button godProtectBtn;

		[HideInInspector]
		public S3Button mainSkillItem4;

		[HideInInspector]
		public S3Button mainSkillItem3;

		[HideInInspector]
		public S3Button InfoActorIconS;

		[HideInInspector]
		public S3Button InfoActorIconS1;

		[HideInInspector]
		public Image di;

		[HideInInspector]
		public Image hp_Ima;

		[HideInInspector]
		public Image mask;

		[HideInInspector]
		public Image actorBg;

		[HideInInspector]
		public Image godProtectMask;

		[HideInInspector]
		public Image godProtectIcon;

		[HideInInspector]
		public Image skillBar;

		[HideInInspector]
		public Image skillIcon_Ima;

		[HideInInspector]
		public Image botIma;

		[HideInInspector]
		public Image lock_Ima;

		[HideInInspector]
		public Image MainSkillItem3SkillIcon_ImaI;

		[HideInInspector]
		public Image MainActorItem2ActorBgI;

		[HideInInspector]
		public Image MainSkillItem2SkillIcon_ImaI;

		[HideInInspector]
		public Image ActorIconMaskI;

		[HideInInspector]
		public Image InfoHp_ImaI;

		[HideInInspector]
		public Image MainSkillItem4Lock_ImaI;

		[HideInInspector]
		public Image MainActorItem3ActorBgI;

		[HideInInspector]
		public Image MainSkillItem4SkillBarI;

		[HideInInspector]
		public Image MainSkillItem4SkillIcon_ImaI;

		[HideInInspector]
		public Image MainSkillItem3Lock_ImaI;

		[HideInInspector]
		public Image MainSkillItem3SkillBarI;

		[HideInInspector]
		public Image MainSkillItem2SkillBarI;

		[HideInInspector]
		public Image MainSkillItem2Lock_ImaI;

		[HideInInspector]
		public Image ActorIconMaskI1;

		[HideInInspector]
		public Image InfoHp_ImaI1;

		[HideInInspector]
		public Text godProtectPerTxt;

		[HideInInspector]
		public Text godProtectTxt;

		[HideInInspector]
		public Text time_Txt;

		[HideInInspector]
		public Text ActorIconTime_TxtT;

		[HideInInspector]
		public Text SkillBarTime_TxtT;

		[HideInInspector]
		public Text ActorIconTime_TxtT1;

		[HideInInspector]
		public Text SkillBarTime_TxtT1;

		[HideInInspector]
		public Text SkillBarTime_TxtT2;

		[HideInInspector]
		public Text ActorIconTime_TxtT2;

		[HideInInspector]
		public GameObject mainActorItem3;

		[HideInInspector]
		public GameObject mainActorItem1;

		[HideInInspector]
		public GameObject mainActorItem2;

		[HideInInspector]
		public GameObject mainActorGroup;

		[HideInInspector]
		public GameObject mainSkillGroup;

		[HideInInspector]
		public GameObject info;

		[HideInInspector]
		public GameObject ActorBgInfo;

		[HideInInspector]
		public GameObject ActorBgInfo1;



        //---------UI组件------------


        public MainSkillComponent(Transform transform) : base(transform)
        {
            // Each skill slot is a button whose children are SkillBar, SkillIcon_Ima and Lock_Ima,
            // with a Time_Txt under SkillBar. These button lookups run in the order 1, 2, 4, 3,
            // which is harmless because each one is independent.
            mainSkillItem1 = mTransform.Find("MainSkillGroup/MainSkillItem1").GetComponent<S3Button>();

            // Inside each actor slot, Info holds ActorIcon and Hp_Ima, and ActorIcon holds Mask
            // and Time_Txt. actorIcon is the slot 1 ActorIcon.
            actorIcon = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg/Info/ActorIcon").GetComponent<S3Button>();

            mainSkillItem2 = mTransform.Find("MainSkillGroup/MainSkillItem2").GetComponent<S3Button>();

            // GodProtectBtn is a direct child of the root, outside both groups.
            godProtectBtn = mTransform.Find("GodProtectBtn").GetComponent<S3Button>();

            mainSkillItem4 = mTransform.Find("MainSkillGroup/MainSkillItem4").GetComponent<S3Button>();

            mainSkillItem3 = mTransform.Find("MainSkillGroup/MainSkillItem3").GetComponent<S3Button>();

            // InfoActorIconS is the slot 2 ActorIcon and InfoActorIconS1 the slot 3 one, so the
            // first suffix belongs to slot 3.
            InfoActorIconS = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg/Info/ActorIcon").GetComponent<S3Button>();

            InfoActorIconS1 = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg/Info/ActorIcon").GetComponent<S3Button>();

            // Di and BotIma are direct children of the root, outside both groups.
            di = mTransform.Find("Di").GetComponent<Image>();

            // hp_Ima, mask, actorBg and info belong to MainActorItem1. Their slot 2 and slot 3
            // counterparts appear below under other names.
            hp_Ima = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg/Info/Hp_Ima").GetComponent<Image>();

            mask = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg/Info/ActorIcon/Mask").GetComponent<Image>();

            actorBg = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg").GetComponent<Image>();

            godProtectMask = mTransform.Find("GodProtectBtn/GodProtectMask").GetComponent<Image>();

            godProtectIcon = mTransform.Find("GodProtectBtn/GodProtectIcon").GetComponent<Image>();

            // skillBar, skillIcon_Ima, lock_Ima and time_Txt are slot 1's parts. Slots 2 to 4 use
            // the MainSkillItemN-prefixed fields and the SkillBarTime_TxtT series.
            skillBar = mTransform.Find("MainSkillGroup/MainSkillItem1/SkillBar").GetComponent<Image>();

            skillIcon_Ima = mTransform.Find("MainSkillGroup/MainSkillItem1/SkillIcon_Ima").GetComponent<Image>();

            botIma = mTransform.Find("BotIma").GetComponent<Image>();

            lock_Ima = mTransform.Find("MainSkillGroup/MainSkillItem1/Lock_Ima").GetComponent<Image>();

            MainSkillItem3SkillIcon_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem3/SkillIcon_Ima").GetComponent<Image>();

            // MainActorItem2ActorBgI and MainActorItem3ActorBgI are the ActorBg nodes of slots 2
            // and 3; slot 1's is actorBg.
            MainActorItem2ActorBgI = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg").GetComponent<Image>();

            MainSkillItem2SkillIcon_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem2/SkillIcon_Ima").GetComponent<Image>();

            // ActorIconMaskI and InfoHp_ImaI belong to slot 2, and ActorIconMaskI1 and
            // InfoHp_ImaI1 further down belong to slot 3.
            ActorIconMaskI = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg/Info/ActorIcon/Mask").GetComponent<Image>();

            InfoHp_ImaI = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg/Info/Hp_Ima").GetComponent<Image>();

            MainSkillItem4Lock_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem4/Lock_Ima").GetComponent<Image>();

            MainActorItem3ActorBgI = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg").GetComponent<Image>();

            MainSkillItem4SkillBarI = mTransform.Find("MainSkillGroup/MainSkillItem4/SkillBar").GetComponent<Image>();

            MainSkillItem4SkillIcon_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem4/SkillIcon_Ima").GetComponent<Image>();

            MainSkillItem3Lock_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem3/Lock_Ima").GetComponent<Image>();

            MainSkillItem3SkillBarI = mTransform.Find("MainSkillGroup/MainSkillItem3/SkillBar").GetComponent<Image>();

            MainSkillItem2SkillBarI = mTransform.Find("MainSkillGroup/MainSkillItem2/SkillBar").GetComponent<Image>();

            MainSkillItem2Lock_ImaI = mTransform.Find("MainSkillGroup/MainSkillItem2/Lock_Ima").GetComponent<Image>();

            ActorIconMaskI1 = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg/Info/ActorIcon/Mask").GetComponent<Image>();

            InfoHp_ImaI1 = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg/Info/Hp_Ima").GetComponent<Image>();

            // The GodProtectBtn children are looked up by full path like every other field, so
            // each lookup depends on its node staying a direct child of GodProtectBtn.
            godProtectPerTxt = mTransform.Find("GodProtectBtn/GodProtectPerTxt").GetComponent<Text>();

            godProtectTxt = mTransform.Find("GodProtectBtn/GodProtectTxt").GetComponent<Text>();

            time_Txt = mTransform.Find("MainSkillGroup/MainSkillItem1/SkillBar/Time_Txt").GetComponent<Text>();

            // The ActorIconTime_TxtT series counts from actor slot 1: no suffix is slot 1, T1 is
            // slot 2 and T2 is slot 3. The InfoActorIconS series instead starts at slot 2.
            ActorIconTime_TxtT = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg/Info/ActorIcon/Time_Txt").GetComponent<Text>();

            // SkillBarTime_TxtT is skill slot 2, T1 is slot 3 and T2 is slot 4. Slot 1's timer is
            // time_Txt above.
            SkillBarTime_TxtT = mTransform.Find("MainSkillGroup/MainSkillItem2/SkillBar/Time_Txt").GetComponent<Text>();

            ActorIconTime_TxtT1 = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg/Info/ActorIcon/Time_Txt").GetComponent<Text>();

            SkillBarTime_TxtT1 = mTransform.Find("MainSkillGroup/MainSkillItem3/SkillBar/Time_Txt").GetComponent<Text>();

            SkillBarTime_TxtT2 = mTransform.Find("MainSkillGroup/MainSkillItem4/SkillBar/Time_Txt").GetComponent<Text>();

            ActorIconTime_TxtT2 = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg/Info/ActorIcon/Time_Txt").GetComponent<Text>();

            // The slot and group roots are kept as GameObjects, so only a missing path can throw
            // here. They are fetched after their descendants, which works because every path
            // starts from mTransform.
            mainActorItem3 = mTransform.Find("MainActorGroup/MainActorItem3").gameObject;

            mainActorItem1 = mTransform.Find("MainActorGroup/MainActorItem1").gameObject;

            mainActorItem2 = mTransform.Find("MainActorGroup/MainActorItem2").gameObject;

            mainActorGroup = mTransform.Find("MainActorGroup").gameObject;

            mainSkillGroup = mTransform.Find("MainSkillGroup").gameObject;

            // info is slot 1's Info node, and ActorBgInfo and ActorBgInfo1 are the same node in
            // slots 2 and 3.
            info = mTransform.Find("MainActorGroup/MainActorItem1/ActorBg/Info").gameObject;

            ActorBgInfo = mTransform.Find("MainActorGroup/MainActorItem2/ActorBg/Info").gameObject;

            ActorBgInfo1 = mTransform.Find("MainActorGroup/MainActorItem3/ActorBg/Info").gameObject;
        }
    }
}

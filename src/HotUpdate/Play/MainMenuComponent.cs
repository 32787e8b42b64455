/*
 * Looks up the main menu's buttons, images and labels once, in the constructor, and keeps them in
 * public fields. The transform passed in goes to ComponentBase, and the lookups read it back
 * through the inherited mTransform. The constructor only stores references: it sets no values and
 * attaches no handlers. Every lookup is a fixed child path, so the prefab's hierarchy must match
 * these names exactly or construction throws.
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
    /// Every field is assigned in the constructor, so an instance never exists with some references
    /// filled and others left unresolved.
    /// </summary>
    public class MainMenuComponent : ComponentBase
    {
        //---------UI组件------------

        [HideInInspector]
		public S3Button menuBtn;

		[HideInInspector]
		public S3Button lowOnHook_btn;

		[HideInInspector]
		public S3Button closeBtn;

		[HideInInspector]
		public S3Button rank_btn;

		[HideInInspector]
		public S3Button daily_btn;

		[HideInInspector]
		public S3Button set_btn;

		[HideInInspector]
		public S3Button friend_btn;

		[HideInInspector]
		public S3Button mailbox_Btn;

		[HideInInspector]
		public Image ima;

		[HideInInspector]
		public Image hD;

		[HideInInspector]
		public Image container;

		[HideInInspector]
		public Image image;

		[HideInInspector]
		public Image Mailbox_BtnHDI;

		[HideInInspector]
		public Image Mailbox_BtnImageI;

		[HideInInspector]
		public Image Set_btnImageI;

		[HideInInspector]
		public Image friend_btnHDI;

		[HideInInspector]
		public Image friend_btnImageI;

		[HideInInspector]
		public Image Daily_btnImageI;

		[HideInInspector]
		public Image Rank_btnHDI;

		[HideInInspector]
		public Image Rank_btnImageI;

		[HideInInspector]
		public Image CloseBtnImageI;

		[HideInInspector]
		public Image Daily_btnHDI;

		[HideInInspector]
		public Image CloseBtnImageI1;

		[HideInInspector]
		public Text mailbox_text;

		[HideInInspector]
		public Text rank_tex;

		[HideInInspector]
		public Text set_tex;

		[HideInInspector]
		public Text low_hook_txt;

		[HideInInspector]
		public Text daily_tex;

		[HideInInspector]
		public Text friend_txt;



        //---------UI组件------------


        public MainMenuComponent(Transform transform) : base(transform)
        {
            // Transform.Find takes a slash-separated path relative to mTransform and returns null
            // when no child matches, so a renamed or moved node makes the chained GetComponent
            // throw and aborts construction. MenuBtn is a direct child of the root, outside
            // Container.
            menuBtn = mTransform.Find("MenuBtn").GetComponent<S3Button>();

            // The menu's own buttons all live under Container. The Container node is fetched
            // further down as an Image.
            lowOnHook_btn = mTransform.Find("Container/LowOnHook_btn").GetComponent<S3Button>();

            closeBtn = mTransform.Find("CloseBtn").GetComponent<S3Button>();

            rank_btn = mTransform.Find("Container/Rank_btn").GetComponent<S3Button>();

            daily_btn = mTransform.Find("Container/Daily_btn").GetComponent<S3Button>();

            set_btn = mTransform.Find("Container/Set_btn").GetComponent<S3Button>();

            friend_btn = mTransform.Find("Container/friend_btn").GetComponent<S3Button>();

            mailbox_Btn = mTransform.Find("Container/Mailbox_Btn").GetComponent<S3Button>();

            // Ima and HD are children of MenuBtn, not of Container.
            ima = mTransform.Find("MenuBtn/Ima").GetComponent<Image>();

            hD = mTransform.Find("MenuBtn/HD").GetComponent<Image>();

            container = mTransform.Find("Container").GetComponent<Image>();

            // Several buttons have a child literally named Image, and each lookup is qualified by
            // its button's path. Container/LowOnHook_btn/Image and Container/Set_btn/Image
            // therefore resolve to different objects.
            image = mTransform.Find("Container/LowOnHook_btn/Image").GetComponent<Image>();

            Mailbox_BtnHDI = mTransform.Find("Container/Mailbox_Btn/HD").GetComponent<Image>();

            Mailbox_BtnImageI = mTransform.Find("Container/Mailbox_Btn/Image").GetComponent<Image>();

            Set_btnImageI = mTransform.Find("Container/Set_btn/Image").GetComponent<Image>();

            friend_btnHDI = mTransform.Find("Container/friend_btn/HD").GetComponent<Image>();

            friend_btnImageI = mTransform.Find("Container/friend_btn/Image").GetComponent<Image>();

            Daily_btnImageI = mTransform.Find("Container/Daily_btn/Image").GetComponent<Image>();

            Rank_btnHDI = mTransform.Find("Container/Rank_btn/HD").GetComponent<Image>();

            Rank_btnImageI = mTransform.Find("Container/Rank_btn/Image").GetComponent<Image>();

            CloseBtnImageI = mTransform.Find("CloseBtn/Image").GetComponent<Image>();

            Daily_btnHDI = mTransform.Find("Container/Daily_btn/HD").GetComponent<Image>();

            CloseBtnImageI1 = mTransform.Find("CloseBtn/Image").GetComponent<Image>();

            mailbox_text = mTransform.Find("Container/Mailbox_Btn/mailbox_text").GetComponent<Text>();

            rank_tex = mTransform.Find("Container/Rank_btn/rank_tex").GetComponent<Text>();

            set_tex = mTransform.Find("Container/Set_btn/set_tex").GetComponent<Text>();

            low_hook_txt = mTransform.Find("Container/LowOnHook_btn/low_hook_txt").GetComponent<Text>();

            // The node here is named Daily_tex with a capital D, unlike the field, and Find
            // matches names exactly, including case.
            daily_tex = mTransform.Find("Container/Daily_btn/Daily_tex").GetComponent<Text>();

            friend_txt = mTransform.Find("Container/friend_btn/friend_txt").GetComponent<Text>();
        }
    }
}

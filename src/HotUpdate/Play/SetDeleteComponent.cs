/*
 * Binds the nodes of two UI views to typed fields so other code can use them without searching the
 * hierarchy. Each class passes its root Transform to ComponentBase. Its constructor then looks up
 * every node by a fixed slash-separated path below mTransform and keeps the button, image or text
 * component found there. The constructors are the only methods, so the fields are filled once, at
 * construction. Both classes depend on the prefab keeping these exact node names and this nesting.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Play;
using UnityEngine.EventSystems;
namespace HotUpdate.Play
{
    /// <summary>
    /// Holds a view with a text input, delete and cancel-style buttons, a close button, a mask, and
    /// title and description texts. Everything except Mask and MainArea itself sits under
    /// MainArea/TopContain.
    /// </summary>
    public class SetDeleteComponent : ComponentBase
    {
        
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector. Their values come
        /// from the lookups in the constructor.
        /// </summary>
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button txt;
        [HideInInspector] public S3Button deleteBtn;
        [HideInInspector] public S3Button canBtn;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Image inputTxt;
        [HideInInspector] public Text placeholder;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text des_Txt;
        [HideInInspector] public Text DeleteBtnTxtT;
        [HideInInspector] public Text canBtnTxtT;
		[HideInInspector] public GameObject mainArea;

        public SetDeleteComponent(Transform transform):base(transform){
		
			// Transform.Find returns null when no child matches the path, so a renamed or moved
			// node makes the GetComponent call throw and construction fails. If the node exists
			// but lacks the component, the field is left null instead.
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
		
			// Txt is fetched as an S3Button, so that component must be on this node inside
			// TextArea, beside Placeholder.
			txt = mTransform.Find("MainArea/TopContain/InputTxt/TextArea/Txt").GetComponent<S3Button>();
		
			deleteBtn = mTransform.Find("MainArea/TopContain/DeleteBtn").GetComponent<S3Button>();
		
			// Find matches names case-sensitively, so the lowercase canBtn here and in the
			// canBtnTxtT path must match the prefab exactly.
			canBtn = mTransform.Find("MainArea/TopContain/canBtn").GetComponent<S3Button>();
		
			closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<S3Button>();
		
			inputTxt = mTransform.Find("MainArea/TopContain/InputTxt").GetComponent<Image>();
		
			placeholder = mTransform.Find("MainArea/TopContain/InputTxt/TextArea/Placeholder").GetComponent<Text>();
		
			title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<Text>();
		
			des_Txt = mTransform.Find("MainArea/TopContain/Des_Txt").GetComponent<Text>();
		
			DeleteBtnTxtT = mTransform.Find("MainArea/TopContain/DeleteBtn/Txt").GetComponent<Text>();
		
			canBtnTxtT = mTransform.Find("MainArea/TopContain/canBtn/Txt").GetComponent<Text>();
		
			// MainArea is kept as a GameObject rather than a component, so its whole subtree,
			// which excludes Mask, can be handled as one object.
			mainArea = mTransform.Find("MainArea").gameObject;
		}
	}

	/// <summary>
	/// Holds an account view. It has a head icon button with its frame, icon, title and change
	/// button nested inside, a uid row with a copy button, and a name row. It also has an input row
	/// with an exchange button and a group of four action buttons with their label texts.
	/// </summary>
	public class SettingAccountComponent : ComponentBase
    {
        
        [HideInInspector] public S3Button head_icon_btn;
        [HideInInspector] public S3Button service_btn;
        [HideInInspector] public S3Button quit_btn;
        [HideInInspector] public S3Button switch_btn;
        [HideInInspector] public S3Button delete_btn;
        [HideInInspector] public S3Button copy_btn;
        [HideInInspector] public S3Button change_name_btn;
        [HideInInspector] public S3Button exchange_btn;
        [HideInInspector] public S3Button change_head_btn;
        [HideInInspector] public Text uid_txt;
        [HideInInspector] public Image titleIcon;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text cdk_title_txt;
        [HideInInspector] public Text exchange_txt;
        [HideInInspector] public Image cdk_input;
        [HideInInspector] public Text placeholder;
        [HideInInspector] public Text cdk_txt;
        [HideInInspector] public Image head_frame_img;
        [HideInInspector] public Image head_icon_img;
        [HideInInspector] public Text switch_txt;
        [HideInInspector] public Text quit_txt;
        [HideInInspector] public Text service_txt;
        [HideInInspector] public Text name_txt;
        [HideInInspector] public Text delete_txt;
        			

		

        public SettingAccountComponent(Transform transform):base(transform){
		
			head_icon_btn = mTransform.Find("MainArea/head_icon_btn").GetComponent<S3Button>();
		
			service_btn = mTransform.Find("MainArea/btn_group/service_btn").GetComponent<S3Button>();
		
			quit_btn = mTransform.Find("MainArea/btn_group/quit_btn").GetComponent<S3Button>();
		
			switch_btn = mTransform.Find("MainArea/btn_group/switch_btn").GetComponent<S3Button>();
		
			delete_btn = mTransform.Find("MainArea/btn_group/delete_btn").GetComponent<S3Button>();
		
			copy_btn = mTransform.Find("MainArea/uid_group/copy_btn").GetComponent<S3Button>();
		
			change_name_btn = mTransform.Find("MainArea/change_name_img/change_name_btn").GetComponent<S3Button>();
		
			exchange_btn = mTransform.Find("MainArea/cdk_group/exchange_btn").GetComponent<S3Button>();
		
			// change_head_btn, TitleIcon, head_frame_img and head_icon_img are all children of
			// head_icon_btn, so their paths break together if that button is renamed or moved.
			change_head_btn = mTransform.Find("MainArea/head_icon_btn/change_head_btn").GetComponent<S3Button>();
		
			titleIcon = mTransform.Find("MainArea/head_icon_btn/TitleIcon").GetComponent<Image>();
		
			cdk_input = mTransform.Find("MainArea/cdk_group/cdk_input").GetComponent<Image>();
		
			head_frame_img = mTransform.Find("MainArea/head_icon_btn/head_frame_img").GetComponent<Image>();
		
			head_icon_img = mTransform.Find("MainArea/head_icon_btn/head_icon_img").GetComponent<Image>();
		
			uid_txt = mTransform.Find("MainArea/uid_group/uid_txt").GetComponent<Text>();
		
			title_Txt = mTransform.Find("MainArea/head_icon_btn/TitleIcon/Title_Txt").GetComponent<Text>();
		
			cdk_title_txt = mTransform.Find("MainArea/cdk_group/cdk_title_txt").GetComponent<Text>();
		
			exchange_txt = mTransform.Find("MainArea/cdk_group/exchange_btn/exchange_txt").GetComponent<Text>();
		
			placeholder = mTransform.Find("MainArea/cdk_group/cdk_input/TextArea/Placeholder").GetComponent<Text>();
		
			cdk_txt = mTransform.Find("MainArea/cdk_group/cdk_input/TextArea/cdk_txt").GetComponent<Text>();
		
			switch_txt = mTransform.Find("MainArea/btn_group/switch_btn/switch_txt").GetComponent<Text>();
		
			quit_txt = mTransform.Find("MainArea/btn_group/quit_btn/quit_txt").GetComponent<Text>();
		
			service_txt = mTransform.Find("MainArea/btn_group/service_btn/service_txt").GetComponent<Text>();
		
			name_txt = mTransform.Find("MainArea/change_name_img/name_txt").GetComponent<Text>();
		
			delete_txt = mTransform.Find("MainArea/btn_group/delete_btn/delete_txt").GetComponent<Text>();
		}
	}
}

/*
 * Binds the rename panel's UI by looking up fixed child paths once, in the constructor, and
 * keeping the found buttons, images, texts and containers in public fields for other code to read.
 * Nothing is looked up again later, so the fields reflect the hierarchy as it stood at
 * construction.
 */
namespace HotUpdate.Play
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;
	using HotUpdate.UIExtern;
	/// <summary>
	/// Holds no behaviour of its own; every member is set by the constructor from the transform
	/// passed to the base class.
	/// </summary>
	public class RoleChangeNameComponent: ComponentBase
	{
		/// <summary>
		/// [HideInInspector] keeps these public references out of the Unity inspector; they are
		/// filled from code rather than assigned by hand.
		/// </summary>
		[HideInInspector] public HotUpdate.UIExtern.S3Button mask;
		[HideInInspector] public HotUpdate.UIExtern.S3Button changeNameBtn;
		[HideInInspector] public HotUpdate.UIExtern.S3Button goldIcon;
		[HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
		[HideInInspector] public UnityEngine.UI.Image nameBg_Input;
		[HideInInspector] public UnityEngine.UI.Image lineImg;
		[HideInInspector] public UnityEngine.UI.Image DiDiI;
		[HideInInspector] public UnityEngine.UI.Text holder;
		[HideInInspector] public UnityEngine.UI.Text title_Txt;
		[HideInInspector] public UnityEngine.UI.Text goldNum_Txt;
		[HideInInspector] public UnityEngine.UI.Text changeBtn_Txt;
		[HideInInspector] public UnityEngine.UI.Text name_Txt;
		[HideInInspector] public UnityEngine.GameObject topContain;
		[HideInInspector] public UnityEngine.GameObject textArea;
		[HideInInspector] public UnityEngine.GameObject gold_Grp;
		[HideInInspector] public UnityEngine.GameObject di;
		[HideInInspector] public UnityEngine.GameObject mainArea;

		public RoleChangeNameComponent(UnityEngine.Transform transform):base(transform)
		{
			// Each Find path is relative to mTransform and slash-separated; if a named child is
			// missing, Find returns null and the chained GetComponent call throws, so a renamed
			// node in the prefab stops construction here.
			mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
			changeNameBtn = mTransform.Find("MainArea/TopContain/ChangeNameBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
			goldIcon = mTransform.Find("MainArea/TopContain/Gold_Grp/GoldIcon").GetComponent<HotUpdate.UIExtern.S3Button>();
			closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
			nameBg_Input = mTransform.Find("MainArea/TopContain/NameBg_Input").GetComponent<UnityEngine.UI.Image>();
			lineImg = mTransform.Find("MainArea/TopContain/lineImg").GetComponent<UnityEngine.UI.Image>();
			DiDiI = mTransform.Find("MainArea/Di/Di").GetComponent<UnityEngine.UI.Image>();
			holder = mTransform.Find("MainArea/TopContain/NameBg_Input/TextArea/holder").GetComponent<UnityEngine.UI.Text>();
			title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			goldNum_Txt = mTransform.Find("MainArea/TopContain/Gold_Grp/GoldNum_Txt").GetComponent<UnityEngine.UI.Text>();
			changeBtn_Txt = mTransform.Find("MainArea/TopContain/ChangeNameBtn/ChangeBtn_Txt").GetComponent<UnityEngine.UI.Text>();
			name_Txt = mTransform.Find("MainArea/TopContain/NameBg_Input/TextArea/Name_Txt").GetComponent<UnityEngine.UI.Text>();
			// The group fields hold the GameObject itself rather than a component, so parents of
			// the controls above are also kept as whole objects.
			topContain = mTransform.Find("MainArea/TopContain").gameObject;
			textArea = mTransform.Find("MainArea/TopContain/NameBg_Input/TextArea").gameObject;
			gold_Grp = mTransform.Find("MainArea/TopContain/Gold_Grp").gameObject;
			di = mTransform.Find("MainArea/Di").gameObject;
			mainArea = mTransform.Find("MainArea").gameObject;
		}
	}
}

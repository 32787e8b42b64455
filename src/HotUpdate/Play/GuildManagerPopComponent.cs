/*
 * Binds the guild manager popup's buttons, images, texts and bare GameObjects to public fields,
 * resolving each one once in the constructor from a fixed child path under the inherited
 * mTransform, so later code reads the fields instead of searching the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildManagerPopComponent : ComponentBase
		{
			/// <summary>
			/// HideInInspector keeps these public fields out of the Unity Inspector. Every field
			/// here is assigned only by the constructor below, and nothing else in this class
			/// writes to them.
			/// </summary>
			[HideInInspector] public S3Button mark;
			[HideInInspector] public S3Button closeBtn;
			[HideInInspector] public S3Button add;
			[HideInInspector] public S3Button reduce;
			[HideInInspector] public S3Button confrimBtn;
			/// <summary>
			/// forbidToggle, conditionToggle and allowToggle sit under the Forbid, Condition and
			/// Allow children of Option. The GameObjects of those three children are held
			/// separately in forbid, condition and allow.
			/// </summary>
			[HideInInspector] public Image forbidToggle;
			[HideInInspector] public Image conditionToggle;
			[HideInInspector] public Image layer;
			[HideInInspector] public Image ima;
			[HideInInspector] public Image allowToggle;
			[HideInInspector] public Image option;
			[HideInInspector] public Image line;
			[HideInInspector] public Image contentPanel;
			[HideInInspector] public Image condPanel;
			[HideInInspector] public Text layerTxt;
			/// <summary>
			/// forbidTxt is found under CondPanel/Layer, not under the Forbid option that shares
			/// its name.
			/// </summary>
			[HideInInspector] public Text forbidTxt;
			[HideInInspector] public Text condTxt;
			[HideInInspector] public Text confrimTxt;
			[HideInInspector] public Text txt;
			[HideInInspector] public Text titleTxt;
			[HideInInspector] public Text ForbidToggleTxtT;
			[HideInInspector] public Text ConditionToggleTxtT;
			[HideInInspector] public GameObject forbid;
			[HideInInspector] public GameObject condition;
			[HideInInspector] public GameObject layerInput;
			[HideInInspector] public GameObject allow;
			/// <summary>
			/// The base constructor runs with the same transform before any lookup. Each assignment
			/// is independent of the others, so their order does not matter. A path missing from
			/// the prefab makes Find return null, and the chained call then throws, which aborts
			/// construction.
			/// </summary>
			public GuildManagerPopComponent(Transform transform):base(transform)
			{
				mark = mTransform.Find("Mark").GetComponent<S3Button>();
				closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<S3Button>();
				add = mTransform.Find("ContentPanel/CondPanel/Add").GetComponent<S3Button>();
				reduce = mTransform.Find("ContentPanel/CondPanel/Reduce").GetComponent<S3Button>();
				confrimBtn = mTransform.Find("ContentPanel/ConfrimBtn").GetComponent<S3Button>();
				forbidToggle = mTransform.Find("ContentPanel/Option/Forbid/ForbidToggle").GetComponent<Image>();
				conditionToggle = mTransform.Find("ContentPanel/Option/Condition/ConditionToggle").GetComponent<Image>();
				layer = mTransform.Find("ContentPanel/CondPanel/Layer").GetComponent<Image>();
				ima = mTransform.Find("ContentPanel/Option/Allow/AllowToggle/Ima").GetComponent<Image>();
				allowToggle = mTransform.Find("ContentPanel/Option/Allow/AllowToggle").GetComponent<Image>();
				option = mTransform.Find("ContentPanel/Option").GetComponent<Image>();
				line = mTransform.Find("ContentPanel/Line").GetComponent<Image>();
				contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
				condPanel = mTransform.Find("ContentPanel/CondPanel").GetComponent<Image>();
				// layerTxt is a child of the LayerInput object held in layerInput, so deactivating
				// layerInput also hides layerTxt.
				layerTxt = mTransform.Find("ContentPanel/CondPanel/Layer/LayerInput/LayerTxt").GetComponent<Text>();
				forbidTxt = mTransform.Find("ContentPanel/CondPanel/Layer/ForbidTxt").GetComponent<Text>();
				condTxt = mTransform.Find("ContentPanel/CondPanel/CondTxt").GetComponent<Text>();
				confrimTxt = mTransform.Find("ContentPanel/ConfrimBtn/ConfrimTxt").GetComponent<Text>();
				txt = mTransform.Find("ContentPanel/Option/Allow/AllowToggle/Txt").GetComponent<Text>();
				titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
				ForbidToggleTxtT = mTransform.Find("ContentPanel/Option/Forbid/ForbidToggle/Txt").GetComponent<Text>();
				ConditionToggleTxtT = mTransform.Find("ContentPanel/Option/Condition/ConditionToggle/Txt").GetComponent<Text>();
				forbid = mTransform.Find("ContentPanel/Option/Forbid").gameObject;
				condition = mTransform.Find("ContentPanel/Option/Condition").gameObject;
				layerInput = mTransform.Find("ContentPanel/CondPanel/Layer/LayerInput").gameObject;
				allow = mTransform.Find("ContentPanel/Option/Allow").gameObject;
			}
		}
}

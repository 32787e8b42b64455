/*
 * Caches the handles of a draw effect view: a clickable curtain with a back image inside it, a
 * quit button with its image and label, a background and a mask, all found once in the constructor
 * under mTransform.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;


namespace HotUpdate.Play
{
	public class CallDrawEffectComponent : ComponentBase
	{
		[HideInInspector] public S3Button curtain_Ima;
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image back_Btn;
		[HideInInspector] public Image ima;
		[HideInInspector] public Text quitTxt;
		[HideInInspector] public GameObject mask;

		public CallDrawEffectComponent(Transform transform): base(transform)
		{
			curtain_Ima = mTransform.Find("Curtain_Ima").GetComponent<S3Button>();
			// The names quitBtn and bg are lower-case here, and Find matches names exactly, so the
			// prefab nodes must keep that spelling.
			quitBtn = mTransform.Find("quitBtn").GetComponent<S3Button>();
			bg = mTransform.Find("bg").GetComponent<Image>();
			back_Btn = mTransform.Find("Curtain_Ima/Back_Btn").GetComponent<Image>();
			ima = mTransform.Find("quitBtn/Ima").GetComponent<Image>();
			quitTxt = mTransform.Find("quitBtn/QuitTxt").GetComponent<Text>();
			mask = mTransform.Find("Mask").gameObject;
		}
	}
}

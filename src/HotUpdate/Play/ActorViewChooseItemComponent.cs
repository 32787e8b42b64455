/*
 * Holds ready references to the parts of one selectable actor entry: the clickable head background
 * as an S3Button, plus the bg, hp, icon, frame, mash and Selec images. All of them are resolved
 * once, when the component is built.
 */
using Google.Protobuf.Collections;
using Google.Protobuf;

using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play{
	public class ActorViewChooseItemComponent: ComponentBase {
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button lHeadBg;

		[HideInInspector]
		public Image bg;

		[HideInInspector]
		public Image hp;

		[HideInInspector]
		public Image lTopHeadIcon;

		[HideInInspector]
		public Image lTKuang;

		[HideInInspector]
		public Image mash;

		[HideInInspector]
		public Image selec;

		/// <summary>
		/// LTopHeadIcon and LTKuang are looked up under LHeadBg, the same node used as the button,
		/// so the icon and frame sit inside the clickable area. Any missing path makes the
		/// constructor throw.
		/// </summary>
		public ActorViewChooseItemComponent(Transform transform) : base(transform) {
			lHeadBg = mTransform.Find("LHeadBg").GetComponent<HotUpdate.UIExtern.S3Button>();
			bg = mTransform.Find("bg").GetComponent<Image>();
			hp = mTransform.Find("Hp").GetComponent<Image>();
			lTopHeadIcon = mTransform.Find("LHeadBg/LTopHeadIcon").GetComponent<Image>();
			lTKuang = mTransform.Find("LHeadBg/LTKuang").GetComponent<Image>();
			mash = mTransform.Find("mash").GetComponent<Image>();
			selec = mTransform.Find("Selec").GetComponent<Image>();
		}
	}
}

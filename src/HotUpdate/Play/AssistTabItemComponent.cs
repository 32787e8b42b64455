/*
 * Caches the widgets of one assist tab by fixed paths under the Group child: the Group button
 * itself, its icon, its red-dot, the lock image with its lock icon, and the tab name. A renamed or
 * moved child makes the constructor throw.
 */
namespace HotUpdate.Play
{
	using HotUpdate.UI;
	using UnityEngine;
	using UnityEngine.UI;
	using SuperScrollView;
	using TMPro;
	using DG.Tweening;

	public class AssistTabItemComponent : ComponentBase
	{
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button group;
		[HideInInspector]
		public UnityEngine.UI.Image ima;
		[HideInInspector]
		public UnityEngine.UI.Image hD;
		[HideInInspector]
		public UnityEngine.UI.Image lockIma;
		[HideInInspector]
		public UnityEngine.UI.Image lockIcon;
		[HideInInspector]
		public UnityEngine.UI.Text tabName;

		public AssistTabItemComponent(Transform transform) : base(transform)
		{
			group = mTransform.Find("Group").GetComponent<HotUpdate.UIExtern.S3Button>();
			ima = mTransform.Find("Group/Ima").GetComponent<UnityEngine.UI.Image>();
			hD = mTransform.Find("Group/HD").GetComponent<UnityEngine.UI.Image>();
			// lockIcon lives under LockIma, so hiding LockIma also hides the icon.
			lockIma = mTransform.Find("Group/LockIma").GetComponent<UnityEngine.UI.Image>();
			lockIcon = mTransform.Find("Group/LockIma/LockIcon").GetComponent<UnityEngine.UI.Image>();
			tabName = mTransform.Find("Group/TabName").GetComponent<UnityEngine.UI.Text>();
		}
	}
}

/*
 * Binds the child images and text of one layer item, each found once by path in the constructor
 * relative to mTransform from ComponentBase, and exposes them as public fields for callers to set
 * directly.
 */
namespace HotUpdate.Play
{
	public class LayerItemComponent : ComponentBase
	{
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image connect1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image connect2;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image connect3;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image arrow1;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image arrow2;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text passTxt;
	
		/// <summary>
		/// All paths sit under Icon. If a child is missing, Find returns null and the chained
		/// GetComponent call throws, so the prefab must keep this layout.
		/// </summary>
		public LayerItemComponent(UnityEngine.Transform transform) : base(transform)
		{
			connect1 = mTransform.Find("Icon/Connect/Connect1").GetComponent<UnityEngine.UI.Image>();
			connect2 = mTransform.Find("Icon/Connect/Connect2").GetComponent<UnityEngine.UI.Image>();
			connect3 = mTransform.Find("Icon/Connect/Connect3").GetComponent<UnityEngine.UI.Image>();
			arrow1 = mTransform.Find("Icon/Selected/Arrow1").GetComponent<UnityEngine.UI.Image>();
			arrow2 = mTransform.Find("Icon/Selected/Arrow2").GetComponent<UnityEngine.UI.Image>();
			passTxt = mTransform.Find("Icon/PassIma/PassTxt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}

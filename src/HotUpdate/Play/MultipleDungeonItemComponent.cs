/*
 * Holds the icon, layer background and two text labels of one dungeon list entry, looked up once
 * by child path in the constructor; a missing child makes the constructor throw.
 */
namespace HotUpdate.Play
{
	public class MultipleDungeonItemComponent : ComponentBase
	{
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image icon;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image layerBg;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text name;
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text layerTxt;
	
		public MultipleDungeonItemComponent(UnityEngine.Transform transform) : base(transform)
		{
			icon = mTransform.Find("icon").GetComponent<UnityEngine.UI.Image>();
			layerBg = mTransform.Find("LayerBg").GetComponent<UnityEngine.UI.Image>();
			name = mTransform.Find("name").GetComponent<UnityEngine.UI.Text>();
			layerTxt = mTransform.Find("LayerBg/LayerTxt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}

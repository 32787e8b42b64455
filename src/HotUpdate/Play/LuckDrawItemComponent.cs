// Auto generated code, please don't change!
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
using HotUpdate.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// Binds one list entry's background, time label and cell scroll area by path when constructed;
	/// nothing here updates them afterwards.
	/// </summary>
	public class LuckDrawItemComponent : ComponentBase
	{
        [HideInInspector]
		public  Image di;
        [HideInInspector]
		public  Image time;
        [HideInInspector]
		public  Text time_txt;
        [HideInInspector]
		public  GameObject cellGroup;
        [HideInInspector]
		public  GameObject viewport;
        [HideInInspector]
		public  GameObject content;

		/// <summary>
		/// Paths are relative to this entry's own transform; Viewport and Content are nested under
		/// CellGroup, and a missing node makes the chained call throw.
		/// </summary>
		public LuckDrawItemComponent(Transform transform) :base(transform)
		{
			di = mTransform.Find("Di").GetComponent<Image>();
			time = mTransform.Find("Time").GetComponent<Image>();
			time_txt = mTransform.Find("Time/Time_txt").GetComponent<Text>();
			cellGroup = mTransform.Find("CellGroup").gameObject;
			viewport = mTransform.Find("CellGroup/Viewport").gameObject;
			content = mTransform.Find("CellGroup/Viewport/Content").gameObject;
		}
	}
}

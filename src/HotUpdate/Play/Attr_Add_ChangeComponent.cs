/*
 * Wraps a UI transform and caches its background and icon Images plus its name, current and next
 * Text children, each found once by child name when constructed.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class Attr_Add_ChangeComponent : ComponentBase
    {
        [HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image icon;
		[HideInInspector]
		public Text name;
		[HideInInspector]
		public Text cur;
		[HideInInspector]
		public Text next;
		
        public Attr_Add_ChangeComponent(Transform transform) : base(transform)
        {
        	// Each child must exist under exactly this name, because Find returns null otherwise
        	// and GetComponent then throws.
        	bg = mTransform.Find("bg").GetComponent<Image>();
			icon = mTransform.Find("icon").GetComponent<Image>();
			name = mTransform.Find("name").GetComponent<Text>();
			cur = mTransform.Find("cur").GetComponent<Text>();
			next = mTransform.Find("next").GetComponent<Text>();
        }
    }
}

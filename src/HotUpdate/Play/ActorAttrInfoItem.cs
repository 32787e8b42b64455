/*
 * Wraps one attribute row by building an ActorAttrItemComponent from the row's transform, then
 * toggles the row's visibility and writes a name plus three value cells.
 */
using UnityEngine.UI;
using UnityEngine;
using HotUpdate;
using UnityEngine.Events;
using LitJson;
using AOT;

namespace HotUpdate.Play
{
	/// <summary>
	/// 角色属性信息行
	/// </summary>
	public class ActorAttrInfoItem
	{
		public ActorAttrItemComponent component;
		
		public ActorAttrInfoItem(Transform transform) {
			this.component = new ActorAttrItemComponent(transform);
		}
		
		public void SetActive(bool isActive) {
			GameObjectUtil.SetActive (this.component.mTransform,isActive);
		}
		
		/// <summary>
		/// Each string goes into its Text unchanged, with no formatting or null check.
		/// </summary>
		public void SetData(string name, string attr1, string attr2, string attr3) {
			this.component.attrName.text = name;
			this.component.attrValueCell1.text = attr1;
			this.component.attrValueCell2.text = attr2;
			this.component.attrValueCell3.text = attr3;
		} 
	}
}

/*
 * Shows one fighting actor in a scrolling list cell. The view passed to the constructor loads its
 * textures, Initialize binds the cell's transform to a component, and SetData fills the cell from
 * an ArenaFightActorProto.
 */
using Proto;
using UnityEngine.UI;
using UnityEngine;
using HotUpdate.UI;
using TMPro;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class ArenaActorItem : LoopScrollCellItemDelegate
	{
		ArenaActorItemComponent component;
		Transform transform;
		BaseView view;
		ArenaFightActorProto proto;
		public ArenaActorItem(BaseView view)
        {
			this.view = view;
        }
		public override void Initialize(LoopScrollCellItem item, Transform trans)
		{
			base.Initialize(item,trans);
			transform = trans;
			component = new ArenaActorItemComponent(transform);
		}
		public override void SetData(object data)
		{
			// SetData expects an ArenaFightActorProto. The ActorDB row for its ActorId supplies
			// every visual except the star count, which comes from the proto itself.
			proto = data as ArenaFightActorProto;
			var actorDB = DB.Get<ActorDB>(proto.ActorId);
			view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetHeroCallBgImg(actorDB.quality), component.mTransform.GetComponent<Image>());
			view.LoadTex2d(UIAssetDefine.AtLoadCallShowIcon + actorDB.callshowicon, component.actorIma);
			UIConfigure.SetRaceIcon(actorDB.race, view, component.raceIcon);
			component.qualityTxt.text = UIConfigure.GetSpriteByQua(actorDB.quality);
			component.starTxt.text = proto.Star.ToString();
		}
	
    }
}

/*
 * Fills one arena battle record row from an ArenaRecordProto: the opponent's name, power, head,
 * frame, score and title, plus the score change. The score change also decides whether the row
 * shows a win or a loss.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class ArenaRecordItem : LoopScrollCellItemDelegate 
	{
		ArenaRecordItemComponent component;
		BaseView view;
		public ArenaRecordItem(BaseView view)
		{
			this.view = view;
		}
		public override void Initialize(LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			component = new ArenaRecordItemComponent(transform);
		}
		public override void SetData(object data)
		{
			var proto = data as ArenaRecordProto;
			component.name.text = proto.Target.Name.ToStringUtf8();
			component.hotNum.text = BigInt.ToString(proto.Power.A, proto.Power.B,2, true);
			view.LoadTex2d(UIConfigure.GetHeadIcon(proto.Target.HeadID), component.headIcon);
			UIConfigure.SetHeadFrameIcon(proto.Target.FrameID, view, component.kuang);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.sorceIcon);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.resultScoreIcon);
			component.sorceNum.text =proto.Score.ToString();
			// resultScore drives both labels: above 0 shows a green "+N" and win, while 0 or below
			// shows red and loss. For example, Score 1050 and OldScore 1020 give "+30" and win;
			// equal scores give "0" and loss.
			int resultScore = proto.Score - proto.OldScore;
			component.resultScoreTxt.text = resultScore > 0 ? string.Format("<color=#4FC127>+{0}</color>", resultScore) : string.Format("<color=#F5543A>{0}</color>", resultScore);
			component.resultTxt.text = resultScore > 0 ? "<color=#FFFE91>" + Lang.Ins.Get("胜") + "</color>" : "<color=#93D3FB>" + Lang.Ins.Get("败") + "</color>";
			// A nonzero WearTitle loads the title icon, name and outline color from TitleDB; 0
			// hides the title icon.
			if (proto.Target.WearTitle != 0)
            {
				GameObjectUtil.SetActive(component.titleIcon, true);
				var title = DB.Get<TitleDB>(proto.Target.WearTitle);
				view.LoadTex2d(UIAssetDefine.AtLoadTitle + title.icon, component.titleIcon);
				component.title_Txt.text = Lang.Ins.DBGet(title.colorname);
				component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.OutLineColor));
			}
			else
            {
				GameObjectUtil.SetActive(component.titleIcon, false);
			}
		}
	}
}

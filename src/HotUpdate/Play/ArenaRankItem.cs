/*
 * Shows one ranking row in ArenaRankWindow: name, rank, head, frame, score and title from a
 * RankingArenaInfo. Clicking the row requests that player's brief info to open a player popup.
 * Textures load through the window fetched from WindowManager in Initialize, so that window must
 * exist when rows are created.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class ArenaRankItem : LoopScrollCellItemDelegate
	{
		private ArenaRankItemComponent component;
        private ArenaRankWindow win;
        private RankingArenaInfo info;

        public override void Initialize(LoopScrollCellItem item, Transform trans)
		{
			base.Initialize(item,trans);
			component = new ArenaRankItemComponent(trans);
			component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
            win = WindowManager.Ins.Get<ArenaRankWindow>();
        }
        public override void SetData(object data)
		{
			info = data as RankingArenaInfo; 
			component.name_Txt.text = info.Name;
			component.rankNum.text = info.Rank.ToString();
			win.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headPhoto);
			UIConfigure.SetHeadFrameIcon(info.FrameId, win, component.kuang);
			win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.scoreIcon);
			component.scoreTxt.text = info.score.ToString();
			// Replaces the plain rank text set above with the rank wrapped in the color from
			// GetRankingColor.
			component.rankNum.text = string.Format("<color={0}>{1}</color>",UIConfigure.GetRankingColor(info.Rank), info.Rank);
			if (info.WearTitle != 0)
			{
                GameObjectUtil.SetActive(component.titleIcon, true);
                var title = DB.Get<TitleDB>(info.WearTitle);
				win.LoadTex2d(UIAssetDefine.AtLoadTitle + title.icon, component.titleIcon);
				component.title_Txt.text = Lang.Ins.DBGet(title.colorname);
				component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.OutLineColor));
			}
			else
			{
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
		}
		void OnClickItem()
        {
			if (info != null)
            {
				// The listener is registered before the request is sent. A RankingBaseInfo payload
				// opens the popup with that data; any other payload falls back to this row's info.
				EventModule.Ins.WatchEvent(EventId.RoleBaseInfo, (data) =>
				{
					var rank = data as RankingBaseInfo;
					if (rank != null)
						TipsUtils.OpenPalyerPop(rank);
					else
						TipsUtils.OpenPalyerPop(info);
				}, 1);
				BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
			}
        }
	}
}

/*
 * Drives one row of the meditation ranking list. Initialize builds the row's component and hooks
 * the row's own S3Button. SetData fills the row from a RankingMeditationInfo and keeps that entry.
 * A click requests that player's brief info and opens a player popup. All textures are loaded
 * through the owning BaseView's LoadTex2d.
 */
namespace HotUpdate.Play
{
    using Cysharp.Threading.Tasks;

    using HotUpdate.Event;

    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    using HotUpdate.UI;

    public class MeditationRankItem : LoopScrollCellItemDelegate
    {
        private MeditationRankItemComponent component;

        private BaseView win;

        /// <summary>
        /// Holds the entry last passed to SetData. The click handler reads it, so clicking a row
        /// that has had no data does nothing.
        /// </summary>
        private RankingMeditationInfo info;

        public MeditationRankItem(BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new MeditationRankItemComponent(transform);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as RankingMeditationInfo;
            GameObjectUtil.SetActive(component.headBg, true);

            // The top three ranks get a colored background. With Rank 2, colorBg is shown and
            // loaded from AtLoadRank plus GetRankingColorBg(2); with Rank 7, it is hidden and
            // nothing is loaded.
            GameObjectUtil.SetActive(component.colorBg,info.Rank <= 3);
            if (info.Rank <= 3)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
            }

            win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rankIcon);

            component.name_Txt.text = info.Name;
            // The rank number is written as rich text, wrapped in a color tag whose color
            // GetRankingColor picks from the rank.
            component.rankNum.text = string.Format(
                "<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank
               );

            // Every rank shows the frame sent with the entry.
            win.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.FrameId, win, component.kuang);

            // A WearTitle of 0 hides the title image. Any other value is looked up as a TitleDB
            // row for the icon, the localized name and the text outline color.
            if (info.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.title, true);
                TitleDB tDb = DB.Get<TitleDB>(info.WearTitle);
                win.LoadTex2d($"{UIAssetDefine.AtLoadTitle}{tDb.icon}", component.title);
                component.titleTxt.text = Lang.Ins.DBGet(tDb.colorname);
                component.titleTxt.GetComponent<TextOutline>()
                         .ModifyOutlineColor(ColorUtil.HexToColor(tDb.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.title, false);
            }

            component.scoreTxt.text = info.score.ToString();
        }

        void OnClickItem()
        {
            if (info != null)
            {
                // The handler is registered before the request is sent, so it is in place when the
                // reply event fires. If the event data is not a RankingBaseInfo, the popup opens
                // with the list entry itself.
                EventModule.Ins.WatchEvent(
                    EventId.RoleBaseInfo,
                    data =>
                    {
                        RankingBaseInfo watchInfo = data as RankingBaseInfo;
                        if (watchInfo != null)
                        {
                            TipsUtils.OpenPalyerPop(watchInfo);
                        }
                        else
                        {
                            TipsUtils.OpenPalyerPop(info);
                        }
                    },
                    1
                   );
                BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
            }
        }
    }
}

/*
 * Binds a GodsWarScoreData entry to a cell in the ranking window's score list, using the same
 * GodsFightCommonItemComponent layout as the common item. It fills rank art, name, guild, kill
 * count, score and head art. The selection visuals are always hidden, so no row is marked as the
 * local player's. Clicking a row watches the RoleBaseInfo event once and requests that hero's
 * brief info. The reply then opens either the player popup or a localized notice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightRankPopItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
    {
        private GodsFightCommonItemComponent component;
        private HotUpdate.UI.BaseView win;
        /// <summary>
        /// Set by a non-null SetData and read by OnClickItem for the heroId to request.
        /// </summary>
        private GodsWarScoreData info;

        public GodsFightRankPopItem(HotUpdate.UI.BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new GodsFightCommonItemComponent(trans);
            trans.GetComponent<HotUpdate.UIExtern.S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            if (data != null)
            {
                info = data as GodsWarScoreData;
                GameObjectUtil.SetActive(component.mTransform, true);
                GameObjectUtil.SetActive(component.headBg, true);
                GameObjectUtil.SetActive(component.headPhoto, true);
                // rankidx is zero-based, so only rankidx 0 to 2 get the colored background. All
                // config lookups use rankidx + 1; for example, rankidx 2 loads the rank-3
                // background and icon.
                GameObjectUtil.SetActive(component.colorBg, info.rankidx < 3);
                if (info.rankidx<3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.rankidx + 1),
    component.colorBg, null);
                }
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.rankidx + 1),
                    component.rankIcon, null);
                string awakenT = UIConfigure.GetAwakenTitleName(info.TitleId);
                component.name_Txt.text = awakenT + info.name;
                // The rank number is wrapped in a rich-text color tag from the rank config. For
                // example, rankidx 9 shows "10" in the rank-10 color.
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.rankidx + 1), info.rankidx + 1);
                GameObjectUtil.SetActive(component.titleIcon, false);
                
                component.rankNum.transform.GetComponent<HotUpdate.UIExtern.TextOutline>()
                    .ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.rankidx + 1)));

                win.LoadTex2d(UIConfigure.GetHeadIcon(info.Head), component.headPhoto, null);
                UIConfigure.SetHeadFrameIcon(info.Frame, win, component.kuang);
                 component.guildName.text = info.GuildName;
                component.otherTitle_Txt.text = Lang.Ins.Get("击杀人数");
                component.otherCount_Txt.text = info.killCount.ToString();
                component.scoreTitle_Txt.text = Lang.Ins.Get("得分");
                component.scoreCount_Txt.text = info.score.ToString();
                // This popup list never marks a row as the local player's.
                GameObjectUtil.SetActive(component.select, false);
                GameObjectUtil.SetActive(component.selectEff, false);
                GameObjectUtil.SetActive(component.selectEff1, false);


            }
            else
            {
                // With null data only the head photo and title icon are hidden. Texts and rank art
                // keep whatever the cell showed before.
                GameObjectUtil.SetActive(component.headPhoto, false);
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }

        /// <summary>
        /// 打开玩家详细信息界面
        /// </summary>
        private void OpenPopRoleInfoWindow(object data)
        {
            // A RankingBaseInfo payload opens the player popup. Any other payload, including null,
            // shows a localized notice.
            RankingBaseInfo rankingBaseInfo = data as RankingBaseInfo;
            if (rankingBaseInfo != null)
            {
                TipsUtils.OpenPalyerPop(rankingBaseInfo);
                return;
            }
            TipsUtils.OpenTips(Lang.Ins.Get("该玩家已下线"));
        }

        /// <summary>
        /// 点击Item
        /// </summary>
        private void OnClickItem()
        {
            // The listener is registered before the request is sent and fires once. It is bound to
            // this cell instance's handler.
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, OpenPopRoleInfoWindow, 1);
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroId);
        }

        // tips
        private void OnTipProp()
        {

        }
    }
}

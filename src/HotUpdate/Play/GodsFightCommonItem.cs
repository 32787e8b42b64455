/*
 * Binds one GodsWarScoreData entry to a scroll-list cell that shows rank art, name, guild, kill
 * count, score and head art. Clicking the cell opens a player detail popup. Initialize builds the
 * component wrapper and wires the click once, before any SetData call. SetData stores the entry so
 * the click handler can later request brief info for that entry's hero. The reply comes back
 * through the RoleBaseInfo event, and OpenPopRoleInfoWindow turns it into either a player popup or
 * a localized notice.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightCommonItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
    {
        private GodsFightCommonItemComponent component;
        private HotUpdate.UI.BaseView win;
        /// <summary>
        /// Holds the last entry given to a non-null SetData. OnClickItem reads its heroId when the
        /// cell is clicked, so it must be set before a click is handled.
        /// </summary>
        private GodsWarScoreData info;

        public GodsFightCommonItem(HotUpdate.UI.BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new GodsFightCommonItemComponent(trans);
            // The handler is wired once per cell. Cells are reused with new data, and the handler
            // reads info only at click time, so it always uses the current entry.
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
                // rankidx is zero-based, so the colored background shows only for rankidx 0, 1 and
                // 2. The config lookups take rankidx + 1, so rankidx 0 asks for the rank-1
                // background, icon and color.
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
                // The rank number is wrapped in a rich-text color tag taken from the rank config.
                // For example, rankidx 4 shows "5" in the rank-5 color.
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.rankidx + 1), info.rankidx + 1);
                component.guildName.text = info.GuildName;
                component.otherTitle_Txt.text = Lang.Ins.Get("击杀人数");
                component.otherCount_Txt.text = info.killCount.ToString();
                component.scoreTitle_Txt.text = Lang.Ins.Get("得分");
                component.scoreCount_Txt.text = info.score.ToString();
                GameObjectUtil.SetActive(component.titleIcon, false);
                component.rankNum.transform.GetComponent<HotUpdate.UIExtern.TextOutline>()
                    .ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.rankidx + 1)));

                win.LoadTex2d(UIConfigure.GetHeadIcon(info.Head),
                    component.headPhoto, null);
                UIConfigure.SetHeadFrameIcon(info.Frame, win, component.kuang);
                // The three selection visuals show only on the row whose heroId Id equals the
                // local player's HeroId Id.
                GameObjectUtil.SetActive(component.select, info.heroId.Id == GlobalModule.SelfData.HeroId.Id);
                GameObjectUtil.SetActive(component.selectEff, info.heroId.Id == GlobalModule.SelfData.HeroId.Id);
                GameObjectUtil.SetActive(component.selectEff1, info.heroId.Id == GlobalModule.SelfData.HeroId.Id);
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
        private static void OpenPopRoleInfoWindow(object data)
        {
            // A RankingBaseInfo payload opens the player popup. Any other payload, including null,
            // shows a localized notice instead.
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
            // The listener is registered before the request is sent, so the reply for the
            // requested hero can reach OpenPopRoleInfoWindow. It runs once; the handler is static,
            // so clicks on several cells share one pending listener.
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, OpenPopRoleInfoWindow, 1);
            // The result arrives asynchronously as the RoleBaseInfo event that was watched on the
            // line above.
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroId);
        }

        // tips
        private void OnTipProp()
        {

        }
    }
}

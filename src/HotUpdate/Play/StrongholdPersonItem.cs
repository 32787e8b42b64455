/*
 * Shows one fixed slot of the personal stronghold ranking; each slot is built with the rank it
 * stands for. SetData with an entry fills the head, frame, title, guild and name, and makes the
 * head clickable to open the player's popup. SetData with null shows a placeholder name plus the
 * slot's own rank instead of the entry's rank.
 */
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class StrongholdPersonItem
    {
        private BaseView view;
        private StrongholdPersonItemComponent component;

        private RankingStrongholdPersonInfo data;

        private int rank;

        public StrongholdPersonItem(BaseView view, Transform transform, int rank)
        {
            this.view = view;
            component = new StrongholdPersonItemComponent(transform);

            // Guild name, head and title stay hidden until SetData receives an entry.
            GameObjectUtil.SetActive(component.guildName, false);
            GameObjectUtil.SetActive(component.headIcon, false);
            GameObjectUtil.SetActive(component.titleIcon, false);

            this.rank = rank;
        }

        public void SetData(RankingBaseInfo info)
        {
            // Visibility follows whether info is null, so a later null call hides these widgets
            // again. The title icon is then set again below from WearTitle.
            GameObjectUtil.SetActive(component.guildName, info != null);
            GameObjectUtil.SetActive(component.headIcon, info != null);
            GameObjectUtil.SetActive(component.titleIcon, info != null);

            if (info != null)
            {
                data = info as RankingStrongholdPersonInfo;
                view.LoadTex2d(UIConfigure.GetHeadIcon(info.HeadId), component.headIcon);
                UIConfigure.SetHeadFrameIcon(data.FrameId, view, component.kuangIcon);

                component.name.text = $"{UIConfigure.GetAwakenTitleName(data.TitleId)}" + data.Name;
                // Clicking the head registers a RoleBaseInfo handler and then requests the hero's
                // brief info. The handler is registered before the request is sent, so it is in
                // place whenever the reply event fires.
                component.headBg.OnClickEvent = () =>
                {
                    Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, (object data) =>
                    {
                        // Here rank is the event reply, not the slot's rank field. If the reply is
                        // not a RankingBaseInfo, the popup uses this row's info instead.
                        var rank = data as RankingBaseInfo;
                        if (rank != null)
                        {
                            TipsUtils.OpenPalyerPop(rank);
                        }
                        else
                        {
                            TipsUtils.OpenPalyerPop(info);
                        }
                    }, 1);
                    BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.HeroId);
                };
                // A WearTitle of 0 means no title is worn. Otherwise the title record supplies the
                // icon, the coloured name and the outline colour.
                if (info.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);

                    TitleDB db = DB.Get<TitleDB>(info.WearTitle);
                    view.LoadTex2d(UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(db.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }

                component.guildName.text = info.GuildName;

                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(data.Rank), component.rank_icon_img);
                component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(data.Rank), data.Rank);
            }
            else
            {
                // In the placeholder row, the rank icon and number come from the constructor's
                // rank. A slot built with 2 shows 2 even when it has no entry.
                component.name.text = "???";
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rank), component.rank_icon_img);
                component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(rank), rank);
            }
        }
    }
}

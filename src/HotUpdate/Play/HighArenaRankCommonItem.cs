/*
 * Loop-scroll cell for one row of the high-arena ranking list. Initialize builds the component
 * wrapper and routes clicks on the row to OnClickItem. SetData fills the row from an
 * Arena3V3RankData: rank number, section badge, name with awaken title, head, VIP, worn title and
 * power. When data is null it shows a placeholder instead. Clicking a filled row first watches the
 * RoleBaseInfo event, then requests the player's brief info, so the popup opens when that event
 * arrives.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaRankCommonItem : LoopScrollCellItemDelegate
    {
        private HightArenaRankCommonItemComponent component;
        private HighArenaRankingWindow win;
        /// <summary>
        /// Last row bound by SetData; null for a placeholder row, which makes clicks do nothing.
        /// </summary>
        private Arena3V3RankData info;

        public HighArenaRankCommonItem(HighArenaRankingWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);

            component = new HightArenaRankCommonItemComponent(trans);

            trans.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }
        public override void SetData(object data)
        {
            if (data != null)
            {
                info = data as Arena3V3RankData;
                // info.id is zero-based, so id + 1 is the displayed rank. Ranks 1 to 3 hide this
                // cell and return early. Example: id 2 gives rank 3 and is hidden, while id 3
                // gives rank 4 and is drawn.
                if (info.id + 1 <= 3)
                {
                    GameObjectUtil.SetActive(component.mTransform, false);
                    return;
                }

                GameObjectUtil.SetActive(component.mTransform, true);
                
                //默认显示
                GameObjectUtil.SetActive(component.headBg, true);

                //颜色背景
                GameObjectUtil.SetActive(component.colorBg, info.id + 1 <= 3);
                if (info.id + 1 <= 3)
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.id + 1), component.colorBg);
                //排行图标
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.id + 1), component.rankIcon);

                //玩家名字
                string titleName = UIConfigure.GetAwakenTitleName(info.proto.TitleID);
                // The player name and the awaken-title name are stacked on two lines.
                component.name_Txt.text = info.proto.Name.ToStringUtf8() + "\n" + titleName;
                // The rank number is wrapped in a rich-text color tag chosen by rank. Example: id
                // 5 shows 6 in GetRankingColor(6).
                component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.id + 1), info.id + 1);

                //段位信息
                var sectionDB = DB.Get<Arena3V3SectionDB>(info.sectionId);
                win.LoadTex2d(UIAssetDefine.AtLoadHighArena + sectionDB.imageName, component.icon);
                component.ranktxt.text = sectionDB.subName;
                // The outline color of the rank number also depends on the rank.
                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.id + 1)));
                
                //玩家头像
                GameObjectUtil.SetActive(component.headPhoto, true);
                win.LoadTex2d(UIConfigure.GetHeadIcon(info.proto.HeadID), component.headPhoto);
                UIConfigure.SetHeadFrameIcon(info.proto.FrameID, win, component.kuang);
                //vip
                GameObjectUtil.SetActive(component.vIP_Icon, info.proto.VipLevel >= 0);
                win.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(info.proto.VipLevel, true), component.vIP_Icon);
                component.star_Tm.text = info.proto.VipLevel.ToString();

                // WearTitle 0 hides the title icon. Otherwise the TitleDB row supplies the icon,
                // the localized name and the outline color.
                if (info.proto.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    var config = DB.Get<TitleDB>(info.proto.WearTitle);
                    win.LoadTex2d(UIAssetDefine.AtLoadTitle + config.icon, component.titleIcon);
                    component.title_Txt.text = Lang.Ins.DBGet(config.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(config.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }

                //战力
                component.hottxt.text= new BigInt(info.proto.Power).ToString(2);
            }
            else
            {
                // Null data clears info so OnClickItem ignores the placeholder, and hides the head
                // and VIP icon.
                info = null;
                GameObjectUtil.SetActive(component.headPhoto, false);
                GameObjectUtil.SetActive(component.vIP_Icon, false);
                component.name_Txt.text = "虚位以待";
            }
        }
        /// <summary>
        /// Handles the RoleBaseInfo event payload. A RankingBaseInfo payload is shown directly; any
        /// other payload falls back to the row's own stored proto.
        /// </summary>
        private void OpenPopRoleInfoWindow(object data)
        {
            RankingBaseInfo info1 = data as RankingBaseInfo;
            if (info1 != null)
            {
                TipsUtils.OpenPalyerPop(info1);
            }
            else
            {
                TipsUtils.OpenPalyerPop(info.proto);
            }
        }
        private void OnClickItem()
        {
            if (info == null)
                return;
            // The listener is registered before the request is sent, so the reply event finds it
            // waiting.
            EventModule.Ins.WatchEvent(EventId.RoleBaseInfo, OpenPopRoleInfoWindow, 1);
            // The brief-info request uses the row's heroID.
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroID);
        }
    }
}

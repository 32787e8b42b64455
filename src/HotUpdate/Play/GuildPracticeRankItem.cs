/*
 * Fills one row of the guild practice weekly damage ranking from a GuildMemberInfo, and opens a
 * player profile popup on a head click. Initialize wires the click once; SetData stores the
 * member, and Refresh chooses an empty layout or a full one based on trainRoomWeeklyHurt. Refresh
 * then sets the rank icon, the rank number and, for rows other than the player's own, a background
 * that depends on rank. The owner sets isMySelf, which changes both the empty text and which parts
 * stay visible, and textures load through the window given to the constructor.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace  HotUpdate.Play
{
    public class GuildPracticeRankItem : LoopScrollCellItemDelegate
    {
        private BaseWindow win;
        private GuildMemberInfo data;
        private GuilPracticeRankItemComponent component;
        /// <summary>
        /// Set by the owner before data arrives; true marks the local player's own row, which keeps
        /// its head and name even with no damage and skips the background change.
        /// </summary>
        public bool isMySelf = false;

        public GuildPracticeRankItem(BaseWindow basewin)
        {
            win = basewin;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuilPracticeRankItemComponent(transform);
            component.head_bg_img.OnClickEvent = OnClickItem;
        }
        public override void SetData(object info)
        {
            base.SetData(info);
            data = info as GuildMemberInfo;
            Refresh();
        }

        void Refresh()
        {
            // Null or zero weekly damage means the member has no ranked entry.
            if (data.trainRoomWeeklyHurt == null || data.trainRoomWeeklyHurt == 0)
            {
                GameObjectUtil.SetActive(component.empty_txt.gameObject, true);
                // The player's own row and other players' rows get different empty texts.
                component.empty_txt.text = isMySelf ? Singleton<Lang>.Ins.Get("未上榜") : Singleton<Lang>.Ins.Get("虚位以待");
                GameObjectUtil.SetActive(component.head_icon_img.gameObject, false);
                GameObjectUtil.SetActive(component.head_kuang_img.gameObject, false);
                GameObjectUtil.SetActive(component.name_txt.gameObject, false);
                GameObjectUtil.SetActive(component.hurt.gameObject, false);
                // For the own row, the head, frame, name and title are shown again, while the
                // damage field stays hidden and the rank background is turned off.
                if (isMySelf)
                {
                    component.name_txt.text = GetAwakenTitleName(data.TitleID) + data.name;
                    GameObjectUtil.SetActive(component.head_icon_img.gameObject, true);
                    GameObjectUtil.SetActive(component.head_kuang_img.gameObject, true);
                    GameObjectUtil.SetActive(component.name_txt.gameObject, true);
                    GameObjectUtil.SetActive(component.rank_bg_img.gameObject, false);
                    win.LoadTex2d(UIConfigure.GetHeadIcon(data.headPhotoID), component.head_icon_img);
                    UIConfigure.SetHeadFrameIcon(data.frameID, win, component.head_kuang_img);
                    if (data.wearTitle != 0)
                    {
                        GameObjectUtil.SetActive(component.titleIcon, true);
                        TitleDB titleDB = DB.Get<TitleDB>(data.wearTitle);
                        win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                        component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                        component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.titleIcon, false);
                    }
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.empty_txt.gameObject, false);
                GameObjectUtil.SetActive(component.head_icon_img.gameObject, true);
                GameObjectUtil.SetActive(component.head_kuang_img.gameObject, true);
                GameObjectUtil.SetActive(component.name_txt.gameObject, true);
                GameObjectUtil.SetActive(component.hurt.gameObject, true);
                GameObjectUtil.SetActive(component.rank_bg_img.gameObject, true);
                win.LoadTex2d(UIConfigure.GetHeadIcon(data.headPhotoID), component.head_icon_img);
                UIConfigure.SetHeadFrameIcon(data.frameID, win, component.head_kuang_img);
                component.name_txt.text = GetAwakenTitleName(data.TitleID) + data.name;
                component.hurt_txt.text = data.trainRoomWeeklyHurt.ToString(2);
                if (data.wearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(data.wearTitle);
                    win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
            }
            
            // Runs for both layouts: the rank icon path comes from UIConfigure.GetRankingIcon for
            // this Rank, and the rank is also shown as a number.
            win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(data.Rank), component.rank_bg_img);
            component.rank_txt.text = data.Rank.ToString();

            if (!isMySelf)
            {
                // Ranks up to 3 each get a background file named after the rank (rank 2 loads
                // bg_lgf_2.png), and every other rank shares bg_lgf_4.png.
                if (data.Rank <= 3)
                {
                    win.LoadTex2d($"{UIAssetDefine.AtLoadGuild}bg_lgf_{data.Rank}.png", component.bg_img);
                }
                else
                {
                    win.LoadTex2d($"{UIAssetDefine.AtLoadGuild}bg_lgf_4.png", component.bg_img);
                }
            }
        }

        void OnClickItem()
        {
            // Empty rows ignore clicks, so no profile opens for a member with no damage.
            if (data.trainRoomWeeklyHurt == null || data.trainRoomWeeklyHurt == 0)
            {
                return;
            }
            // Clicking your own row opens nothing.
            if (!data.heroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                // operates is a fixed list, and guildName comes from the local guild data rather
                // than from the member.
                PopRoleInfoWindow.Data popData = new PopRoleInfoWindow.Data()
                {
                    heroId = data.heroId, frameId = data.frameID, headId = data.headPhotoID, level = data.level, mainDungeonLayer = data.mainDungeonLayer, mainDungeonWave = data.mainDungeonWave,
                    name = data.name, guildName = ManagedSingleton<GuildInfoData>.Ins.Name, vip = data.vipLevel, awaken = data.TitleID,
                    wearTitle = data.wearTitle,
                    operates = new List<int>() { 0, 1, 6 }
                }; 
                popData.FriendOperate();
                Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, popData);
            }
        }

        /// <summary>
        /// Looks up AwakenStageDB by titleId minus 1 (TitleID 3 reads entry 2) and returns its
        /// localized colored name in square brackets. When no entry exists it returns an empty
        /// string, so the name shows with no prefix.
        /// </summary>
        string GetAwakenTitleName(int titleId)
        {
            AwakenStageDB awakenStageDb = DB.Get<AwakenStageDB>(titleId-1);
            if (awakenStageDb != null)
            {
                return "[" + Singleton<Lang>.Ins.DBGet(awakenStageDb.titleColorName) + "]";
            }
            return "";
        }
        
        /// <summary>
        /// Maps title ids 1 to 6 to fixed hex color strings; any other id gets the same string as
        /// id 1.
        /// </summary>
        string GetAwakenTitleColor(int titleId)
        {
            switch (titleId)
            {
                case 1:
                    return "#D1CC8F";
                case 2:
                    return "#23CC6A";
                case 3:
                    return "#42A1F8";
                case 4:
                    return "#D452F5";
                case 5:
                    return "#FD9C11";
                case 6:
                    return "#F4492D";
            }
            return "#D1CC8F";
        }
    }
}

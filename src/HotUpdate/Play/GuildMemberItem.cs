/*
 * Fills one row of the guild member list from a GuildMemberInfo and handles its two buttons.
 * Initialize builds the row's component wrapper and wires the info button and the head frame once.
 * SetData redraws everything from the member data through the owning GuildInfoView. The info
 * button opens the member info popup, and tapping the head opens the role popup for anyone but the
 * local player.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildMemberItem : LoopScrollCellItemDelegate
    {
        GuildMemberItemComponent component;
        GuildMemberInfo guildMemberInfo;
        GuildInfoView guildInfoView;
        public GuildMemberItem(GuildInfoView guildInfoView)
        {
            this.guildInfoView = guildInfoView;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildMemberItemComponent(transform);

            // Handlers are assigned only once here; each acts on whichever member SetData stored
            // last.
            component.infoBtn.OnClickEvent = OnBtnOpenInfoPop;
            component.headBg.OnClickEvent = OnClickItem;
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            guildMemberInfo = data as GuildMemberInfo;
            //头像
            guildInfoView.LoadTex2d(UIConfigure.GetHeadIcon(guildMemberInfo.headPhotoID), component.headPhoto);
            //框
            UIConfigure.SetHeadFrameIcon(guildMemberInfo.frameID, guildInfoView, component.kuang);
            //是否显示查看按钮
            GameObjectUtil.SetActive(component.infoBtn.gameObject,
                !(guildMemberInfo.heroId.ToLong() == GlobalModule.SelfData.HeroId.ToLong()));
            // The presidentIma mark shows only when pos is 1.
            GameObjectUtil.SetActive(component.presidentIma.gameObject, guildMemberInfo.pos == 1);
            // The awaken title name from TitleID is put in front of the member's name.
            component.name.text = UIConfigure.GetAwakenTitleName(guildMemberInfo.TitleID) + guildMemberInfo.name;
            // The stage text puts mainDungeonLayer before a fixed "-1", so layer 12 shows the
            // localized label followed by 12-1.
            component.level.text = $"{Singleton<Lang>.Ins.Get("关卡")}{guildMemberInfo.mainDungeonLayer}-1";
            // An offlineTime of 0 shows the localized online text in green; any other value shows
            // the time from TimeUtil.GetLastTime in gray.
            component.state.text = guildMemberInfo.offlineTime != 0
                ? ColorUtil.GetColorStr(TimeUtil.GetLastTime(guildMemberInfo.offlineTime), "7f7f7f")
                : ColorUtil.GetColorStr(Singleton<Lang>.Ins.Get("在线"), "4C991A");
            component.currencyNum.text = " " + BigInt.ToString(guildMemberInfo.money);
            // Item 103 gives the currency icon, the same id the guild ranking rows use.
            int currencyIcon = 103;
            guildInfoView.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(currencyIcon).icon, component.currencyIcon);
            // A wearTitle of 0 hides the title icon. Otherwise TitleDB gives the icon, the
            // localized colored name and the outline color.
            if (guildMemberInfo.wearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var db = DB.Get<TitleDB>(guildMemberInfo.wearTitle);
                guildInfoView.LoadTex2d(UIAssetDefine.AtLoadTitle + db.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(db.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
           
        }
        void OnBtnOpenInfoPop()
        {
            Singleton<WindowManager>.Ins.Open<GuildMemberInfoPopWindow>(UIRootType.PopUI, guildMemberInfo);
        }

        /// <summary>
        /// Does nothing for a missing member or the local player; otherwise it copies the member's
        /// fields into PopRoleInfoWindow.Data.
        /// </summary>
        private void OnClickItem()
        {
            if (guildMemberInfo == null || guildMemberInfo.heroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                //不能查看自己
                return;
            }
            var data = new HotUpdate.Play.PopRoleInfoWindow.Data()
            {
                heroId = guildMemberInfo.heroId,
                frameId = guildMemberInfo.frameID,
                headId = guildMemberInfo.headPhotoID,
                level = guildMemberInfo.level,
                name = guildMemberInfo.name,
                guildName = guildMemberInfo.guildName,
                vip = guildMemberInfo.vipLevel,
                mainDungeonLayer = guildMemberInfo.mainDungeonLayer,
                mainDungeonWave = guildMemberInfo.mainDungeonWave,
                awaken = guildMemberInfo.TitleID,
                wearTitle = guildMemberInfo.wearTitle,
                operates = new List<int>
                        {
                            (int)PopRoutePanel.OperateType.Add,
                            (int)PopRoutePanel.OperateType.SecretChat,
                            (int)PopRoutePanel.OperateType.Fight,
                        },
            };
            // FriendOperate runs on the data, which offers Add, SecretChat and Fight, before the
            // window opens.
            data.FriendOperate();
            Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }
    }
}

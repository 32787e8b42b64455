/*
 * Shows one guild member's profile, passed in through SwitchView, and offers actions based on the
 * viewer's own pos in GuildInfoData.MGuildMemberInfo compared with the target's pos. A pos 1
 * viewer gets the deputy appoint or cancel button, kick and transfer. A pos 2 viewer gets only
 * kick, greyed when the target's pos is 1 or 2. Any other viewer can see impeach, and only for a
 * pos 1 target offline long enough. Each handler sends a GuildRequester call and closes; the kick
 * and appoint handlers repeat their checks before sending.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using LitJson;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildMemberInfoPopWindow : DoWindow
    {
        private GuildMemberInfoPopComponent component;
        /// <summary>
        /// Set on every SwitchView and read by all the click handlers to address the target member.
        /// </summary>
        private GuildMemberInfo info;

        public GuildMemberInfoPopWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildMemberInfoPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildMemberInfoPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            component.impeachBtn.OnClickEvent = OnClickImpeachBtn;
            component.kickBtn.OnClickEvent = OnClickKickBtn;
            component.transferDeputyBtn.OnClickEvent = OnClickTransferDeputyBtn;
            component.transferBtn.OnClickEvent = OnClickTransferBtn;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("成员信息");
            component.kicTxt.text = Singleton<Lang>.Ins.Get("请离");
            component.impeachTxt.text = Singleton<Lang>.Ins.Get("弹劾");
            component.transferTxt.text = Singleton<Lang>.Ins.Get("禅让");
            component.signTxt.text = Singleton<Lang>.Ins.Get("签到次数：");
            component.donateTxt.text = Singleton<Lang>.Ins.Get("捐赠次数：");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }
        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            GameObjectUtil.SetActive(component.mark, true);
            // data must be a GuildMemberInfo; the 'as' cast gives null otherwise, and the
            // following lines read from it.
            info = data as GuildMemberInfo;
            LoadTex2d(UIConfigure.GetHeadIcon(info.headPhotoID), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.frameID, this, component.kuang);
            GameObjectUtil.SetActive(component.presidentIma, info.pos == 1);
            component.name.text = info.name;
            // Shows the member's mainDungeonLayer after the localized prefix, with "-1" appended.
            component.level.text = $"{Singleton<Lang>.Ins.Get("关卡")}{info.mainDungeonLayer}-1";
            // An offlineTime of 0 means online, shown in green; otherwise the elapsed-time text is
            // shown in grey.
            component.state.text = info.offlineTime != 0 ? $"{ColorUtil.GetColorStr(TimeUtil.GetLastTime(info.offlineTime), "7f7f7f")}" : $"{ColorUtil.GetColorStr(Singleton<Lang>.Ins.Get("在线"), "4C991A")}";
            component.signCount.text = info.signInCount.ToString();
            component.donateCount.text = info.contributionCount.ToString();
            // A wearTitle of 0 means no title, so the icon is hidden instead of loading a TitleDB
            // row.
            if (info.wearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var db = DB.Get<TitleDB>(info.wearTitle);
                LoadTex2d($"{UIAssetDefine.AtLoadTitle}{db.icon}", component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(db.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
            // The window is reused across members, so all four action buttons are hidden first and
            // each branch enables only its own.
            GameObjectUtil.SetActive(component.impeachBtn, false);
            GameObjectUtil.SetActive(component.kickBtn, false);
            GameObjectUtil.SetActive(component.transferDeputyBtn, false);
            GameObjectUtil.SetActive(component.transferBtn, false);
            if (GuildInfoData.Ins.MGuildMemberInfo.pos == 1)
            {
                GameObjectUtil.SetActive(component.transferDeputyBtn, true);
                GameObjectUtil.SetActive(component.kickBtn, true);
                GameObjectUtil.SetActive(component.transferBtn, true);
                // When the target already has pos 2, the button becomes a cancel action and is
                // always enabled.
                if (info.pos == 2)
                {
                    component.transferDeputyBtn.SetDefault();
                    component.transferDeputyTxt.text = Singleton<Lang>.Ins.Get("取消任命");
                }
                else
                {
                    component.transferDeputyTxt.text = Singleton<Lang>.Ins.Get("任命副门主");
                    // The deputy cap is the count in GangpositionDB row 2, compared with how many
                    // listed members have pos 2. For example, a cap of 2 with two deputies greys
                    // the button.
                    var count = DB.Get<GangpositionDB>(2).count;
                    var curCount = GuildInfoData.Ins.GuildMemberList.Count(x => x.pos == 2);
                    if (count <= curCount)
                    {
                        component.transferDeputyBtn.SetGray(false);
                    }
                    else
                    {
                        component.transferDeputyBtn.SetDefault();
                    }
                }
                
                // kickBtn is repositioned in every branch that shows it, because each layout
                // places it differently.
                component.kickBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-147, -196);
                // Returning here skips the impeach logic, which applies only to other viewers.
                return;
            }
            if (GuildInfoData.Ins.MGuildMemberInfo.pos == 2)
            {
                GameObjectUtil.SetActive(component.kickBtn, true);
                component.kickBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-171);
                // A pos 2 viewer may not kick pos 1 or pos 2 members; OnClickKickBtn enforces the
                // same rule with a tip.
                if (info.pos == 1 ||info.pos == 2)
                {
                    component.kickBtn.SetGray(false);
                }
                else
                {
                    component.kickBtn.SetDefault();
                }
                return;
            }

            // For the remaining viewers, only a pos 1 target is evaluated; for other targets every
            // button stays hidden.
            if (info.pos == 1)
            {
                // Any nonzero ImpeachTime keeps impeach hidden regardless of offline time.
                if (GuildInfoData.Ins.ImpeachTime != 0)
                {
                    GameObjectUtil.SetActive(component.impeachBtn, false);
                    return;
                }
                if (info.offlineTime != 0)
                {
                    var offlineTime = TimeUtil.GetDateMs(info.offlineTime);
                    // The offline span is measured against server time, and its whole Days are
                    // compared with impeachable1 while serverDays is 7 or less, otherwise with
                    // impeachable2. For example, serverDays 10, impeachable2 3 and 4 days 5 hours
                    // offline gives Days 4, so the button is shown.
                    var subTime = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time) - offlineTime;
                    if ((GlobalModule.serverDays <= 7 && subTime.Days >= GuildInfoData.Ins.GuildDB.impeachable1) ||
                        (GlobalModule.serverDays > 7 && subTime.Days >= GuildInfoData.Ins.GuildDB.impeachable2))
                    {
                        GameObjectUtil.SetActive(component.impeachBtn, true);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.impeachBtn, false);
                    }
                }
                else
                {
                    GameObjectUtil.SetActive(component.impeachBtn, false);
                }
            }
        }

        void OnClickImpeachBtn()
        {
            BaseRequester<GuildRequester>.Ins.OnGuildImpeach();
            Close();
        }
        void OnClickTransferBtn()
        {
            BaseRequester<GuildRequester>.Ins.OnGuildLeaderChange(info.heroId);
            Close();
        }

        void OnClickKickBtn()
        {
            // Repeats the pos check from SwitchView, so a greyed button still cannot send the
            // request.
            if (GuildInfoData.Ins.MGuildMemberInfo.pos == 2)
            {
                if (info.pos == 1 || info.pos == 2)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("权限不足"));  
                    return;
                }
            }
            BaseRequester<GuildRequester>.Ins.OnGuildKick(info.heroId);
            Close();
        }

        void OnClickTransferDeputyBtn()
        {
            // A target with pos 2 is appointed to 0, which clears the deputy post.
            if (info.pos == 2)
            {
                BaseRequester<GuildRequester>.Ins.OnGuildAppoint(info.heroId, 0);
                Close();
                return;
            }
            
            // Rechecks the deputy cap against the current member list before appointing with pos
            // 2.
            var count = DB.Get<GangpositionDB>(2).count;
            var curCount = GuildInfoData.Ins.GuildMemberList.Count(x => x.pos == 2);
            if (count <= curCount)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("副门主已达人数上限"));
                return;
            }
            
            BaseRequester<GuildRequester>.Ins.OnGuildAppoint(info.heroId, 2);
            Close();
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}

/*
 * Shows another player's profile card with a row of action buttons. PopRoleInfoOperate holds the
 * operation codes, and each code equals the index of a child under btn_group: BindBtn binds child
 * i to handler i, and OnFixedLanguage labels it. SwitchView stores the Data bundle, and Refresh
 * fills the header and shows the buttons whose codes appear in Data.operates, except index 6,
 * which stays hidden. Friend and blacklist actions check local limits first, then ask for
 * confirmation, and only then send a request and close.
 */
using AOT;
using System;
using System.Collections.Generic;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class PopRoleInfoOperate
    {
        /// <summary>
        /// These values double as child indexes in btn_group, so reordering either the constants or
        /// the children changes which handler a button gets.
        /// </summary>
        public const int CHECK_INFO = 0;
        public const int PRIVATE_CHAT = 1;
        public const int ADD_FRIEND = 2;
        public const int DELETE_FRIEND = 3;
        public const int ADD_BLACKLIST = 4;
        public const int DELETE_BLACKLIST = 5;
        public const int INVITE_TEAM = 6;
        public const int KICK_MEMBER = 7;
    }
    public class PopRoleInfoWindow : DoWindow
    {
        private PopRoleInfoComponent component;
        private S3Button[] btns;
        private Text[] btnTxts;
        #region 数据
        /// <summary>
        /// Last bundle passed to SwitchView. Refresh and every button handler read it.
        /// </summary>
        private Data data;
        public class Data
        {
            public HeroId heroId;
            public int frameId;
            public int headId;
            public int level;
            public string name;
            public string guildName;
            public int vip;
            public int mainDungeonLayer;
            public int mainDungeonWave;
            public int awaken;
            public int wearTitle;
            public List<int> operates;

            /// <summary>
            /// Appends friend-related codes for heroId. A friend gets DELETE_FRIEND, a blacklisted
            /// player gets DELETE_BLACKLIST, and anyone else gets both ADD_FRIEND and
            /// ADD_BLACKLIST. operates must already exist. Nothing is added while the friend module
            /// has no data. Existing entries are not checked, so a second call repeats the codes.
            /// </summary>
            public void FriendOperate()
            {
                if(ManagedSingleton<FriendModule>.Ins.Data != null)
                {
                    if(ManagedSingleton<FriendModule>.Ins.Data.InFriend(heroId) != -1)
                    {
                        operates.Add(PopRoleInfoOperate.DELETE_FRIEND);
                    }
                    else if(ManagedSingleton<FriendModule>.Ins.Data.InBlackList(heroId) != -1)
                    {
                        operates.Add(PopRoleInfoOperate.DELETE_BLACKLIST);
                    }
                    else
                    {
                        operates.Add(PopRoleInfoOperate.ADD_FRIEND);
                        operates.Add(PopRoleInfoOperate.ADD_BLACKLIST);
                    }
                }
            }
        }
        #endregion

        public PopRoleInfoWindow() : base()
        {
            LoadViewPrefab("PopWindows/PopRoleInfo.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            this.data = data as Data;
            Refresh();
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new PopRoleInfoComponent(Transform);
            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.close_txt.text = Lang.Ins.Get("点击任意位置关闭界面");
            // Labels follow the same index order as BindBtn. Children past index 7 keep their
            // prefab text.
            for(int i=0; i< btnTxts.Length; i++)
            {
                switch(i)
                {
                    case 0:
                        btnTxts[i].text = Lang.Ins.Get("查看信息");
                        break;
                    case 1:
                        btnTxts[i].text = Lang.Ins.Get("发送私聊");
                        break;
                    case 2:
                        btnTxts[i].text = Lang.Ins.Get("添加好友");
                        break;
                    case 3:
                        btnTxts[i].text = Lang.Ins.Get("删除好友");
                        break;
                    case 4:
                        btnTxts[i].text = Lang.Ins.Get("拉黑名单");
                        break;
                    case 5:
                        btnTxts[i].text = Lang.Ins.Get("删黑名单");
                        break;
                    case 6:
                        btnTxts[i].text = Lang.Ins.Get("邀请组队");
                        break;
                    case 7:
                        btnTxts[i].text = Lang.Ins.Get("请离该队员");
                        break;

                }
            }
        }
        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask_btn, true);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask_btn, false);
            base.OnHide();
        }

       

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void Refresh()
        {
            LoadTex2d(UIConfigure.GetHeadIcon(data.headId), component.head_icon_img);
            UIConfigure.SetHeadFrameIcon(data.frameId, this, component.head_frame_img);
            component.level_txt.text = data.level.ToString();
            // The awaken title text is appended directly after the player name.
            string awakenStr = UIConfigure.GetAwakenTitleName(data.awaken);
            component.name_txt.text = data.name + awakenStr;
            // A null or empty guild name shows the localized no-guild text instead of a label with
            // a blank value.
            if (string.IsNullOrEmpty(data.guildName))
            {
                component.guild_name_txt.text = Lang.Ins.Get("门派：无");
            }
            else
            {
                component.guild_name_txt.text = Lang.Ins.Get("门派") + "：" + data.guildName;
            }
            LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(data.vip), component.vip_icon_img);
            // Example: vip 5 displays V5.
            component.vip_txt.text = string.Format("V{0}", data.vip);
            // Runs over every child, so a button shows only if its index is in operates. Index 6,
            // the team invite, stays hidden regardless.
            for(int i=0; i<btns.Length; i++)
            {
                //队伍暂时屏蔽
                if (i == 6)
                {
                    GameObjectUtil.SetActive(this.btns[i], false);
                    continue;
                }
                GameObjectUtil.SetActive(this.btns[i], data.operates.Contains(i));
            }

            Drawtitle();
        }
        public void Drawtitle()
        {
            //佩戴称号不为0时
            if (data.wearTitle != 0)
            {
                // Reached only when wearTitle is not 0, the value meaning no worn title. The
                // TitleDB row supplies the icon, the localized name and the outline color.
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB tableData = DB.Get<TitleDB>(data.wearTitle);
                LoadTex2d(UIAssetDefine.AtLoadTitle + tableData.icon, component.titleIcon);
                component.titleTxt.text = Lang.Ins.DBGet(tableData.colorname);
                component.titleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(tableData.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }

        /// <summary>
        /// 添加好友
        /// </summary>
        private void AddFriend()
        {
            // Runs as the accept action of the confirmation opened by OnBtnAddFriend. It issues
            // the request, then closes this window.
            BaseRequester<FriendRequester>.Ins.Add(data.heroId);
            Close();
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        private void RemoveFriend()
        {
            BaseRequester<FriendRequester>.Ins.Remove(data.heroId);
            Close();
        }

        /// <summary>
        /// 添加黑名单
        /// </summary>
        private void AddBlackList()
        {
            BaseRequester<FriendRequester>.Ins.BlackList(data.heroId);
            Close();
        }

        //点击按钮绑定
        #region 点击事件绑定

        private void BindBtn()
        {
            this.component.close_btn.OnClickEvent = Close;
            // The mask closes the window on pointer release rather than on click. OnShow and
            // OnHide switch it on and off with the window.
            this.component.mask_btn.OnClickUpEvent = Close;
            // Both arrays are sized by the child count, so the prefab decides how many buttons
            // exist. Only indexes 0 to 7 get handlers.
            btns = new S3Button[component.btn_group.transform.childCount];
            btnTxts = new Text[btns.Length];
            for(int i=0;i< component.btn_group.transform.childCount; i++)
            {
                btns[i] = component.btn_group.transform.GetChild(i).GetComponent<S3Button>();
                btnTxts[i] = btns[i].transform.Find("name_txt").GetComponent<Text>();
                //绑定按钮事件
                switch (i)
                {
                    case 0:
                        btns[i].OnClickEvent = OnBtnCheckInfo;
                        break;
                    case 1:
                        btns[i].OnClickEvent = OnBtnPrivateChat;
                        break;
                    case 2:
                        btns[i].OnClickEvent = OnBtnAddFriend;
                        break;
                    case 3:
                        btns[i].OnClickEvent = OnBtnDeleteFriend;
                        break;
                    case 4:
                        btns[i].OnClickEvent = OnBtnAddBlackList;
                        break;
                    case 5:
                        btns[i].OnClickEvent = OnBtnDeleteBlackList;
                        break;
                    case 6:
                        btns[i].OnClickEvent = OnBtnInviteTeam;
                        break;
                    case 7:
                        btns[i].OnClickEvent = OnBtnKickMember;
                        break;
                }
                
            }
        }

        private void OnBtnCheckInfo()
        {
            // Opens the summary window for the same hero before closing this one.
            Singleton<WindowManager>.Ins.Open<RoleSummaryWindow>(UIRootType.UI, data.heroId);
            Close();
        }

        private void OnBtnPrivateChat()
        {
            // Closes all windows first, this one included. The private chat entry is then added
            // from a copy of the card's fields.
            Singleton<WindowManager>.Ins.CloseAll();
            //赋值
            ChatItemData itemData = new ChatItemData()
            {
                heroid = data.heroId,
                frameID = data.frameId,
                headID = data.headId,
                heroLevel = data.level,
                playerName = data.name,
                guildName = data.guildName,
                vipLevel = data.vip,
                mainDungeonLayer = data.mainDungeonLayer,
                mainDungeonWave = data.mainDungeonWave,
                awaken = data.awaken,
                wearTitle = data.wearTitle
            };
            ManagedSingleton<ChatData>.Ins.slData.AddSiLiao(data.heroId, itemData);
        }

        /// <summary>
        /// 添加好友
        /// </summary>
        private void OnBtnAddFriend()
        {
            // Capacity is checked before membership. With a full list, the user sees the limit tip
            // even if the player is already a friend. Passing both checks opens a confirmation
            // whose accept action is AddFriend.
            if (ManagedSingleton<FriendData>.Ins.FriendFulled)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("您的好友数量已达上限"));
                return;
            }
            else if (ManagedSingleton<FriendData>.Ins.InFriend(data.heroId) != -1)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("对方已是您的好友"));
                return;
            }

            TipsUtils.OpenPopView(Lang.Ins.Get("是否将 {0} 添加到好友列表", data.name), AddFriend);
        }

        /// <summary>
        /// 删除好友
        /// </summary>
        private void OnBtnDeleteFriend()
        {
            TipsUtils.OpenPopView(Lang.Ins.Get("是否将 {0} 从好友列表删除", data.name), RemoveFriend);
        }

        /// <summary>
        /// 添加黑名单
        /// </summary>
        private void OnBtnAddBlackList()
        {
            // Same order as adding a friend: first the limit, then an existing entry, then a
            // confirmation whose accept action is AddBlackList.
            if (ManagedSingleton<FriendData>.Ins.BlackListFulled)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("您的黑名单数量已达上限"));
                return;
            }
            else if (ManagedSingleton<FriendData>.Ins.InBlackList(data.heroId) != -1)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("对方在您的黑名单中，请先移除"));
                return;
            }

            TipsUtils.OpenPopView(Lang.Ins.Get("是否将 {0} 添加到黑名单", data.name), AddBlackList);
        }

        /// <summary>
        /// 删除黑名单
        /// </summary>
        private void OnBtnDeleteBlackList()
        {
            TipsUtils.OpenPopView(Lang.Ins.Get("是否将 {0} 从黑名单移除", data.name), RemoveFriend);
        }

        private void OnBtnInviteTeam()
        {
            // Only shows a not-yet-open tip. Refresh already keeps this button hidden.
            TipsUtils.OpenTips("暂未开放");
        }

        private void OnBtnKickMember()
        {
            // Asks for confirmation first. Accepting sends the kick request for heroId and then
            // closes the window.
            TipsUtils.OpenPopView(string.Format(Lang.Ins.Get("是否将【{0}】请离队伍"),data.name), () =>
            {
                BaseRequester<TeamRequester>.Ins.KickOutMember(data.heroId);
                Close();
            });
        }
        #endregion
    }
}

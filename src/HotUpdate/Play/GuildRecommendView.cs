/*
 * Drives the join page. Each show requests the guild list. When Guild_List_Get_Ok fires,
 * searchList is rebuilt from GuildCreateData's sorted list, filtered by the search text and, with
 * the toggle on, by joinability. Each row is a GuildItem, which shows a guild's totem art, level,
 * member count and join condition. Its join button checks membership, capacity, dungeon layer and
 * rejoin cooldown before sending an apply request. Search edits, the clear button and the toggle
 * rebuild from the data already held, without a new request.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class GuildRecommendView : UIView
    {
        private GuildRecommendComponent component;
        private LoopScrollCellList guildLoopList;
        private InputField searchInput;
        private ToggleEX toggle;
        /// <summary>
        /// Reused for every rebuild: it is cleared first, then handed to the loop list, so the loop
        /// list always gets this same instance.
        /// </summary>
        private List<GuildInfo> searchList = new List<GuildInfo>();

        public GuildRecommendView()
        {
            LoadViewPrefab("Guild/GuildCreate/GuildRecommend.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildRecommendComponent(Transform);
            guildLoopList = component.guildGroup.GetComponent<LoopScrollCellList>();
            guildLoopList.SetItemLogicDelegate(() => { return new GuildItem(this); });
            searchInput = component.searchInput.GetComponent<InputField>();
            searchInput.onValueChanged.AddListener(OnSearchValueChange);
            toggle = component.toggle.GetComponent<ToggleEX>();
            toggle.onValueChanged.AddListener(OnToggleValueChange);
            // The clear button stays hidden until search text exists, and OnSearchValueChange
            // keeps it in step.
            GameObjectUtil.SetActive(component.searchClearBtn.gameObject, false);
            InitButtonEvents();
        }

   
        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.desTxt.text = Lang.Ins.Get("只显示自动加入的门派");
        }

        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;

            // The request goes out on each show. RefreshList runs when the reply event fires.
            BaseRequester<GuildRequester>.Ins.OnGuildListGet();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_List_Get_Ok, RefreshList);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_List_Get_Ok, RefreshList);
        }

        #region logic

        private void InitButtonEvents()
        {
            component.searchClearBtn.OnClickEvent = OnBtnClearSearch;
        }

        private void RefreshList()
        {
            searchList.Clear();
            List<GuildInfo> list = ManagedSingleton<GuildCreateData>.Ins.GetGuildList();
            if (string.IsNullOrEmpty(searchInput.text))
            {
                searchList.AddRange(list);
            }
            else
            {
                foreach (GuildInfo it in list)
                {
                    // Case-insensitive substring match, so "dra" matches a name containing
                    // "Dragon".
                    if (it.name.IndexOf(searchInput.text, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        searchList.Add(it);
                    }
                }
            }

            // With the toggle on, only guilds with no layer requirement whose joinMode is not
            // REFUSE_ALL stay listed. Walking backwards lets RemoveAt drop entries without
            // skipping the next one.
            if (toggle.isOn)
            {
                for (int i = searchList.Count - 1; i >= 0; i--)
                {
                    if (searchList[i].joinLayer > 0 || searchList[i].joinMode == EJoinGuildMode.REFUSE_ALL)
                    {
                        searchList.RemoveAt(i);
                    }
                }
            }

            guildLoopList.SetDataList(searchList);
        }

        #endregion


        #region UI

        private void OnSearchValueChange(string text)
        {
            GameObjectUtil.SetActive(component.searchClearBtn.gameObject, !string.IsNullOrEmpty(text));
            RefreshList();
        }

        private void OnToggleValueChange(bool isOn)
        {
            RefreshList();
        }

        private void OnBtnClearSearch()
        {
            // If the field held text, clearing it already fires OnSearchValueChange, which hides
            // the button and refreshes. RefreshList then runs once more.
            searchInput.text = string.Empty;
            RefreshList();
        }

        #endregion
    }


    /// <summary>
    /// Row for one GuildInfo. It uses the owning view to load textures and sends the apply request
    /// for its guild.
    /// </summary>
    public class GuildItem : LoopScrollCellItemDelegate
    {
        private GuildItemComponent component;
        private GuildInfo guildInfo;
        private GuildRecommendView view;

        public GuildItem(GuildRecommendView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildItemComponent(transform);
            component.joinBtn.OnClickEvent = OnBtnJoin;

            component.level.text = Lang.Ins.Get("门派等级：");
            component.joinTxt.text = Lang.Ins.Get("加入");
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            guildInfo = data as GuildInfo;
            GangtotemDB totemDB = DB.Get<GangtotemDB>(guildInfo.totem);
            // The flag and icon come from the GangtotemDB row for the guild's totem, and capacity
            // from the GuildlevelDB row for its level.
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + $"{totemDB.flag}", component.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + $"{totemDB.icon}", component.logo);
            component.name.text = guildInfo.name;
            component.levelTxt.text = $"{guildInfo.level}{Lang.Ins.Get("级")}";

            int capacity = DB.Get<GuildlevelDB>(guildInfo.level).capacity;
            // For example, 18 members at a level with capacity 20 shows "18/20".
            component.memberCount.text = $"{guildInfo.memberCount}/{capacity}";

            GameObjectUtil.SetActive(component.joinBtn, true);
            // The button state is set in steps: greyed when full and default otherwise, then
            // greyed again if the layer requirement exceeds the player's main dungeon layer.
            // REFUSE_ALL hides the button entirely.
            if (guildInfo.memberCount >= DB.Get<GuildlevelDB>(guildInfo.level).capacity)
            {
                component.joinBtn.SetGray(false);
            }
            else
            {
                component.joinBtn.SetDefault();
            }


            if (guildInfo.memberCount < capacity)
            {
                component.joinBtn.SetDefault();
            }

            if (guildInfo.joinLayer > 0)
            {
                // Shows the label, a line break, then the layer with "-1" appended, so joinLayer
                // 30 reads "30-1".
                component.conditionTxt.text = $"{Lang.Ins.Get("关卡要求")}\n{guildInfo.joinLayer}-{1}";
                if (guildInfo.joinLayer > ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
                {
                    component.joinBtn.SetGray(false);
                }
            }
            else
            {
                // Without a layer requirement, the text is the forbidden label in red for
                // REFUSE_ALL and the free-join label in green otherwise.
                if (guildInfo.joinMode == EJoinGuildMode.REFUSE_ALL)
                {
                    component.conditionTxt.text = ColorUtil.GetColorStr(Lang.Ins.Get("禁止加入"), "D64E44") ?? "";
                    GameObjectUtil.SetActive(component.joinBtn, false);
                }
                else
                {
                    component.conditionTxt.text = ColorUtil.GetColorStr(Lang.Ins.Get("自由加入"), "4c991a") ?? "";
                }
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure shows a tip and returns: already in a guild,
        /// guild full, layer requirement above the player's main dungeon layer, then rejoin
        /// cooldown.
        /// </summary>
        private void OnBtnJoin()
        {
            if (ManagedSingleton<GuildInfoData>.Ins.ID != null)
            {
                TipsUtils.OpenLangTips("您已加入了其他门派，无法重复加入");
                return;
            }

            if (guildInfo.memberCount >= DB.Get<GuildlevelDB>(guildInfo.level).capacity)
            {
                TipsUtils.OpenLangTips("当前门派已满员");
                return;
            }

            if (guildInfo.joinLayer > ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer)
            {
                TipsUtils.OpenLangTips("未满足当前加入条件");
                return;
            }

            // A NextEnterTime of 0 means no cooldown. Otherwise joining waits until server time
            // reaches it, and the tip shows enterCD as hours.
            if (ManagedSingleton<GuildInfoData>.Ins.NextEnterTime != 0 &&
                ServerTime.Ins.Time < ManagedSingleton<GuildInfoData>.Ins.NextEnterTime)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("退出门派{0}小时后才可以加入新门派！"),
                    ManagedSingleton<GuildInfoData>.Ins.GuildDB.enterCD));
                return;
            }

            // The request carries only the row's guildId.
            BaseRequester<GuildRequester>.Ins.OnGuildApply(guildInfo.guildId);
        }
    }
}

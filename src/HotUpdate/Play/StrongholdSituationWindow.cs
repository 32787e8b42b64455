/*
 * Shows the in-battle situation screen. The header holds the player's guild banner and name,
 * occupied stronghold count, guild score and personal diamond total. Below it are a guild tab and
 * a personal tab, each backed by a scrolling list. Selecting a tab sends a request with a flag
 * that is true for the personal tab, and the StrongholdSituationGet event carries that flag back.
 * The handler refreshes the header, sorts the matching cached list by score from highest to lowest
 * and shows it. Switching a tab off hides and clears the list of the tab recorded in curSubId.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using Proto;
using Spine;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdSituationWindow : DoWindow
    {
        private StrongholdSituationComponent component;
        private ToggleGroupEX toggleGroup;
        private LoopScrollCellList guildGroup;
        private LoopScrollCellList personGroup;
        /// <summary>
        /// Active tab index: 0 is guild, 1 is person and -1 is none. It is reset on hide so the
        /// first toggle at the next show is not treated as a repeat.
        /// </summary>
        public int curSubId = -1;

        public StrongholdSituationWindow() : base()
        {
            LoadViewPrefab("Stronghold/StrongholdSituation.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdSituationComponent(Transform);
            toggleGroup = component.toggleGroup.GetComponent<ToggleGroupEX>();
            guildGroup = component.guildGroup.GetComponent<LoopScrollCellList>();
            guildGroup.SetItemLogicDelegate(() => { return new StrongholdSituationGuildItem(this); });
            personGroup = component.personGroup.GetComponent<LoopScrollCellList>();
            personGroup.SetItemLogicDelegate(() => { return new StrongholdSituationPersonItem(this); });
            toggleGroup.onChildSwitch = OnChildSwitch;
            component.quitBtn.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            toggleGroup.childs[0].isOn = true;
        }

        protected override void OnHide()
        {
            ToggleGroupExtend.SetAllToggleExOff(toggleGroup);
            curSubId = -1;
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.StrongholdSituationGet, OnSituationGet, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.StrongholdSituationGet, OnSituationGet);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("门派战况");
            toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("个人战绩");
            component.title.text = Lang.Ins.Get("门派战况");
            component.tips.text = Lang.Ins.Get("驻守据点才会获得该据点的持续收益");
        }

        private void LoadCom()
        {
            // The banner and icon paths come from the totem record for the guild's TotemID,
            // prefixed with the guild asset folder.
            GangtotemDB db = DB.Get<GangtotemDB>(ManagedSingleton<GuildInfoData>.Ins.TotemID);
            LoadTex2d($"{UIAssetDefine.AtLoadGuild}{db.flag}", component.flog, null, false);
            LoadTex2d($"{UIAssetDefine.AtLoadGuild}{db.icon}", component.flogLogo, null, false);
            component.guildName.text = ManagedSingleton<GuildInfoData>.Ins.Name;
            component.occupyTxt.text = string.Format(Lang.Ins.Get("占领据点：{0}"), ManagedSingleton<StrongholdData>.Ins.GuildOccupyCount);
            component.recordTxt.text = string.Format(Lang.Ins.Get("门派战绩：{0}"), ManagedSingleton<StrongholdData>.Ins.GuildScore);
            component.gainTxt.text = string.Format(Lang.Ins.Get("个人钻石累计：{0}"), ManagedSingleton<StrongholdData>.Ins.Diamond);
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (curSubId == index && isOn)
            {
                return;
            }

            if (isOn)
            {
                curSubId = index;
                // The flag asks for personal data when true. Any index other than 0 counts as
                // personal.
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleGuildInfo(curSubId != 0);
            }
            else
            {
                if (curSubId == 0)
                {
                    GameObjectUtil.SetActive(component.guildGroup, false);
                    // Hides the list before clearing it. The list only becomes visible again when
                    // its data arrives in OnSituationGet.
                    guildGroup.Clear(true);
                }
                else if (curSubId == 1)
                {
                    GameObjectUtil.SetActive(component.personGroup, false);
                    personGroup.Clear(true);
                }
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        private void OnSituationGet(object data)
        {
            LoadCom();
            // The payload is the flag sent with the request: true fills the personal list and
            // false fills the guild list.
            if ((bool)data)
            {
                GameObjectUtil.SetActive(component.personGroup, true);
                // Sorts the shared cached list in place. Computing b minus a puts higher scores
                // first, so scores 5 and 9 end up as 9 then 5.
                ManagedSingleton<StrongholdData>.Ins.situationPersonInfos.Sort((a, b) => { return b.score - a.score; });
                personGroup.SetDataList(ManagedSingleton<StrongholdData>.Ins.situationPersonInfos);
            }
            else
            {
                GameObjectUtil.SetActive(component.guildGroup, true);
                // Uses the same descending score order for guilds before binding the list.
                ManagedSingleton<StrongholdData>.Ins.situationGuildInfos.Sort((a, b) => { return b.score - a.score; });
                guildGroup.SetDataList(ManagedSingleton<StrongholdData>.Ins.situationGuildInfos);
            }
        }
    }
}

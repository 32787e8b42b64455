/*
 * Shows the stronghold-battle result screen with two tabs: one lists guild rankings and one lists
 * personal rankings, each in its own scrolling list. Showing the window switches on the first tab.
 * The toggle callback records the chosen tab in curSubId and fills the matching list from the
 * cached current ranking. A ranking-fetched event for the guild ranking switches the header
 * between a victory panel (own rank 1) and a plain result panel, re-anchors both lists to fit and
 * reloads the active tab. Hiding turns off all toggles, resets curSubId to -1 and releases the
 * effect started on show.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using Spine;
using HotUpdate.UIExtern;
using Proto;

namespace HotUpdate.Play
{
    public class StrongholdSettleWindow : DoWindow
    {
        private StrongholdSettleComponent component;
        private ToggleGroupEX toggleGroup;
        private LoopScrollCellList guildGroup;
        private LoopScrollCellList personGroup;
        /// <summary>
        /// Index of the active tab: 0 is guild ranking, 1 is personal ranking and -1 is none. It is
        /// reset on hide so that turning tab 0 on at the next show is not ignored as a repeat.
        /// </summary>
        private int curSubId = -1;

        /// <summary>
        /// Handle returned by EffectUtils.PlayEffecting. It is reassigned on every show and
        /// released in OnHide.
        /// </summary>
        private Effect effect;

        public StrongholdSettleWindow() : base()
        {
            LoadViewPrefab("Stronghold/StrongholdSettle.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdSettleComponent(Transform);
            guildGroup = component.guildGroup.GetComponent<LoopScrollCellList>();
            guildGroup.SetItemLogicDelegate(() => { return new StrongholdSettleGuildItem(this); });
            personGroup = component.personGroup.GetComponent<LoopScrollCellList>();
            personGroup.SetItemLogicDelegate(() => { return new StrongholdSettlePersonItem(this); });

            toggleGroup = component.toggleGroup.GetComponent<ToggleGroupEX>();
            toggleGroup.onChildSwitch = OnChildSwitch;
            component.close.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Turning the first toggle on calls OnChildSwitch(0, true), which selects the guild
            // tab and loads its data.
            toggleGroup.childs[0].isOn = true;
            PlayEffect();
        }

        protected override void OnHide()
        {
            ToggleGroupExtend.SetAllToggleExOff(toggleGroup);
            // Without this reset, the next show would reach OnChildSwitch(0, true) with curSubId
            // already 0, and the early return would skip loading.
            curSubId = -1;
            if (effect != null)
            {
                effect.Release();
            }
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.victoryTitle.text = Lang.Ins.Get("胜利");
            component.settleTitle.text = Lang.Ins.Get("据点战结算");
            toggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("门派排行");
            toggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("个人排行");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // While the window is registered, ranking replies update the header and reload the
            // visible list.
            EventModule.Ins.WatchEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.OnCurrentRankGetOk, OnCurrentRankGet);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Selecting the tab that is already active does nothing, so the list is not reloaded.
            if (curSubId == index && isOn)
            {
                return;
            }

            if (isOn)
            {
                curSubId = index;
                LoadData();
            }
            else
            {
                // The list to clear is chosen by curSubId rather than by index, so it is always
                // the list of the tab last recorded as active.
                if (curSubId == 0)
                {
                    guildGroup.Clear(true);
                }
                else if (curSubId == 1)
                {
                    personGroup.Clear(true);
                }
            }
        }

        private void LoadData()
        {
            // Only the list for curSubId stays visible. Any value other than 0 loads the personal
            // ranking below.
            GameObjectUtil.SetActive(component.guildGroup, curSubId == 0);
            GameObjectUtil.SetActive(component.personGroup, curSubId == 1);
            if (curSubId == 0)
            {
                RankInfo info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdGuild);
                // If the ranking is not cached yet, the list is left as it is and gets filled
                // later through OnCurrentRankGet.
                if (info != null)
                {
                    guildGroup.SetDataList(info.rankList);
                }
            }
            else
            {
                RankInfo info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdPerson);
                if (info != null)
                {
                    personGroup.SetDataList(info.rankList);
                }
            }
        }

        private void OnCurrentRankGet(object data)
        {
            // The event payload is the RankingType that was fetched. Types other than the two
            // stronghold rankings are ignored.
            RankingType type = (RankingType)data;
            if (type == RankingType.StrongholdGuild)
            {
                RankInfo info = ManagedSingleton<RankingData>.Ins.GetCurrentRank(RankingType.StrongholdGuild);
                // Own rank 1 shows the victory header, and the lists' top edge moves 582 units
                // down instead of 490. The bottom inset stays 273 in both cases.
                if (info.selfRank != null && info.selfRank.Rank == 1)
                {
                    GameObjectUtil.SetActive(component.victory, true);
                    GameObjectUtil.SetActive(component.settle, false);
                    RectTransform guildRect = component.guildGroup.transform as RectTransform;
                    guildRect.offsetMin = new UnityEngine.Vector2(0, 273);
                    guildRect.offsetMax = new UnityEngine.Vector2(0, -582);
                    RectTransform personRect = component.personGroup.transform as RectTransform;
                    personRect.offsetMin = new UnityEngine.Vector2(0, 273);
                    personRect.offsetMax = new UnityEngine.Vector2(0, -582);
                }
                else
                {
                    GameObjectUtil.SetActive(component.victory, false);
                    GameObjectUtil.SetActive(component.settle, true);
                    RectTransform guildRect = component.guildGroup.transform as RectTransform;
                    guildRect.offsetMin = new UnityEngine.Vector2(0, 273);
                    guildRect.offsetMax = new UnityEngine.Vector2(0, -490);
                    RectTransform personRect = component.personGroup.transform as RectTransform;
                    personRect.offsetMin = new UnityEngine.Vector2(0, 273);
                    personRect.offsetMax = new UnityEngine.Vector2(0, -490);
                }
                // LoadData shows whichever tab is active, so a guild reply also refreshes the
                // personal list when that tab is open.
                LoadData();
            }
            else if (type == RankingType.StrongholdPerson)
            {
                LoadData();
            }
        }

        private void PlayEffect()
        {
            // The effect plays at the origin of the effect anchor, and OnHide releases the
            // returned handle.
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero, null, null, false, false);
        }
    }
}

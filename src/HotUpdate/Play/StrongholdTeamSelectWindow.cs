/*
 * Lets the player choose three actors for a stronghold team, either the shared attack team or one
 * stronghold's garrison, and then save it, withdraw it or start a fight with it. SwitchView reads
 * the opening data, copies the stored team into teamInfo and sets which buttons show. Slot picks,
 * the auto button and LoadTeam then edit teamInfo and redraw the three slot views. Every edit
 * sends the slot actor ids to the requester, and the StrongholdActorPowerGet event writes the
 * returned powers back into the filled slots. teamChange records whether teamInfo differs from
 * what SwitchView loaded, so team-set requests go out only after an edit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Proto;
using SuperScrollView;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class StrongholdTeamSelectWindow : DoWindow
    {
        /// <summary>
        /// The first two values only edit and save a team. AttackTeam, ResistTeam and StrikeTeam
        /// fight straight away: the first and last use the attack team, and ResistTeam uses this
        /// stronghold's garrison.
        /// </summary>
        public enum TeamType
        {
            SetAttackTeam = 0,          // 设置攻方队伍
            SetGarrisonTeam = 1,        // 设置守方队伍
            AttackTeam = 2,
            ResistTeam = 3,
            StrikeTeam = 4,             // 袭击防守方队伍
        }

        /// <summary>
        /// Passed as the data argument of SwitchView. strongholdId selects the garrison and goes
        /// with every request, and hero names the opponent for the fight types.
        /// </summary>
        public class Data
        {
            public StrongholdTeamSelectWindow.TeamType type;
            public int strongholdId;
            public HeroIDProto hero;
        }

        private StrongholdTeamSelectComponent component;

        /// <summary>
        /// Sized for the three-actor team; OnInited fills one entry per child of
        /// component.actorTeam.
        /// </summary>
        private StrongholdSelectItem[] actorTeam = new StrongholdSelectItem[3];

        /// <summary>
        /// Working copy of the team being edited. It is null while no team is stored and nothing
        /// has been picked, and OnHide sets it back to null.
        /// </summary>
        private StrongholdTeamInfo teamInfo;
        private int strongholdId;
        private HeroIDProto heroId;
        private StrongholdTeamSelectWindow.TeamType type;

        /// <summary>
        /// Set once a slot pick or the auto fill changes the working team after SwitchView.
        /// </summary>
        private bool teamChange = false;

        /// <summary>
        /// Actor ids of the stored team opened here, with 0 for empty slots. ActorFilter uses it to
        /// keep these actors selectable even though a stored team already holds them.
        /// </summary>
        private List<int> actorIds;

        public StrongholdTeamSelectWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdTeamSelect.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            this.component = new StrongholdTeamSelectComponent(this.Transform);
            for(var i = 0; i < this.component.actorTeam.transform.childCount; ++i)
            {
                // Each slot gets its index so OnSelectActor knows which team cell to change.
                actorTeam[i] = new StrongholdSelectItem(this, this.component.actorTeam.transform.GetChild(i), i, OnSelectActor);
            }
            teamInfo = new StrongholdTeamInfo();
            actorIds = new List<int>();

            // Clicking the mask closes the window without saving anything.
            component.mask.OnClickEvent = this.Close;
            component.garrisonBtn.OnClickEvent = this.OnClickGarrison;
            component.backBtn.OnClickEvent = this.OnClickBack;
            component.changeBtn.OnClickEvent = this.OnClickChange;
            component.autoBtn.OnClickEvent = this.OnClickAuto;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.autoTxt.text = Lang.Ins.Get("一键上阵");
            component.garrisonBtnTxt.text = Lang.Ins.Get("派遣驻军");
            component.backBtnTxt.text = Lang.Ins.Get("撤军");
            component.changeBtnTxt.text = Lang.Ins.Get("更换驻军");
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // Power results for the requests sent by LoadTeam and OnSelectActor arrive through
            // this event.
            EventModule.Ins.WatchEvent(EventId.StrongholdActorPowerGet, OnActorPowerGet);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.StrongholdActorPowerGet, OnActorPowerGet);
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            // teamInfo is cleared because SwitchView replaces it only when a stored team exists.
            // With no stored team, the next opening therefore starts empty.
            foreach (var item in actorTeam)
            {
                item.Release();
            }
            teamInfo = null;
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // data is expected to be a Data; any other value leaves _data null and the next line
            // throws.
            var _data = data as Data;
            type = _data.type;
            strongholdId = _data.strongholdId;
            heroId = _data.hero;
            StrongholdTeamInfo team = null;

            // Cleared first, so actorIds holds only the team opened this time, or nothing when no
            // team is stored.
            actorIds.Clear();
            if(_data.type == TeamType.SetAttackTeam)
            {
                team = ManagedSingleton<StrongholdData>.Ins.AttactTeam;
                component.garrisonBtnTxt.text = Lang.Ins.Get("确定阵容");

                GameObjectUtil.SetActive(component.garrisonBtn, true);
                GameObjectUtil.SetActive(component.backBtn, false);
                GameObjectUtil.SetActive(component.changeBtn, false);
            }
            else if(_data.type == TeamType.SetGarrisonTeam)
            {
                // Find returns the garrison entry for this stronghold, or null when none is
                // stationed there. With none, only the dispatch button shows; with one, the
                // withdraw and change buttons show instead.
                team = ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Find(x => x.strongholdId == strongholdId);
                GameObjectUtil.SetActive(component.garrisonBtn, team == null);
                GameObjectUtil.SetActive(component.backBtn, team != null);
                GameObjectUtil.SetActive(component.changeBtn, team != null);
                if(team == null)
                {
                    component.garrisonBtnTxt.text = Lang.Ins.Get("派遣驻军");
                }
            }
            else
            {
                // The fight types show the stored team and offer only the fight button.
                if(_data.type == TeamType.AttackTeam || _data.type == TeamType.StrikeTeam)
                {
                    team = ManagedSingleton<StrongholdData>.Ins.AttactTeam;
                }
                else if(_data.type == TeamType.ResistTeam)
                {
                    team = ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Find(x => x.strongholdId == strongholdId);
                }

                GameObjectUtil.SetActive(component.garrisonBtn, true);
                GameObjectUtil.SetActive(component.backBtn, false);
                GameObjectUtil.SetActive(component.changeBtn, false);
                component.garrisonBtnTxt.text = Lang.Ins.Get("立即战斗");
            }
            
            if(team != null)
            {
                // Empty stored slots become 0 so that actorIds stays index-aligned with the three
                // slots.
                actorIds.AddRange(team.Team.Select(c => c == null ? 0 : c.ActorId).ToList());

                // Only ActorId is copied into new protos, so edits made in this window leave the
                // stored team untouched until a request saves them.
                teamInfo = new StrongholdTeamInfo();
                teamInfo.strongholdId = team.strongholdId;
                for(var i = 0; i < team.Team.Length; ++i)
                {
                    if(team.Team[i] == null) continue;
                    teamInfo.Team[i] = new StrongpointTeamActorProto();
                    teamInfo.Team[i].ActorId = team.Team[i].ActorId;
                }
            }

            // A freshly loaded team counts as unchanged, and its first display plays no effect.
            teamChange = false;
            LoadTeam(false);
        }

        /// <summary>
        /// Passes each working slot to its view, or null to every view when there is no team. It
        /// then requests power for the team's actor ids, with 0 standing for empty slots.
        /// </summary>
        private void LoadTeam(bool playEffect)
        {
            for (var i = 0; i < actorTeam.Length; ++i)
            {
                actorTeam[i].SetData(teamInfo != null ? teamInfo.Team[i] : null, playEffect);
            }

            if (teamInfo != null)
            {
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleActorPowerGet(teamInfo.Team.Select(c => c == null ? 0 : c.ActorId).ToArray());
            }
        }

        /// <summary>
        /// Called by a slot with its index and the chosen actor. Picking the actor already in that
        /// cell returns early, so teamChange stays as it was. Otherwise the cell is filled or
        /// overwritten, redrawn with its effect, and power is requested again.
        /// </summary>
        private void OnSelectActor(int cell, ActorInfo actor)
        {
            if(teamInfo == null)
            {
                teamInfo = new StrongholdTeamInfo();
            }

            if (teamInfo.Team[cell] != null && teamInfo.Team[cell].ActorId == actor.db.id)
            {
                return;
            }
            teamChange = true;
            if(teamInfo.Team[cell] == null)
            {
                teamInfo.Team[cell] = new StrongpointTeamActorProto();
                teamInfo.Team[cell].ActorId = actor.db.id;
            }
            else
            {
                teamInfo.Team[cell].ActorId = actor.db.id;
            }
            actorTeam[cell].SetData(teamInfo.Team[cell], true);
            BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleActorPowerGet(teamInfo.Team.Select(c => c == null ? 0 : c.ActorId).ToArray());
        }

        private void OnClickGarrison()
        {
            // All three slots must be filled. A team with actor 5, an empty slot and actor 9 shows
            // the tip and sends nothing.
            if(teamInfo == null || Array.Exists(teamInfo.Team, x=> x == null))
            {
                TipsUtils.OpenLangTips("需上阵满3个古神才可派遣驻军队伍");
                return;
            }

            if(teamChange)
            {
                // The team is saved as the attack team for the three attack types and as this
                // stronghold's garrison for the rest.
                var isAttack = type == TeamType.AttackTeam || type == TeamType.StrikeTeam || type == TeamType.SetAttackTeam;
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamSet(teamInfo.Team.Select(x => x.ActorId).ToArray(), strongholdId, isAttack);
            }

            // The three fight branches share two checks. If the hero already appears in a fight at
            // this stronghold, as attacker or as a non-guard defender, a tip shows and the window
            // stays open. At least one team actor must also be alive.
            if(type == TeamType.AttackTeam)
            {
                var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
                if(heroId != null && info.fightList.Exists(x=> HeroId.IsSame(heroId, x.attackInfo.Id) || (!x.isGuard && HeroId.IsSame(heroId, x.guardInfo.Id))))
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("对方的队伍正在战斗中"));
                    return;
                }

                // The fight is allowed if any one of the three actors is alive. If all three are
                // dead, the tip shows and the window still closes afterwards.
                if(Array.Exists(teamInfo.Team, x=> !ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(x.ActorId).isDead))
                {
                    BaseRequester<StrongholdRequester>.Ins.OnStrongholdFight(strongholdId, heroId);
                }
                else
                {
                    TipsUtils.OpenLangTips("您的队伍已经被消灭");
                }
            }
            else if(type == TeamType.ResistTeam)
            {
                var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
                if(heroId != null && info.fightList.Exists(x=> HeroId.IsSame(heroId, x.attackInfo.Id) || (!x.isGuard && HeroId.IsSame(heroId, x.guardInfo.Id))))
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("对方的队伍正在战斗中"));
                    return;
                }

                if(Array.Exists(teamInfo.Team, x=> !ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(x.ActorId).isDead))
                {
                    BaseRequester<StrongholdRequester>.Ins.OnStrongholdResist(strongholdId, heroId);
                }
                else
                {
                    TipsUtils.OpenLangTips("您的队伍已经被消灭");
                }
            }
            else if(type == TeamType.StrikeTeam)
            {
                var info = ManagedSingleton<StrongholdData>.Ins.GetStronghold(strongholdId);
                if(heroId != null && info.fightList.Exists(x=> HeroId.IsSame(heroId, x.attackInfo.Id) || (!x.isGuard && HeroId.IsSame(heroId, x.guardInfo.Id))))
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("对方的队伍正在战斗中"));
                    return;
                }

                // Unlike the two branches above, an all-dead team returns here and leaves the
                // window open.
                if(!Array.Exists(teamInfo.Team, x=> !ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(x.ActorId).isDead))
                {
                    TipsUtils.OpenLangTips("您的队伍已经被消灭");
                    return;
                }

                BaseRequester<StrongholdRequester>.Ins.OnStrongholdBattleStrikeAttack(strongholdId, heroId);
            }
            // Reached after saving for the Set types, and after the fight request or the dead-team
            // tip for AttackTeam and ResistTeam.
            Close();
        }

        /// <summary>
        /// SwitchView shows this button only while a garrison exists. The click asks to withdraw
        /// this stronghold's garrison and closes the window.
        /// </summary>
        private void OnClickBack()
        {
            BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamBack(strongholdId, false);
            Close();
        }

        /// <summary>
        /// Uses the same full-team rule as dispatching. An unchanged team returns early with the
        /// window still open. A changed team is saved as the garrison, with false as the attack
        /// flag, and the window closes.
        /// </summary>
        private void OnClickChange()
        {
            if(teamInfo == null || Array.Exists(teamInfo.Team, x=> x == null))
            {
                TipsUtils.OpenLangTips("需上阵满3个古神才可派遣驻军队伍");
                return;
            }
            
            if(!teamChange)
            {
                return;
            }

            BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamSet(teamInfo.Team.Select(x => x.ActorId).ToArray(), strongholdId, false);
            Close();
        }

        /// <summary>
        /// One value is read per filled slot, in slot order. With slots filled, empty and filled,
        /// power[0] goes to slot 0 and power[1] goes to slot 2.
        /// </summary>
        private void OnActorPowerGet(object data)
        {
            var power = data as BigInt[];
            int t = 0;
            for (var i = 0; i < actorTeam.Length; ++i)
            {
                if(teamInfo.Team[i] != null)
                {
                    actorTeam[i].SetPower(power[t]);
                    ++t;
                }
            }
        }

        /// <summary>
        /// Fills slot i with the strongest eligible actor from races 2i+1 and 2i+2. For example,
        /// slot 0 draws from races 1 and 2, and slot 2 from races 5 and 6. Actors are ranked by
        /// GetSumFightAttr, and the strict comparison keeps the first one found on a tie.
        /// </summary>
        public void OnClickAuto()
        {
            if (teamInfo == null)
            {
                teamInfo = new StrongholdTeamInfo();
                teamInfo.strongholdId = strongholdId;
            }

            for (int i = 0; i < 3; ++i)
            {
                var actors = ManagedSingleton<ActorData>.Ins.GetActorsByRace((i * 2) + 1).Where(this.ActorFilter).ToList();
                actors.AddRange(ManagedSingleton<ActorData>.Ins.GetActorsByRace((i * 2) + 2).Where(this.ActorFilter).ToList());
                BigInt maxPower = null;
                ActorInfo actor = null; 
                for (var j = 0; j < actors.Count; ++j)
                {
                    var power = ManagedSingleton<ActorData>.Ins.GetSumFightAttr(actors[j]);
                    if (maxPower == null || power > maxPower)
                    {
                        actor = actors[j];
                        maxPower = power;
                    }
                }

                // When a race pair has no eligible actor, the loop stops and leaves that slot and
                // any later slots as they were.
                if(actor == null)
                {
                    break;
                }

                // teamChange is set only when a slot actually receives a different actor.
                if (teamInfo.Team[i] == null)
                {
                    teamChange = true;
                    teamInfo.Team[i] = new StrongpointTeamActorProto();
                    teamInfo.Team[i].ActorId = actor.db.id;
                }
                else if (teamInfo.Team[i].ActorId != actor.db.id)
                {
                    teamChange = true;
                    teamInfo.Team[i].ActorId = actor.db.id;
                }
            }

            // Redraws every slot with the effect and requests power, even when nothing changed.
            LoadTeam(true);
        }

        /// <summary>
        /// Rejects actors without a proto and actors marked dead in the stronghold data. It also
        /// rejects actors already in the stored attack team or in any garrison, unless they belong
        /// to the team opened here. For example, an actor guarding another stronghold is skipped,
        /// but one in the garrison being edited stays available.
        /// </summary>
        private bool ActorFilter(ActorInfo actor)
        {
            if(actor.proto == null)
            {
                return false;
            }
              
            if(ManagedSingleton<StrongholdData>.Ins.AttactTeam != null && Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x=> x != null && !actorIds.Contains(x.ActorId) && x.ActorId == actor.db.id))
            {
                return false;
            }

            if(ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Exists(x => Array.Exists(x.Team, a => !actorIds.Contains(a.ActorId) && a.ActorId == actor.db.id)))
            {
                return false;
            }

            if(ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(actor.db.id).isDead)
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Runs the arena fight screen. InitValue fills the opponent (right) and own (left) header panels
 * and three scroll lists: own team, enemy team, and a choose list padded to three cells. The view
 * then picks which allied unit the scene camera follows. It makes that choice from the units
 * already stored in ArenaData when shown, or from each allied player unit announced by the
 * enter-view event, preferring the team's slot-1 actor when that cell is open. Fight input is
 * switched off before the VS intro tween and back on when it ends. On dungeon finish a result
 * window opens after a delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using System.Collections.Generic;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class MainArenaDungeonView : UIView
    {
        /// <summary>
        /// Wraps the prefab's child objects; built in OnInited and used by every other method.
        /// </summary>
        private ArenaDungeonComponent component;
        private HeroData heroData;
        /// <summary>
        /// Units the camera may focus. The copy made in OnShow takes every ArenaData entry, while
        /// later additions take only own-faction units keyed by actorId.
        /// </summary>
        Dictionary<int, HeroData> ActorsData = new Dictionary<int, HeroData>();
        private UIExtern.LoopScrollCellList LeftGroup;
        private UIExtern.LoopScrollCellList RightGroup;
        private UIExtern.LoopScrollCellList ChooseGroup;
        /// <summary>
        /// Holds the actorId of the focused unit, not its scene Guid; -1 means nothing chosen yet.
        /// </summary>
        public int guid = -1;
        /// <summary>
        /// Seconds derived from millisecond values; written here but not read in this file.
        /// </summary>
        private float timer;
        /// <summary>
        /// Becomes true once a focus has been chosen, so OnHeroEnterView stops picking; reset in
        /// OnHide.
        /// </summary>
        public bool CramerInit = false;
        /// <summary>
        /// Guards OnLoadComplete so the intro runs at most once per show.
        /// </summary>
        private bool PlayAni = false;

        public MainArenaDungeonView() {
            LoadViewPrefab("Main/Dungeon/ArenaDungeon.prefab");
        }
        /// <summary>
        /// Each list creates its items with this view, so the items can call back into
        /// GetHeroUnitById, RefreshChosse and guid.
        /// </summary>
        protected override void OnInited() {
            base.OnInited();
            component = new ArenaDungeonComponent(Transform);
            LeftGroup = component.actorLIst.GetComponent<UIExtern.LoopScrollCellList>();
            LeftGroup.SetItemLogicDelegate(() => new AreaMyActorItem(this));
            RightGroup = component.actorLIstD.GetComponent<UIExtern.LoopScrollCellList>();
            RightGroup.SetItemLogicDelegate(() => new AreaActorItem(this));
            ChooseGroup = component.chooseLIst.GetComponent<UIExtern.LoopScrollCellList>();
            ChooseGroup.SetItemLogicDelegate(() => new AreaChooseItem(this));
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Cancels the pending 3-second SetView so it cannot refocus after the view is gone.
            Timer.Clear(SetView);
            ActorsData.Clear();
            LeftGroup.Clear();
            RightGroup.Clear();
            ChooseGroup.Clear();
            // Clearing focus state here lets the next OnShow choose a focus again from scratch.
            guid = -1;
            CramerInit = false;
        }

        protected override void OnRegister() {
            base.OnRegister();
            Ins.Event.WatchEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.WatchEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            
            Ins.Event.WatchEvent(Events.Scene_UpdateHp, OnHeroHpChange);
            Ins.Event.WatchEvent(Events.Self_HpChange, OnSelfHpChange);
            Ins.Event.WatchEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.WatchEvent(Events.Scene_Change, Close);
        }
        protected override void OnUnRegister() {
            base.OnUnRegister();
            // The enter-view watch is added in OnShow rather than OnRegister, and is dropped here
            // together with the rest.
            Ins.Event.RemoveEvent(EventId.SavageLand_Actor_Enter_View, OnHeroEnterView);

            Ins.Event.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            Ins.Event.RemoveEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            
            Ins.Event.RemoveEvent(Events.Scene_UpdateHp, OnHeroHpChange);
            Ins.Event.RemoveEvent(Events.Self_HpChange, OnSelfHpChange);
            Ins.Event.RemoveEvent(EventId.Dungeon_Leave, Close);
            Ins.Event.RemoveEvent(Events.Scene_Change, Close);
        }
        /// <summary>
        /// InitValue runs first so the panels sit in their start pose before any intro can start.
        /// If ArenaData already holds units, the intro starts at once and focus is chosen from
        /// them; otherwise both wait for the first OnHeroEnterView.
        /// </summary>
        protected override void OnShow() {
            PlayAni = false;
            InitValue();
            Ins.Event.WatchEvent(EventId.SavageLand_Actor_Enter_View, OnHeroEnterView);
            // Second pass 3 seconds later picks up own-faction units that arrived without an
            // enter-view event.
            Timer.Once(3, SetView);
            if(ManagedSingleton<ArenaData>.Ins.ActorsData.Count != 0) {
                if(!PlayAni) {
                    PlayAni = true;
                    OnLoadComplete();
                }
                ActorsData = new Dictionary<int, HeroData>(ManagedSingleton<ArenaData>.Ins.ActorsData);
                foreach(KeyValuePair<int, HeroData> unit in ActorsData) {
                    // When team cell 1 is open and the team has an actor at index 1, only the
                    // own-faction unit whose actorId equals that actor's db.id is accepted and all
                    // others are skipped; otherwise the first own-faction unit found is taken.
                    if(ManagedSingleton<ActorData>.Ins.CellIsOpen(1) && ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId) != null && ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId)[1] != null) {
                        if(GlobalModule.SelfData.faction != unit.Value.faction || unit.Value.actorId != ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId)[1].db.id) {
                            continue;
                        }
                        SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(unit.Value.Guid);
                        guid = unit.Value.actorId;
                        RefreshChosse();
                        CramerInit = true;
                        // Returning after the first match keeps CramerInit true, so later
                        // enter-view events do not override this choice.
                        return;
                    } else if(GlobalModule.SelfData.faction == unit.Value.faction) {
                        SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(unit.Value.Guid);
                        guid = unit.Value.actorId;
                        RefreshChosse();
                        CramerInit = true;
                        return;
                    }
                }
            }
        }

        void InitValue() {
            GameObjectUtil.SetActive(component.midContainer, true);

            // Right-hand panel shows the chosen opponent's head, frame, name and score, with item
            // 204's icon beside the score.
            LoadTex2d(UIConfigure.GetHeadIcon(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.HeadID), component.rHeadIcon);
            UIConfigure.SetHeadFrameIcon(ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.FrameID, this, component.rKuang);
            var name = ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.Name.ToStringUtf8();
            component.rNameTxt.text = name;
            var score = ManagedSingleton<ArenaData>.Ins.choosePlayer.Score;
            component.rScoreNum.text = score.ToString();
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.rScoreIcon);
            name = ManagedSingleton<ArenaData>.Ins.choosePlayer.HeroProfile.Name.ToStringUtf8();
            component.playerNameTxt.text = name;
            component.tipTxt.text = Ins.Lang.Get("点击头像切换视角");

            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.lHeadIcon);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.lKuang);
            var enemyActors = ManagedSingleton<ArenaData>.Ins.choosePlayer.FightActors.FightActor.ToList();
            
            RightGroup.SetDataList(enemyActors);

            List<ActorInfo> myActors = new List<ActorInfo>();
            foreach(var actor in ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId))
            {
                if(actor != null) {
                    myActors.Add(actor);
                }
            }
            // The team is shown in reverse order in the left list.
            myActors.Reverse();
            LeftGroup.SetDataList(myActors);
            List<ActorInfo> chooseActors = new List<ActorInfo>(myActors);
            // Pads with nulls so the choose list always has at least three cells. Example: team
            // [a, null, b] gives myActors [b, a]; padding makes [b, a, null]; the reverse gives
            // [null, a, b].
            while(chooseActors.Count < 3) {
                ActorInfo hero = null;
                chooseActors.Add(hero);
            }
            chooseActors.Reverse();
            ChooseGroup.SetDataList(chooseActors);

            component.lNameTxt.text = GlobalModule.SelfData.Name;
            score = ManagedSingleton<ArenaData>.Ins.Score;
            component.lScoreNum.text = score.ToString();
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.lScoreIcon);
            component.selfNameTxt.text = GlobalModule.SelfData.Name;

            GameObjectUtil.SetActive(component.midContainer, true);
            var left = component.left.GetComponent<RectTransform>();
            var right = component.right.GetComponent<RectTransform>();
            var middle = component.vsIcon;
            // Start pose for the intro: the VS icon at 3x scale and fully transparent, and both
            // panels at x = 0 so PlayerAnimation can slide them to ±440.
            middle.transform.localScale = Vector3.one * 3;
            var color = middle.color;
            color.a = 0;
            middle.color = color;
            left.anchoredPosition = new Vector2(0, -20);
            right.anchoredPosition = new Vector2(0, 24);
        }
        /// <summary>
        /// Adds own-faction units from ArenaData that are not yet known, then keeps the camera on
        /// guid if that actor is present.
        /// </summary>
        public void SetView() {
            foreach(KeyValuePair<int, HeroData> pair in ManagedSingleton<ArenaData>.Ins.ActorsData) {
                if(!ActorsData.ContainsKey(pair.Key) && pair.Value.faction == GlobalModule.SelfData.faction) {
                    ActorsData.Add(pair.Key, pair.Value);
                }
            }
            if(ActorsData.ContainsKey(guid)) {
                SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(ActorsData[guid].Guid);
                return;
            }
            // Otherwise the camera falls back to the first stored unit.
            if(ActorsData == null || ActorsData.Count != 0) {
                SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(ActorsData.First().Value.Guid);
            }
        }

        void PlayerAnimation() {
            var left = component.left.GetComponent<RectTransform>();
            var right = component.right.GetComponent<RectTransform>();
            var middle = component.vsIcon;
            EffectUtils.PlayEffect(2100055, component.effect.transform, Vector2.zero);
            // Sets the countdown only while the fight start is still in the future.
            if(ManagedSingleton<ArenaData>.Ins.FightTime > Ins.ServerTime.Time) {
                timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ArenaData>.Ins.FightTime) / 1000.0f;
            }
            // SetUpdate(true) runs the sequence on unscaled time. Panels slide in and the icon
            // shrinks from 3 to 0.8 while fading in (0.25 s), then settles to 1 (0.2 s).
            var seq = DOTween.Sequence().SetUpdate(true);
            seq.Append(DOTween.To(() => left.anchoredPosition, v => left.anchoredPosition = v, new Vector2(440, -20), 0.25f));
            seq.Join(DOTween.To(() => right.anchoredPosition, v => right.anchoredPosition = v, new Vector2(-440, 24), 0.25f));
            seq.Join(middle.transform.DOScale(0.8f, 0.25f));
            seq.Join(middle.DOFade(1, 0.25f));
            seq.Append(middle.transform.DOScale(1, 0.2f));
            // Hold time is the seconds left until FightTime minus the 0.7 s of tweens, floored at
            // 0. Example: 3000 ms left gives 2.3 s, so the slide-out ends about 3 s after the
            // sequence starts.
            float time = Mathf.Max(0, (ManagedSingleton<ArenaData>.Ins.FightTime - Ins.ServerTime.Time) / 1000.0f - 0.7f);
            seq.AppendInterval(time);
            seq.Append(DOTween.To(() => left.anchoredPosition, v => left.anchoredPosition = v, new Vector2(0, -20), 0.25f));
            seq.Join(DOTween.To(() => right.anchoredPosition, v => right.anchoredPosition = v, new Vector2(0, 24), 0.25f));
            seq.Join(middle.DOFade(0, 0.25f));
            // Fight input, disabled in OnLoadComplete, is enabled again only after the panels have
            // slid back out.
            seq.onComplete = () => {
                Ins.Event.TriggerEvent(EventId.MainView_FightEnable, null, true, true);
            };
        }

        void OnDungeonTimeLimit() {
            timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ArenaData>.Ins.FightTime) / 1000.0f;
        }

        void OnSelfHpChange() {

        }

        /// <summary>
        /// Acts only when the payload is the same object as the last unit from OnHeroEnterView and
        /// that unit is own-faction; copies its Hp into the stored entry.
        /// </summary>
        void OnHeroHpChange(object data) {
            if(heroData != data as HeroData || heroData.faction != GlobalModule.SelfData.faction) {
                return;
            }
            if(ActorsData.ContainsKey(heroData.actorId)) {
                ActorsData[heroData.actorId].Hp = heroData.Hp;
            }
        }

        /// <summary>
        /// Stores the payload in heroData for the HP handler and starts the intro on the first
        /// arrival. Only own-faction player units are added, and while no focus exists they go
        /// through the same slot-1 rule as OnShow.
        /// </summary>
        void OnHeroEnterView(object data) {
            heroData = data as HeroData;
            if(!PlayAni) {
                PlayAni = true;
                OnLoadComplete();
            }
            if(!ActorsData.ContainsKey(heroData.actorId) && heroData.faction == GlobalModule.SelfData.faction && heroData.unitType == (int)UnitType.Player) {
                ActorsData.Add(heroData.actorId, heroData);
                if(!CramerInit) {
                    if(ManagedSingleton<ActorData>.Ins.CellIsOpen(1) && ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId) != null && ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId)[1] != null) {
                        if(heroData.faction == GlobalModule.SelfData.faction && heroData.actorId == ManagedSingleton<ActorData>.Ins.GetActorsByTeam(ManagedSingleton<ArenaData>.Ins.ArenaMountainDB.fightTeamId)[1].db.id) {
                            SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(heroData.Guid);
                            guid = heroData.actorId;
                            RefreshChosse();
                            CramerInit = true;
                            return;
                        }
                    } else if(heroData.faction == GlobalModule.SelfData.faction) {
                        SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(heroData.Guid);
                        guid = heroData.actorId;
                        RefreshChosse();
                        CramerInit = true;
                        return;
                    }
                }
               
            }
        }
        /// <summary>
        /// Returns null for unknown or dead actors, so callers can treat both cases as unavailable.
        /// </summary>
        public HeroData GetHeroUnitById(int id) {
            if(ActorsData.ContainsKey(id) && !ActorsData[id].IsDead) {
                return ActorsData[id];
            }
            return null;
        }

        /// <summary>
        /// Moves focus to the first stored unit with Hp above 0; if none has HP, the focus and guid
        /// stay as they were.
        /// </summary>
        public void SetOtherView() {

            foreach(KeyValuePair<int, HeroData> pair in ActorsData) {
                if(pair.Value.Hp <= 0) {
                    continue;
                }
                guid = pair.Value.actorId;
                SceneController.Ins.FocusedUnit = UnitManager.Ins.GetUnit(pair.Value.Guid);
                RefreshChosse();
                return;
            }
        }
        /// <summary>
        /// Turns fight input off, then starts the intro after 0.5 s; PlayerAnimation's completion
        /// turns input back on.
        /// </summary>
        private void OnLoadComplete() {
            Ins.Event.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
            Timer.Once(0.5f, PlayerAnimation);
        }

        public void RefreshChosse() {
            ChooseGroup.RefreshAllItem();
        }

        void DungenonEnd(object data) {
            // The payload is true on defeat. After 2.5 s the matching window opens and Escrower is
            // stopped in either case.
            bool failed = (bool)data;
            Timer.Once(2.5f, () => {
                if(failed) {
                    Ins.Window.Open<DungeonDefeatWindow>((int)UITop.Left, UIRootType.UI, new DungeonDefeatWindow.Data() {
                        type = (int)DungeonType.Arena
                    });
                }
                else {
                    Ins.Window.Open<DungeonVictoryWindow>((int)UITop.Left, UIRootType.UI, new DungeonVictoryWindow.Data() {
                        type = (int)DungeonType.Arena
                    });
                }
                Ins.Escrower.Stop();
            });
        }
    }
}

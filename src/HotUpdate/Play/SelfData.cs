/*
 * Holds the local player's own hero state and drives its scene unit. CreateUnit builds or reuses
 * the leader unit, places and turns it, then loads its assets and raises Self_EnterScene once
 * loading finishes. Initialize runs after that: it starts the behavior, replays a death or spirit
 * state, focuses camera and scene on this hero and raises Self_Inited. Death is not stored here
 * but read from and written to the shared ActorData team flags. Squad ids, pets, escort and the
 * privilege flags live on this object until Clean, ReleaseUnit or Release reset them.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SelfData : HeroData
    {
        /// <summary>
        /// Release and ReleaseUnit replace Pets with a new dictionary rather than clearing it, so a
        /// reference taken earlier keeps the old entries.
        /// </summary>
        public Dictionary<long, PetData> Pets { get; set; } = new Dictionary<long, PetData>();
        /// <summary>
        /// Set to null by both ReleaseUnit and Release.
        /// </summary>
        public EscortData Escort { get; set; }
        /// <summary>
        /// Reset to 0 by ReleaseUnit.
        /// </summary>
        public int enterSceneSer;

        public SceneId SceneId { get; }

        //瞬移
        public bool flyUp;

        public bool isNew = false;
        public int isFanli;
        public SelfData()
        {
            // SceneId is get-only, so this instance is the one the object keeps for its whole
            // life.
            SceneId = new SceneId();
        }

        public void Initialize()
        {
            // Without a Unit nothing is started, so CreateUnit has to run before this.
            if (Unit == null)
            {
                return;
            }

            Unit.Behavior.Start();
            if (IsDead)
            {
                // spiriting is used up here: it is cleared, so a second Initialize while still
                // dead runs the dead behavior instead.
                if (spiriting)
                {
                    spiriting = false;
                    Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<SpiritData>());
                }
                else
                {
                    Unit.Behavior.Execute(Singleton<BehaviorFactory>.Ins.TakeData<DeadData>());
                }
            }

            // After any death state is applied, the camera is reset and scene focus moves to this
            // hero. Head info is rebuilt and Self_Inited is raised last, so listeners see the hero
            // fully set up.
            Singleton<CameraManager>.Ins.Reset();
            Singleton<SceneController>.Ins.FocusedUnit = this;
            ValidateHeadInfoDisplay();
            // Checked again because ValidateHeadInfoDisplay may have released the head info or
            // left it uncreated.
            if (Unit != null && Unit.HeadInfo != null)
            {
                Unit.HeadInfo.ValidateHpActive();
            }

            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_Inited);
        }

        /// <summary>
        /// The own hero can never be picked as an attack target.
        /// </summary>
        public override bool CanBeAttacked => false;

        public override int Type => 1;//角色请求类型

        public override bool IsSelf => true;

        public override bool IsOurSelf => true;

        public override bool IsDead
        {
            // Returns false when every team slot is empty; otherwise returns true only when no
            // filled slot is alive. Example: MainTeam [A, null, B] with dead flags [true, false,
            // false] gives false because B in slot 2 lives; flags [true, false, true] give true.
            get
            {
                if (!Array.Exists(ManagedSingleton<ActorData>.Ins.MainTeam, x => x != null))
                {
                    return false;
                }

                // Only indices 0 to 2 are checked, so MainTeam and MainActorIsDead need at least
                // three entries.
                for (int i = 0; i < 3; i++)
                {
                    if (ManagedSingleton<ActorData>.Ins.MainTeam[i] != null && !ManagedSingleton<ActorData>.Ins.MainActorIsDead[i])
                    {
                        return false;
                    }
                }

                return true;
            }
            set
            {
                // Setting true marks only the slot at MainCell dead. Self_Dead fires just when no
                // member is left alive, so losing one of three members raises nothing.
                if (value)
                {
                    ManagedSingleton<ActorData>.Ins.MainActorIsDead[ManagedSingleton<ActorData>.Ins.MainCell] = value;
                    if (IsDead)
                    {
                        Singleton<EventModule>.Ins.TriggerEvent(Events.Self_Dead, null, null, true);
                    }
                }
                else
                {
                    // Setting false revives every slot at once by clearing all dead flags, and
                    // raises no event.
                    Array.Clear(ManagedSingleton<ActorData>.Ins.MainActorIsDead, 0, ManagedSingleton<ActorData>.Ins.MainActorIsDead.Length);
                }
            }
        }

        /// <summary>
        /// Squad ids tracked for this hero; AddSquad keeps them unique and ReleaseUnit empties
        /// them.
        /// </summary>
        private readonly List<long> squads = new List<long>();
        public bool IsNewHero { get; set; } = false;
        public long RoleCreateTime { get; set; }
        public Vector2 movePosition = Vector2.zero;
        /// <summary>
        /// Falls back to zero when ActorData returns no power record, so callers never get null.
        /// </summary>
        public BigInt MainActorAttrPower => ManagedSingleton<ActorData>.Ins.GetMainActorAttrPower()?.power ?? new BigInt(0);
        public BigInt MainMaxActorAttrPower => ManagedSingleton<ActorData>.Ins.GetMainMaxActorAttrPower()?.power ?? new BigInt(0);

        public bool AdvPrivilege { get; set; }            // 自动剧情特权(付费)
        public bool NvShenPrivilege { get; set; }         // 女神试炼-一键通关特权(付费)
        public bool SweepPrivilege { get; set; }          // 扫荡特权(付费)
        public bool MainDungeonPrivilege { get; set; }    // 超能力副本-一键通关特权(付费)

        public bool FastkillPrivilege { get; set; }  // 秒杀挂机特权(付费)

        //月卡
        public bool MonthCardAdvPrivilege { get; set; }            // 自动剧情特权(月卡)
        public bool MonthCardSweepPrivilege { get; set; }          // 扫荡特权(月卡)
        public bool MonthCardMainDungeonPrivilege { get; set; }    // 超能力副本-一键通关特权(月卡)

        /// <summary>
        /// Resets the head frame and every paid and month-card privilege; unit, pets and squads are
        /// left as they are.
        /// </summary>
        public void Clean()
        {
            frameId = 0;
            AdvPrivilege = false;
            NvShenPrivilege = false;
            SweepPrivilege = false;
            MainDungeonPrivilege = false;
            MonthCardAdvPrivilege = false;
            MonthCardSweepPrivilege = false;
            MonthCardMainDungeonPrivilege = false;
            FastkillPrivilege = false;
        }
        /// <summary>
        /// Calls the base class Release directly, skipping this class's own Release override. It
        /// then drops pets, escort, the scene entry counter, the flyUp flag and the squad list.
        /// </summary>
        public void ReleaseUnit()
        {
            base.Release();
            Pets = new Dictionary<long, PetData>();
            Escort = null;
            enterSceneSer = 0;
            flyUp = false;

            squads.Clear();
        }

        public string GetHeadIcon()
        {
            return UIConfigure.GetHeadIcon(headId, race);
        }

        public string GetHeadFrameIcon()
        {
            return UIConfigure.GetHeadFrameIcon(frameId);
        }

        public bool IsSelfByGuid(long guid)
        {
            return Guid == guid;
        }

        /// <summary>
        /// Friendliness is decided by the scene's current PK mode, not by this hero's own fields.
        /// </summary>
        public bool IsFriendly(UnitData targeter)
        {
            return Singleton<SceneController>.Ins.PkMode.IsFriendly(targeter);
        }

        /// <summary>
        /// Needs a positive teamId, so a teamId of 0 or less never has teammates. Type 2 is read as
        /// a hero and compared by its own teamId; types 5 and 15 are read as pets and god protects
        /// and compared by their owner's teamId. Any other type, and any unit of our own side,
        /// gives false.
        /// </summary>
        public bool IsTeammates(UnitData targeter)
        {
            if (teamId > 0 && targeter != null && !targeter.IsOurSelf)
            {
                if (targeter.Type == 2 && teamId == (targeter as HeroData).teamId)
                {
                    return true;
                }

                if (targeter.Type == 5 && (targeter as PetData).Owner != null && (targeter as PetData).Owner.teamId == teamId)
                {
                    return true;
                }

                if (targeter.Type == 15 && (targeter as GodProtectData).Owner != null && (targeter as GodProtectData).Owner.teamId == teamId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An id already present is ignored, so each squad is listed once.
        /// </summary>
        public void AddSquad(long id)
        {
            if (!squads.Contains(id))
            {
                squads.Add(id);
            }
        }

        public void RemoveSquad(long id)
        {
            squads.Remove(id);
        }

        /// <summary>
        /// Null data or an empty squad list gives false, even for our own units; otherwise our own
        /// side counts at once. A pet (type 5) or god protect (type 15) is replaced by its owner,
        /// which must be a hero with a positive squad in the list. Example: squads [7] and a pet
        /// whose owner has squad 7 gives true; owner squad 0 gives false.
        /// </summary>
        public bool IsSquadMember(UnitData data)
        {
            if (data == null || squads.Count == 0)
            {
                return false;
            }

            if (data.IsOurSelf)
            {
                return true;
            }

            if (data.Type == 5)
            {
                data = (data as PetData).Owner;
            }
            else if (data.Type == 15)
            {
                data = (data as GodProtectData).Owner;
            }

            return data != null && data.Type == 2 && (data as HeroData).squad > 0 && squads.Contains((data as HeroData).squad);
        }

        /// <summary>
        /// Does not call base.Release: Unit stays set and only its behavior is reset, while
        /// Released marks the data as let go until CreateUnit clears it.
        /// </summary>
        public override void Release()
        {
            Released = true;
            Pets = new Dictionary<long, PetData>();
            Escort = null;
            slowMotion = false;
            if (!string.IsNullOrEmpty(headIconWithScene))
            {
                // headIcon is cleared only when it is the scene-given icon, so an icon set
                // elsewhere survives and the head info is refreshed only on a real change.
                if (headIcon == headIconWithScene)
                {
                    headIcon = string.Empty;
                    Unit?.HeadInfo?.ValidateIcon();
                }

                headIconWithScene = string.Empty;
            }

            headIconPositionWithScene = Vector2.zero;
            Unit?.Behavior.Reset();
        }

        /// <summary>
        /// The leader unit is built once and reused later. Each call clears Released and repeats
        /// placement, facing, activation and asset loading.
        /// </summary>
        public override bool CreateUnit()
        {
            Released = false;
            if (Unit == null)
            {
                // RaceDB is looked up from race before the unit is taken, because its lockerDist
                // sets the camera's maximum lock distance.
                RaceDB = DB.Get<RaceDB>(race);
                Singleton<CameraManager>.Ins.LockerMaxDist = RaceDB.lockerDist;
                Unit = Singleton<UnitFactory>.Ins.Take<UnitLeader>(this);
                Unit.Body.StaticShadow = !Singleton<ActiveManager>.Ins.RealtimeShadow;
                // These callbacks raise Self_UpdateForward and Self_UpdatePosition whenever the
                // body turns or moves.
                Unit.Body.OnValiateForward = OnValiateForward;
                Unit.Body.OnValidatePosition = OnValidatePosition;
            }

            // On montage maps the body's coordinates are not overwritten.
            if (!Singleton<SceneModule>.Ins.IsMapMontage)
            {
                Unit.Body.SetCoord(new Point(x, y));
            }

            //朝向
            if (Singleton<SceneModule>.Ins.MapType != 3)
            {
                Unit.Body.SetForward(Singleton<SceneController>.Ins.MapDB.BaseRotation);
            }
            else
            {
                // Map type 3 is read as an Arena3V3MapDB whose born points are '_'-separated
                // entries of x=y=forward. Side A is searched first and side B only if no A entry
                // matches x and y; with no match the facing stays as it was. Example: at x 12, y 8
                // the entry 12=8=180 sets forward 180.
                string[] posAList = ((Arena3V3MapDB)Singleton<SceneModule>.Ins.MapDB).bornPointA.Split('_');
                string[] posBList = ((Arena3V3MapDB)Singleton<SceneModule>.Ins.MapDB).bornPointB.Split('_');
                bool found = false;
                foreach (var str in posAList)
                {
                    string[] posList = str.Split("=");
                    if (x == posList[0].ToInt() && y == posList[1].ToInt())
                    {
                        Unit.Body.SetForward(posList[2].ToInt());
                        found = true;
                    }
                }

                if (!found)
                {
                    foreach (var str in posBList)
                    {
                        string[] posList = str.Split("=");
                        if (x == posList[0].ToInt() && y == posList[1].ToInt())
                        {
                            Unit.Body.SetForward(posList[2].ToInt());
                            found = true;
                        }
                    }
                }
            }

            SetActive(true);
            // Self_EnterScene follows the end of the asset load, not this call.
            ValidateAsset(null, () =>
            {
                Singleton<LoaderModule>.Ins.SetExtraLoaded(true);
                Singleton<EventModule>.Ins.TriggerEvent(Events.Self_EnterScene);
            });
            ValidateWeapon();
            ValidateMount();
            return true;
        }

        /// <summary>
        /// Both parameters are ignored. The unit is active when ActiveSelf is set and ActiveManager
        /// agrees, and the method returns true only when that differs from Actived. Turning on
        /// shows or builds the head info; turning off hides it and clears skill wrappers for this
        /// guid.
        /// </summary>
        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            bool active = ActiveSelf && Singleton<ActiveManager>.Ins.GetActive(this);
            if (active != Actived)
            {
                Unit.Body.SetActive(active);
                if (active)
                {
                    if (Unit.HeadInfo == null)
                    {
                        ValidateHeadInfoDisplay();
                    }
                    else
                    {
                        Unit.HeadInfo.SetActive(true);
                    }
                }
                else
                {
                    Unit.HeadInfo?.SetActive(false);
                    ManagedSingleton<SkillModule>.Ins.ClearWrappers(Guid);
                }

                return true;
            }

            return false;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            Unit?.HeadInfo?.ValidatePosition();
        }

        /// <summary>
        /// Unit must be set, since it is used without a check. Head info is kept while active and
        /// either the self head setting is on or the scene is an instance zone; otherwise it is
        /// released.
        /// </summary>
        public void ValidateHeadInfoDisplay()
        {
            if (Actived && (Singleton<ActiveManager>.Ins.ShowSelfHeadInfo || Singleton<SceneController>.Ins.IsInstanceZones))
            {
                if (Unit.HeadInfo == null)
                {
                    Unit.SetHeadInfo(HeadInfo.Take<HeroHead>());
                }
            }
            else if (Unit.HeadInfo != null)
            {
                Unit.ReleaseHeadInfo();
            }
        }

        /// <summary>
        /// The completion action runs only if the body has a transform after loading, so it is
        /// skipped when no model came up.
        /// </summary>
        protected override void LoadAsset(ModelDB model, Action action = null, Action modelAction = null)
        {
            Unit.Body.StaticShadowScale = model.shadowScale;
            Unit.Body.LoadEx("Model/Prefab/" + model.model, AnimatorController.GetControllerPath(model, true), () =>
            {
                if (Unit.Body.Trans != null)
                {
                    action?.Invoke();
                }
            }, modelAction, model.isSpine);
        }

        protected override void OnRelease()
        {
        }

        private void OnValiateForward(IUnitBody body)
        {
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_UpdateForward);
        }

        private void OnValidatePosition(IUnitBody body)
        {
            // The scene head icon is checked again before Self_UpdatePosition is raised.
            ValidateHeadIconWithScene();
            Singleton<EventModule>.Ins.TriggerEvent(Events.Self_UpdatePosition);
        }
    }
}

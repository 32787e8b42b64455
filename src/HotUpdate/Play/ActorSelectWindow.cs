/*
 * Runs the full-screen hero screen. It lists heroes filtered by race or by element in a looping
 * scroll list, picks a default hero, and shows that hero's portrait, 3D model, skills, attributes,
 * star-up cost and weapon spirit slot. A filter change flows OnChooseCarrer or OnChooseWuxing →
 * setCurCarrer or setCurWuxing → ResetListData → SetDefaulChooseActor, and each change of
 * selection ends in RefreshShowActor. Shared state is curActor, curHeroId and curShowTeam.
 * curSkills and skillLevel must be filled by RefreshActorSkill before the skill buttons or
 * ShowStarUpResult read them. Star-up requests go to the server, and their success events refresh
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SuperScrollView;
using AOT;
using Cysharp.Threading.Tasks;

namespace HotUpdate.Play
{
    public class ActorSelectWindow : DoWindow
    {
        /// <summary>
        /// 0 while the list is filtered by race (career tab), 1 while it is filtered by element
        /// (wuxing tab). It is set by InitView, Refresh, OnBtnCarrer and OnBtnWuxing.
        /// </summary>
        public int ShowType { get; private set; }
        private ActorSelectComponent component;
        private HotUpdate.UIExtern.NormalLoopScrollCellList rolePack;
        private Transform activeSkillItem;        
        /// <summary>
        /// Slot positions for the passive skills. RefreshActorSkill fills them in the order of the
        /// entries in passiveSpells, so an actor row should list at most three passive entries.
        /// </summary>
        private Transform[] passiveSkillItem = new Transform[3]; 
        
        private UIUnit unit;
        private UnitRocker rocker;
        /// <summary>
        /// Asset id of the model currently loaded into unit. -1 means none, which makes the next
        /// RefreshModel call load even if the requested asset equals the previous one.
        /// </summary>
        private int unitAsset = -1;

        private Dictionary<int, ActorDB> actorDBDic;
        /// <summary>
        /// Current race filter, 1-based like the RaceDB ids. It is also passed on when the
        /// quenched-body system is opened.
        /// </summary>
        private int curCarrer = 1;
        private int curWuxing = 1;
        private int curHeroId = -1;//当前选择英雄id
        private List<ActorInfo> curShowTeam = new List<ActorInfo>();
        /// <summary>
        /// Index of the highlighted list cell. OnRankItemClick compares against it so that a click
        /// on the already selected cell does nothing.
        /// </summary>
        private int curListCellIdx = 0;//循环滚动list
        private ActorInfo curActor;//当前选择英雄信息

        private List<Skill> curSkills = new List<Skill>();//当前选中英雄的技能列表
        /// <summary>
        /// Keyed by position in curSkills, not by star, holding each skill's Level as it was at the
        /// last RefreshActorSkill.
        /// </summary>
        private Dictionary<int, int> skillLevel = new Dictionary<int, int>();//star对应的技能Level
        /// <summary>
        /// Pool of attribute rows. The first wraps the prefab's template item; RefreshAttrGroup
        /// clones more on demand and never shrinks the pool.
        /// </summary>
        private List<AttrInfoItem> attrItems = new List<AttrInfoItem>();

        /// <summary>
        /// Item id read only by refreshStoneNum.
        /// </summary>
        private readonly int gold = 1;
        /// <summary>
        /// 0 for the normal layout, 1 while the side panels are slid away to show the model.
        /// </summary>
        private int cameraType;
        /// <summary>
        /// Gate for the camera toggle. It is false while a slide tween runs and goes back to true
        /// in the tween's onComplete, so repeated clicks during the 0.3 s animation are ignored.
        /// </summary>
        private bool isComplete; 
        private BigInt growthValue;
        private BigInt fightAttr;
        /// <summary>
        /// Reusable tween sequence created lazily by PlayAttrUpAnim and killed by TweenRelease.
        /// </summary>
        Sequence attrUpSequence;

        private RectTransform SkillContainer;
        public ActorSelectWindow()
        {
            LoadViewPrefab("Actor/ActorSelect.prefab");
        }

        /// <summary>
        /// Tears down the rocker only when the base class reports that the window was actually
        /// destroyed, and passes that result through.
        /// </summary>
        public override bool Destroy()
        {
            if (base.Destroy())
            {
                rocker.Destroy();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs once, after the prefab is loaded. It caches the skill slot transforms, loads the
        /// whole ActorDB table used for filtering, and wires the scroll list so each cell gets an
        /// ActorMainRoleItem bound to this window.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            // Marks the window as full screen.
            IsFullScreen = true;
            component = new ActorSelectComponent(Transform);
            activeSkillItem = component.skill_Item1.transform;
            passiveSkillItem[0] = component.skill_Item2.transform;
            passiveSkillItem[1] = component.skill_Item3.transform;
            passiveSkillItem[2] = component.skill_Item4.transform;
            SkillContainer = component.skillContainer.GetComponent<RectTransform>();
            actorDBDic = DB.GetAll<ActorDB>();
            // The rocker takes input from the point responder and rotates the model that
            // RefreshModel later hands it via SetUnit.
            rocker = new UnitRocker(component.pointResponser.GetComponent<PointEvent>(), component.pointResponser);

            rolePack = component.role_List.GetComponent<NormalLoopScrollCellList>();
            rolePack.SetItemLogicDelegate(() => { return new ActorMainRoleItem(this); });
            rolePack.SetItemClickCallback(OnRankItemClick);
            // Seeds the pool with the prefab's own template row, so index 0 reuses it instead of
            // cloning.
            attrItems.Add(new AttrInfoItem(component.attrItem.transform));
            InitBtnEvents();
        }
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        /// <summary>
        /// Every WatchEvent here has a matching RemoveEvent in OnUnRegister with the same handler.
        /// Keep the two lists in step when adding an event, or a hidden window keeps reacting.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();          
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_StarUpgrade_OK, OnActorStarUpOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMemberOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_RemoveMember_OK, OnActorRemoveMemberOk);
            // The generic system-open event is filtered inside OnWeaponSpiritOpen down to the
            // weapon spirit system.
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnWeaponSpiritOpen);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk, RefreshWeaponSpirit);//兵魂穿戴成功
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_TakeOffOk, RefreshWeaponSpirit);//兵魂卸下成功
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_WeaponSpiritBagItemChange, RefreshWeaponSpiritHDStatus);//兵魂背包道具su刷新  
        }
        /// <summary>
        /// Mirror of OnRegister, removing exactly the handler pairs registered there.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_StarUpgrade_OK, OnActorStarUpOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMemberOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_RemoveMember_OK, OnActorRemoveMemberOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.System_Function_Open, OnWeaponSpiritOpen);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk, RefreshWeaponSpirit);//兵魂穿戴成功
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_TakeOffOk, RefreshWeaponSpirit);//兵魂卸下成功
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_WeaponSpiritBagItemChange, RefreshWeaponSpiritHDStatus);//兵魂背包道具su刷新  
        }

        /// <summary>
        /// Releases per-show resources: the model unit goes back to UnitFactory after the rocker
        /// lets go of it, unitAsset is reset so the next show reloads the model, the attribute
        /// tween is killed, and the list is emptied.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            if (unit != null)
            {
                unit.Release();
                // The rocker is detached before the unit is recovered so it does not keep rotating
                // a pooled object.
                rocker.SetUnit(null);
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
                unitAsset = -1;
            }
            TweenRelease();
            curShowTeam.Clear();
            rolePack.Clear(true);
        }
        /// <summary>
        /// Fills the static labels from the language table. The keys are the text passed to
        /// Lang.Get.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.fightTxt.text = Singleton<Lang>.Ins.Get("穿戴效果");
            component.growthTxt.text = Singleton<Lang>.Ins.Get("拥有效果");
            component.StarMaxImgTxtT.text = Singleton<Lang>.Ins.Get("已满星");
            component.starUpTxt.text = Singleton<Lang>.Ins.Get("升星");
            component.starUpQuickTxt.text = Singleton<Lang>.Ins.Get("一键升星");
           
        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Race dots are ActorData's (ACTOR, 1, race) nodes and element dots its (ACTOR, 2,
            // element) nodes. The child at index i maps to key i + 1. OnUnRegisterHD must build
            // exactly the same IDs to release them.
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                HDManager.Ins.RegisterHD(HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.actorRole, i + 1), component.careerHd.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < component.wuXingHd.transform.childCount; i++)
            {
                HDManager.Ins.RegisterHD(HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.wuXing, i + 1), component.wuXingHd.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Uses the same ID formula and child counts as OnRegisterHD. If the prefab's child count
        /// changed between the two calls, some IDs would be left registered.
        /// </summary>
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.actorRole, i + 1));
            }

            for (int i = 0; i < component.wuXingHd.transform.childCount; i++)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.wuXing, i + 1));
            }
        }

        /// <summary>
        /// List cell click. It ignores the cell already selected and any cell whose Data is not an
        /// ActorInfo. Otherwise it updates curActor and curHeroId, moves the highlight to the
        /// clicked cell and redraws the detail panel.
        /// </summary>
        void OnRankItemClick(LoopScrollCellItem item)
        {
            if (item.CellIdx != curListCellIdx)
            {
                if (item.Data is ActorInfo data)
                {
                    curActor = data;
                    curHeroId = curActor.db.id;
                    SetCurSelectedId(item.CellIdx);
                    RefreshShowActor(); 
                }
            }
        }

        /// <summary>
        /// Resets the camera gate and the weapon spirit lock display, then puts the tabs back to
        /// race mode. The list itself is only filled when OnChooseCarrer or OnChooseWuxing runs,
        /// from Refresh, the tab buttons or the group switches.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            // Allows the camera button again in case the window was hidden mid-tween.
            isComplete = true;
            component.quenchedBodyBtn.SetActive(SystemOpener.Ins.IsOpened((int)SystemId.QUENCHED_BODY));
            RefreshSystemOpen();
            InitView();
            // Set after InitView so the race filter starts at the first race id.
            curCarrer = 1;
            InitQuenchedBodyBtn();
        }

        /// <summary>
        /// 快捔修身系统
        /// </summary>
        private void InitQuenchedBodyBtn()
        {
            if (!SystemOpener.Ins.IsOpened((int)SystemId.QUENCHED_BODY))
            {
                component.quenchedBodyBtn.SetActive(false);
                return;
            }

            component.quenchedBodyBtn.transform.Find("LockIma").SetActive(false);
            var SystemData = DB.Get<SystemDB>((int)SystemId.QUENCHED_BODY);
            LoadTex2d(UIAssetDefine.AtLoadMainIcon + SystemData.icon + ".png", component.quenchedBodyBtn.transform.Find("Icon").GetComponent<Image>());
            component.quenchedBodyBtn.transform.Find("HD").SetActive(HDManager.Ins.GetState(HDManager.GetHDID((int)SystemId.QUENCHED_BODY)));
        }

        /// <summary>
        /// 刷新系统功能开启：兵魂
        /// </summary>
        private void RefreshSystemOpen()
        {
            bool isOpened = SystemOpener.Ins.IsOpened((int)SystemId.WEAPON_SPIRIT, false);
            component.weapon_spirit_lock_img.SetActive(!isOpened);
            component.qua_img.SetActive(isOpened);
            component.icon_img.SetActive(isOpened);
            component.level_bg_img.SetActive(isOpened);
            component.star_bg_img.SetActive(isOpened);
            component.add_btn.SetActive(isOpened);
        }

        /// <summary>
        /// Rebuilds curShowTeam with every ActorDB row whose race equals carrer. Each row uses the
        /// ActorData entry when one exists and otherwise a fresh ActorInfo built from the row. It
        /// sorts by quality, then id, both ascending, then hands off to ResetListData.
        /// </summary>
        void setCurCarrer(int carrer)
        {
            List<ActorDB> list = new List<ActorDB>();
            curShowTeam.Clear();
            foreach (var item in actorDBDic)
            {
                if (item.Value.race == carrer)
                {
                    list.Add(item.Value);
                }
            }
            foreach (var item in list)
            {
                ActorInfo actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(item.id);
                if (actor == null)
                {
                    actor = new ActorInfo(item);
                    // Sets db explicitly on the ActorInfo built from the table row, since later
                    // code reads curActor.db for every hero in the list.
                    actor.db = item;
                }
                curShowTeam.Add(actor);
            }
            if (curShowTeam.Count > 0)
            {
                // Only a provisional value; ResetListData → SetDefaulChooseActor replaces curActor
                // right after.
                curActor = curShowTeam[0];
                // Ascending quality, ties broken by ascending id. For example, (quality 3, id 10)
                // and (quality 2, id 20) sort as id 20 then id 10.
                curShowTeam.Sort((a, b) =>
                {
                    if (a.db.quality != b.db.quality)
                    {
                        return a.db.quality - b.db.quality;
                    }
                    else
                    {
                        return a.db.id - b.db.id;
                    }
                });
            }

            ResetListData();
        }

        /// <summary>
        /// Picks the hero to show, in the list's sorted order, and stores it in curHeroId and
        /// curActor before highlighting its cell. It relies on 0 never being a real actor id,
        /// because 0 marks "not chosen yet". Example: list ids [5, 8, 12], team holds 8 and 12,
        /// only 12 can star up → 12; if none could star up → 8; with no team member in the list,
        /// the first hero that can star up, else 5.
        /// </summary>
        void SetDefaulChooseActor()
        {
            //遍历英雄现有队伍，如果英雄在队伍中，并且能够升星，那么优先选中；
            //如果没有可以升星的英雄，取队伍第一个英雄
            //如果队伍中没有英雄，那么选队列中第一个能够升星的英雄

            int showActorId = 0;

            // MainTeam can contain null slots, which are skipped.
            ActorInfo[] teams = ManagedSingleton<ActorData>.Ins.MainTeam;
            List<int> teamActorIds = new List<int>();
            foreach (var team in teams)
            {
                if (team != null)
                {
                    teamActorIds.Add(team.db.id);
                }
            }

            foreach (var item in curShowTeam)
            {
                if (showActorId == 0 && teamActorIds.Contains(item.db.id) && ManagedSingleton<ActorData>.Ins.CheckActorCanUpStar(item))
                {
                    showActorId = item.db.id;
                }
            }
            if (showActorId == 0)
            {
                foreach (var item in curShowTeam)
                {
                    if (teamActorIds.Contains(item.db.id))
                    {
                        if (showActorId == 0)
                        {
                            showActorId = item.db.id;
                        }
                    }
                }
            }
            if (showActorId == 0)
            {
                foreach (var item in curShowTeam)
                {
                    if (ManagedSingleton<ActorData>.Ins.CheckActorCanUpStar(item))
                    {
                        if (showActorId == 0)
                        {
                            showActorId = item.db.id;
                        }
                    }
                }
            }
            if (showActorId == 0)
            {
                // Last fallback. It reads curShowTeam[0], so the list must not be empty here.
                showActorId = curShowTeam[0].db.id;
            }

            curHeroId = showActorId;
            curActor = curShowTeam.Find(a => a.db.id == curHeroId);

            SetCurSelectedId();
        }

        /// <summary>
        /// Highlights a list cell. With the default -1 it searches curShowTeam for curHeroId and
        /// uses that position; if the id occurs more than once the last match wins, and if it is
        /// absent -1 is passed on. The selection is cleared first so only one cell stays
        /// highlighted.
        /// </summary>
        void SetCurSelectedId(int cellIdx = -1)
        {
            if (cellIdx == -1)
            {
                int showCellIdx = 0;
                foreach (var item in curShowTeam)
                {
                    if (item.db.id == curHeroId)
                    {
                        cellIdx = showCellIdx;
                    }
                    showCellIdx++;
                }

                rolePack.SetUnSelected();
                rolePack.SetSelectedId(cellIdx, false);
                curListCellIdx = cellIdx;
            }
            else
            {
                rolePack.SetUnSelected();
                rolePack.SetSelectedId(cellIdx,false);
                curListCellIdx = cellIdx;
            }
        }

        /// <summary>
        /// The default hero is chosen before the data list is handed to the scroll list, and the
        /// detail panel is redrawn last so it reflects curActor as chosen.
        /// </summary>
        void ResetListData()
        {
            SetDefaulChooseActor();
            rolePack.SetDataList(curShowTeam);

            RefreshShowActor();
        }

        /// <summary>
        /// Redraws the visible cells without replacing the data list, used after events that change
        /// hero state such as star level or team membership.
        /// </summary>
        void RefreshCell()
        {
            rolePack.RefreshScrollList();
        }
        /// <summary>
        /// Same as setCurCarrer but filters ActorDB rows by wuxing (element) instead of race. It
        /// uses the same quality-then-id sort, then ResetListData.
        /// </summary>
        void setCurWuxing(int wuxing)
        {
            List<ActorDB> list = new List<ActorDB>();
            curShowTeam.Clear();
            foreach (var item in actorDBDic)
            {
                if (item.Value.wuxing == wuxing)
                {
                    list.Add(item.Value);
                }
            }
            foreach (var item in list)
            {
                ActorInfo actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(item.id);
                if (actor == null)
                {
                    actor = new ActorInfo(item);
                }
                curShowTeam.Add(actor);
            }
            if (curShowTeam.Count > 0)
            {
                curActor = curShowTeam[0];
                curShowTeam.Sort((a, b) =>
                {
                    if (a.db.quality != b.db.quality)
                    {
                        return a.db.quality - b.db.quality;
                    }
                    else
                    {
                        return a.db.id - b.db.id;
                    }
                });
            }
            ResetListData();
        }

        /// <summary>
        /// Redraws everything about curActor. RefreshActorSkill runs first because it rebuilds
        /// curSkills and skillLevel, which the skill buttons and later star-up results read.
        /// </summary>
        void RefreshShowActor()
        {
            RefreshActorSkill();//英雄技能
            ShowActorInfo();//模型基本信息
            RefreshAttrGroup();//属性
            RefreshWeaponSpirit();
        }
        /// <summary>
        /// Fills the detail panel for curActor: element icon (hidden when wuxing is 0), quality
        /// background, portrait, name, cost icons and counts, and the star-up state. It then loads
        /// the model and updates the weapon spirit red dot.
        /// </summary>
        void ShowActorInfo()
        {
            if (curActor.db.wuxing == 0)
            {
                component.ele_Ima.gameObject.SetActive(false);
            }
            else
            {
                component.ele_Ima.gameObject.SetActive(true);
                UIConfigure.SetWuXingIcon(curActor.db.wuxing, this, component.ele_Ima);             
            }

            LoadTex2d(UIAssetDefine.AtLoadActor + UIConfigure.GetHeroQuaBgImg(curActor.db.quality), component.avatarDi);
            // The portrait is positioned only after its texture has loaded and taken its native
            // size. Its y is 650 minus half the window height minus the row's avatarY; with a
            // window height of 1334 and avatarY 20 that gives 650 - 667 - 20 = -37.
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadAvatar + curActor.db.avatar, component.god_Ima, () =>
            {
                component.god_Ima.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 650f - RectTransform.rect.height / 2 - curActor.db.avatarY);
            });
            LoadTex2d(UIAssetDefine.AtLoadAvatarBack + curActor.db.avatarBack, component.avatarBg);
            component.godQua_Ima.text = UIConfigure.GetSpriteByQua(curActor.db.quality);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curActor.db.levelUpCostItem).icon, component.goldIcon_Ima2);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curActor.db.cost).icon, component.starIcon_Ima);

            // Starts from the "can still star up" layout; the max-star branch below hides these
            // again.
            component.starValueGrp.SetActive(true);
            component.starUp_Btn.SetActive(true);
            component.starUpQuick_Btn.SetActive(true);
            component.starMaxImg.SetActive(false);
            component.godName_tm.text = Singleton<Lang>.Ins.DBGet(curActor.db.name).GetVertical();
            // The extra name line appears only when the row has a non-empty extraName.
            component.extraName.SetActive(!string.IsNullOrEmpty(curActor.db.extraName));
            if (!string.IsNullOrEmpty(curActor.db.extraName))
            {
                component.extraName.text = Singleton<Lang>.Ins.DBGet(curActor.db.extraName);

            }
            int haveValue = ManagedSingleton<BagData>.Ins.GetBagItemCount(curActor.db.cost);
            int goldValue = ManagedSingleton<BagData>.Ins.GetBagItemCount(curActor.db.levelUpCostItem);
            component.gold_Txt.text = $"{goldValue}";
    
            // The click handlers are reassigned on each refresh, but they read curActor when
            // clicked, so they always open the item popup for the hero shown at that moment.
            component.gold.OnClickEvent = () =>
            {
                OpenItemPop(curActor.db.levelUpCostItem);
            };

            component.starValueGrp.OnClickEvent = () =>
            {
                OpenItemPop(curActor.db.cost);
            };


            // A hero without proto is shown at star 1 with a grayed button, no red dots, and the
            // cost of reaching star 1. OnBtnStarUp and OnBtnStarUpQuick return early for such a
            // hero.
            if (curActor.proto == null)
            {
                component.star_Tm.text = $"1";
                component.starUp_Btn.GetComponent<Image>().Gray(true);
                component.starUp_HD.SetActive(false);
                component.starUpQuick_HD.SetActive(false);
                component.starNeed_Txt.text = $"{haveValue}/{ManagedSingleton<ActorData>.Ins.GetStarInfo(curActor.db.starGroup, 1).costCount}";
            }
            else
            {
                component.star_Tm.text = $"{curActor.proto.Star}";
                // Un-grays first so the not-enough-items branch below is the only path that grays
                // the button for a hero with proto.
                component.starUp_Btn.GetComponent<Image>().Gray(false);
                // At or above the group's max star the cost display and both buttons are replaced
                // by the max-star image.
                if (curActor.proto.Star >= ManagedSingleton<ActorData>.Ins.GetMaxStarByGroup(curActor.db.starGroup))
                {
                    component.starValueGrp.SetActive(false);
                    component.starUp_Btn.SetActive(false);
                    component.starUpQuick_Btn.SetActive(false);
                    component.starMaxImg.SetActive(true);
                    component.starUp_HD.SetActive(false);
                    component.starUpQuick_HD.SetActive(false);
                }
                else
                {
                    // Cost of the next star. For example, star 4, owning 30 items and needing 50
                    // for star 5 shows "30/50", grays the button and hides both red dots. Owning
                    // 50 or more turns the red dots on.
                    int needValue = ManagedSingleton<ActorData>.Ins.GetStarInfo(curActor.db.starGroup, curActor.proto.Star + 1).costCount;
                    component.starNeed_Txt.text = $"{haveValue}/{needValue}";
                    if (haveValue < needValue)
                    {
                        component.starUp_Btn.GetComponent<Image>().Gray(true);
                        component.starUp_HD.SetActive(false);
                        component.starUpQuick_HD.SetActive(false);
                    }
                    else
                    {                     
                        component.starUp_HD.SetActive(true);
                        component.starUpQuick_HD.SetActive(true);
                    }
                }
            }

            RefreshModel(curActor.db.asset);
            RefreshWeaponSpiritHDStatus();
        }

        /// <summary>
        /// Rebuilds curSkills and skillLevel and fills the skill slots. curSkills ends up with the
        /// passives in slot order (skipping any not found by SkillData), followed by the active
        /// skills that pass the showArea check. An entry that finds no skill leaves its slot as it
        /// was.
        /// </summary>
        void RefreshActorSkill()
        {
            curSkills.Clear();
            skillLevel.Clear();
            // Entries are separated by '='; for example "1=2=3" maps to passive slots 0, 1 and 2.
            string[] strArr = curActor.db.passiveSpells.Split("=");
            int idx = 0;
            // Each entry in passiveSpells is offset by 2000 to form the skill type. idx is the
            // skill's slot position. skillLevel is keyed by the skill's index in curSkills, so
            // ShowStarUpResult can compare old and new levels by position.
            foreach (var str in strArr)
            {
                int spellType = int.Parse(str) + 2000;
                Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(curActor.db.race, spellType); ;
                if (skill != null)
                {
                    curSkills.Add(skill);
                    skillLevel.Add(curSkills.Count - 1, skill.Level);
                    Transform item = passiveSkillItem[idx];
                    item.SetActive(true);
                    InitSKillItem(item, skill);
                }
                // idx moves on even when no skill was found, so later entries keep their slot
                // positions.
                idx++;
            }

            // An active skill is shown only when its Describe.showArea contains "2". Otherwise the
            // slot is hidden and given the lock look. With several active entries, the last one
            // decides the slot's final state.
            foreach (var str in curActor.db.activeSpells.Split("="))
            {
                int spellType = int.Parse(str); ;
                Skill skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(curActor.db.race, spellType);
                if (skill != null && skill.Describe.showArea.Contains("2"))
                {
                    curSkills.Add(skill);
                    skillLevel.Add(curSkills.Count - 1, skill.Level);
                    InitSKillItem(activeSkillItem, skill);
                    activeSkillItem.SetActive(true);
                    idx++;
                }
                else
                {
                    activeSkillItem.SetActive(false);
                    LockSkillItem(activeSkillItem);
                }
            }

            // Forces the container's layout to recalculate now, so the positions follow the slots
            // just shown or hidden in this same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(SkillContainer);
        }

        /// <summary>
        /// Lays out fight attributes under fightAttr, then growth attributes under growthAttr,
        /// using one shared row pool. Example: with 3 fight and 2 growth attributes and a pool of
        /// 1, four rows are cloned; rows 0-2 show the fight values and rows 3-4 the growth values.
        /// Rows past the needed count stay inactive.
        /// </summary>
        void RefreshAttrGroup()
        {
            // Every pooled row is hidden and cleared first, so rows left over from a hero with
            // more attributes do not stay visible.
            foreach (var item in attrItems)
            {
                item.SetActive(false);
                item.ResetData();
            }

            //获取战斗属性Dictionary<int, BigInt> 
            var fightAttrs = ManagedSingleton<ActorData>.Ins.GetFightAttr(curActor);
            var GrowthAttrs = ManagedSingleton<ActorData>.Ins.GetGrowthAttr(curActor);
            int attrIdx = 0;
            for (int i = 0; i < fightAttrs.Count; i++)
            {
                if (attrItems.Count < attrIdx + 1)
                {
                    // New rows are cloned under fightAttr; SetParent right after moves each to the
                    // group it belongs to.
                    GameObject item = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(item.transform));
                }
                attrItems[attrIdx].SetParent(component.fightAttr.transform);
                attrItems[attrIdx].SetActive(true);
                // ElementAt follows the dictionary's enumeration order, which is the order the
                // rows appear in.
                attrItems[attrIdx].SetData(fightAttrs.ElementAt(i).Key, fightAttrs.ElementAt(i).Value);
                attrIdx++;
            }

            for (int i = 0; i < GrowthAttrs.Count; i++)
            {
                if (attrItems.Count < attrIdx + 1)
                {
                    // Clones under fightAttr as well; SetParent on the next line moves it to
                    // growthAttr.
                    GameObject item = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(item.transform));
                }
                attrItems[attrIdx].SetParent(component.growthAttr.transform);
                attrItems[attrIdx].SetActive(true);
                attrItems[attrIdx].SetData(GrowthAttrs.ElementAt(i).Key, GrowthAttrs.ElementAt(i).Value);
                attrIdx++;
            }
        }
        /// <summary>
        /// 兵魂刷新
        /// </summary>
        void RefreshWeaponSpirit()
        {
            ItemEntity item = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(curActor.db.id);
            component.qua_img.SetActive(false);
            component.icon_img.SetActive(false);
            component.level_bg_img.SetActive(false);
            component.star_bg_img.SetActive(false);
            component.add_btn.SetActive(false);
            if (item == null || item.weaponSpiritProto.ActorId <= 0)
            {
                component.add_btn.SetActive(true);

            }
            else
            {
                component.qua_img.SetActive(true);
                component.icon_img.SetActive(true);
                component.level_bg_img.SetActive(true);
                component.star_bg_img.SetActive(true);
                // The item's base row is read as a WeaponSpiritDB for its actorQuality and icon.
                WeaponSpiritDB db = item.itemBaseDB as WeaponSpiritDB;
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(db.actorQuality), component.qua_img);
                LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.icon_img);
                component.star_txt.text = item.weaponSpiritProto.Star.ToString();
                component.level_txt.text = item.weaponSpiritProto.Level.ToString();
            }
            RefreshWeaponSpiritHDStatus();
        }
        /// <summary>
        /// 兵魂红点
        //  情况1：英雄没穿，同种族有兵魂可穿（注意，结算兵魂要跳过）。
        //  情况2：英雄有兵魂，该兵魂有独占英雄，该英雄没兵魂可穿。
        /// </summary>
        void RefreshWeaponSpiritHDStatus()
        {
            if (curActor == null || curActor.proto == null || !SystemOpener.Ins.IsOpened((int)SystemId.WEAPON_SPIRIT, false))
            {
                component.weapon_spirit_hd.SetActive(false);
                return;
            }
            bool isHalf = true;
            ItemEntity item = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(curActor.db.id);
            // This list drives both branches: its emptiness and, when a spirit is worn, whether it
            // contains that item's id.
            List<int> ids = ManagedSingleton<WeaponSpiritData>.Ins.CheckHasExclusiveSoulByActorIdCanEquip(curActor.db.id);
            if (item == null)
            {
                List<ItemEntity> items = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByRace(curActor.db.race, false);
                if (ids.Count <= 0 && items != null && items.Count > 0)
                {
                    items = items.Where(x => (x.itemBaseDB as WeaponSpiritDB).actorLimit == 0).ToList();
                }
                if (items == null || items.Count <= 0)
                {
                    isHalf = false;
                }
            }
            else//有兵魂
            {
                if (ids.Count <= 0 || (ids.Count > 0 && ids.Contains(item.itemId)))
                {
                    isHalf = false;
                }
            }
            component.weapon_spirit_hd.SetActive(isHalf);
        }
        /// <summary>
        /// Turns a skill slot into its locked look: level group hidden, button disabled, lock frame
        /// texture loaded into the icon.
        /// </summary>
        void LockSkillItem(Transform item)
        {
            Image iconImage = item.Find("SkillIcon").GetComponent<Image>();
            GameObject lvgrp = item.Find("SkillLvGrp").gameObject;
            S3Button button = item.GetComponent<S3Button>();
            lvgrp.SetActive(false);
            button.enabled = false;
            LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_suoding.png", iconImage);
        }

        /// <summary>
        /// Shows one skill in a slot, or hides the slot when data is null. The level label is
        /// capped at bestLevel, so Level 12 with bestLevel 10 reads "Lv.10". The button and level
        /// group are switched back on, undoing any earlier LockSkillItem.
        /// </summary>
        void InitSKillItem(Transform item, Skill data)
        {
            if (data == null)
            {
                item.SetActive(false);
                return;
            }

            // For a hero without proto, the skill's race and type are passed to SkillData.Replace
            // with 1 before it is displayed.
            if (curActor.proto == null)
            {
                ManagedSingleton<SkillData>.Ins.Replace(data.Race, data.Type, 1);
            }

            Image iconImage = item.Find("SkillIcon").GetComponent<Image>();
            GameObject lvgrp = item.Find("SkillLvGrp").gameObject;
            S3Button button = item.GetComponent<S3Button>();
            lvgrp.SetActive(true);
            button.enabled = true;
            item.Find("SkillLvGrp/SkillLv_txt").GetComponent<Text>().text = "Lv."+ (data.Level >= data.Describe.bestLevel ? data.Describe.bestLevel.ToString() : data.Level.ToString());
            LoadTex2d(UIAssetDefine.AtLoadSkill + data.Describe.icon, iconImage);
        }

        /// <summary>
        /// Resets the screen to race mode: camera state, tab visibility and camera button position.
        /// It then labels the race buttons from RaceDB rows 1..childCount and the element buttons
        /// with element ids 1..childCount. Child i always maps to id i + 1.
        /// </summary>
        void InitView()
        {
            cameraType = 0;
            ShowType = 0;
            component.career.SetActive(false);
            component.wuxing.SetActive(true);

            component.wuxing_Grp.SetActive(false);
            component.wuXingHd.SetActive(false);
            component.career_Grp.SetActive(true);
            component.careerHd.SetActive(true);


            component.cameraBack_Btn.SetActive(false);
            component.close_Btn.SetActive(true);
            component.skillDi.SetActive(false);
            component.camera_Btn.SetActive(true);
            component.camera_Btn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, 480);

            for (int i = 0; i < component.raceBtnGroup.transform.childCount; i++)
            {
                var elemenIma = component.raceBtnGroup.transform.GetChild(i).transform.Find("Ele_Ima").GetComponent<Image>();
                LoadTex2d(UIAssetDefine.AtLoadCommon + DB.Get<RaceDB>(i + 1).icon, elemenIma);
                component.raceBtnGroup.transform.GetChild(i).transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.DBGet(DB.Get<RaceDB>(i + 1).name);
            }

            for (int i = 0; i < component.wuxingBtnGroup.transform.childCount; i++)
            {
                var elemenIma = component.wuxingBtnGroup.transform.GetChild(i).transform.Find("Ele_Ima").GetComponent<Image>();
                UIConfigure.SetWuXingIcon(i+1, this, elemenIma);
                component.wuxingBtnGroup.transform.GetChild(i).transform.Find("Txt").GetComponent<Text>().text = WuXing.GetNameByWuxing(i + 1);
            }
        }

        /// <summary>
        /// Writes BagData.GetValuesStr for the item id in gold into gold_Txt. ShowActorInfo fills
        /// the same label with the levelUpCostItem count.
        /// </summary>
        void refreshStoneNum()
        {
            component.gold_Txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(gold);
        }

        /// <summary>
        /// Binds every button once, at init time. The skill slots pass 1 for the active slot and
        /// 2-4 for the passive slots, which OnBtnSkillItem maps back to curSkills.
        /// </summary>
        public void InitBtnEvents()
        {
            component.close_Btn.OnClickEvent = Close;
            component.weaponSpiritItem.OnClickEvent = OnBtnWeapon;
            // The add button and the slot itself lead to the same handler.
            component.add_btn.OnClickEvent = OnBtnWeapon;
            component.starUp_Btn.OnClickEvent = OnBtnStarUp;
            component.starUpQuick_Btn.OnClickEvent = OnBtnStarUpQuick;
            component.career.OnClickEvent = OnBtnCarrer;
            component.wuxing.OnClickEvent = OnBtnWuxing;
            component.camera_Btn.OnClickEvent = OnBtnCamera;
            component.cameraBack_Btn.OnClickEvent = OnBtnCameraBack;

            component.skill_Item1.OnClickEvent = () =>
            {
                OnBtnSkillItem(1);
            };
            component.skill_Item2.OnClickEvent = () =>
            {
                OnBtnSkillItem(2);
            };
            component.skill_Item3.OnClickEvent = () =>
            {
                OnBtnSkillItem(3);
            };
            component.skill_Item4.OnClickEvent = () =>
            {
                OnBtnSkillItem(4);
            };
            // The group switch callbacks pass a 0-based child index; the handlers add 1 to get the
            // race or element id.
            component.raceBtnGroup.onChildSwitch = OnRaceSwitch;
            component.wuxingBtnGroup.onChildSwitch = OnWuxingSwitch;
            component.quenchedBodyBtn.OnClickEvent = OnquenchedBodyUp;
        }

        /// <summary>
        /// Opens the skill popup anchored to the clicked slot. Slot 1 uses the last curSkills
        /// entry, which is the active skill when one was added. Slots 2-4 use curSkills[0..2], so
        /// they match the passive slots only while no passive entry was skipped.
        /// </summary>
        void OnBtnSkillItem(int index)
        {          
            Skill skill = curSkills[curSkills.Count - 1];
            Transform root = component.skill_Item1.transform;
            switch (index)
            {
                case 2:
                    skill = curSkills[0];
                    root = component.skill_Item2.transform;
                    break;
                case 3:
                    skill = curSkills[1];
                    root = component.skill_Item3.transform;
                    break;
                case 4:
                    skill = curSkills[2];
                    root = component.skill_Item4.transform;
                    break;
                default:
                    break;
            }
            if (skill != null)
            {
                Singleton<WindowManager>.Ins.Open<SkillInfoPopWindow>(UIRootType.AfficheUI, new SkillInfoPopWindow.Data
                {
                    trans = root,
                    skill = skill,
                    isActorSkill = true,
                });

            }
        }



        /// <summary>
        /// Toggles the model view. While a slide is running isComplete is false and clicks are
        /// ignored. From the normal layout it hides the buttons and slides the left panel to x =
        /// -500, the right panel to x = 500 and the bottom panel 700 down, each in 0.3 s. A second
        /// click while in model view goes back via OnBtnCameraBack.
        /// </summary>
        void OnBtnCamera()
        {
            if (!isComplete)
            {
                return;
            }
            // Cleared before the mode check so that both directions block further clicks until
            // their tween finishes.
            isComplete = false;
            if (cameraType == 1)
            {
                OnBtnCameraBack();
                return;
            }
            cameraType = 1;
            component.cameraBack_Btn.SetActive(true);
            component.close_Btn.SetActive(false);
            component.quenchedBodyBtn.SetActive(false);
            component.skillContainer.SetActive(false);

            //左右移
            var leftArea = component.leftContainer.GetComponent<RectTransform>();
            DOTween.To(() => leftArea.anchoredPosition, v => leftArea.anchoredPosition = v, new Vector2(-500, leftArea.anchoredPosition.y), 0.3f).onComplete = () =>
            {
                leftArea.gameObject.SetActive(false);
            };
            var rightArea = component.rightContainer.GetComponent<RectTransform>();
            // Only the right panel's tween reopens the gate; all three share the 0.3 s duration,
            // so they end together.
            DOTween.To(() => rightArea.anchoredPosition, v => rightArea.anchoredPosition = v, new Vector2(500, rightArea.anchoredPosition.y), 0.3f).onComplete = () =>
            {
                isComplete = true;
                rightArea.gameObject.SetActive(false);
            };

            //上下移
            var botArea = component.botContainer.GetComponent<RectTransform>();
            // The bottom move is relative to the current position, while the side moves go to
            // fixed x values. OnBtnCameraBack undoes it by adding the same 700.
            DOTween.To(() => botArea.anchoredPosition, v => botArea.anchoredPosition = v, new Vector2(botArea.anchoredPosition.x, botArea.anchoredPosition.y - 700), 0.3f).onComplete = () =>
            {
                botArea.gameObject.SetActive(false);
            };

       
        }

        /// <summary>
        /// Restores the normal layout. The side panels are re-activated and tweened to fixed x
        /// positions (-248 and 200); the bottom panel moves 700 up. isComplete becomes true when
        /// the bottom tween ends. This handler is also bound straight to cameraBack_Btn, which does
        /// not check the gate.
        /// </summary>
        void OnBtnCameraBack()
        {
            component.cameraBack_Btn.SetActive(false);
            component.quenchedBodyBtn.SetActive(SystemOpener.Ins.IsOpened((int)SystemId.QUENCHED_BODY));
            component.close_Btn.SetActive(true);
            component.camera_Btn.SetActive(true);
            component.skillContainer.SetActive(true);
            cameraType = 0;

            //左右移
            var leftArea = component.leftContainer.GetComponent<RectTransform>();
            leftArea.gameObject.SetActive(true);
            DOTween.To(() => leftArea.anchoredPosition, v => leftArea.anchoredPosition = v, new Vector2(-248, leftArea.anchoredPosition.y), 0.3f);

            var rightArea = component.rightContainer.GetComponent<RectTransform>();
            rightArea.gameObject.SetActive(true);
            DOTween.To(() => rightArea.anchoredPosition, v => rightArea.anchoredPosition = v, new Vector2(200, rightArea.anchoredPosition.y), 0.3f);

            //上下移
            var botArea = component.botContainer.GetComponent<RectTransform>();
            botArea.gameObject.SetActive(true);
            DOTween.To(() => botArea.anchoredPosition, v => botArea.anchoredPosition = v, new Vector2(botArea.anchoredPosition.x, botArea.anchoredPosition.y + 700), 0.3f).onComplete = () =>
            {
                isComplete = true;
            };
        }

        /// <summary>
        /// Switches to element filtering: swaps which tab button is visible, shows the element
        /// group and its red dots, and hides the race ones. It then always selects element 1 and
        /// refreshes the team markers.
        /// </summary>
        void OnBtnWuxing()
        {
            component.career.SetActive(true);
            component.wuxing.SetActive(false);

            component.wuxing_Grp.SetActive(true);
            component.wuXingHd.SetActive(true);
            component.career_Grp.SetActive(false);
            component.careerHd.SetActive(false);

            ShowType = 1;
            OnChooseWuxing(1);
            RefreshUpTip();
        }

        /// <summary>
        /// Switches to race filtering, mirroring OnBtnWuxing, and always selects race 1.
        /// </summary>
        void OnBtnCarrer()
        {
            component.career.SetActive(false);
            component.wuxing.SetActive(true);

            component.wuxing_Grp.SetActive(false);
            component.wuXingHd.SetActive(false);
            component.career_Grp.SetActive(true);
            component.careerHd.SetActive(true);

            ShowType = 0;
            OnChooseCarrer(1);
            RefreshUpTip();
        }
        /// <summary>
        /// Opens the weapon spirit picker for the shown hero, or shows the tip filled in by
        /// IsOpened when the system is still closed.
        /// </summary>
        void OnBtnWeapon()
        {
            string tips = "";
            if (!SystemOpener.Ins.IsOpened((int)SystemId.WEAPON_SPIRIT, ref tips))
            {
                TipsUtils.OpenTips(tips);
                return;
            }
            Singleton<WindowManager>.Ins.Open<WeaponSpiritSelectWindow>(UIRootType.PopUI,curActor.db.id);
        }

        /// <summary>
        /// Builds the list of skills that gained a level since the last RefreshActorSkill and opens
        /// the star-up result window behind a blink mask. OnActorStarUpOk calls this before
        /// RefreshShowActor, because that refresh overwrites skillLevel with the new levels and no
        /// skill would count as upgraded. Example: recorded 3, now 4, bestLevel 10 → listed;
        /// recorded 10, now 11 → not listed.
        /// </summary>
        void ShowStarUpResult()
        {
            List<Skill> upgradeSkills = new List<Skill>();
            // skillLevel is keyed by index in curSkills, so skillLevel[i] is the pre-upgrade level of
            // curSkills[i]. A skill only counts as upgraded if its level rose and the old level
            // was still below bestLevel.
            for(int i = 0 ; i < skillLevel.Count ; i++)
            {
                if(skillLevel[i] < curSkills[i].Level && skillLevel[i] < curSkills[i].Describe.bestLevel)
                {
                    upgradeSkills.Add(curSkills[i]);
                }
            }
            TipsUtils.OpenBlinkMask(() =>
            {
                Singleton<WindowManager>.Ins.Open<ActorStarUpWindow>(UIRootType.Top, new ActorStarUpWindow.Data
                {
                    actor = curActor,
                    skills = upgradeSkills,
                });
            });
            
        }

        /// <summary>
        /// Sends a single star-up request for curHeroId once the owned amount of the cost item
        /// covers the next star's costCount. TipsUtils.CheckItemEnough shows the localized shortage
        /// message when it does not. The UI updates when Actor_StarUpgrade_OK arrives.
        /// </summary>
        void OnBtnStarUp()
        {
            if (curActor.proto == null)
            {
                return;
            }

            // The 1 is overwritten at once by the proto's star, which is always present past the
            // guard above.
            int Star = 1;
            Star = curActor.proto.Star;
            var starInfo = ManagedSingleton<ActorData>.Ins.GetStarInfo(curActor.db.starGroup, Star + 1);

            string textFormat = Singleton<Lang>.Ins.Get("{0}数量不足，无法升星");
            if (!TipsUtils.CheckItemEnough(curActor.db.cost, starInfo.costCount, true, textFormat))
            {
                return;
            }

            BaseRequester<ActorRequester>.Ins.OnActorStarUp(curHeroId);
        }
        /// <summary>
        /// Same checks as OnBtnStarUp, including the cost of only the next star, then sends the
        /// quick star-up request instead.
        /// </summary>
        void OnBtnStarUpQuick()
        {
            if (curActor.proto == null)
            {
                return;
            }

            int Star = 1;
            Star = curActor.proto.Star;
            var starInfo = ManagedSingleton<ActorData>.Ins.GetStarInfo(curActor.db.starGroup, Star + 1);

            string textFormat = Singleton<Lang>.Ins.Get("{0}数量不足，无法升星");
            if (!TipsUtils.CheckItemEnough(curActor.db.cost, starInfo.costCount, true, textFormat))
            {
                return;
            }

            BaseRequester<ActorRequester>.Ins.OnActorStarUpQuick(curHeroId);
        }
        /// <summary>
        /// Loads the hero model only when the asset differs from the one already shown. An existing
        /// unit just swaps its model and has the rocker re-check its angle. Otherwise a unit is
        /// taken from UnitFactory, parented under modelParent, placed at (0, -300, -600) and handed
        /// to the rocker. OnHide returns it to the factory.
        /// </summary>
        public void RefreshModel(int asset)
        {
            if (unitAsset != asset)
            {
                unitAsset =  asset;
                if (unit != null)
                {
                    unit.LoadHeroModel(asset);
                    rocker.ValidateAngle();
                }
                else
                {
                    unit = Singleton<UnitFactory>.Ins.Take<UIUnit>((int)UnitType.HeroUnit);
                    unit.SetParent(component.modelParent.transform);
                    unit.LoadHeroModel(unitAsset);
                    unit.doShow = true;
                    unit.Body.SetPostion(new Vector3(0, -300, -600));
                    unit.Body.SetActive(true);
                    rocker.SetUnit(unit);
                }
            }
        }

        /// <summary>
        /// Payload for SwitchView: either a specific actor whose race should be shown, or a cell
        /// number used when actor is null.
        /// </summary>
        public class Data
        {
            public int cell;
            public ActorInfo actor;    
        }
        /// <summary>
        /// Passes any Data payload on to Refresh; a null payload leaves the current list unchanged.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data tmp = data as Data;          
                Refresh(tmp.actor, tmp.cell);
            }
        }

        /// <summary>
        /// Picks the race tab for an incoming request. With an actor it opens that actor's race.
        /// With cell -1 it opens the race of the first team member that can star up, else the first
        /// non-null team member, and does nothing for an empty team. Any other cell opens race cell
        /// * 2 + 1, so cells 0, 1 and 2 give races 1, 3 and 5.
        /// </summary>
        void Refresh(ActorInfo actor, int cell)
        {
            ShowType = 0;
            RefreshUpTip();
            if (actor != null)
            {
                OnChooseCarrer(actor.db.race);
            }
            else
            {
                if (cell == -1)
                {
                    int carrer = 0;
                    ActorInfo[] teams = ManagedSingleton<ActorData>.Ins.MainTeam;
                    foreach (var team in teams)
                    {
                        if (team != null)
                        {
                            if (carrer == 0 && ManagedSingleton<ActorData>.Ins.CheckActorCanUpStar(team))
                            {
                                carrer = team.db.race;
                            }
                        }
                    }

                    if (carrer != 0)
                    {
                        OnChooseCarrer(carrer);
                        return;
                    }
                    for (int i = 0; i < teams.Length; i++)
                    {
                        if (teams[i] != null)
                        {
                            OnChooseCarrer(teams[i].db.race);
                            return;
                        }
                    }
                }
                else
                {
                    OnChooseCarrer(cell * 2 + 1);
                }
            }
        }

        /// <summary>
        /// Marks each race and element button whose id matches a main-team member, using the
        /// button's first child. Ids are shifted to 0-based child indexes, so race 1 lights child
        /// 0. The loops expect at least 5 element buttons and 6 race buttons.
        /// </summary>
        void RefreshUpTip()
        {
            ActorInfo[] teams = ManagedSingleton<ActorData>.Ins.MainTeam;
            List<int> races = new List<int>();
            List<int> wuxings = new List<int>();
            foreach (var team in teams)
            {
                if (team != null)
                {
                    races.Add(team.db.race - 1);
                    wuxings.Add(team.db.wuxing - 1);
                }
            }

            for (int i = 0; i < 5; i++)
            {
                var Tz = component.wuxingBtnGroup.transform.GetChild(i).GetChild(0);
                if (wuxings.Contains(i))
                {
                    Tz.gameObject.SetActive(true);
                }
                else
                {
                    Tz.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < 6; i++)
            {
                var Tz = component.raceBtnGroup.transform.GetChild(i).GetChild(0);
                if (races.Contains(i))
                {
                    Tz.gameObject.SetActive(true);
                }
                else
                {
                    Tz.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Refreshes the cells and the detail panel, starts the attribute effect after 0.5 s, and
        /// feeds each row its new value via SetAttrUp. The rows are indexed as in RefreshAttrGroup:
        /// fight attributes first, growth attributes from fightAttrs.Count on.
        /// </summary>
        private void OnActorLvUpOk(object data)
        {
            RefreshCell();         
            PlayEffect();
            RefreshActorSkill();//更新技能列表
            ShowActorInfo();//升级成功重新刷新基本信息     
            var fightAttrs = ManagedSingleton<ActorData>.Ins.GetFightAttr(curActor);
            var GrowthAttrs = ManagedSingleton<ActorData>.Ins.GetGrowthAttr(curActor);
            for (int i = 0; i < fightAttrs.Count; i++)
            {
                attrItems[i].SetAttrUp(fightAttrs.ElementAt(i).Value);
            }
            for (int i = 0; i < GrowthAttrs.Count; i++)
            {
                attrItems[fightAttrs.Count + i].SetAttrUp(GrowthAttrs.ElementAt(i).Value);
            }
        }

        /// <summary>
        /// Order matters: ShowStarUpResult must read skillLevel before RefreshShowActor rebuilds it
        /// with the upgraded levels.
        /// </summary>
        private void OnActorStarUpOk(object data)
        {
            RefreshCell();
            ShowStarUpResult();
            RefreshShowActor();

        }
        /// <summary>
        /// Team membership changed, so the cells, the detail panel and the team markers on the
        /// filter buttons are all redrawn.
        /// </summary>
        private void OnActorAddMemberOk(object data)
        {
            RefreshCell();
            RefreshShowActor();
            RefreshUpTip();
        }

        private void OnActorRemoveMemberOk(object data)//英雄被放到冰棺
        {
            RefreshCell();
            RefreshShowActor();
            RefreshUpTip();
        }

        /// <summary>
        /// 刷新系统功能开启：兵魂
        /// </summary>
        private void OnWeaponSpiritOpen(object data)
        {
            if ((int)data != (int)SystemId.WEAPON_SPIRIT)
            { return; }
            RefreshSystemOpen();
            RefreshWeaponSpirit();
        }
        /// <summary>
        /// Ignores toggle-off events and re-selecting the current element; index is 0-based,
        /// element ids are 1-based.
        /// </summary>
        void OnWuxingSwitch(int index, bool isOn, object d)
        {
            if (curWuxing == index + 1 || !isOn)
            {
                return;
            }
            OnChooseWuxing(index + 1);
        }

        //快捔修身按钮
        void OnquenchedBodyUp()
        {
             // Opens the quenched-body system with the current race id as its argument.
             SystemId.Open((int)SystemId.QUENCHED_BODY,curCarrer);
        }

        /// <summary>
        /// Ignores toggle-off events and re-selecting the current race; index is 0-based, race ids
        /// are 1-based.
        /// </summary>
        void OnRaceSwitch(int index, bool isOn, object d)
        {
            if (curCarrer == index + 1 || !isOn)
            {
                return;
            }
            OnChooseCarrer(index + 1);
        }
        /// <summary>
        /// Updates curWuxing before the highlight moves and the list is rebuilt, so OnWuxingSwitch
        /// sees the new value on later events.
        /// </summary>
        void OnChooseWuxing(int idx)
        {
            curWuxing = idx;
            SetWuxingLightIdx(curWuxing);
            setCurWuxing(curWuxing);
        }

        void OnChooseCarrer(int idx)
        {
            curCarrer = idx;
            SetCarrerLightIdx(curCarrer);
            setCurCarrer(curCarrer);
        }

        /// <summary>
        /// Slides the shared selection light to the x of the chosen race button (idx is 1-based,
        /// childs is 0-based) over 0.3 s, keeping its y. It also replays the list slide-in. The
        /// tween starts from the position read here, not from a later one.
        /// </summary>
        private void SetCarrerLightIdx(int idx)
        {
            idx -= 1;
            Vector3 pos = component.selectLight_Ima.transform.localPosition;
            float x = component.raceBtnGroup.childs[idx].GetComponent<RectTransform>().localPosition.x;
            DOTween.To(() => { return new Vector2(pos.x, pos.y); }, (v) => { component.selectLight_Ima.GetComponent<RectTransform>().localPosition = v; }, new Vector2(x, pos.y), 0.3f);
            PlayRollAnim();
        }

        /// <summary>
        /// Same as SetCarrerLightIdx but aligned to the element button row; both rows move the same
        /// selectLight_Ima.
        /// </summary>
        private void SetWuxingLightIdx(int idx)
        {
            idx -= 1;
            Vector3 pos = component.selectLight_Ima.transform.localPosition;
            float x = component.wuxingBtnGroup.childs[idx].GetComponent<RectTransform>().localPosition.x;
            DOTween.To(() => { return new Vector2(pos.x, pos.y); }, (v) => { component.selectLight_Ima.GetComponent<RectTransform>().localPosition = v; }, new Vector2(x, pos.y), 0.3f);
            PlayRollAnim();
        }

        /// <summary>
        /// Delays the attribute animation by 0.5 s.
        /// </summary>
        void PlayEffect()
        {
            Timer.Once(0.5f, PlayAttrUpAnim);
        }

        #region HotValue
        /// <summary>
        /// The first call builds a sequence that is not auto-killed and updates independently of
        /// time scale; later calls restart that same sequence. TweenRelease drops it so the next
        /// call builds a new one.
        /// </summary>
        void PlayAttrUpAnim()
        {
            if (attrUpSequence == null)
            {
                attrUpSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
            }
            else
            {
                attrUpSequence.Restart();
            }
        }

        void TweenRelease()
        {
            if (attrUpSequence != null)
            {
                attrUpSequence.Kill();
                attrUpSequence = null;
            }
        }

        /// <summary>
        /// Snaps the list to x = 0, then eases it to x = 750 over 0.5 s with OutQuint, keeping its
        /// y, so the list slides in after each filter change.
        /// </summary>
        private void PlayRollAnim()
        {
            RectTransform scrollRect = component.role_List.GetComponent<RectTransform>();
            Vector2 oldPos = scrollRect.anchoredPosition;
            scrollRect.anchoredPosition = new Vector2(0, oldPos.y);
            DOTween.To(() => { return scrollRect.anchoredPosition; }, (v) => { scrollRect.anchoredPosition = v; }, new Vector2(750, oldPos.y), 0.5f).SetEase(Ease.OutQuint);
        }
        #endregion

        /// <summary>
        /// Registers the window's whole rect as its main area.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        private void OpenItemPop(int itemId)
        {                    
            TipsUtils.OpenCommonItemPop(itemId);
        }




    }

}

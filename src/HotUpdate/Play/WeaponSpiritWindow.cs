/*
 * Runs the weapon-spirit bag window. A race toggle bar filters the owned spirits into a sorted
 * scroll list. Clicking a cell fills the detail panels: name, level and star, wearer, level
 * attributes, star skill texts, and the costs of the next level and the next star. The buttons
 * either open other windows or send take-off, strengthen and star-up requests. The matching
 * success events, registered in OnRegister, rebuild the list or the panels. The class fields keep
 * the current race, the sorted list, the selected entity and its cell index; OnHide resets them so
 * the next OnShow starts from an empty selection.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using LitJson;
using Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using System;

namespace HotUpdate.Play
{
    public class WeaponSpiritWindow : DoWindow
    {
        /// <summary>
        /// Attribute rows with an index below this go under fightAttr and the rest go under
        /// growthAttr: with 4 attributes, rows 0 and 1 are fight rows and rows 2 and 3 are growth
        /// rows.
        /// </summary>
        private const int LEFT_ATTR_COUNT = 2;
        /// <summary>
        /// -1 means no cell is selected. OnItemClick compares against it to ignore a second click
        /// on the same cell, and SetSelectItem leaves it at -1 when the selected entity is not in
        /// the filtered list.
        /// </summary>
        private int curSelectCellIdx = -1;
        
        WeaponSpiritComponent component;
        NormalLoopScrollCellList bag_scroll;
        /// <summary>
        /// Stays -1 until a race is chosen. OnRaceSwitch returns early when the index equals this
        /// field, so the reset to -1 in OnHide keeps index 0 from being skipped on the next show.
        /// </summary>
        private int curRaceId = -1;

        /// <summary>
        /// The selected entity; null hides the detail, attribute, skill and button groups. It
        /// survives race switches, and SetSelectItem finds it again by idx in the new list.
        /// </summary>
        ItemEntity curSelectInfo;
        /// <summary>
        /// The sorted list handed to bag_scroll, so a position in this list is also the scroll cell
        /// index.
        /// </summary>
        List<ItemEntity> curShowInfoList;
        //加成属性
        List<WeaponSpiritAttrItem> attrItems;
        /// <summary>
        /// A pool of skill description texts. It is seeded with the prefab's own skill_txt and
        /// grows by instantiating clones of it.
        /// </summary>
        List<Text> skillItems;
        public WeaponSpiritWindow() : base()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpirit.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            // Everything else in the window reads its widgets through this wrapper, so it is built
            // first.
            component = new WeaponSpiritComponent(this.Transform);
            bag_scroll = component.bag_scroll.GetComponent<NormalLoopScrollCellList>();
            // The scroll list calls this factory for each cell it creates, and every cell gets a
            // back reference to this window.
            bag_scroll.SetItemLogicDelegate(() =>
            {
                return new WeaponSpiritItem(this);
            });
            bag_scroll.SetItemClickCallback(OnItemClick);
            curShowInfoList = new List<ItemEntity>();
            attrItems = new List<WeaponSpiritAttrItem>();
            // The prefab's own attrItem is pool entry 0. LoadAttrEffect clones it when a spirit
            // has more attributes than the pool holds.
            attrItems.Add(new WeaponSpiritAttrItem(component.attrItem.transform));
            skillItems = new List<Text>();
            skillItems.Add(component.skill_txt);

            // InitToggle assigns toggle data and the switch callback, and BindBtn wires the
            // buttons, once per window instance.
            InitToggle();
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Toggle 0 is the all-races entry, whose data InitToggle sets to 0. OnHide turned
            // every toggle off and set curRaceId to -1, so this switch counts as a new choice.
            component.raceBtnGroup.childs[0].isOn = true;
            LoadCostItem();
            // After a hide, curSelectInfo is null here, so this pass hides the detail panels until
            // a cell is clicked.
            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Turning all toggles off lets OnShow switch toggle 0 on again as a real change.
            component.raceBtnGroup.SetAllToggleExOff();
            bag_scroll.Clear(true);
            curShowInfoList.Clear();
            curRaceId = -1;
            curSelectCellIdx = -1;
            curSelectInfo = null;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Only toggle 0's label is a fixed language key; the race toggles take their names
            // from RaceDB in InitToggle.
            component.raceBtnGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("全部");
            component.resolve_btn_txt.text = Singleton<Lang>.Ins.Get("分解武魂");
            component.attr_title_txt.text = Singleton<Lang>.Ins.Get("穿戴效果");

            component.level_up_max_txt.text = Singleton<Lang>.Ins.Get("已满级");
            component.star_up_max_txt.text = Singleton<Lang>.Ins.Get("已满星");
            component.level_up_txt.text = Singleton<Lang>.Ins.Get("强化");
            component.star_up_btn_txt.text = Singleton<Lang>.Ins.Get("升星");

            component.wear_txt.text = Singleton<Lang>.Ins.Get("穿戴中");
            component.empty_txt.text = Singleton<Lang>.Ins.Get("空空如也");
            component.bag_empty_txt.text = Singleton<Lang>.Ins.Get("暂无武魂");

        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch here has a matching RemoveEvent with the same handler in OnUnRegister; a
            // handler changed in one list and not the other would not be removed.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_StrengtheOk, OnStrengthenOk);
            // A star-up success rebuilds every panel through Refresh, while a strengthen success
            // only updates values through OnStrengthenOk.
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_StarUpOk, Refresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_WeaponSpiritBagItemChange, OnRefreshBag);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk, OnRefreshBag);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_TakeOffOk, OnRefreshBag);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_StrengtheOk, OnStrengthenOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_StarUpOk, Refresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_WeaponSpiritBagItemChange, OnRefreshBag);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk, OnRefreshBag);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_TakeOffOk, OnRefreshBag);

        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Registers one HD entry per child of careerHd, keyed by group 28 and the child index.
            // OnUnRegisterHD releases the same ids with the same loop.
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(28, i), component.careerHd.transform.GetChild(i).gameObject);
            }
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < component.careerHd.transform.childCount; i++)
            {
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(28, i));
            }
        }

        void InitToggle()
        {
            // Starts at 1 because child 0 is the all entry; toggle i shows RaceDB row i, so child
            // 3 gets the icon and name of race 3. Assumes childs has an entry for each transform
            // child.
            for (int i = 1; i < component.raceBtnGroup.transform.childCount; i++)
            {
                component.raceBtnGroup.childs[i].data = i;
                var icon = component.raceBtnGroup.childs[i].transform.Find("Ele_Ima").GetComponent<Image>();
                var txt = component.raceBtnGroup.childs[i].transform.Find("Txt").GetComponent<Text>();
                var race_db = DB.Get<RaceDB>(i);
                LoadTex2d(UIAssetDefine.AtLoadCommon + race_db.icon, icon);
                txt.text = Singleton<Lang>.Ins.DBGet(race_db.name);
            }
            component.raceBtnGroup.childs[0].data = 0;
            // The callback is set after every toggle has its data.
            component.raceBtnGroup.onChildSwitch = OnRaceSwitch;
        }

        void BindBtn()
        {
            component.close_Btn.OnClickEvent = Close;
            component.wear_btn.OnClickEvent = OnWearBtn;
            component.level_up_btn.OnClickEvent = OnLevelUpgradeBtn;
            component.star_up_Btn.OnClickEvent = OnStarUpgradeBtn;
            component.resolve_btn.OnClickEvent = OnResolveBtn;
            component.info_btn.OnClickEvent = OnOpenSkillInfo;
            component.currency_bg_img.OnClickEvent = () =>
            {
                // The top currency badge opens the item popup for the weapon-spirit cost item.
                OnOpenItemPop(ManagedSingleton<WeaponSpiritData>.Ins.CostItemId);
            };
        }

        /// <summary>
        /// Finds the selected entity by idx in the current list, then marks its cell and scrolls to
        /// it. If the entity is absent, the details stay shown but no cell is marked. The loop does
        /// not break, so with repeated idx values the last match wins.
        /// </summary>
        void SetSelectItem()
        {
            if (curSelectInfo == null)
            {
                return;
            }
            curSelectCellIdx = -1;
            for (int i = 0; i < curShowInfoList.Count; i++)
            {
                
                if (curShowInfoList[i].idx == curSelectInfo.idx)
                {
                    bag_scroll.SetSelectedId(i);
                    curSelectCellIdx = i;
                    bag_scroll.SrollToCell(i, 1000);
                }
            }

        }

        /// <summary>
        /// Fills the selected spirit's card, then its attributes and skills, then its button
        /// states. Each step hides its own group when nothing is selected.
        /// </summary>
        void Refresh()
        {
            LoadWeaponSpiritItem();
            LoadAttrEffect();
            RefreshBtnStatus();
        }

        void LoadCostItem()
        {
            // The icon for the cost item is drawn on both the currency badge and the level-up cost
            // slot, and the badge text shows its bag count.
            var item_db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<WeaponSpiritData>.Ins.CostItemId);
            LoadTex2d(UIAssetDefine.AtLoadItem + item_db.icon, component.currency_icon_img);
            LoadTex2d(UIAssetDefine.AtLoadItem + item_db.icon, component.level_up_cost_img);
            component.gold_Txt.text = ManagedSingleton<BagData>.Ins.GetBagCountStr(item_db.id);
        }

        void LoadWeaponSpiritItem()
        {
            // The group is switched on first so that a later selection shows it again; it is
            // hidden right away when nothing is selected.
            GameObjectUtil.SetActive(component.weapon_spririt_group, true);
            if (curSelectInfo == null)
            {
                GameObjectUtil.SetActive(component.weapon_spririt_group, false);
                return;
            }
            // Assumes the entity's base DB row is a WeaponSpiritDB; the other detail methods make
            // the same cast.
            var weapon_db = curSelectInfo.itemBaseDB as WeaponSpiritDB;
            component.name_txt.text = Singleton<Lang>.Ins.DBGet(weapon_db.weaponSoulName).GetVertical();
            component.qua_txt.text = UIConfigure.GetSpriteByQua(weapon_db.actorQuality);
            LoadTex2d(UIAssetDefine.AtLoadItem + weapon_db.icon, component.icon_img);
            component.level_txt.text = curSelectInfo.weaponSpiritProto.Level.ToString();
            component.star_Txt.text = curSelectInfo.weaponSpiritProto.Star.ToString();
            // The wearer portrait is shown only when ActorId is positive, and the early return
            // keeps an unworn spirit from looking up an ActorDB row.
            GameObjectUtil.SetActive(component.race_bg_img, curSelectInfo.weaponSpiritProto.ActorId > 0);
            if (curSelectInfo.weaponSpiritProto.ActorId <= 0)
            {
                return;
            }
            var actor_db = DB.Get<ActorDB>(curSelectInfo.weaponSpiritProto.ActorId);
            LoadTex2d(UIAssetDefine.AtLoadHead + actor_db.headIcon, component.race_img);
        }

        /// <summary>
        /// Rebuilds the attribute rows and skill texts from the current level and star. The empty
        /// placeholder is shown only when nothing is selected.
        /// </summary>
        void LoadAttrEffect()
        {
            GameObjectUtil.SetActive(component.skill_group, true);
            GameObjectUtil.SetActive(component.attr_group, true);
            GameObjectUtil.SetActive(component.empty_img, true);
            if (curSelectInfo == null)
            {
                GameObjectUtil.SetActive(component.attr_group, false);
                GameObjectUtil.SetActive(component.skill_group, false);
                return;
            }
            GameObjectUtil.SetActive(component.empty_img, false);
            // Every pooled row is hidden and cleared first, so rows beyond the current attribute
            // count stay blank when a spirit with fewer attributes is chosen.
            foreach (var attr in attrItems)
            {
                attr.SetActive(false);
                attr.ResetData();
            }
            var weapon_db = curSelectInfo.itemBaseDB as WeaponSpiritDB;
            int index = 0;
            foreach (var data in ManagedSingleton<WeaponSpiritData>.Ins.GetAttrByLevel(weapon_db.levelGroup, curSelectInfo.weaponSpiritProto.Level))
            {
                // Grows the pool one clone at a time: a pool of 1 and 3 attributes creates clones
                // for index 1 and index 2.
                if (attrItems.Count < index+1)
                {
                    var go = UnityEngine.Object.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new WeaponSpiritAttrItem(go.transform));
                }
                // Reparents each row on every pass, because a pooled row can move between the
                // fight and growth columns.
                attrItems[index].SetParent(index < LEFT_ATTR_COUNT ? component.fightAttr.transform : component.growthAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(data.Key, data.Value);
                index++;
            }
            // The info button is always hidden here, and the skill title is cleared before it is
            // set below.
            GameObjectUtil.SetActive(component.info_btn, false);
            component.skill_title_txt.text = "";

            //技能展示
            var actor_db = DB.Get<ActorDB>(weapon_db.actorLimit);
            // raceLimit is parsed to race ids. One id shows that race's icon, or the plain frame
            // if there is no RaceDB row; several ids show the plain frame; no ids leave the image
            // as it was.
            var race_arr = weapon_db.raceLimit.ToIntArr();
            if (race_arr.Length == 1)
            {
                var race_db = DB.Get<RaceDB>(race_arr[0]);
                if (race_db != null)
                {
                    LoadTex2d(UIAssetDefine.AtLoadCommon + race_db.icon, component.race_bg_imgRace_imgI);
                }
                else
                {
                    LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_bg_imgRace_imgI);
                }
            }
            else if(race_arr.Length > 1)
            {
                LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_bg_imgRace_imgI);
            }
            // An actor limit changes the title to an actor-specific effect text. Its head icon is
            // loaded into the same image after the race icon.
            if (actor_db != null)
            {
                component.skill_title_txt.text = Singleton<Lang>.Ins.Get("[{0}]专属效果", Singleton<Lang>.Ins.DBGet(actor_db.name));
                LoadTex2d(UIAssetDefine.AtLoadHead + actor_db.headIcon, component.race_bg_imgRace_imgI);
            }
            else
            {
                component.skill_title_txt.text = Singleton<Lang>.Ins.Get("武魂效果");
            }
            // All skill texts are hidden first, so texts left over from a spirit with more skills
            // do not stay visible.
            foreach (var item in skillItems)
            {
                GameObjectUtil.SetActive(item, false);
            }

            // The star row for the current star lists skill ids in describe. describeParam holds
            // one '_' part per skill, and each part is split on '='. For example, "5=10_20" gives
            // skill 0 the parameters ["5","10"] and skill 1 the parameters ["20"].
            var star_db = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weapon_db.starGroup, curSelectInfo.weaponSpiritProto.Star);
            var skillIdArr = star_db.describe.ToIntArr();
            var paramArr = star_db.describeParam.Split('_');
            for (int i = 0; i < skillIdArr.Length; i++)
            {
                var skill_db = DB.Get<SkillDescribeDB>(skillIdArr[i]);
                if (skill_db != null)
                {
                    // Uses while and not if: a skipped id with no SkillDescribeDB row leaves a
                    // gap, so i can run more than one past the pool size.
                    while (skillItems.Count < i + 1)
                    {
                        var go = UnityEngine.Object.Instantiate(component.skill_txt, component.skill_groupSkill_group.transform);
                        skillItems.Add(go);
                        GameObjectUtil.SetActive(go, false);
                    }
                    GameObjectUtil.SetActive(skillItems[i], true);
                    // A skill with no matching '_' part is shown with no parameters.
                    if (paramArr.Length < i + 1)
                    {
                        skillItems[i].text = Singleton<Lang>.Ins.DBGet(skill_db.describe);
                    }
                    else
                    {
                        var param = paramArr[i].Split('=');
                        skillItems[i].text = Singleton<Lang>.Ins.DBGet(skill_db.describe, param);
                    }
                }

            }
            // Forces the skill group's layout to rebuild now, so its size fits the new texts in
            // this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.skill_groupSkill_group.transform as RectTransform);
        }

        /// <summary>
        /// Runs after a strengthen. It updates the existing attribute rows through SetAttrUp and
        /// does not rebuild them. It relies on LoadAttrEffect having already made at least as many
        /// rows as GetAttrByLevel returns for the new level. The skill texts are then rebuilt the
        /// same way LoadAttrEffect does it.
        /// </summary>
        void SetAttrUp()
        {
            GameObjectUtil.SetActive(component.skill_group, true);
            GameObjectUtil.SetActive(component.attr_group, true);
            if (curSelectInfo == null)
            {
                GameObjectUtil.SetActive(component.attr_group, false);
                GameObjectUtil.SetActive(component.skill_group, false);
                return;
            }
            var weapon_db = curSelectInfo.itemBaseDB as WeaponSpiritDB;
            int index = 0;
            foreach (var data in ManagedSingleton<WeaponSpiritData>.Ins.GetAttrByLevel(weapon_db.levelGroup, curSelectInfo.weaponSpiritProto.Level))
            {
                attrItems[index].SetAttrUp(data.Value);
                index++;
            }

            foreach (var item in skillItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            var star_db = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weapon_db.starGroup, curSelectInfo.weaponSpiritProto.Star);
            var skillIdArr = star_db.describe.ToIntArr();
            var paramArr = star_db.describeParam.Split('_');
            for (int i = 0; i < skillIdArr.Length; i++)
            {
                var skill_db = DB.Get<SkillDescribeDB>(skillIdArr[i]);
                if (skill_db != null)
                {
                    while (skillItems.Count < i + 1)
                    {
                        var go = UnityEngine.Object.Instantiate(component.skill_txt, component.skill_groupSkill_group.transform);
                        skillItems.Add(go);
                        GameObjectUtil.SetActive(go, false);
                    }
                    GameObjectUtil.SetActive(skillItems[i], true);
                    if (paramArr.Length < i + 1)
                    {
                        skillItems[i].text = Singleton<Lang>.Ins.DBGet(skill_db.describe);
                    }
                    else
                    {
                        var param = paramArr[i].Split('=');
                        skillItems[i].text = Singleton<Lang>.Ins.DBGet(skill_db.describe, param);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the rows for level+1 and star+1. A null row means the spirit is at its cap, and
        /// then the matching max label replaces the cost badge.
        /// </summary>
        void RefreshBtnStatus()
        {
            GameObjectUtil.SetActive(component.btn_group, true);
            if (curSelectInfo == null)
            {
                GameObjectUtil.SetActive(component.btn_group, false);
                return;
            }
            // The wear button's label depends on whether the spirit is worn; OnWearBtn branches on
            // this text.
            component.wearBtnTxt.text = curSelectInfo.weaponSpiritProto.ActorId <= 0 ? Singleton<Lang>.Ins.Get("穿戴") : Singleton<Lang>.Ins.Get("卸下");
            var weaponSpiritDb = curSelectInfo.itemBaseDB as WeaponSpiritDB;
            var level_db = ManagedSingleton<WeaponSpiritData>.Ins.GetLevelDBByGroupAndLevel(weaponSpiritDb.levelGroup, curSelectInfo.weaponSpiritProto.Level + 1);
            var star_db = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel(weaponSpiritDb.starGroup, curSelectInfo.weaponSpiritProto.Star + 1);
            GameObjectUtil.SetActive(component.level_up_currency_bg, level_db != null);
            GameObjectUtil.SetActive(component.level_up_max, level_db == null);
            GameObjectUtil.SetActive(component.star_up_max, star_db == null);
            GameObjectUtil.SetActive(component.star_up_currency_bg, star_db != null);
            GameObjectUtil.SetActive(component.level_up_hd, false);
            GameObjectUtil.SetActive(component.star_up_hd, false);
            GameObjectUtil.SetActive(component.wear_hd, ManagedSingleton<WeaponSpiritData>.Ins.CheckWearable(curSelectInfo));
            if (level_db != null)
            {
                // Only the first cost entry is shown. Owning 30 of a needed 50 shows a red "30/50"
                // and a gray button, while OnLevelUpgradeBtn checks every entry.
                var item_count = level_db.COST_ItemStruct.First().Value;
                var item_id = level_db.COST_ItemStruct.First().Key;
                int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(item_id);
                if (count >= item_count)
                {
                    component.level_up_btn.SetDefault();
                    component.level_up_need_txt.text = string.Format("{0}/{1}", count, item_count);
                    GameObjectUtil.SetActive(component.level_up_hd, true);
                }
                else
                {
                    component.level_up_btn.SetGray();
                    component.level_up_need_txt.text = string.Format("<color=red>{0}</color>/{1}", count, item_count);
                }
                // Rebound on each refresh so the badge opens the popup for the current level's
                // cost item.
                component.level_up_currency_bg.OnClickEvent = () =>
                {
                    OnOpenItemPop(item_id);
                };
            }
            if (star_db != null)
            {
                LoadTex2d(UIAssetDefine.AtLoadItem + weaponSpiritDb.icon, component.star_up_cost_img);
                long count = 0;
                // Adds up the copies available as star material. The selected spirit's own stack
                // gives one less, because that copy is the one being upgraded: a selected stack of
                // 3 plus another stack of 2 gives 2 + 2 = 4. The ordering does not change the sum.
                foreach (var info in ManagedSingleton<WeaponSpiritData>.Ins.GetStarUpMaterial(curSelectInfo).OrderBy(x => x.weaponSpiritProto.Level).ThenBy(x => x.weaponSpiritProto.Star).ToList())
                {
                    var item_count = (int)info.count;
                    if (info.idx == curSelectInfo.idx)
                    {
                        item_count--;
                    }
                    count += item_count;
                }
                if (count >= star_db.costCount)
                {
                    component.star_up_need_txt.text = string.Format("{0}/{1}", count, star_db.costCount);
                    component.star_up_Btn.SetDefault();
                    GameObjectUtil.SetActive(component.star_up_hd, true);
                }
                else
                {
                    component.star_up_need_txt.text = string.Format("<color=red>{0}</color>/{1}", count, star_db.costCount);
                    component.star_up_Btn.SetGray();
                }
                component.star_up_currency_bg.OnClickEvent = () =>
                {
                    // The star cost is paid in copies of the spirit itself, so the badge shows
                    // this spirit's icon and opens its item popup.
                    OnOpenItemPop(weaponSpiritDb.id);
                };
            }
            
        }

        void OnChooseCareer(int index)
        {
            curRaceId = index;
            SetLightIdx(curRaceId);
            SetCareerIdx(curRaceId);
        }

        private void SetLightIdx(int index)
        {
            float selectX = component.raceBtnGroup.childs[index].GetComponent<RectTransform>().localPosition.x;
            // Slides the highlight to the chosen toggle's x position over 0.3 seconds.
            component.selectLight_Ima.transform.DOLocalMoveX(selectX, 0.3f);
        }

        /// <summary>
        /// Rebuilds the list for a race index. When there is no RaceDB row for the index, as with
        /// the all entry's 0, the header uses the all-spirits text and icon. The header count is
        /// the overall bag count and limit in both cases.
        /// </summary>
        void SetCareerIdx(int index)
        {
            curShowInfoList = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByRace(index, true);
            var race_db = DB.Get<RaceDB>(index);
            if (race_db != null)
            {
                component.race_sort_txt.text = string.Format("{0}[{1}/{2}]", Singleton<Lang>.Ins.Get("{0}武魂", Singleton<Lang>.Ins.DBGet(race_db.name)), ManagedSingleton<BagData>.Ins.WeaponSpiritCount, ManagedSingleton<BagData>.Ins.WeaponSpiritMaxCount);
                LoadTex2d(UIAssetDefine.AtLoadCommon + race_db.icon, component.race_sort_img);
            }
            else
            {
                component.race_sort_txt.text = string.Format("{0}[{1}/{2}]", Singleton<Lang>.Ins.Get("全部武魂"), ManagedSingleton<BagData>.Ins.WeaponSpiritCount, ManagedSingleton<BagData>.Ins.WeaponSpiritMaxCount);
                LoadTex2d(UIAssetDefine.AtLoadCommon + "icon_cwxt_suoyoushux.png", component.race_sort_img);
            }

            // Sort order: worn spirits first, then higher actorQuality, then raceLimit as
            // ascending text, then higher star, then higher level.
            curShowInfoList = curShowInfoList.OrderByDescending(x => x.weaponSpiritProto.ActorId > 0)
                        .ThenByDescending(x => (x.itemBaseDB as WeaponSpiritDB).actorQuality)
                        .ThenBy(x => (x.itemBaseDB as WeaponSpiritDB).raceLimit)
                        .ThenByDescending(x => x.weaponSpiritProto.Star)
                        .ThenByDescending(x => x.weaponSpiritProto.Level)
                        .ToList();
            bag_scroll.SetDataList(curShowInfoList);
            // The old cell mark is cleared because cell indexes change with the new list.
            // SetSelectItem then marks the selected spirit again if it is in the list, and the
            // buttons are refreshed for it.
            bag_scroll.SetUnSelected();
            GameObjectUtil.SetActive(component.bag_empty_txt, curShowInfoList.Count == 0);
            SetSelectItem();
            RefreshBtnStatus();
        }

        void OnCostItemChange(object data)
        {
            // Any bag change can affect the currency badge and the cost checks, so both are
            // updated.
            component.gold_Txt.text = ManagedSingleton<BagData>.Ins.GetBagCountStr(ManagedSingleton<WeaponSpiritData>.Ins.CostItemId);
            RefreshBtnStatus();
        }

        void OnStrengthenOk(object data)
        {
            // Updates the card and the attribute values in place without rebuilding the rows.
            LoadWeaponSpiritItem();
            SetAttrUp();
            RefreshBtnStatus();
        }

        void OnRefreshBag()
        {
            // Put-on, take-off and bag changes all rebuild the list for the current race and keep
            // the selection.
            SetCareerIdx(curRaceId);
        }

        void OnItemClick(LoopScrollCellItem item)
        {
            // Ignores a click on the already selected cell and on cells without data.
            if (item.CellIdx != curSelectCellIdx
                && item.Data != null)
            {
                curSelectCellIdx = item.CellIdx;
                curSelectInfo = item.Data as ItemEntity;
                bag_scroll.SetUnSelected();
                // The previous mark is cleared first so that only one cell shows as selected.
                bag_scroll.SetSelectedId(item.CellIdx, false);
                Refresh();
            }
        }

        void OnRaceSwitch(int index, bool isOn, object data)
        {
            // Ignores toggles switching off and a switch to the race already shown.
            if (curRaceId == index || !isOn)
            {
                return;
            }
            OnChooseCareer(index);
        }

        void OnWearBtn()
        {
            // Branches on the label set by RefreshBtnStatus. The unworn label opens the actor
            // picker with this entity. The worn label sends a take-off request, whose success
            // event rebuilds the list through OnRefreshBag.
            if (component.wearBtnTxt.text == Singleton<Lang>.Ins.Get("穿戴"))
            {
                Singleton<WindowManager>.Ins.Open<WeaponSpiritActorSelectWindow>(UIRootType.UI, curSelectInfo);
            }
            else if(component.wearBtnTxt.text == Singleton<Lang>.Ins.Get("卸下"))
            {
                if (curSelectInfo.weaponSpiritProto.ActorId <= 0)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("该武魂未穿戴"));
                    return;
                }
                BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritTakeOff(curSelectInfo.idx);

            }
        }

        void OnLevelUpgradeBtn()
        {
            if (curSelectInfo == null)
            {
                return;
            }
            // Uses the row for level+1; null means the spirit is already at the last level.
            var level_db = ManagedSingleton<WeaponSpiritData>.Ins.GetLevelDBByGroupAndLevel((curSelectInfo.itemBaseDB as WeaponSpiritDB).levelGroup, curSelectInfo.weaponSpiritProto.Level + 1);
            if (level_db == null)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级"));
                return;
            }
            var canUp = true;
            // Every cost entry must be covered; the first shortfall stops the check. A success
            // raises WeaponSpirit_StrengtheOk, which goes to OnStrengthenOk.
            foreach(var item in level_db.COST_ItemStruct)
            {
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(item.Key) < item.Value)
                {
                    canUp = false;
                    break;
                }
            }
            if (!canUp)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("材料不足，无法强化"));
                return;
            }
            BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritStrength(curSelectInfo.idx);
        }

        /// <summary>
        /// Runs a trial of the same pick that OnStarUpConfirm makes, to see whether any material it
        /// would use has been upgraded. Because materials are sorted by level and then star in
        /// ascending order, plain copies are used first. With a cost of 3, a plain stack of 2 and
        /// then a level-2 copy, the trial reaches the level-2 copy and asks for confirmation. With
        /// a plain stack of 3 it stops before that copy.
        /// </summary>
        void OnStarUpgradeBtn()
        {
            var material_list = ManagedSingleton<WeaponSpiritData>.Ins.GetStarUpMaterial(curSelectInfo);
            material_list = material_list.OrderBy(x => x.weaponSpiritProto.Level).ThenBy(x => x.weaponSpiritProto.Star).ToList();
            var star_db = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel((curSelectInfo.itemBaseDB as WeaponSpiritDB).starGroup, curSelectInfo.weaponSpiritProto.Star + 1);
            if (star_db == null)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级，无法继续升星"));
                return;
            }
            bool IsExit = false;
            var total = 0;
            foreach (var info in material_list)
            {
                var count = (int)info.count;
                if (info.idx == curSelectInfo.idx)
                {
                    count--;
                }
                // A stack with nothing left to give, such as the selected spirit's own single copy
                // after the subtraction, is skipped.
                if (count == 0)
                {
                    continue;
                }
                //被强化过
                if (info.weaponSpiritProto.Level > 0 || info.weaponSpiritProto.Star > 1)
                {
                    IsExit = true;
                    break;
                }
                else
                {
                    if ((count + total) >= star_db.costCount)
                    {
                        // Only the part still needed counts toward the total, and the trial ends
                        // there.
                        var real_count = star_db.costCount - total;
                        total += real_count;
                        break;
                    }
                    total += count;
                }
            }
            if (IsExit)
            {
                TipsUtils.OpenPopView(Singleton<Lang>.Ins.Get("升星材料中有强化升星过的武魂，请问是否继续升星？"), OnStarUpConfirm);
            }
            else
            {
                OnStarUpConfirm();
            }
        }

        /// <summary>
        /// Builds the idx-to-count map sent with the star-up request. With a cost of 5 and stacks
        /// of 3 and 4, it takes 3 from the first stack and 2 from the second, giving {first: 3,
        /// second: 2}. Dictionary.Add needs each material idx to appear once. A success raises
        /// WeaponSpirit_StarUpOk, which runs Refresh.
        /// </summary>
        void OnStarUpConfirm()
        {
            var material_list = ManagedSingleton<WeaponSpiritData>.Ins.GetStarUpMaterial(curSelectInfo);
            material_list = material_list.OrderBy(x => x.weaponSpiritProto.Level).ThenBy(x => x.weaponSpiritProto.Star).ToList();
            var star_db = ManagedSingleton<WeaponSpiritData>.Ins.GetStarDBByGroupAndLevel((curSelectInfo.itemBaseDB as WeaponSpiritDB).starGroup, curSelectInfo.weaponSpiritProto.Star + 1);
            if (star_db == null)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前已满级，无法继续升星"));
                return;
            }
            var infoDict = new Dictionary<int, int>();
            var total = 0;
            foreach (var info in material_list)
            {
                var count = (int)info.count;
                if (info.idx == curSelectInfo.idx)
                {
                    count--;
                }
                if (count == 0)
                {
                    continue;
                }
                if ((count + total) >= star_db.costCount)
                {
                    var real_count = star_db.costCount - total;
                    infoDict.Add(info.idx, real_count);
                    total += real_count;
                    break;
                }
                infoDict.Add(info.idx, count);
                total += count;
            }
            // The trial in OnStarUpgradeBtn does not check the total, so this is where a shortage
            // is reported.
            if (total < star_db.costCount)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("材料不足，无法升星"));
                return;
            }

            BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritStarUp(curSelectInfo.idx, infoDict);
        }

        void OnResolveBtn()
        {
            // Opens the resolve window with no selection passed.
            Singleton<WindowManager>.Ins.Open<WeaponSpiritResolvePopWindow>(UIRootType.UI);
        }

        void OnOpenSkillInfo()
        {
            // Opens the skill info popup for the selected entity.
            Singleton<WindowManager>.Ins.Open<WeaponSpiritSkillInfoWindow>(UIRootType.PopUI, curSelectInfo);
        }

        private void OnOpenItemPop(int itemId)
        {
            // Shared by the currency, level-cost and star-cost badges.
            TipsUtils.OpenCommonItemPop(itemId);
        }
    }

}

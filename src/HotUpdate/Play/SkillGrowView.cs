/*
 * Shows the grow skills of one race at a time, together with that race's skill points, cost item
 * and master-button icon; the race is chosen through the race toggle group. SwitchView marks which
 * races have main-team actors and then selects the first toggle. OnChildSwitch turns the toggle
 * index into curRaceId and calls RefreshSkill, which redraws every part for that race.
 * RefreshSkill and the point text also rerun on the upgrade and point-change events watched in
 * OnRegister. OnUnRegister releases the hD ids, switches the toggles off and resets curRaceId to
 * -1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class SkillGrowView : UIView
    {
        private SkillComponent component;
        /// <summary>
        /// Both dictionaries are keyed by race id, which is the toggle index plus one, and are
        /// taken from SkillData in OnInited.
        /// </summary>
        private Dictionary<int, List<Skill>> growSkills;    // 心法
        private Dictionary<int, List<Skill>> masterSkills;  // 精通
        private ToggleGroupEX raceToggleGroup;
        /// <summary>
        /// Pool of item wrappers shared by all races; RefreshSkillItem grows it on demand and hides
        /// the surplus.
        /// </summary>
        private List<SkillGrowItem> skillItems = new List<SkillGrowItem>();
        private GameObject skillItemObj;
        /// <summary>
        /// -1 means no race is chosen; OnChildSwitch sets it and OnUnRegister resets it.
        /// </summary>
        private int curRaceId = -1;

        public SkillGrowView()
        {
            LoadViewPrefab("Skill/Skill.prefab");
            // RefreshSkillItem clones skillItemObj, so it relies on this load callback having run
            // before the first refresh.
            LoadItemPrefab<GameObject>("UI/Skill/Item/GrowSkillItem.prefab", (asset) =>
            {
                skillItemObj = asset;
            });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SkillComponent(Transform);
            raceToggleGroup = component.race_ToggleGroup.GetComponent<ToggleGroupEX>();
            raceToggleGroup.onChildSwitch = OnChildSwitch;
            raceToggleGroup.allowSwitchOff = true;
            growSkills = ManagedSingleton<SkillData>.Ins.GrowSkills;
            masterSkills = ManagedSingleton<SkillData>.Ins.MasterSkills;
            GameObjectUtil.SetActive(component.master_Btn, false);
            GameObjectUtil.SetActive(component.point, false);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Once the view is shown, clicking the selected race toggle again cannot leave the
            // group with no race.
            raceToggleGroup.allowSwitchOff = false;
            // Team markers are set before the first race is selected.
            RefreActorTeam();
            // curRaceId is only set in OnChildSwitch, so the race content is refreshed only when
            // this selection reaches that callback.
            PriorSelectItem();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.master_Btn_Txt.text = AOT.Singleton<Lang>.Ins.Get("技能精通");
        }

        protected override void OnRegister()
        {
            InitBtnEvents();
            OnRegisterHD();
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Upgrade_Ok, RefreshSkill);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Piont_Change, RefreSkillPointTxt);
        }

        protected override void OnUnRegister()
        {
            OnUnRegisterHD();
            raceToggleGroup.SetAllTogglesOff();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Upgrade_Ok, RefreshSkill);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Piont_Change, RefreSkillPointTxt);

            // Reset after the toggles are switched off, because the off branch of OnChildSwitch
            // still reads curRaceId. With -1 the next selection of the same race is not skipped as
            // a repeat.
            curRaceId = -1;
        }

        protected override void OnRegisterHD()
        {
            // Registers the six hD objects under GetHDID(17, n) for n = 1 to 6; OnUnRegisterHD
            // releases the same six ids.
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 1), component.hD1.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 2), component.hD2.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 3), component.hD3.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 4), component.hD4.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 5), component.hD5.gameObject);
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(17, 6), component.hD6.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 1), false);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 2), false);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 3), false);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 4), false);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 5), false);
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, 6), false);
        }

        private void PriorSelectItem()
        {
            // Expects at least one race toggle. Index 0 maps to race id 1.
            raceToggleGroup.childs[0].isOn = true;
        }

        private void InitBtnEvents()
        {
            component.master_Btn.OnClickEvent = OnBtnOpenMaster;
            component.point.OnClickEvent = OpenItemPop;
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Re-selecting the race already shown does nothing: index 2 turning on while curRaceId
            // is 3 returns here.
            if (index + 1 == curRaceId & isOn)
                return;

            if (isOn)
            {
                curRaceId = index + 1;
                RefreshSkill();
            }
            else
            {
                // While a toggle turns off, curRaceId still holds the race being left, so this
                // releases that race's hD id.
                AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(17, curRaceId, 0), false);
            }
        }

        private void OnBtnOpenMaster()
        {
            // The window gets null skills when masterSkills has no entry for the race.
            AOT.Singleton<WindowManager>.Ins.Open<SkillMasterWindow>(UIRootType.UI,new SkillMasterWindow.Data
            {
                race = curRaceId,
                skills = masterSkills.ContainsKey(curRaceId) ? masterSkills[curRaceId] : null
            } );
        }

        /// <summary>
        /// Also the Skill_Upgrade_Ok handler. Each step reads curRaceId, so it must already hold a
        /// valid race.
        /// </summary>
        private void RefreshSkill()
        {
            RefreSkillPointTxt();
            RefreSkillCostNum();
            RefreshMasterBtnIcon();
            RefreshSkillItem();
        }
        private void RefreshMasterBtnIcon()
        {
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetRaceSingleIcon(curRaceId), component.master_btn_icon);
        }
        /// <summary>
        /// Item objects are only ever added and never removed; items beyond the race's skill
        /// count are hidden.
        /// </summary>
        private void RefreshSkillItem()
        {
            // The indexer needs curRaceId to be a key of growSkills; a missing race throws here.
            List<Skill> skills = growSkills[curRaceId];
            for (int i = 0; i < skills.Count; i++)
            {
                // Adds items only for missing slots: with 3 pooled items and 5 skills, i = 3 and i
                // = 4 each create one.
                if (skillItems.Count < i + 1)
                {
                    GameObject SkillItemObj = GameObject.Instantiate(skillItemObj, component.skill_Grp.transform);
                    skillItems.Add(new SkillGrowItem(SkillItemObj.transform));
                }

                skillItems[i].SetActive(true);
                skillItems[i].SetData(i, skills[i]);
            }
            for (int i = skills.Count; i < skillItems.Count; i++)
            {
                skillItems[i].SetActive(false);
            }
        }
        // 心法点数
        private void RefreSkillPointTxt()
        {
            // Also runs alone on Skill_Piont_Change, so only the points and their currency icon
            // refresh then.
            component.pointTxt.text = string.Format("{0}",ManagedSingleton<SkillData>.Ins.GetSkillPoint(curRaceId));

            int itemID = ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(curRaceId);
            // The icon is the one for the race's point currency, looked up through its item id in
            // BagData.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemID).icon, component.point_Ima);
        }

        // 材料数量
        private void RefreSkillCostNum()
        {
            if (growSkills.ContainsKey(curRaceId))
            {
                List<Skill> Skills = growSkills[curRaceId];
                // The cost item is read from the first skill only. If the list is empty or its
                // CostId is 0 or less, the cost icon, count and click handler are left unchanged.
                if (Skills.Count > 0 && Skills[0].CostId > 0)
                {
                    int itemID = Skills[0].CostId;
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemID).icon, component.coin_Ima.GetComponent<Image>());
                    component.coin_Txt.text = string.Format("{0}", ManagedSingleton<BagData>.Ins.GetBagItemCount(itemID));
                    // The handler is replaced on each refresh and captures this race's cost item
                    // id.
                    component.coin.OnClickEvent = () =>
                    {
                        TipsUtils.OpenCommonItemPop(itemID, null);
                    };
                }
            }
        }

        private void RefreActorTeam()
        {
            ActorInfo[] mainActors = ManagedSingleton<ActorData>.Ins.MainTeam;

            // All markers are cleared first, so races that have left the team lose theirs.
            foreach (ToggleEX toggle in raceToggleGroup.childs)
            {
                GameObjectUtil.SetActive(toggle.transform.Find("E_Ima").gameObject, false);
            }

            foreach (ActorInfo actorInfo in mainActors)
            {
                if (actorInfo != null)
                {
                    // Race ids are 1-based, so an actor of race 3 lights toggle index 2. Empty
                    // (null) team slots are skipped.
                    GameObjectUtil.SetActive(raceToggleGroup.childs[actorInfo.db.race - 1].transform.Find("E_Ima").gameObject, true);
                }
            }
        }

        private void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(curRaceId), null);
        }

    }
}

/*
 * Full-screen window for the trial that leads to the next awaken stage. Each time it is shown, it
 * loads the next stage's icon and name, the current stage's condition text, the live
 * dungeon-progress condition, and the current stage's monster model. Hiding the window returns
 * that model to the UnitFactory. While the window is registered, main-dungeon changes re-run
 * RefreshCondition2. Entering goes through several local checks and then through TeamData with
 * AwakenRequester.DungeonEnter as the callback.
 */
using AOT;
using DG.Tweening;
using HotUpdate;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class AwakenOrdealWindow : Window
    {
        AwakenOrdealComponent component;
        UIUnit unit;

        public AwakenOrdealWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("Awaken/AwakenOrdeal.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new AwakenOrdealComponent(Transform);
            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("觉醒考验");
            component.desc_txt.text = Lang.Ins.Get("在挑战中战胜自己的心魔");
            component.pass_title_txt.text = Lang.Ins.Get("通关奖励");
            component.condition_title_txt.text = Lang.Ins.Get("要求条件");
            component.reward_txt.text = Lang.Ins.Get("能大幅度提升破魔珠属性值");
            component.enter_txt.text = Lang.Ins.Get("进入");
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The icon and name belong to the stage to be reached, Stage + 1. The condition and
            // the monster model belong to the current Stage.
            AwakenStageDB db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage + 1);
            LoadTex2d(UIAssetDefine.AtLoadAwaken + db.titleIcon, component.icon_img, null);
            component.stage_txt.text = Lang.Ins.DBGet(db.titleColorName);
            db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            // Condition 1 is always written with a fixed 1/1 count. Only condition 2 has its tick
            // image switched.
            component.condition1_txt.text = Lang.Ins.Get("{0}的破魔珠全部达到星级上限（1/1）", Lang.Ins.DBGet(db.titleName));
            RefreshCondition2();
            LoadModel();
        }
        protected override void OnHide()
        {
            base.OnHide();
            UnloadModel();
        }
        /// <summary>
        /// Paired with the RemoveEvent in OnUnRegister, so the same method reference is watched and
        /// later removed.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainDungeon_Data_Change, RefreshCondition2);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainDungeon_Data_Change, RefreshCondition2);
        }
        /// <summary>
        /// Both branches show the required layer and wave. When progress is reached, they add the
        /// tick and 1/1; otherwise they hide the tick and show a red 0 in place of the count.
        /// </summary>
        private void RefreshCondition2()
        {
            if (ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave())
            {
                GameObjectUtil.SetActive(component.tick2_img, true);
                component.condition2_txt.text = Lang.Ins.Get("通过关卡{0}-{1}（{2}/1）", ManagedSingleton<AwakenData>.Ins.UpStageLayer, ManagedSingleton<AwakenData>.Ins.UpStageWave, 1);
            }
            else
            {
                GameObjectUtil.SetActive(component.tick2_img, false);
                component.condition2_txt.text = Lang.Ins.Get("通过关卡{0}-{1}（{2}/1）", ManagedSingleton<AwakenData>.Ins.UpStageLayer, ManagedSingleton<AwakenData>.Ins.UpStageWave, "<color=#ff0000>0</color>");
            }
        }

        /// <summary>
        /// When a unit is already held, only its model is swapped, so the placement is kept. A new
        /// pooled unit gets a parent, a scale and a position before it is shown.
        /// </summary>
        private void LoadModel()
        {
            AwakenStageDB db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
            if (unit != null)
            {
                unit.LoadUnitMode(db.monsterModel);
                return;
            }

            unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(3);
            unit.SetParent(component.model_parent.transform);
            unit.LoadUnitMode(db.monsterModel);
            unit.doShow = true;
            unit.Body.Scale = 174.4f;
            unit.Body.SetPostion(new Vector3(-26, -240, -300));
            unit.Body.SetActive(true, false);
        }
        /// <summary>
        /// Clears the field after returning the unit, so the next LoadModel takes a fresh one and
        /// does not reuse a recovered unit.
        /// </summary>
        private void UnloadModel()
        {
            if (unit != null)
            {
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        private void BindBtn()
        {
            component.enter_btn.OnClickEvent = OnBtnEnter;
            component.quit_btn.OnClickEvent = OnBtnQuit;
        }

        /// <summary>
        /// The checks run in order and the first failure shows a tip and stops. DungeonEnter is
        /// only handed over here; TeamData decides when to call it.
        /// </summary>
        private void OnBtnEnter()
        {
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                TipsUtils.OpenLangTips("当前正在副本中");
                return;
            }

            if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }

            if (!ManagedSingleton<AwakenData>.Ins.ReachMainDungeonLayerAndWave())
            {
                TipsUtils.OpenTips("条件不足，无法进入副本");
                return;
            }

            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(BaseRequester<AwakenRequester>.Ins.DungeonEnter);
        }

        /// <summary>
        /// GrowUpMainWindow is opened before this window closes itself.
        /// </summary>
        private void OnBtnQuit()
        {
            Singleton<WindowManager>.Ins.Open<GrowUpMainWindow>(UIRootType.MainTopUI, 19);
            Close();
        }
    
        
    }
}

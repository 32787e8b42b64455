/*
 * Drives the versus screen of a conquer dungeon fight. It fills in both fighters' portraits,
 * titles, names and scores, then plays an intro tween that holds the two panels apart until the
 * server start time, and finally re-enables fighting and starts Escrower. The events wired in
 * OnRegister update the two health bars, set the timer, close the view, or send the dungeon result
 * to a victory or defeat window. Hero_EnterView is watched only when ConquerData.IsDungeonAni is
 * false at show time; otherwise the stored hero is used at once. Both paths go through
 * OnLoadComplete, which disables fighting and schedules the animation half a second later.
 */
using System;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// The left side shows the local player; the right side shows the opponent picked by
    /// ConquerData.NowStatus.
    /// </summary>
    public class ConquerDungeonView : UIView
    {
        private ConquerDungeonComponent component;
        /// <summary>
        /// Set from Hero_EnterView data or from ConquerData.hero. OnHeroHpChange compares by
        /// reference, so only updates for this exact instance move the right-hand bar.
        /// </summary>
        private HeroData heroData;
        /// <summary>
        /// Seconds, from the millisecond gap between DungeonTimeLimit and StartTimer; for example,
        /// 1,000,060,000 minus 1,000,000,000 gives 60.
        /// </summary>
        private float timer;

        public ConquerDungeonView()
        {
            LoadViewPrefab("Main/Dungeon/ConquerDungeon.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The component is built from the loaded prefab's transform, so it stays null until
            // OnInited runs; InitValue and every handler depend on it.
            this.component = new ConquerDungeonComponent(this.Transform);
        }

        protected override void OnRegister()
        {
            // Hero_EnterView is not watched here because OnShow adds it only when needed, yet
            // OnUnRegister removes it in every case.
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, DungenonEnd, -1);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit, -1);
            EventModule.Ins.WatchEvent(Events.Scene_UpdateHp, OnHeroHpChange, -1);
            EventModule.Ins.WatchEvent(Events.Self_HpChange, OnSelfHpChange, -1);
            // Leaving the dungeon or any scene change closes the view.
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close, -1);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close, -1);
        }

        protected override void OnUnRegister()
        {
            EventModule.Ins.RemoveEvent(Events.Hero_EnterView, OnHeroEnterView);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, DungenonEnd);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Time_Limit, OnDungeonTimeLimit);
            EventModule.Ins.RemoveEvent(Events.Scene_UpdateHp, OnHeroHpChange);
            EventModule.Ins.RemoveEvent(Events.Self_HpChange, OnSelfHpChange);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
        }

        protected override void OnShow()
        {
            this.InitValue();
            // When IsDungeonAni is set, the hero already stored in ConquerData is used directly
            // instead of waiting for Hero_EnterView.
            if (ManagedSingleton<ConquerData>.Ins.IsDungeonAni == true)
            {
                OnHeroEnterView(ManagedSingleton<ConquerData>.Ins.hero);
                return;
            }

            EventModule.Ins.WatchEvent(Events.Hero_EnterView, OnHeroEnterView, -1);
        }

        /// <summary>
        /// Resets both bars to full, fills in both sides' details, and puts the panels and the VS
        /// icon into the start pose that PlayerAnimation tweens from.
        /// </summary>
        private void InitValue()
        {
            this.component.lLightBar.fillAmount = 1;
            this.component.lBarTxt.text = "100.00%";
            this.component.rLightBar.fillAmount = 1;
            this.component.rBarTxt.text = "100.00%";
            GameObjectUtil.SetActive(component.midContainer, true);
            // 初始化值
            ConquerInfo conquerInfo = null;
            // NowStatus 1 shows the boss and 2 shows the other opponent. Any other value returns
            // early, so the bars are reset but the portraits, names and tween start pose are left
            // as they were.
            if (ManagedSingleton<ConquerData>.Ins.NowStatus == 1)
            {
                conquerInfo = ManagedSingleton<ConquerData>.Ins.GetBoss();
            }
            else if (ManagedSingleton<ConquerData>.Ins.NowStatus == 2)
            {
                conquerInfo = ManagedSingleton<ConquerData>.Ins.GetOther();
            }
            else
            {
                return;
            }

            LoadTex2d(UIConfigure.GetHeadIcon(conquerInfo.headId), this.component.rHeadIcon);
            LoadTex2d(UIConfigure.GetHeadIcon(conquerInfo.headId), this.component.rTopHeadIcon);
            UIConfigure.SetHeadFrameIcon(conquerInfo.FramId, this, this.component.rTKuang);
            UIConfigure.SetHeadFrameIcon(conquerInfo.FramId, this, this.component.rKuang);
            // A WearId of 0 means no title, so both the top and the main title icons are hidden.
            if (conquerInfo.WearId != 0)
            {
                GameObjectUtil.SetActive(component.rTTitleIcon, true);
                GameObjectUtil.SetActive(component.rTitleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(conquerInfo.WearId);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, this.component.rTTitleIcon);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, this.component.rTitleIcon);
                this.component.rTTitle_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                this.component.rTitle_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                this.component.rTTitle_Txt.GetComponent<HotUpdate.UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                this.component.rTitle_Txt.GetComponent<HotUpdate.UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.rTTitleIcon, false);
                GameObjectUtil.SetActive(component.rTitleIcon, false);
            }

            this.component.rNameTxt.text = conquerInfo.name;
            this.component.rScoreNum.text = conquerInfo.hot.ToString(2, false);
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), this.component.lHeadIcon);
            LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), this.component.lTopHeadIcon);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, this.component.lTKuang);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, this.component.lKuang);
            int wearId = ManagedSingleton<RoleTitleData>.Ins.GetWearId();
            // The same title handling as the opponent's, using the local player's worn title.
            if (wearId != 0)
            {
                GameObjectUtil.SetActive(component.lTTitleIcon, true);
                GameObjectUtil.SetActive(component.lTitleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(wearId);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, this.component.lTTitleIcon);
                LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, this.component.lTitleIcon);
                this.component.lTTitle_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                this.component.lTitle_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                this.component.lTTitle_Txt.GetComponent<HotUpdate.UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                this.component.lTitle_Txt.GetComponent<HotUpdate.UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.lTTitleIcon, false);
                GameObjectUtil.SetActive(component.lTitleIcon, false);
            }

            this.component.lNameTxt.text = GlobalModule.SelfData.Name;
            this.component.lScoreNum.text = ManagedSingleton<ActorData>.Ins.GetMainActorAttrPower().power.ToString(2, false);
            GameObjectUtil.SetActive(component.midContainer, true);
            var lRectTransform = component.left.GetComponent<RectTransform>();
            var rRectTransform = component.right.GetComponent<RectTransform>();
            var vsImage = component.vsIcon;
            // Start pose: the VS icon at three times its scale and fully transparent, with both
            // panels at x 0.
            vsImage.transform.localScale = Vector3.one * 3;
            var color = vsImage.color;
            color.a = 0;
            vsImage.color = color;
            lRectTransform.anchoredPosition = new Vector2(0, -20);
            rRectTransform.anchoredPosition = new Vector2(0, 24);
        }

        private void PlayerAnimation()
        {
            var lRectTransform = component.left.GetComponent<RectTransform>();
            var rRectTransform = component.right.GetComponent<RectTransform>();
            var vsImage = component.vsIcon;
            
            EffectUtils.PlayEffect(2100055, component.effect.transform);

            // // 当前时间戳和倒计时开始时间戳要相对应
            if (ManagedSingleton<ConquerData>.Ins.StartTimer > ServerTime.Ins.Time)
            {
                timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ConquerData>.Ins.StartTimer) * 0.001f;
            }
            
            // SetUpdate(true) runs the sequence on unscaled time, so a changed or zero
            // Time.timeScale does not stall the intro.
            DG.Tweening.Sequence sequence = DOTween.Sequence().SetUpdate(true);
            // Phase one (0.25 s): the panels slide out to x 440 and -440 while the VS icon shrinks
            // from 3 to 0.8 and fades in. Then it settles to scale 1 over 0.2 s.
            sequence.Append(DOTween.To(() => lRectTransform.anchoredPosition, value => lRectTransform.anchoredPosition = value, new Vector2(440, -20), 0.25f));
            sequence.Join(DOTween.To(() => rRectTransform.anchoredPosition, value => rRectTransform.anchoredPosition = value, new Vector2(-440, 24), 0.25f));
            sequence.Join(vsImage.transform.DOScale(0.8f, 0.25f));
            sequence.Join(vsImage.DOFade(1, 0.25f));
            sequence.Append(vsImage.transform.DOScale(1, 0.2f));
            // The 0.7 s subtracted equals the tweens around the hold (0.25 + 0.2 + 0.25), so the
            // sequence ends near StartTimer. For example, a start 3000 ms ahead gives 3.0 − 0.7 =
            // 2.3 s of hold; a start already passed clamps to 0.
            float waitTime = Mathf.Max(0, (ManagedSingleton<ConquerData>.Ins.StartTimer - ServerTime.Ins.Time) * 0.001f - 0.7f);
            sequence.AppendInterval(waitTime);
            // Phase three (0.25 s): the panels return to x 0 and the VS icon fades out.
            sequence.Append(DOTween.To(() => lRectTransform.anchoredPosition, value => lRectTransform.anchoredPosition = value, new Vector2(0, -20), 0.25f));
            sequence.Join(DOTween.To(() => rRectTransform.anchoredPosition, value => rRectTransform.anchoredPosition = value, new Vector2(0, 24), 0.25f));
            sequence.Join(vsImage.DOFade(0, 0.25f));
            // This sends true to undo the false sent in OnLoadComplete, so fighting resumes only
            // once the intro has finished.
            sequence.onComplete += () =>
            {
                Escrower.Ins.Start();
                EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, true, true);
            };
        }

        private void OnDungeonTimeLimit()
        {
            this.timer = (ManagedSingleton<DungeonData>.Ins.DungeonTimeLimit - ManagedSingleton<ConquerData>.Ins.StartTimer) * 0.001f;
        }

        private void OnSelfHpChange()
        {
            // The bar uses the exact ratio. The text multiplies Hp by 10000 before the integer
            // division so that two decimals survive; for example, Hp 4567 of 10000 gives 4567.
            float percent = (float)BigInt.DividerToDouble(GlobalModule.SelfData.Hp, GlobalModule.SelfData.MaxHp);
            component.lLightBar.fillAmount = percent;
            component.lBarTxt.text = (GlobalModule.SelfData.Hp * 10000 / GlobalModule.SelfData.MaxHp).ToPercent(2);
        }

        private void OnHeroHpChange(object data)
        {
            // This ignores HP updates for other heroes, and any update that arrives before a hero
            // has entered.
            if (data == null || heroData != (data as HeroData))
            {
                return;
            }

            double temp = BigInt.DividerToDouble(heroData.Hp, heroData.MaxHp);
            float percent = (float)temp;
            component.rLightBar.fillAmount = percent;
            // For example, a ratio of 0.456789 rounds to 45.68 and shows as "45.68%".
            component.rBarTxt.text = Math.Round(temp * 100, 2).ToString("F2") + "%";
        }

        private void OnHeroEnterView(object data)
        {
            heroData = data as HeroData;
            OnLoadComplete();
        }

        private void OnLoadComplete()
        {
            // Fighting is switched off while the intro plays; the completion handler of
            // PlayerAnimation switches it back on.
            EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false, true);
            // The intro starts 0.5 s after the hero is known.
            Timer.Once(0.5f, PlayerAnimation);
        }

        /// <summary>
        /// 副本结束时
        /// </summary>
        /// <param name="data"></param>
        private void DungenonEnd(object data)
        {
            // The event data is cast straight to bool, with true meaning defeat. A victory waits
            // 2.5 s before its window opens; a defeat opens at once.
            bool failed = (bool)data;
            if (failed == false)
            {
                Timer.Once(2.5f, () => { GoBackOpenView(failed); });
            }
            else
            {
                GoBackOpenView(failed);
            }
        }

        public void GoBackOpenView(bool failed)
        {
            if (failed)
            {
                WindowManager.Ins.Open<DungeonDefeatWindow>(UIRootType.UI, new DungeonDefeatWindow.Data()
                {
                    type = DungeonMapType.Conquer,
                    strongWayIds = ManagedSingleton<ConquerData>.Ins.ConquerDungeondb.strong.ToIntArr('=')
                });
            }
            else
            {
                WindowManager.Ins.Open<DungeonVictoryWindow>(UIRootType.UI, new DungeonVictoryWindow.Data()
                {
                    type = DungeonMapType.Conquer
                });
            }

            // This runs after either window opens, so after a victory Escrower keeps running
            // through the 2.5 s delay.
            Escrower.Ins.Stop();
        }
    }
}

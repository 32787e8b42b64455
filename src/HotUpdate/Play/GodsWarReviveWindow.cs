/*
 * Shows the revive pop-up for the gods war mode and runs one of two countdowns from the data
 * passed to SwitchView. SetData works out the seconds left until revive from server time. If
 * revives remain, it counts down to an automatic revive, which raises the shared revive count,
 * fires the hero-change event and closes the window. Otherwise it shows the quit button and leaves
 * the dungeon after five seconds. Either timer is cleared in OnUnRegister.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodsWarReviveWindow : DoWindow
    {
        /// <summary>
        /// Bound in OnInited, which OnInitArea relies on when it reads the di node.
        /// </summary>
        private GodsWarReviveComponent component;

        /// <summary>
        /// Seconds until the automatic revive; shown first by each OnTimer call and then reduced by
        /// one.
        /// </summary>
        private int leftTime;

        /// <summary>
        /// Seconds until the automatic leave when no revives remain; it starts at 5.
        /// </summary>
        private int autoQuitTime;

        private int revivedCount;

        public GodsWarReviveWindow()
        {
            LoadViewPrefab("GodsFight/GodsWarRevive.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.di.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodsWarReviveComponent(Transform);
            component.quit_Btn.OnClickEvent = OnBtnQuit;
            component.title.text = Singleton<Lang>.Ins.Get("复活");
            component.out_Txt.text = Singleton<Lang>.Ins.Get("很遗憾，您已被淘汰出局");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Clears both timers because SetData starts only one of them, depending on the revive
            // count, and a timer that is still live would otherwise tick after the window is gone.
            Timer.Clear(OnAntuQiut);
            Timer.Clear(OnTimer);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            ReviveConformity reviveConformity = data as ReviveConformity;
            // Data must be a ReviveConformity, and its own revivedCount is passed as the count.
            SetData(reviveConformity, reviveConformity.revivedCount);
        }

        public void SetData(ReviveConformity data, int revivedCount)
        {
            this.revivedCount = revivedCount;
            // Server time and reviveTime are in milliseconds. A gap of 10500 ms becomes 10
            // seconds, because the fraction is dropped.
            leftTime = (int)((data.reviveTime - Singleton<ServerTime>.Ins.Time) / 1000);
            // Reads the limit from the current map's data cast to GodsWarMapDB, so this only works
            // while a gods war map is loaded.
            var maxReviveCount = (Singleton<SceneModule>.Ins.MapDB as GodsWarMapDB).maxReviveCount;
            if (revivedCount < maxReviveCount)
            {
                // Runs once straight away so the label is filled before the first tick. With
                // leftTime 3 the label shows 3, 2, 1 and then 0, and the revive happens about
                // three seconds in.
                OnTimer();
                Timer.Loop(1f, OnTimer);
                component.out_Txt.enabled = false;
                component.quit_Btn.gameObject.SetActive(false);
                component.quit_Txt.text = string.Empty;
                component.leftReviveCount_Txt.text = string.Format("{0}<color=green>{1}/{2}</color>", Singleton<Lang>.Ins.Get("剩余复活次数："), maxReviveCount - revivedCount, maxReviveCount);
                component.out_Txt.enabled = true;
                component.out_Txt.text = Singleton<Lang>.Ins.Get("复活次数用完将被淘汰出局");
            }
            else
            {
                component.out_Txt.enabled = true;
                component.quit_Btn.gameObject.SetActive(true);
                component.autoRevive_Txt.text = string.Empty;
                component.leftReviveCount_Txt.text = string.Format("{0}<color=red>0/{1}</color>", Singleton<Lang>.Ins.Get("剩余复活次数："), maxReviveCount);
                autoQuitTime = 5;
                // Same pattern: the label shows 5 down to 0, and then OnBtnQuit fires.
                OnAntuQiut();
                Timer.Loop(1f, OnAntuQiut);
            }

            // A killer name equal to the player's own name selects the self-caused death message.
            if (data.killerName == GlobalModule.SelfData.Name)
            {
                component.beKilled_Txt.text = Singleton<Lang>.Ins.Get("血量流失死亡");
            }
            else
            {
                component.beKilled_Txt.text = Singleton<Lang>.Ins.Get("您已被神秘人击杀");
            }
        }

        private void OnTimer()
        {
            component.autoRevive_Txt.text = string.Format(Singleton<Lang>.Ins.Get("{0}秒后自动复活"), leftTime);
            if (leftTime <= 0)
            {
                Timer.Clear(OnTimer);
                // Increments the shared revive count kept in GodsFightData before the hero-change
                // event fires, so listeners see the new count.
                ManagedSingleton<GodsFightData>.Ins.reviveCount++;
                Singleton<EventModule>.Ins.TriggerEvent(EventId.GodsFight_HeroChange, null, null, false);
                Close();
            }

            leftTime--;
        }

        private void OnAntuQiut()
        {
            component.quit_Txt.text = string.Format(Singleton<Lang>.Ins.Get("退出活动（{0}s）"), autoQuitTime);
            if (autoQuitTime <= 0)
            {
                Timer.Clear(OnAntuQiut);
                OnBtnQuit();
            }
            autoQuitTime--;
        }

        private void OnBtnQuit()
        {
            BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
        }
    }
}

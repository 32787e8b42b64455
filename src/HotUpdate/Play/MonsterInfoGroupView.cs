/*
 * Shows a kill counter and an optional countdown bar for a dungeon goal. SwitchView must receive a
 * Data object; it resets the count, loads the monster head, positions the panel for the map type,
 * and starts the countdown loop only when overTime is nonzero. Monster deaths advance the count up
 * to the target and fire Callback once it is reached. A victory that ends early snaps the count to
 * full. The view closes on leaving the dungeon or changing scenes.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MonsterInfoGroupView : UIView
    {
        public class Data
        {
            public float timeLimit;
            public long overTime;
            public int monsterCount;
            public string monsterHead;
        }

        private MonsterInfoGroupComponent component;
        private long overTime;
        private float timeLimit;
        private float timer;
        private int monsterCount;
        private int deadCount;
        /// <summary>
        /// Invoked by ChangeValue when kills reach the target; with a positive target this happens
        /// at most once for each SwitchView.
        /// </summary>
        public System.Action Callback { get; set; }

        public MonsterInfoGroupView()
        {
            LoadViewPrefab("Main/Dungeon/MonsterInfoGroup.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MonsterInfoGroupComponent(Transform);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(Events.Monster_Dead, MonsterDead);
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.WatchEvent(EventId.Dungenon_Finished, OnFinished);
            EventModule.Ins.WatchEvent(Events.Scene_Change, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(Events.Monster_Dead, MonsterDead);
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, Close);
            EventModule.Ins.RemoveEvent(EventId.Dungenon_Finished, OnFinished);
            EventModule.Ins.RemoveEvent(Events.Scene_Change, Close);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(OnCdTimer);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The cast result is used without a null check, so callers must pass a Data object.
            Data _data = data as Data;
            overTime = _data.overTime;
            timeLimit = _data.timeLimit;
            monsterCount = _data.monsterCount;
            deadCount = 0;
            component.lightBar.fillAmount = 0;
            component.progressTxt.text = string.Format("{0}/{1}", deadCount, monsterCount);
            LoadTex2d(UIAssetDefine.AtLoadMonaterHead + _data.monsterHead, component.headIcon);

            // An overTime of 0 means there is no time limit: the bar stays hidden and no countdown
            // loop starts.
            GameObjectUtil.SetActive(component.timeBar, overTime != 0);
            if (overTime != 0) Timer.FrameLoop(2, OnCdTimer);

            // The panel is placed at y = -254 in the main town and at y = -187 on other maps.
            if (Singleton<SceneModule>.Ins.MapType == SpaceMode.MainTown)
            {
                (component.trans.transform as RectTransform).anchoredPosition = new Vector2(0, -254);
            }
            else (component.trans.transform as RectTransform).anchoredPosition = new Vector2(0, -187);
        }

        private void MonsterDead(object data)
        {
            // Kills beyond the target are ignored, which keeps the progress at or below 1 and
            // stops Callback from firing again.
            if (deadCount >= monsterCount) return;
            deadCount++;
            ChangeValue();
        }

        private void ChangeValue()
        {
            component.progressTxt.text = $"{deadCount}/{monsterCount}";
            float per = deadCount / (float)monsterCount;
            component.lightBar.fillAmount = per;
            // Callback fires when per reaches 1, which happens exactly when deadCount equals
            // monsterCount.
            if (per >= 1)
                Callback?.Invoke();
        }

        private void OnCdTimer()
        {
            // timeLimit has to be in the scaled units; for example, 30000 left with a timeLimit of
            // 60 gives a fill of 0.5.
            timer = (overTime - Singleton<ServerTime>.Ins.Time) *
                    0.001f;
            component.timerLightBar.fillAmount = timer / timeLimit;
        }

        private void OnFinished(object data)
        {
            Timer.Clear(OnCdTimer);
            bool isDefeat = (bool)data;
            // A victory reported before every kill was counted fills the bar and fires Callback; a
            // defeat leaves the progress as it is.
            if (!isDefeat && deadCount < monsterCount)
            {
                deadCount = monsterCount;
                ChangeValue();
            }
        }
    }
}

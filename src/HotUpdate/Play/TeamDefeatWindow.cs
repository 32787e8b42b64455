/*
 * Shows the team-dungeon failure screen: SwitchView takes a Data payload, starts a countdown and
 * fills the strong-way entries for the failed stage and layer. A Timer loop calls OnTimerCd once
 * per second. When the count reaches zero, the loop is cleared and OnQuit asks to leave the
 * dungeon, which is the same action as clicking the mask. Hiding the window clears the loop so it
 * stops ticking. Entry views are copies of a template child found once in OnInited, and they are
 * pooled for reuse on later openings.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamDefeatWindow : Window
    {
        private TeamDefeatComponent component;
        private GameObject wayItemPrefeb;
        private int systemId;
        private object type;
        private List<DungeonStrongWayItem> strongWayItems = new List<DungeonStrongWayItem>();
        /// <summary>
        /// Countdown length in seconds, also shown in the first localized countdown text set in
        /// OnFixedLanguage.
        /// </summary>
        private readonly int timer = 10;
        /// <summary>
        /// Seconds left, counted down by OnTimerCd.
        /// </summary>
        private int NowTime;
        /// <summary>
        /// The strong-way panel height is TOP_HEIGHT plus ITEM_HEIGHT per entry, e.g. three ids
        /// give 75 + 3 * 100 = 375.
        /// </summary>
        private const float TOP_HEIGHT = 75f;
        private const float ITEM_HEIGHT = 100f;

        public TeamDefeatWindow()
        {
            LoadViewPrefab("Team/TeamDefeat.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new TeamDefeatComponent(Transform);
            component.mark.OnClickEvent = OnQuit;
            // Template child under strongWay; each new entry is an instance of it placed under
            // content.
            wayItemPrefeb = component.strongWay.transform.Find("StrongWayItem").gameObject;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Scene_Change, OnSceneChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Scene_Change, OnSceneChange);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stop the per-second tick so a hidden window can't reach zero later and call OnQuit.
            Timer.Clear(OnTimerCd);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quitTxt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
            component.countDown.text = string.Format(Singleton<Lang>.Ins.Get("{0}秒后自动退出副本"), timer);
            component.flag_txt.text = Singleton<Lang>.Ins.Get("闯关失败");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform mask = component.light.GetComponent<RectTransform>();
            // Stretch the light mask down to the bottom edge: half the window height, plus the
            // mask's anchored y, plus the bottom inset.
            float height = RectTransform.rect.height / 2 + mask.anchoredPosition.y + botHeight;
            mask.sizeDelta = new Vector2(mask.sizeDelta.x, height);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            this.systemId = systemId;
            // The payload must be a TeamDefeatWindow.Data, because its fields are read directly
            // below.
            var d = data as Data;
            ShowCountDown();
            LoadDefaultCom(d.stageTxt, d.layer, d.strongWayIds);
        }

        private void LoadDefaultCom(string name, int layer, int[] strongWayIds)
        {
            // Hide every pooled entry first, so leftovers from a longer earlier list stay hidden;
            // the loop below sets data only on the first strongWayIds.Length entries.
            for (int i = 0; i < strongWayItems.Count; i++)
            {
                strongWayItems[i].SetActive(false);
            }

            for (int i = 0; i < strongWayIds.Length; i++)
            {
                // Grow the pool only when it is shorter than the id list; worldPositionStays false
                // keeps the copy's local layout under content.
                if (strongWayItems.Count <= i)
                {
                    var parent = Object.Instantiate(wayItemPrefeb, component.content.transform, false);
                    strongWayItems.Add(new DungeonStrongWayItem(parent.transform));
                }

                strongWayItems[i].SetData(strongWayIds[i]);
            }

            RectTransform strongRect = component.strongWay.GetComponent<RectTransform>();
            strongRect.sizeDelta = new Vector2(strongRect.sizeDelta.x, TOP_HEIGHT + strongWayIds.Length * ITEM_HEIGHT);
            component.stageTxt.text = name;
            component.layerTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}层"), layer);
        }
        
        private void OnQuit()
        {
            // Leave only while the current scene is an instance zone; otherwise a click or the
            // countdown ending does nothing here.
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
            }
        }

        private void OnSceneChange()
        {
            if ((int)type != MapType.TEAM_DUNGEON)
            {
                Close();
            }
        }

        private void ShowCountDown()
        {
            // Reset to timer and tick once right away, so the text shows 9 at once when timer is
            // 10; later ticks show 8 down to 1, and the next one reaches 0 and quits.
            NowTime = timer;
            OnTimerCd();
            Timer.Loop(1.0f, OnTimerCd);
        }

        private void OnTimerCd()
        {
            // Decrement first, so the value shown is always one below the value before the call.
            NowTime--;
            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnQuit();
            }
            else
            {
                component.countDown.text = string.Format(Singleton<Lang>.Ins.Get("{0}秒后自动退出副本"), NowTime);
            }
        }

        /// <summary>
        /// Payload for SwitchView: the stage title, the layer number and the strong-way ids to
        /// list.
        /// </summary>
        public class Data
        {
            public string stageTxt;
            public int layer;
            public int[] strongWayIds;
        }
    }
}

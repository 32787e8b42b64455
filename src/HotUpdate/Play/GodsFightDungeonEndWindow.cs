/*
 * Shows the end-of-battle result screen for the gods fight, with two tabs: the winner card and the
 * full score ranking. OnInited builds the component, binds the ranking list to GodsFightCommonItem
 * cells, and wires both close targets and the tab group. SwitchView then turns on the tab picked
 * by its data argument, and OnChildSwitch renders that tab from GodsFightData. Quitting asks to
 * leave the dungeon only inside an instance zone, and the Dungeon_Leave event closes the window.
 * Two one-second countdown loops are defined alongside; OnHide clears them and releases the effect
 * started in OnShow.
 */
using AOT;
using static HotUpdate.UIExtern.ToggleGroupExtend;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class GodsFightDungeonEndWindow : Window
    {
        /// <summary>
        /// Seconds counted by the stay countdown before it quits and closes.
        /// </summary>
        private readonly int               timer = 5;
        /// <summary>
        /// Seconds counted by the auto-quit countdown.
        /// </summary>
        private readonly int               OutTimer = 10;
        private GodsFightDungeonEndComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        private int                QuiTime;
        private int                NowTime;
        private Effect             effect;
        private int                systemId;
        private GameObject[]       dungeonGroups;
        private LoopScrollCellList RankGroup;
        /// <summary>
        /// Tab currently shown; -1 means none, so the first tab-on event after opening is not
        /// skipped.
        /// </summary>
        private int                curTypeId = -1;

        public GodsFightDungeonEndWindow()
            : base()
        {
            LoadViewPrefab("GodsFight/GodsFightDungeonEnd.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            component.quitTxt.text = Lang.Ins.Get("点击任意位置关闭界面");
            // A data value of 0 or 1 turns on that tab, another int turns on nothing, and null
            // turns on the first tab.
            if (data != null)
            {
                var temp = (int)data;
                switch (temp)
                {
                    case 0:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case 1:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                }
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.flag_txt.text = Lang.Ins.Get("众神之战结算");
            component.quitTxt.text = Lang.Ins.Get("点击任意位置关闭界面");
            component.kill.text = Lang.Ins.Get("击杀人数");
            component.score.text = Lang.Ins.Get("个人得分");
        }

        protected override void OnShow()
        {
            base.OnShow();
            var limitActivity = ActivityData.Ins.GetLimitActivityItem((int)ActivityChildType.HeroicArena);
            // Clears any leftover quit timer before showing.
            Timer.Clear(OnTimerQuit);
            PlayEffect();
        }

        protected override void OnHide()
        {
            base.OnHide();
            HideCountDown();
            Timer.Clear(OnTimerQuit);
            effect?.Release();
        }

        //处理异形屏导致的buff和特效错位
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            RectTransform m_contentTransform = component.light.GetComponent<RectTransform>();
            // Stretches the light image from its anchor down to the bottom edge: half the window
            // height plus its y offset plus the bottom inset. E.g. height 1000, offset 100 and
            // inset 40 give 640.
            float contentHeight = (RectTransform.rect.height / 2) + m_contentTransform.anchoredPosition.y + botHeight;
            m_contentTransform.sizeDelta = new Vector2(m_contentTransform.sizeDelta.x, contentHeight);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Ties the window's lifetime to leaving the instance; the matching removal is in
            // OnUnRegister.
            EventModule.Ins.WatchEvent(EventId.Dungeon_Leave, this.Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Dungeon_Leave, this.Close);
        }

        protected override void DoClose()
        {
            // Turns all tabs off and resets curTypeId, so the next open renders the chosen tab
            // again.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);

            curTypeId = -1;
            base.DoClose();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GodsFightDungeonEndComponent(Transform);
            RankGroup = component.godscontent.GetComponent<LoopScrollCellList>();
            RankGroup.SetItemLogicDelegate(() => { return new GodsFightCommonItem(this); });
            component.mark.OnClickEvent = OnQuit;
            component.godsFightClose.OnClickEvent = OnQuit;
            InitToggle();
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            labelToggleGroup.childs[0].data = 0;
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("胜利者");
            labelToggleGroup.childs[1].data = 1;
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("积分排名");
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Events without tab data are ignored.
            if (d == null)
            {
                return;
            }

            var temp = (int)d;

            // Repeated events for the tab already shown are dropped, including an off event for
            // that tab.
            if (temp == curTypeId)
            {
                return;
            }

            // Only an on event changes the tab; an off event for another tab re-renders the
            // current one.
            if (isOn)
            {
                curTypeId = temp;
            }

            switch (curTypeId)
            {
                case 0:
                    SetFightOne();
                    break;
                case 1:
                    SetShowViewData();
                    break;
            }
        }

        private void SetShowViewData()
        {
            GameObjectUtil.SetActive(component.victory, false);
            GameObjectUtil.SetActive(component.dungeon_group, true);
            OnGodsFightDungeon();
        }

        private void OnGodsFightDungeon()
        {
            RankGroup.SetDataList(ManagedSingleton<GodsFightData>.Ins.GetPlayerList());
        }

        private void SetFightOne()
        {
            GameObjectUtil.SetActive(component.victory, true);
            GameObjectUtil.SetActive(component.dungeon_group, false);
            var dataInfo = ManagedSingleton<GodsFightData>.Ins.GetFirst();
            if (dataInfo == null)
            {
                // When the winner is not on the board yet, it waits for GodsFight_Finsh to run
                // this method again and leaves the winner card unfilled for now.
                EventModule.Ins.WatchEvent(EventId.GodsFight_Finsh, SetFightOne, 1);
                return;
            }

            var frame = dataInfo.Frame;

            var headId = UIConfigure.GetHeadIcon(dataInfo.Head);
            LoadTex2d(headId, component.headIcon);
            UIConfigure.SetHeadFrameIcon(frame, this, component.kuang);
            component.guildName.text = dataInfo.GuildName;
            component.killcount.text = dataInfo.killCount.ToString();
            component.scorecount.text = dataInfo.score.ToString();
            var awakenName = UIConfigure.GetAwakenTitleName(dataInfo.TitleId);
            component.name.text = awakenName + dataInfo.name;

            // The title icon stays hidden; the title name appears as a prefix of the player name
            // above.
            GameObjectUtil.SetActive(component.titleIcon, false);
        }

        private void PlayEffect()
        {
            effect = EffectUtils.PlayEffecting(2100006, component.effect.transform, Vector3.zero);
        }

        private void OnQuit()
        {
            // Outside an instance zone quitting does nothing; inside, it fires
            // MainView_FightEnable with false and requests leaving the dungeon.
            if (SceneModule.Ins.IsInstanceZones)
            {
                EventModule.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false);
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
            }
        }

        //停留几 秒
        private void ShowCountDown()
        {
            NowTime = timer;
            // Called once right away so the first tick happens at once, then repeated every
            // second; e.g. a start of 5 becomes 4 now and reaches 0 after four more ticks.
            OnTimerCd();
            Timer.Loop(1f, OnTimerCd);
        }

        private void CloseCountDown()
        {
            QuiTime = OutTimer;
            // Same pattern: 10 becomes 9 at once, and each second updates the text until 0
            // triggers the quit.
            OnTimerQuit();
            Timer.Loop(1f, OnTimerQuit);
        }

        private void OnTimerQuit()
        {
            QuiTime--;
            if (QuiTime <= 0)
            {
                // Stops the loop before quitting so the callback does not run again.
                Timer.Clear(OnTimerQuit);
                OnQuit();
            }
            else
            {
                component.quitTxt.text = string.Format(Lang.Ins.Get("{0}秒后自动关闭界面"), QuiTime);
            }
        }

        private void OnTimerCd()
        {
            NowTime--;
            if (NowTime <= 0)
            {
                Timer.Clear(OnTimerCd);
                OnQuit();
                // Unlike the quit countdown, this one also closes the window itself.
                Close();
            }
        }

        private void HideCountDown()
        {
            Timer.Clear(OnTimerCd);
        }
    }
}

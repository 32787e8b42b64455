/*
 * Shows the end-of-round summary for a meditation session. The constructor loads the prefab, and
 * OnInited builds the component and wires the two buttons. OnFixedLanguage fills the static
 * labels. SwitchView takes a Data payload and writes the stage reached, the formatted play time,
 * the best combo, the score, the prize icon and amount, and the best-record marker. Both buttons
 * raise an event and then close the window.
 */
using AOT;
using HotUpdate.Event;
using LitJson;
using System.Linq;

namespace HotUpdate.Play
{
    public class MeditationOverWindow : Window
    {
        MeditationOverComponent component;
        public MeditationOverWindow()
        {
            LoadViewPrefab("Meditation/MeditationOver.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            CrossClose = false;
            // The component is only created here, and SwitchView and OnFixedLanguage use it
            // without a check, so this must run before either of them.
            component = new(Transform);
            component.quitBtn.OnClickEvent = OnBtnQuit;
            component.nextBtn.OnClickEvent = OnBtnNext;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.resultTitle.text = Singleton<Lang>.Ins.Get("本局统计");
            component.stageTxt.text = Singleton<Lang>.Ins.Get("本局达到：");
            component.playTimeTxt.text = Singleton<Lang>.Ins.Get("所用游玩时间：");
            component.comboTxt.text = Singleton<Lang>.Ins.Get("最高连击：");
            component.scoreTxt.text = Singleton<Lang>.Ins.Get("单局累计积分：");
            component.prizeTxt.text = Singleton<Lang>.Ins.Get("单局累计获得：");
            component.bestTxt.text = Singleton<Lang>.Ins.Get("历史最佳");
            component.quitBtnTxt.text = Singleton<Lang>.Ins.Get("退出");
            component.nextBtnTxt.text = Singleton<Lang>.Ins.Get("下一局");
        }

        protected override void OnShow()
        {
            base.OnShow();
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Only a Data instance works here, because the lines below read dataInfo's fields with
            // no null check.
            var dataInfo = data as Data;
            component.stageNum.text = $"{string.Format(Singleton<Lang>.Ins.Get("第{0}阶段"), dataInfo.stage)}";
            // playTime is treated as milliseconds and truncated to whole seconds, e.g. 3725400
            // gives 3725 s, shown as 1 hour, 2 minutes, 5 seconds (3725/3600=1, 125/60=2,
            // 125%60=5).
            int playtime = (int)(dataInfo.playTime * 0.001f);
            var str = new System.Text.StringBuilder();
            // Zero parts are left out, so 3600 s shows only the hour part, and anything under one
            // second gives an empty string.
            if (playtime / 3600 > 0)
            {
                str.Append($"{playtime / 3600}{Singleton<Lang>.Ins.Get("小时")}");
            }
            if ((playtime % 3600) / 60 > 0)
            {
                str.Append($"{(playtime % 3600) / 60}{Singleton<Lang>.Ins.Get("分钟")}");
            }
            if (playtime % 60 > 0)
            {
                str.Append($"{playtime % 60}{Singleton<Lang>.Ins.Get("秒")}");
            }
            component.playTime.text = str.ToString();
            component.comboNum.text = dataInfo.maxCombo.ToString();
            component.scoreNumTxt.text = dataInfo.score.ToString();

            // The prize item is the single PrizeId from MeditationData, and its icon path comes
            // from that item's base record.
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<MeditationData>.Ins.PrizeId).icon}", component.prizeIcon);
            // The amount is the value of the first prize entry configured for the stage reached,
            // formatted by BagData for the prize item; First() throws if that stage has no prize
            // entries.
            component.prizeNum.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(
            ManagedSingleton<MeditationData>.Ins.PrizeId,
            ManagedSingleton<MeditationData>.Ins.GetStageDB(dataInfo.stage).PRIZE_CurrencyStruct.First().Value);
            // The best-record image is shown only when the round set a new maximum.
            GameObjectUtil.SetActive(component.bestImg, dataInfo.isMax);
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }


        /// <summary>
        /// The event fires before Close, so listeners react while the window is still open.
        /// </summary>
        private void OnBtnQuit()
        {
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnMeditationQuit);
            Close();
        }
        private void OnBtnNext()
        {
            Singleton<EventModule>.Ins.TriggerEvent(EventId.OnMeditationNext);
            Close();
        }


        /// <summary>
        /// Payload for SwitchView; playTime is in milliseconds, as the conversion there shows.
        /// </summary>
        public class Data
        {
            public int stage;
            public long playTime;
            public int maxCombo;
            public int score;
            public bool isMax;
        }
    }
}

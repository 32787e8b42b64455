/*
 * Runs the full-screen heaven hub. It loads the prefab, builds a HeavenComponent in OnInited,
 * closes on the quit button and sets the labels through Lang. On each layout pass it stretches the
 * background to the screen. OnRegister ties six buttons to SystemOpener ids, and OnUnRegister
 * releases those same six.
 */
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class HeavenWindow : Window
    {
        private HeavenComponent component;

        public HeavenWindow ()
        {
            LoadViewPrefab("Heaven/Heaven.prefab");
        }
 
        protected override void OnInited ()
        {
            base.OnInited();
            // The window is marked full-screen as part of initialisation, before any show.
            this.IsFullScreen = true;
            this.component = new HeavenComponent(this.Transform);
            this.component.quitBtn.OnClickEvent = Close;
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            this.component.guildTxt.text = Lang.Ins.Get("门派");
            this.component.blessTxt.text = Lang.Ins.Get("神佑");
            this.component.hireTxt.text = Lang.Ins.Get("派遣");
            this.component.treasureTxt.text = Lang.Ins.Get("圣物");
            this.component.cultivateTxt.text = Lang.Ins.Get("修炼");
            this.component.meditationTxt.text = Lang.Ins.Get("冥想");
            this.component.conquerTxt.text = Lang.Ins.Get("征服");
        }
        /// <summary>
        /// The base adaptation runs first. The background is then fitted to the screen by
        /// ImageAdapter, independent of the top and bottom heights.
        /// </summary>
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            ImageAdapter.AdaptScreen(this.component.bg.rectTransform);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Ids 69, 54, 33, 34, 91 and 90 each pair with one button. conquer has a label but no
            // entry here.
            SystemOpener.Ins.RegisterSystemEnter(69, this.component.guild.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(54, this.component.hire.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(33, this.component.treasure.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(34, this.component.bless.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(91, this.component.cultivate.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(90, this.component.meditation.gameObject);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // These must mirror OnRegister's six ids; leaving one out keeps that entry registered
            // after the window is unregistered.
            SystemOpener.Ins.ReleaseSystemEnter(69);
            SystemOpener.Ins.ReleaseSystemEnter(54);
            SystemOpener.Ins.ReleaseSystemEnter(33);
            SystemOpener.Ins.ReleaseSystemEnter(34);
            SystemOpener.Ins.ReleaseSystemEnter(91);
            SystemOpener.Ins.ReleaseSystemEnter(90);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }
        protected override void OnHide()
        {
            base.OnHide();
        }
        protected override void DoClose()
        {
            base.DoClose();
        }
    }    
}

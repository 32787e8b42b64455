/*
 * Shows the sign-up popup for the stronghold battle: the entry conditions, how many guilds have
 * signed up against the cap, and a sign-up button. SwitchView receives the current sign-up count
 * as its data. It ticks each condition toggle the guild meets and greys the button when either
 * condition is unmet. Clicking the button checks again. It shows a tip when the cap is reached or
 * a condition fails, and otherwise sends the sign-up request and closes.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using Spine;

namespace HotUpdate.Play
{
    public class StrongholdSignUpWindow : DoWindow
    {
        private StrongholdSignUpComponent component;
        /// <summary>
        /// Number of guilds already signed up, taken from SwitchView data and compared with
        /// signUpCount on click.
        /// </summary>
        private int count;

        public StrongholdSignUpWindow() : base()
        {
            LoadViewPrefab("Stronghold/StrongholdSignUp.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdSignUpComponent(Transform);
            component.signOnBtn.OnClickEvent = OnClickSign;
            component.mask.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Lang.Ins.Get("报名参战");
            component.condition.text = Lang.Ins.Get("报名条件");
            component.tips.text = Lang.Ins.Get("是否报名参加本次据点争夺战？");
            component.signOnBtnTxt.text = Lang.Ins.Get("报名参战");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The data must be a boxed int, and a null or any other type throws here.
            count = (int)data;
            component.condition1Txt.text = string.Format(Lang.Ins.Get("门派等级：{0}级及以上"), ManagedSingleton<StrongholdData>.Ins.Db.guildLevel);
            component.condition2Txt.text = string.Format(Lang.Ins.Get("门派人数：{0}人及以上"), ManagedSingleton<StrongholdData>.Ins.Db.guildMemberCount);
            // Shows the count in green, then a slash and the cap. For example, 3 signed up with a
            // cap of 8 reads 3/8 with the 3 coloured.
            component.count.text = Lang.Ins.Get("当前报名门派：") + "<color=#1ac332>" + count.ToString() + "</color>/" + ManagedSingleton<StrongholdData>.Ins.Db.signUpCount;

            component.toggle1.GetComponent<Toggle>().isOn = (ManagedSingleton<GuildInfoData>.Ins.Level >= ManagedSingleton<StrongholdData>.Ins.Db.guildLevel);
            component.toggle2.GetComponent<Toggle>().isOn = (ManagedSingleton<GuildInfoData>.Ins.MenberCount >= ManagedSingleton<StrongholdData>.Ins.Db.guildMemberCount);

            // Greys the button when either the level or the member count falls short. OnClickSign
            // checks the same conditions again and does not rely on this state.
            if (ManagedSingleton<GuildInfoData>.Ins.Level < ManagedSingleton<StrongholdData>.Ins.Db.guildLevel || ManagedSingleton<GuildInfoData>.Ins.MenberCount < ManagedSingleton<StrongholdData>.Ins.Db.guildMemberCount)
            {
                component.signOnBtn.SetGray(false);
            }
            else
            {
                component.signOnBtn.SetDefault();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the popup container, not the whole window, as the pop area.
            areas.Add(AreaType.PopArea, component.container.transform as RectTransform);
        }


        private void OnClickSign()
        {
            // The cap is checked first, so a full roster shows the full message even when the
            // conditions also fail. For example, a count of 8 with signUpCount 8 counts as full.
            if (count >= ManagedSingleton<StrongholdData>.Ins.Db.signUpCount)
            {
                TipsUtils.OpenLangTips("本次据点战参战门派已满，请下次再来");
            }
            else if (ManagedSingleton<GuildInfoData>.Ins.Level < ManagedSingleton<StrongholdData>.Ins.Db.guildLevel || ManagedSingleton<GuildInfoData>.Ins.MenberCount < ManagedSingleton<StrongholdData>.Ins.Db.guildMemberCount)
            {
                TipsUtils.OpenLangTips("报名条件不足，无法报名");
            }
            else
            {
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdSignUp();
                // The popup closes right after the request is sent and does not wait for a reply.
                Close();
            }
        }
    }
}

/*
 * A popup listing the guild members whose randomPrizeGot flag is set. On init it wraps the prefab
 * components, gives the scroll list a factory that builds GuildLotteryMemberItem cells tied to
 * this window, and wires both the close button and the backdrop mask to Close. Each show rebuilds
 * the list from GuildInfoData.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;
using AOT;
using HotUpdate.UIExtern;
using LitJson;

namespace HotUpdate.Play
{
    public class GuildLotteryPopWindow : DoWindow
    {
        private GuildLotteryPopComponent component;
        private LoopScrollCellList memberGroup;

        public GuildLotteryPopWindow()
        {
            LoadViewPrefab("Guild/GuildLottery/GuildLotteryPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildLotteryPopComponent(Transform);
            memberGroup = component.memberGroup.GetComponent<LoopScrollCellList>();
            memberGroup.SetItemLogicDelegate(() => { return new GuildLotteryMemberItem(this); });
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("抽签成员");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
            List<GuildMemberInfo> memberInfos = ManagedSingleton<GuildInfoData>.Ins.GuildMemberList
                .Where(x => x.randomPrizeGot)
                .ToList();
            // The subtraction comparer is negative when a has the lower randomPoolType, so lower
            // pool types come first.
            memberInfos.Sort((a, b) => a.randomPoolType - b.randomPoolType);
            memberGroup.SetDataList(memberInfos);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            // Only the content panel is registered as the popup area, not the whole window.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<UnityEngine.RectTransform>());
        }
    }
}

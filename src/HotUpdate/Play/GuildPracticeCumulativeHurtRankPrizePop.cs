/*
 * Popup that lists the rank prize table for cumulative guild practice damage. The constructor
 * names the prefab, and OnInited wraps the view in a component and wires a loop list whose cells
 * are GuildPracticeCumulativeRankPrizeItem. Each OnShow turns on the mask and feeds the list the
 * TrainRoomRankPrizeDB rows. Hiding turns the mask off and clears the list.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using HotUpdate.UIExtern;
    using UnityEngine;

    public class GuildPracticeCumulativeHurtRankPrizePop : DoWindow
    {
        private GuildPracticeCumulativeHurtRankPrizePopComponent component;
        private LoopScrollCellList rankPrizeLoopList;
        /// <summary>
        /// Starts empty so that LoadRankList knows to read the table; after the first load the same
        /// list is reused on later shows.
        /// </summary>
        private List<TrainRoomRankPrizeDB> rankPrizeList = new();
        public GuildPracticeCumulativeHurtRankPrizePop()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticeCumulativeHurtRankPrizePop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildPracticeCumulativeHurtRankPrizePopComponent(Transform);
            rankPrizeLoopList = component.prizePack.GetComponent<LoopScrollCellList>();
            rankPrizeLoopList.SetItemLogicDelegate(() =>
            {
                return new GuildPracticeCumulativeRankPrizeItem(this);
            });
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
            LoadRankList();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Lang.Ins.Get("排名奖励");
            component.level.text = Lang.Ins.Get("排名");
            component.prize.text = Lang.Ins.Get("奖励");
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            rankPrizeLoopList.Clear();
            base.OnHide();
        }

        /// <summary>
        /// The table is read only while the cached list is empty, so a table with no rows is
        /// queried again on every show.
        /// </summary>
        private void LoadRankList()
        {
            if (rankPrizeList.Count == 0)
            {
                rankPrizeList = DB.GetAll<TrainRoomRankPrizeDB>().Values.ToList();
            }

            rankPrizeLoopList.SetDataList(rankPrizeList);
        }

        public void BindBtn()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }
    }
}

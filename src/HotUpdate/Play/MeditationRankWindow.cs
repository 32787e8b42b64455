/*
 * Shows the meditation leaderboard together with the player's own row. OnShow clears the ranking
 * list, sends a ranking request and sets the labels. The reply comes back through the OnRankGetOk
 * event, which is watched between OnRegister and OnUnRegister. RefreshView then reads the player's
 * entry, redraws the own-row and binds the loop list to the fetched entries. OnHide clears the
 * shared RankingData.
 */
using AOT;
using LitJson;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MeditationRankWindow : DoWindow
    {
        private MeditationRankComponent component;
        UIExtern.LoopScrollCellList loopList;
        /// <summary>
        /// Null when the player has no current entry or when the entry is not a
        /// RankingMeditationInfo, and the own-row then shows the unranked state.
        /// </summary>
        RankingMeditationInfo myRankInfo;
        public MeditationRankWindow()
        {
            LoadViewPrefab("Meditation/MeditationRank.prefab");
        } 
        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            component = new(Transform);
            loopList = component.scrollView.GetComponent<UIExtern.LoopScrollCellList>();
            loopList.SetItemLogicDelegate(() =>
            {
                return new MeditationRankItem(this);
            });
            component.goBack_Btn.OnClickEvent = Close;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnRegister()
        {
            // It is removed in OnUnRegister with the same method, so RefreshView does not run for
            // this window after it is unregistered.
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.OnRankGetOk, RefreshView);
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, RefreshView);
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The list is emptied before the request is sent, so it is empty until the OnRankGetOk
            // reply arrives.
            ManagedSingleton<RankingData>.Ins.RankingList.Clear();
            // Asks for the Meditation ranking with arguments 1 and 100, and the result arrives
            // later through OnRankGetOk.
            BaseRequester<RankingRequester>.Ins.GetTypeRank(RankingType.Meditation, 1, 100);
            component.titleTxt.text = Singleton<Lang>.Ins.Get("排行榜");
            component.nameTxt.text = Singleton<Lang>.Ins.Get("名字");
            component.rankTxt.text = Singleton<Lang>.Ins.Get("排名");
            component.historyTxt.text = Singleton<Lang>.Ins.Get("历史最高积分");
            component.emptyTxt.text = Singleton<Lang>.Ins.Get("未上榜");
        }

        protected override void OnHide()
        {
            // The whole shared RankingData is cleared, not only the list, so the next show starts
            // from nothing.
            ManagedSingleton<RankingData>.Ins.Clear();
            base.OnHide();
        }

        private void RefreshView()
        {
            myRankInfo = ManagedSingleton<RankingData>.Ins.CurRankingInfo as RankingMeditationInfo;
            RefreshMyRank();
            LoadRankList();
        }
        void RefreshMyRank()
        {
            // The unranked text shows only with no entry, the colored background only for ranks
            // 1–3, and the rank icon for any entry.
            GameObjectUtil.SetActive(component.emptyTxt, myRankInfo == null);
            GameObjectUtil.SetActive(component.colorBg, myRankInfo != null && myRankInfo.Rank <= 3);
            GameObjectUtil.SetActive(component.rankIcon, myRankInfo != null);
            if (myRankInfo != null)
            {
                // Only the top three get a background loaded, e.g. rank 2 loads one and rank 4
                // leaves it hidden and unloaded.
                if (myRankInfo.Rank <= 3)
                {
                    LoadTex2d($"{UIAssetDefine.AtLoadRank}{UIConfigure.GetRankingColorBg(myRankInfo.Rank)}", component.colorBg);
                }
                LoadTex2d($"{UIAssetDefine.AtLoadRank}{UIConfigure.GetRankingIcon(myRankInfo.Rank)}", component.rankIcon);
                // The rank number is wrapped in a rich-text color tag chosen by rank.
                component.rankNum.text = $"<color={UIConfigure.GetRankingColor(myRankInfo.Rank)}>{myRankInfo.Rank}</color>";
                component.scoreTxt.text = $"{myRankInfo.score}";
            }
            else
            {
                // When unranked, the row falls back to the locally stored MaxScore.
                component.scoreTxt.text = $"{ManagedSingleton<MeditationData>.Ins.MaxScore}";
            }
            component.name_Txt.text = GlobalModule.SelfData.Name;
            LoadTex2d(UIConfigure.GetHeadIcon(GlobalModule.SelfData.headId), component.headPhoto);
            // The top three use the frame from GetHeadFrameIcon(), and everyone else uses the raw
            // frameId.
            if (myRankInfo != null && myRankInfo.Rank <= 3)
            {
                UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.GetHeadFrameIcon(), this, component.kuang);
            }
            else
            {
                UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.frameId, this, component.kuang);
            }
            var wear = ManagedSingleton<RoleTitleData>.Ins.GetWearId();
            // A worn id of 0 means no title, so the title object is hidden.
            if (wear != 0)
            {
                GameObjectUtil.SetActive(component.title, true);
                var titleDB = DB.Get<TitleDB>(wear);
                LoadTex2d($"{UIAssetDefine.AtLoadTitle}{titleDB.icon}", component.title);
                component.titleTitleTxtT.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                // The title's outline color is parsed from the hex string in its TitleDB record.
                component.titleTitleTxtT.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.title, false);
            }
        }
        void LoadRankList()
        {
            // The list is bound directly to the shared RankingList, and each row's logic comes
            // from the MeditationRankItem factory.
            loopList.SetDataList(ManagedSingleton<RankingData>.Ins.RankingList);
        }
    }
}

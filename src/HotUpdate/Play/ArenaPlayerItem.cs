/*
 * Shows one arena opponent card and starts a challenge against it. The constructor makes each
 * lineup cell an ArenaActorItem and binds the challenge button. SetData fills the profile, power,
 * score, title and lineup, subscribes to challenge-count and bag events, and registers an HD;
 * Clear undoes all three. RefreshCost shows the challenge cost only when no free challenges
 * remain, and both events re-run it. A click goes through a chain of checks, then enters through
 * TeamData with OnArenaDungeonEnter as the callback.
 */
using Google.Protobuf;
using Proto;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;

namespace HotUpdate.Play
{
	public class ArenaPlayerItem
	{
		ArenaPlayerItemComponent component;
		LoopScrollCellList actorGroup;
		BaseView view;
		ArenaProto proto;
		Transform transform;
		/// <summary>
		/// Cached ArenaData singleton, read for free times, cost item, cost amount and the
		/// challenge limit.
		/// </summary>
		ArenaData arenaData;
		public ArenaPlayerItem(BaseView view, Transform transform)
		{
			this.view = view;
			this.transform = transform;
			component = new ArenaPlayerItemComponent(transform);
			actorGroup = component.actorGroup.GetComponent<LoopScrollCellList>();
			// Each lineup cell gets its own ArenaActorItem, which shares this card's view for
			// texture loading.
			actorGroup.SetItemLogicDelegate(() => { return new ArenaActorItem(view); });
			component.challentBtn.OnClickEvent = OnClickChallent;
			arenaData = ManagedSingleton<ArenaData>.Ins;
			component.challentBtnTxt.text = Lang.Ins.Get("挑战");
		}
		public void SetActive(bool active)
		{
			GameObjectUtil.SetActive(transform, active);
		}
		public void Clear()
		{			 
			EventModule.Ins.RemoveEvent(EventId.ArenaBuyChallengeCountOk, OnBuyChallengeCountOk);
			HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(HDView.Healthy_Free, (long)HDBehaviour.Normal), component.hD.gameObject);
			EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
		}
		public void SetData(ArenaProto proto, int index)
		{
			this.proto = proto;
			// index is used only to rename the card's GameObject.
			component.mTransform.name = "ArenaPlayerItem" + index;
			// These subscriptions and the HD registration are matched by the removals in Clear.
			EventModule.Ins.WatchEvent(EventId.ArenaBuyChallengeCountOk, OnBuyChallengeCountOk);
			EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
			HDManager.Ins.RegisterMultHD(HDManager.GetHDID(HDView.Healthy_Free, (long)HDBehaviour.Normal), component.hD.gameObject);
			actorGroup.SetDataList(proto.FightActors.FightActor.ToList());
		
			component.name.text = proto.HeroProfile.Name.ToStringUtf8();
			component.hotNum.text = BigInt.ToString(proto.FightActors.Power.A, proto.FightActors.Power.B,2, true);
			view.LoadTex2d(UIConfigure.GetHeadIcon(proto.HeroProfile.HeadID), component.headIcon);
			UIConfigure.SetHeadFrameIcon(proto.HeroProfile.FrameID, view, component.kuang);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(204).icon, component.scoreIcon);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.CostId).icon, component.costIcon);
			component.scoreNum.text =proto.Score.ToString();
			if (proto.HeroProfile.WearTitle != 0)
			{
                GameObjectUtil.SetActive(component.titleIcon, true);
                var title = DB.Get<TitleDB>(proto.HeroProfile.WearTitle);
				view.LoadTex2d(UIAssetDefine.AtLoadTitle + title.icon, component.titleIcon);
				component.title_Txt.text = Lang.Ins.DBGet(title.colorname);
				component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(title.OutLineColor));
			}
			else
            {
				GameObjectUtil.SetActive(component.titleIcon, false);
            }
			RefreshCost();
		}
		void RefreshCost()
		{
			// The cost block is visible only when FreeTimes is 0. Otherwise it is hidden and
			// costTxt is left unchanged.
			GameObjectUtil.SetActive(component.cost, arenaData.FreeTimes == 0);
			if (arenaData.FreeTimes == 0)
			{
				int bagCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId);
				// For example, with CostNum 2 and 1 in the bag the cost shows in red; with 2 or
				// more it shows plain.
				if (arenaData.CostNum <= bagCount)  //消耗足够
					component.costTxt.text = string.Format("{0}", arenaData.CostNum);
				else
					component.costTxt.text = string.Format("<color=#F44949>{0}</color>", arenaData.CostNum);  //消耗不足
			}
		}
		void OnClickChallent()
		{
			// Checks run in this order, and the first failure shows a tip and stops: inside an
			// instance zone, daily limit reached, cost item short when no free times remain, scene
			// transition under way.
			if (SceneModule.Ins.IsInstanceZones)
			{
				TipsUtils.OpenLangTips("当前正在副本中");
				return;
			}
 
			// A BaseChallengeMax of 0 skips the daily limit check.
			if (arenaData.ArenaMountainDB.BaseChallengeMax != 0)
			{
				if (arenaData.ChallengeTimes >= arenaData.ArenaMountainDB.BaseChallengeMax)
				{
					TipsUtils.OpenTips(Lang.Ins.Get("今日挑战次数已达到上限"));
					return;
				}
			}
			if (arenaData.FreeTimes == 0 && !TipsUtils.CheckItemEnough(arenaData.CostId, arenaData.CostNum,true, Lang.Ins.Get("{0}不足，无法挑战")))
            {
				return;
            }
			if (LeaderUtils.SceneTransiting)
			{
				TipsUtils.OpenLangTips("主线正在切场景中，请重试");
				return;
			}
			// Entry goes through TeamData, which is given OnArenaDungeonEnter to call back.
			ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(OnArenaDungeonEnter);
		}
		void OnArenaDungeonEnter()
        {
			HeroId heroId = new HeroId();
			// The opponent's profile Id is decoded into a HeroId for the request. The chosen
			// opponent proto is stored on ArenaData before the request is sent.
			heroId.Decode(proto.HeroProfile.Id);
			arenaData.choosePlayer = proto;
			BaseRequester<ArenaRequester>.Ins.OnArenaDungeonEnter(heroId);
		}
        #region EventListener
		void OnBagItemChange(object data)
        {
			var change = data as List<int>;
			// Only a bag change whose list includes the cost item refreshes the cost text.
			if (change.Contains(arenaData.CostId))
            {
				RefreshCost();
			}
        }
		void OnBuyChallengeCountOk()
        {
			RefreshCost();
		}
		#endregion
	}
}

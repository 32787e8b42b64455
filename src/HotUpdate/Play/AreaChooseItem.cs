/*
 * Shows one of the player's own actors as a selectable cell in MainArenaDungeonView. SetData with
 * an ActorInfo shows the head and hides the mash overlay. It fills the hp bar only while the
 * view's CramerInit is false, and marks the cell selected when the actor's id equals win.guid.
 * Null data blanks the cell and clears actorInfo. Clicking the head background focuses the scene
 * on the actor's unit, stores its id as win.guid and redraws the selection. RefreshHP updates the
 * bar for the player's own faction, and on death shows the overlay and, if this actor was
 * selected, calls win.SetOtherView.
 */
using System;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class AreaChooseItem : LoopScrollCellItemDelegate
	{
		private ActorViewChooseItemComponent component;

		private MainArenaDungeonView win;

		private ItemEntity itemData;

		private Proto.ArenaFightActorProto proto;

		private ActorInfo actorInfo;

		private int id;

		private int type;

		private int idx;

		private bool isSelec;

		public AreaChooseItem(MainArenaDungeonView win)
		{
			this.win = win;
		}

		public override void Initialize(LoopScrollCellItem item, Transform trans)
		{
			base.Initialize(item, trans);
			component = new ActorViewChooseItemComponent(trans);
			// Bound once per cell. OnViewChange reads whichever actorInfo the latest SetData
			// stored, so reused cells act for their current actor.
			component.lHeadBg.GetComponent<S3Button>().OnClickEvent = OnViewChange;
		}

		public override void OnRegister()
		{
			base.OnRegister();
			Singleton<EventModule>.Ins.WatchEvent(Events.Scene_UpdateHp, RefreshHP);
		}

		public override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_UpdateHp, RefreshHP);
		}

		public override void SetData(object data)
		{
			if (data != null)
			{
				actorInfo = (data as ActorInfo);
				GameObjectUtil.SetActive(component.lHeadBg, state: true);
				win.LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, component.lTopHeadIcon);
				GameObjectUtil.SetActive(component.mash, state: false);
				// When CramerInit is true, the fill keeps its current value instead of being reset
				// to full.
				if (!win.CramerInit)
				{
					component.hp.fillAmount = 1f;
				}
				// win.guid holds an ActorDB id. OnViewChange assigns it and this line compares
				// against it.
				GameObjectUtil.SetActive(component.selec, actorInfo.db.id == win.guid);
			}
			else
			{
				GameObjectUtil.SetActive(component.lHeadBg, state: false);
				GameObjectUtil.SetActive(component.selec, state: false);
				component.hp.fillAmount = 0f;
				// Cleared so that both OnViewChange and RefreshHP do nothing for an empty cell.
				actorInfo = null;
			}
		}

		private void OnViewChange()
		{
			if (actorInfo != null)
			{
				HeroData heroUnitById = win.GetHeroUnitById(actorInfo.db.id);
				// A click does nothing when the view has no hero unit for this actor.
				if (heroUnitById != null)
				{
					Singleton<SceneController>.Ins.FocusedUnit = Singleton<UnitManager>.Ins.GetUnit(heroUnitById.Guid, 2);
					// Set before RefreshChosse so the redraw sees the new selection.
					win.guid = actorInfo.db.id;
					win.RefreshChosse();
				}
			}
		}

		private void RefreshHP(object data)
		{
			if (actorInfo != null)
			{
				HeroData heroData = data as HeroData;
				if (heroData.faction == GlobalModule.SelfData.faction && heroData.actorId == actorInfo.db.id)
				{
					double num = BigInt.DividerToDouble(heroData.Hp, heroData.MaxHp);
					component.hp.fillAmount = (float)num;
					if (heroData.Hp <= 0)
					{
						GameObjectUtil.SetActive(component.mash, state: true);
						// Only a dead actor that is currently selected makes the view switch away.
						if (win.guid == actorInfo.db.id)
						{
							win.SetOtherView();
						}
					}
				}
			}
		}
	}
}

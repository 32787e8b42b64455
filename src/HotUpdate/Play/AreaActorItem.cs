/*
 * Shows one opposing arena fighter as a list cell with a head icon and a health bar. SetData takes
 * an ArenaFightActorProto, loads the head icon, sets the bar to full with "100%", hides the mash
 * overlay and loads the starting bar texture. While the cell is registered, RefreshHP handles
 * Scene_UpdateHp events. For a hero whose faction differs from the local player's and whose
 * actorId matches the stored proto, it changes the bar texture, fill and percentage text, and
 * shows the overlay once HP reaches zero.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class AreaActorItem : LoopScrollCellItemDelegate
	{
		private ActorItemComponent component;

		private BaseView win;

		private ItemEntity itemData;

		private Proto.ArenaFightActorProto proto;

		private int id;

		private int type;

		private int idx;

		private bool isSelec;

		/// <summary>
		/// Bar texture names: lv is loaded by SetData, hong below 0.3 of max HP, and huang from 0.3
		/// up to but not including 0.7.
		/// </summary>
		private string lv = "frame_jjc_xuel.png";

		private string huang = "frame_jjc_xuel3.png";

		private string hong = "frame_jjc_xuel2.png";

		public AreaActorItem(BaseView win)
		{
			this.win = win;
		}

		public override void Initialize(LoopScrollCellItem item, Transform trans)
		{
			base.Initialize(item, trans);
			component = new ActorItemComponent(trans);
		}

		public override void OnRegister()
		{
			base.OnRegister();
			// Paired with the removal in OnUnRegister, so a cell that is no longer in use stops
			// reacting to HP updates.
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
				// Kept so RefreshHP can match incoming HP updates against ActorId.
				proto = (data as Proto.ArenaFightActorProto);
				ActorDB actorDB = DB.Get<ActorDB>(proto.ActorId);
				win.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.headIcon, component.lTopHeadIcon);
				component.lLightBar.GetComponent<Image>().fillAmount = 1f;
				component.lBarTxt.text = "100%";
				GameObjectUtil.SetActive(component.mash, state: false);
				// Reloaded on every SetData because RefreshHP may have swapped the texture for an
				// earlier actor.
				win.LoadTex2d(UIAssetDefine.AtLoadArena + lv, component.lLightBar);
			}
		}

		private void RefreshHP(object data)
		{
			HeroData heroData = data as HeroData;
			if (heroData.faction != GlobalModule.SelfData.faction && heroData.actorId == proto.ActorId)
			{
				// Fraction of max HP. Hp 45 of MaxHp 100 gives 0.45, which loads huang, sets fill
				// to 0.45 and shows "45%".
				double num = BigInt.DividerToDouble(heroData.Hp, heroData.MaxHp);
				// At 0.7 or above no texture is loaded, so the bar keeps the one set last.
				if (num < 0.3)
				{
					win.LoadTex2d(UIAssetDefine.AtLoadArena + hong, component.lLightBar);
				}
				else if (num < 0.7)
				{
					win.LoadTex2d(UIAssetDefine.AtLoadArena + huang, component.lLightBar);
				}
				component.lLightBar.GetComponent<Image>().fillAmount = (float)num;
				component.lBarTxt.text = $"{Math.Round(num * 100.0, 1)}%";
				if (heroData.Hp <= 0)
				{
					// The overlay is only turned on here; the next SetData hides it again.
					GameObjectUtil.SetActive(component.mash, state: true);
				}
			}
		}
	}
}

/*
 * Shows one of the player's own arena actors as a list cell with a head icon and a health bar. It
 * works the same way as AreaActorItem, but SetData takes an ActorInfo and RefreshHP matches heroes
 * of the player's own faction by actorInfo.db.id. SetData resets the bar to full, the "100%" text
 * and the lv texture, and hides the overlay. Each later HP update sets the texture by threshold,
 * the fill and a percentage rounded to one decimal place, and shows the overlay at zero HP.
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
	public class AreaMyActorItem : LoopScrollCellItemDelegate
	{
		private ActorItemComponent component;

		private BaseView win;

		private ItemEntity itemData;

		private Proto.ArenaFightActorProto proto;

		private ActorInfo actorInfo;

		private int id;

		private int type;

		private int idx;

		private bool isSelec;

		/// <summary>
		/// Same texture thresholds as AreaActorItem: hong below 0.3, huang below 0.7, lv from
		/// SetData.
		/// </summary>
		private string lv = "frame_jjc_xuel.png";

		private string huang = "frame_jjc_xuel3.png";

		private string hong = "frame_jjc_xuel2.png";

		public AreaMyActorItem(BaseView win)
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
				// Kept for RefreshHP, which reads actorInfo.db.id to match updates.
				actorInfo = (data as ActorInfo);
				ActorDB actorDB = actorInfo.db;
				win.LoadTex2d(UIAssetDefine.AtLoadHead + actorDB.headIcon, component.lTopHeadIcon);
				component.lLightBar.GetComponent<Image>().fillAmount = 1f;
				component.lBarTxt.text = "100%";
				GameObjectUtil.SetActive(component.mash, state: false);
				win.LoadTex2d(UIAssetDefine.AtLoadArena + lv, component.lLightBar);
			}
		}

		private void RefreshHP(object data)
		{
			// Null event data is ignored. Non-null data must be a HeroData, because its fields are
			// read directly.
			if (data != null)
			{
				HeroData heroData = data as HeroData;
				if (heroData.faction == GlobalModule.SelfData.faction && heroData.actorId == actorInfo.db.id)
				{
					// Hp 25 of MaxHp 100 gives 0.25, which is under 0.3, so hong is loaded and the
					// fill becomes 0.25.
					double num = BigInt.DividerToDouble(heroData.Hp, heroData.MaxHp);
					if (num < 0.3)
					{
						win.LoadTex2d(UIAssetDefine.AtLoadArena + hong, component.lLightBar);
					}
					else if (num < 0.7)
					{
						win.LoadTex2d(UIAssetDefine.AtLoadArena + huang, component.lLightBar);
					}
					component.lLightBar.GetComponent<Image>().fillAmount = (float)num;
					// Rounded to one decimal place: 1 of 3 HP gives 33.333, which is shown as
					// "33.3%".
					component.lBarTxt.text = $"{Math.Round(num * 100.0, 1)}%";
					if (heroData.Hp <= 0)
					{
						GameObjectUtil.SetActive(component.mash, state: true);
					}
				}
			}
		}
	}
}

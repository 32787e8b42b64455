/*
 * Drives one scroll cell for a magic weapon and is shared by several views. The owning view's type
 * decides HD registration, background, scale and the icon's gray state. SetData binds a
 * MagicWeaponInfo, loads icons and the name colour, and makes sure there are MaxStarCount star
 * images. RefreshStatus then shows fragment progress for a weapon that is not active, or stars and
 * resonance level for one that is. Handlers added in Initialize stay until OnClear. Each handler
 * ignores events whose weapon Id is not this cell's. A resonance upgrade inside the details window
 * plays a DOTween count-up instead of an immediate redraw.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	public class MagicWeaponItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
	{
		/// <summary>
		/// 成员变量
		/// </summary>
		private MagicWeaponItemComponent component;
		private HotUpdate.UI.BaseView view;
		private MagicWeaponInfo info;
		/// <summary>
		/// Public so the bag view can find this cell by weapon Id when playing the activation
		/// effect.
		/// </summary>
		public int Id;
		private Sequence resonanceUpSequeue;
		/// <summary>
		/// value is the resonance level last shown and the start of the count-up; toValue is its
		/// target.
		/// </summary>
		private int value,toValue;
		/// <summary>
		/// Up to this many stars are drawn one by one; above it a single star plus a "*N" label is
		/// shown instead.
		/// </summary>
		private int MaxStarCount = 5;
		private CanvasGroup canvasGroup;
		/// <summary>
		/// Starts with the prefab's own star, added in Initialize; SetData clones it until the list
		/// holds MaxStarCount images.
		/// </summary>
		private List<Image> starImgList = new List<Image>();
		public MagicWeaponItem(HotUpdate.UI.BaseView view)
		{
			this.view = view;
		}

		public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform transform)
		{
			base.Initialize(item, transform);
			component = new MagicWeaponItemComponent(transform);
			starImgList.Add(component.star_icon_img);
			component.icon_img.OnClickEvent = OnOpenDesWindow;
			component.name_bg_img.OnClickEvent = OnOpenDesWindow;
			component.compose_txt.text = Singleton<Lang>.Ins.Get("可合成");
			component.not_obtain_txt.text = Singleton<Lang>.Ins.Get("未获得");
			canvasGroup = component.resonance_up_txt.GetComponent<CanvasGroup>();
			// Every live cell receives these events; Refresh, OnResonanceUpgradeOk and
			// OnCostChange each compare against the bound weapon.
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnResonanceUpgradeOk);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_SublimationUpgradeOk,Refresh);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_ActiveOk, Refresh);
			Singleton<EventModule>.Ins.WatchEvent(EventId.MagicWeapon_StarUpgradeOk, Refresh);
			Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnCostChange);
		}
		public override void OnClear()
		{
			// Reads info, so this assumes SetData has bound a weapon to the cell.
			Singleton<HDManager>.Ins.ReleaseHD(info.HDId);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnResonanceUpgradeOk);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_SublimationUpgradeOk, Refresh);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_ActiveOk, Refresh);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.MagicWeapon_StarUpgradeOk, Refresh);
			Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostChange);
			// A running resonance tween is killed so that its setters and onComplete no longer
			// touch this cell.
			if (resonanceUpSequeue != null)
			{
				resonanceUpSequeue.Kill();
				resonanceUpSequeue = null;
			}
			base.OnClear();
		}
		public override void SetData(object data)
		{
			// Null data keeps the previous binding and display.
			if (data == null)
				return;

			this.info = data as MagicWeaponInfo;
			Id = info.Id;
			// HD is registered only in the bag and illustration views; anywhere else the marker is
			// hidden.
			if (view is MagicWeaponBagView || view is MagicWeaponIllustrationView)
				Singleton<HDManager>.Ins.RegisterHD(info.HDId, component.hd.gameObject);
			else
				GameObjectUtil.SetActive(component.hd.gameObject, false);
			ItemBaseDB itemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.Db.magicWeaponItemID);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDb.icon, component.icon_img.GetComponent<Image>());
			view.LoadTex2d(UIAssetDefine.AtLoadMagicWeapon + GetQualityImg(info.Db.quality), component.qua_img);
			ItemBaseDB costItemDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.Db.costItemId);
			view.LoadTex2d(UIAssetDefine.AtLoadItem + costItemDb.icon, component.fragment_icon_img.GetComponent<Image>());
			component.name_txt.text = Singleton<Lang>.Ins.DBGet(info.Db.name);
			component.name_txt.color = ColorUtil.HexToColor(GetNameColor(info.Db.quality));
			// On the first SetData the list holds just the template, so clones are added for i =
			// 1..4, giving 5 images; later calls reuse them.
			for (int i = 0; i < MaxStarCount; i++)
			{
				if (starImgList.Count < i + 1)
				{
					Image image = Object.Instantiate<Image>(component.star_icon_img, component.star_group.transform);
					starImgList.Add(image);
				}
				if (info.SublimationLevel >= 1)
				{
					view.LoadTex2d(UIAssetDefine.AtLoadMagicWeapon + "icon_fbxt_xingxing2.png", starImgList[i]);
				}
				else
				{
					view.LoadTex2d(UIAssetDefine.AtLoadMagicWeapon + "icon_fbxt_xingxing.png", starImgList[i]);
				}
			}
			// The background shows only in the bag view. The cell is at full scale in the bag and
			// details views and at 0.8 elsewhere.
			GameObjectUtil.SetActive(component.bg_img, view is MagicWeaponBagView);
			if (view is MagicWeaponBagView || view is MagicWeaponDetailsWindow)
				component.mTransform.localScale = Vector3.one;
			else
				component.mTransform.localScale =  Vector3.one * 0.8f;
			RefreshStatus();
		}

		private void RefreshStatus()
		{
			foreach (var item in starImgList)
			{
				if (info.SublimationLevel >= 1)
				{
					view.LoadTex2d(UIAssetDefine.AtLoadMagicWeapon + "icon_fbxt_xingxing2.png", item);
				}
				else
				{
					view.LoadTex2d(UIAssetDefine.AtLoadMagicWeapon + "icon_fbxt_xingxing.png", item);
				}
			}
			// Not active: shows fragments owned against the cost. For example, 3 of 10 fills the
			// bar to 0.3, while 10 or more shows the compose marker. A count of 0 shows the "not
			// obtained" label and hides the bar. The float cast keeps the fill from truncating to
			// 0.
			if (info.IsActive == false)
			{
				component.icon_img.SetGray(false);
				int count = ManagedSingleton<BagData>.Ins.GetBagItemCount(info.Db.costItemId);
				component.fragment_progrss_txt.text = string.Format("{0}/{1}",count, info.Db.costCount);
				component.fragment_progress_img.fillAmount = (float)count / info.Db.costCount;
				GameObjectUtil.SetActive(component.star_group, false);
				GameObjectUtil.SetActive(component.not_obtain_txt, count <= 0);
				GameObjectUtil.SetActive(component.fragment_progressbar_di_img, count > 0);
				GameObjectUtil.SetActive(component.resonance_level_txt, false);
				GameObjectUtil.SetActive(component.compose_bg_img, count >= info.Db.costCount);
			}
			else
			{
				// Active: every star is hidden and grayed first, then the first StarLevel stars
				// are re-shown.
				component.icon_img.SetDefault(); 
				foreach (var item in starImgList)
				{
					GameObjectUtil.SetActive(item, false);
					item.Gray();
				}
				for (int i = 0; i < info.StarLevel; i++)
				{
					// && binds tighter than ||, so this reads (i < Count && StarLevel <= 5) || i
					// == 0. StarLevel 3 shows stars 0–2; StarLevel 7 shows only star 0, and the
					// "*7" label below appears.
					if (starImgList.Count > i && info.StarLevel <= MaxStarCount || i==0)
					{
						GameObjectUtil.SetActive(starImgList[i], true);
					}
				}
				component.star_txt.text = string.Format("*{0}", info.StarLevel);
				GameObjectUtil.SetActive(component.star_txt, info.StarLevel > MaxStarCount);
				GameObjectUtil.SetActive(component.fragment_progressbar_di_img, false);
				GameObjectUtil.SetActive(component.not_obtain_txt, false);
				GameObjectUtil.SetActive(component.compose_bg_img, false);
				// At MAX_ResonanceLevel the label shows the max-level text, otherwise "+N". value
				// records the level shown so the next animation counts up from it. Level 0 hides
				// the label.
				component.resonance_level_txt.text = info.ResonanceLevel == info.MAX_ResonanceLevel ? Singleton<Lang>.Ins.Get("满级"): string.Format("+{0}", info.ResonanceLevel);
				value = info.ResonanceLevel;
				GameObjectUtil.SetActive(component.resonance_level_txt, info.ResonanceLevel >= 1);
			}
			// In the bag and details views the icon is reset to default, whichever branch ran
			// above.
			if (view is MagicWeaponBagView || view is MagicWeaponDetailsWindow)
				component.icon_img.SetDefault();
		}

		private void Refresh(object data)
		{
			// Event data is the weapon Id as a boxed int; other weapons' events are ignored.
			if ((int)data != info.Id)
				return;
			RefreshStatus();
		}

		//法宝共鸣成功
		private void OnResonanceUpgradeOk(object data)
		{
			if ((int)data != info.Id)
				return;
			// Only the details window animates the upgrade; other views redraw at once.
			if (view is MagicWeaponDetailsWindow)
				SetResoancnceUpgrade(info.ResonanceLevel);
			else
				RefreshStatus();
		}
		/// <summary>
		/// Starts from value and counts up to level: with value 2 and level 5 the pop-up reads
		/// "+3". The pop-up starts at y -22 with alpha 0 and fades in over 0.2 s, then holds for
		/// 0.4 s. Over the next 0.3 s it rises to y 0 and fades while the level text counts from
		/// value to toValue, then a final 0.3 s alpha tween to 0 runs.
		/// </summary>
		private void SetResoancnceUpgrade(int level)
		{
			if (resonanceUpSequeue!=null)
			{
				resonanceUpSequeue.Kill();
				resonanceUpSequeue = null;
			}
			toValue = level;
			int count = toValue - value;
			component.resonance_up_txt.text = string.Format("+{0}",count);
			RectTransform rect = component.resonance_up_txt.GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
			canvasGroup.alpha = 0;
			GameObjectUtil.SetActive(component.resonance_level_txt, true);
			// SetUpdate(true) runs the tween independently of Time.timeScale. SetAutoKill(false)
			// leaves killing to onComplete, or to a restart or OnClear.
			resonanceUpSequeue = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
			resonanceUpSequeue.Append(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 1, 0.2f))
				.AppendInterval(0.4f)
				.Append(DOTween.To(() => rect.anchoredPosition, (v) => rect.anchoredPosition = v, new Vector2(rect.anchoredPosition.x, 0), 0.3f))
				.Join(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 0, 0.3f))
				.Join(DOTween.To(() => value, (v) => component.resonance_level_txt.text = string.Format("+{0}", v), toValue, 0.3f))
				.Append(DOTween.To(() => canvasGroup.alpha, (v) => canvasGroup.alpha = v, 0, 0.3f));
			resonanceUpSequeue.onComplete = () =>
			{
				resonanceUpSequeue.Kill();
				resonanceUpSequeue = null;
				// Only after the animation is value moved to the new level. RefreshStatus then
				// replaces the counted text with the final label, such as the max-level text.
				value = toValue;
				RefreshStatus();
			};
		}



		private void OnCostChange(object data)
		{
			if (info == null)
				return;
			// Data is expected to be a List<int> of changed item ids. Only the entry at index 1 of
			// CostIdList is checked, so that list needs at least two entries.
			List<int> costIds = data as List<int>;
			if (costIds.Contains(info.CostIdList[1]))
			{
				RefreshStatus();
			}
		}

		public void SetActive(bool isActive)
		{
			GameObjectUtil.SetActive(component.mTransform,isActive);
		}

		private void OnOpenDesWindow()
		{
			if (info == null)
				return;
			// The selected Id is stored on MagicWeaponData before the details window opens with
			// this info.
			ManagedSingleton<MagicWeaponData>.Ins.CurMagicWeaponId = info.Id;
			Singleton<WindowManager>.Ins.Open<MagicWeaponDetailsWindow>(UIRootType.UI, info);
		}

		/// <summary>
		/// 获取颜色（十六进制转换）
		/// </summary>
		/// <param name="quality"></param>
		/// <returns></returns>
		public string GetNameColor(int quality)
		{
			// Maps quality 0–9 to a hex string for ColorUtil.HexToColor; any other quality falls
			// back to the quality-0 string.
			switch (quality)
			{
				case 0:
					return "eee2c5";
				case 1:
					return "40fa70";
				case 2:
					return "35ebfb";
				case 3:
					return "df72fe";
				case 4:
					return "fbd477";
				case 5:
					return "fb4234";
				case 6:
					return "e3d436";
				case 7:
					return "29e0c3";
				case 8:
					return "e54a7c";
				case 9:
					return "fa5ea4";
				default:
					return "eee2c5";
			}
		}
		/// <summary>
		/// Maps quality 0–9 to a frame sprite name, again falling back to the quality-0 frame.
		/// </summary>
		public string GetQualityImg(int quality)
		{
			switch (quality)
			{
				case 0:
					return "frame_fbxt_bai.png";
				case 1:
					return "frame_fbxt_lv.png";
				case 2:
					return "frame_fbxt_lan.png";
				case 3:
					return "frame_fbxt_zi.png";
				case 4:
					return "frame_fbxt_cheng.png";
				case 5:
					return "frame_fbxt_hong.png";
				case 6:
					return "frame_fbxt_jing.png";
				case 7:
					return "frame_fbxt_qing.png";
				case 8:
					return "frame_fbxt_feng.png";
				case 9:
					return "frame_fbxt_cai.png";
				default:
					return "frame_fbxt_bai.png";
			}
		}
	}
}

/*
 * Shows equipment that was just levelled up or merged, highest quality first, and plays an effect
 * at effectPoint and on each list item. OnShow calls Refresh, which reads the pending level-up
 * list from EquipData, or the merge list when no level-ups are pending. Refresh fills the loop
 * list and clears the list it used. Clicking the mask or the list calls onBtnClose, which
 * refreshes again while merge results remain, so level-up and merge results can be shown in turn
 * before the window closes.
 */
using AOT;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
	public class EquipResultWindow : Window
	{
		public EquipResultComponent component;
		private NormalLoopScrollCellList equipPack;
		private Effect firworksEffect;
		
		public EquipResultWindow()
		{
			LoadViewPrefab("Equip/EquipResult.prefab");
		}

		protected override void OnInited()
		{
			base.OnInited();
			component = new EquipResultComponent(Transform);
			equipPack = component.equipPack.GetComponent<NormalLoopScrollCellList>();

			// Every cell logic here is created as EquipResultItem, which is why PlayEffect can
			// cast each delegate to that type.
			equipPack.SetItemLogicDelegate(()=>
			{
				return new EquipResultItem();
			});
		}

		protected override void DoAdapt(float topHeight, float botHeight)
		{
			base.DoAdapt(topHeight, botHeight);
		}

		protected override void OnShow()
		{
			base.OnShow();
			Refresh();
		}

		private void Refresh()
		{
			List<int[]> arr = ManagedSingleton<EquipData>.Ins.getLvupArr();
			if (arr != null && arr.Count > 0)
			{
				component.title_Txt.text = Singleton<Lang>.Ins.Get("升级成功");

				// Sorts by quality descending, then by GetJieLevel descending; a[0] serves as the
				// equipment id for the lookup.
				arr.Sort((int[] a, int[] b) =>
				{
					EquipDB ae1 = ManagedSingleton<EquipData>.Ins.GetEquipById(a[0]).db;
					EquipDB ae2 = ManagedSingleton<EquipData>.Ins.GetEquipById(b[0]).db;
					if (ae1.quality == ae2.quality)
					{
						return GetJieLevel(ae2.jieLevel, ae2.quality) - GetJieLevel(ae1.jieLevel, ae1.quality);
					}
					return ae2.quality - ae1.quality;
				});
				equipPack.SetDataList<int[]>(arr);
				ManagedSingleton<EquipData>.Ins.clearLvupArr();
			}
			else
			{
				List<int[]> arr2 = ManagedSingleton<EquipData>.Ins.getMergeArr();
				if (arr2 != null && arr2.Count > 0)
				{
					arr2.Sort((int[] a, int[] b) =>
					{
						EquipDB ae1 = ManagedSingleton<EquipData>.Ins.GetEquipById(a[0]).db;
						EquipDB ae2 = ManagedSingleton<EquipData>.Ins.GetEquipById(b[0]).db;
						if (ae1.quality == ae2.quality)
						{
							return GetJieLevel(ae2.jieLevel, ae2.quality) - GetJieLevel(ae1.jieLevel, ae1.quality);
						}
						return ae2.quality - ae1.quality;
					});
					equipPack.SetDataList<int[]>(arr2);
					component.title_Txt.text = Singleton<Lang>.Ins.Get("合成成功");

					ManagedSingleton<EquipData>.Ins.clearMergeArr();
				}
			}

			PlayEffect();
		}

		/// <summary>
		/// Only the last character decides the result, since each pass overwrites it. A digit adds
		/// its value to the quality base; any other character adds 10, or 11 for 'S' when quality
		/// is 6. For quality 2 and "2A", '2' gives 47, then 'A' gives 55. An empty string returns
		/// 0, and qualities outside 0 to 6 use base 0.
		/// </summary>
		public int GetJieLevel(string _str, int qua)
		{
			int result = 0;
			char[] chars = _str.ToCharArray();
			int Basic = 0;
			switch (qua)
			{
				case 0: Basic = 0; break;
				case 1: Basic = 56; break;
				case 2: Basic = 45; break;
				case 3: Basic = 67; break;
				case 4: Basic = 23; break;
				case 5: Basic = 34; break;
				case 6: Basic = 11; break;
			}
			for (int i = 0; i < chars.Length; i++)
			{
				if (int.TryParse(chars[i].ToString(), out int j))
				{
					result = Basic + j;
					continue;
				}
				if (qua == 6)
				{
					if (chars[i] == 'S')
					{
						result = Basic + 11;
					}
					else
					{
						result = Basic + 10;
					}
				}
				else
				{
					result = Basic + 10;
				}
			}
			return result;
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			InitBtnEvents();
		}

		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			firworksEffect?.Release();
		}

		public void InitBtnEvents()
		{
			component.mask.OnClickEvent = onBtnClose;
			component.viewport.OnClickEvent = onBtnClose;
		}

		public void PlayEffect()
		{
			firworksEffect = EffectUtils.PlayEffecting(2100006, component.effectPoint.transform, Vector3.zero);
			List<LoopScrollCellItemDelegate> list = equipPack.GetAllCellItemDelegate();
			for (int i = 0; i < list.Count; i++)
			{
				(list[i] as EquipResultItem).PlayEffect();
			}
		}

		private void onBtnClose()
		{
			List<int[]> arr = ManagedSingleton<EquipData>.Ins.getMergeArr();
			if (arr != null && arr.Count > 0)
			{
				Refresh();
			}
			else
			{
				Close();
			}
		}

		protected override void OnRegisterHD()
		{
			base.OnRegisterHD();
		}
	}
}

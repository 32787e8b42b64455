/*
 * Binds one cultivation list entry's prefab to typed fields: the constructor looks up each field
 * as a direct child of mTransform by node name and takes its Image or Text component. A missing
 * child makes Find return null and the GetComponent call throw, so every listed node must exist
 * under the entry root.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
	public class CultivateItemComponent : ComponentBase
	{
		[HideInInspector] public Image row;
		/// <summary>
		/// 行头
		/// </summary>
		[HideInInspector] public Image hD;
		/// <summary>
		/// 打钩
		/// </summary>
		[HideInInspector] public Image gouIma;
		/// <summary>
		/// 遮罩
		/// </summary>
		[HideInInspector] public Image mask;
		/// <summary>
		/// 锁的图标
		/// </summary>
		[HideInInspector] public Image lockIcon;
		/// <summary>
		/// LockIma, a separate node from LockIcon above.
		/// </summary>
		[HideInInspector] public Image lockIma;
		/// <summary>
		/// Background node for the level, separate from levelTxt.
		/// </summary>
		[HideInInspector] public Image levelBg;
		/// <summary>
		/// 修炼中的提示
		/// </summary>
		[HideInInspector] public Image cultivatingIma;
		/// <summary>
		/// icon
		/// </summary>
		[HideInInspector] public Image icon;
		/// <summary>
		/// Kuang is looked up as a direct child of the entry root, not under an icon node.
		/// </summary>
		[HideInInspector] public Image kuang;
		/// <summary>
		/// 选择框
		/// </summary>
		[HideInInspector] public Image selectIma;
		/// <summary>
		/// 方向(右方)
		/// </summary>
		[HideInInspector] public Image rowRightOn;
		/// <summary>
		/// Plain RowRight node, held apart from RowRightOn; RowLeft/RowLeftOn and Row/RowOn follow
		/// the same naming pair.
		/// </summary>
		[HideInInspector] public Image rowRight;
		/// <summary>
		/// 方向（左方）
		/// </summary>
		[HideInInspector] public Image rowLeftOn;
		[HideInInspector] public Image rowLeft;
		/// <summary>
		/// 方向（上方）
		/// </summary>
		[HideInInspector] public Image rowOn;
		[HideInInspector] public Image bg;
		/// <summary>
		/// Text held beside cultivatingIma.
		/// </summary>
		[HideInInspector] public Text cultivatingTxt;
		/// <summary>
		/// 技能等级
		/// </summary>
		[HideInInspector] public Text levelTxt;

		/// <summary>
		/// Lookups go by single names, so the entry's children must stay directly under the root
		/// Transform.
		/// </summary>
		public CultivateItemComponent(Transform transform) : base(transform)
		{
			row = mTransform.Find("Row").GetComponent<Image>();
			hD = mTransform.Find("HD").GetComponent<Image>();
			gouIma = mTransform.Find("GouIma").GetComponent<Image>();
			mask = mTransform.Find("Mask").GetComponent<Image>();
			lockIcon = mTransform.Find("LockIcon").GetComponent<Image>();
			lockIma = mTransform.Find("LockIma").GetComponent<Image>();
			levelBg = mTransform.Find("LevelBg").GetComponent<Image>();
			cultivatingIma = mTransform.Find("CultivatingIma").GetComponent<Image>();
			icon = mTransform.Find("Icon").GetComponent<Image>();
			kuang = mTransform.Find("Kuang").GetComponent<Image>();
			selectIma = mTransform.Find("SelectIma").GetComponent<Image>();
			rowRightOn = mTransform.Find("RowRightOn").GetComponent<Image>();
			rowRight = mTransform.Find("RowRight").GetComponent<Image>();
			rowLeftOn = mTransform.Find("RowLeftOn").GetComponent<Image>();
			rowLeft = mTransform.Find("RowLeft").GetComponent<Image>();
			rowOn = mTransform.Find("RowOn").GetComponent<Image>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			cultivatingTxt = mTransform.Find("CultivatingTxt").GetComponent<Text>();
			levelTxt = mTransform.Find("LevelTxt").GetComponent<Text>();
		}
	}
}

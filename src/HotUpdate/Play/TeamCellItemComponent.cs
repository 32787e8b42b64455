/*
 * Wraps one team-slot cell prefab. The constructor resolves fixed child paths under mTransform
 * once and caches their Image and Text components in public fields: the add button, the head
 * portrait with its frame and title, the name, and the hot counter.
 */
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{

	public class TeamCellItemComponent : ComponentBase
	{
		[HideInInspector] public UnityEngine.UI.Image addBtn;
		[HideInInspector] public UnityEngine.UI.Image addIma;
		[HideInInspector] public UnityEngine.UI.Image headBg;
		[HideInInspector] public UnityEngine.UI.Image headIcon;
		[HideInInspector] public UnityEngine.UI.Image kuang;
		[HideInInspector] public UnityEngine.UI.Image titleIcon;
		[HideInInspector] public UnityEngine.UI.Image hot;
		[HideInInspector] public UnityEngine.UI.Image hotIcon;
		[HideInInspector] public UnityEngine.UI.Text title_Txt;
		[HideInInspector] public UnityEngine.UI.Text name;
		[HideInInspector] public UnityEngine.UI.Text hotNum;
		public TeamCellItemComponent(Transform transform) : base(transform) 
		{
			// Each path is relative to mTransform and must match the prefab hierarchy exactly. If
			// a child is missing, Transform.Find returns null and the chained GetComponent call
			// throws, so a wrong path fails at construction rather than on first use.
			addBtn = mTransform.Find("AddBtn").GetComponent<UnityEngine.UI.Image>();
			addIma = mTransform.Find("AddBtn/AddIma").GetComponent<UnityEngine.UI.Image>();
			headBg = mTransform.Find("HeadBg").GetComponent<UnityEngine.UI.Image>();
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
			kuang = mTransform.Find("HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
			hot = mTransform.Find("Hot").GetComponent<UnityEngine.UI.Image>();
			hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
			hotNum = mTransform.Find("Hot/HotNum").GetComponent<UnityEngine.UI.Text>();
		}
	}
}

/*
 * Binds one row of an arena record list to its UI. The constructor passes the row's Transform to
 * ComponentBase, then resolves fourteen child nodes under mTransform by slash-separated paths. It
 * caches their Image and Text components in public fields, eight Images and six Texts. No shown
 * code reads or changes these fields after construction, so callers set sprites and text directly
 * through them.
 */
using UnityEngine;
using System.Net.WebSockets;
using DG.Tweening;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ArenaRecordItemComponent : ComponentBase
    {
		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image headIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image kuang = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image titleIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image sorceIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image resultScoreIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hot = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image hotIcon = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Image line = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text title_Txt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text resultTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text sorceNum = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text resultScoreTxt = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text name = null;

		[UnityEngine.HideInInspector]
		public UnityEngine.UI.Text hotNum = null;


        /// <summary>
        /// Transform.Find returns null for a path that does not exist, so renaming or moving any of
        /// these prefab nodes makes the chained GetComponent or gameObject access throw a
        /// NullReferenceException at that line. Paths must match the hierarchy exactly, including
        /// case.
        /// </summary>
        public ArenaRecordItemComponent(Transform transform)
            : base(transform)
        {
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
			kuang = mTransform.Find("HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
			// Nodes without a HeadBg prefix sit directly under the row root, beside HeadBg rather
			// than inside it.
			sorceIcon = mTransform.Find("SorceIcon").GetComponent<UnityEngine.UI.Image>();
			resultScoreIcon = mTransform.Find("ResultScoreIcon").GetComponent<UnityEngine.UI.Image>();
			hot = mTransform.Find("Hot").GetComponent<UnityEngine.UI.Image>();
			// HotIcon and HotNum are children of the Hot node cached as hot, so deactivating hot's
			// GameObject hides both of them as well.
			hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
			line = mTransform.Find("Line").GetComponent<UnityEngine.UI.Image>();
			// Title_Txt lies three levels down, inside TitleIcon, so it moves and hides together
			// with titleIcon.
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			resultTxt = mTransform.Find("HeadBg/ResultTxt").GetComponent<UnityEngine.UI.Text>();
			sorceNum = mTransform.Find("SorceNum").GetComponent<UnityEngine.UI.Text>();
			resultScoreTxt = mTransform.Find("ResultScoreTxt").GetComponent<UnityEngine.UI.Text>();
			name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
			hotNum = mTransform.Find("Hot/HotNum").GetComponent<UnityEngine.UI.Text>();
        }
    }
}

/*
 * Drives one blessing card in the blessing choice window: it flips from back to front, floats
 * while shown, and either flies away or fades under a mask when the choice closes. The window
 * builds it around an existing transform and calls Refresh with a bless id to load the CardBlessDB
 * row and its images. The window then drives OpenAnim or OpenAnimComplete and the sequences
 * returned by FlotageAnim, CloseFlyAnim and CloseAnim. Every tween runs on unscaled time and has
 * auto-kill off, so it stays alive until killed. Of these, only openSequence is kept and killed
 * here, by Release.
 */
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	/// <summary>
	/// 副本祝福项
	/// </summary>
	public class DungeonBlessItem
	{

		/// <summary>
		/// transform
		/// </summary>
		Transform transform;

		/// <summary>
		/// 亮底
		/// </summary>
		GameObject lightGroup;
		/// <summary>
		/// 图标
		/// </summary>
		Image icon;

		/// <summary>
		/// 背面
		/// </summary>
		Image backbg;

		/// <summary>
		/// 底
		/// </summary>
		Image bg;
		/// <summary>
		/// 顶部亮点
		/// </summary>
		Image topLight;

		/// <summary>
		/// 描述
		/// </summary>
		Text desTxt;

		/// <summary>
		///  开关
		/// </summary>
		ToggleEX toggleEX;

		/// <summary>
		/// item的遮罩 用于闪烁
		/// </summary>
		Image itemMask;

		/// <summary>
		/// 父窗口引用
		/// </summary>
		private readonly DungeonBlessChooseWindow win;

		/// <summary>
		/// This is the row loaded by the last Refresh, and it stays null until Refresh first runs.
		/// </summary>
		CardBlessDB dbItem;
		public CardBlessDB DungeonBlessItemDB
		{
			get { return dbItem; }
		}

		/// <summary>
		/// 祝福id
		/// </summary>
		int blessId;
		public int BlessId
		{
			get { return blessId; }
		}

		public Transform GetTransform
		{
			get { return transform; }
		}

        int blessQuality;
        public int BlessQuality { get { return blessQuality; } }

		/// <summary>
		/// This is the local position captured at construction; Refresh, both close animations and
		/// the float kill callback all move the card back to it.
		/// </summary>
		readonly Vector3 initPos;

		/// <summary>
		/// The toggle listener is added once here, so the light group follows the toggle state for
		/// the card's whole life; lightGroup and topLight are the same "Light" child.
		/// </summary>
		public DungeonBlessItem(DungeonBlessChooseWindow win, Transform transform)
		{
			this.win = win;
			this.transform = transform;
			initPos = transform.localPosition;
			toggleEX = transform.GetComponent<ToggleEX>();
			toggleEX.onValueChanged.AddListener(OnValueChanged);
			lightGroup = transform.Find("Light").gameObject;
			icon = transform.Find("Icon").GetComponent<Image>();
			bg = transform.Find("Bg").GetComponent<Image>();
			backbg = transform.Find("BackIma").GetComponent<Image>();
			topLight = transform.Find("Light").GetComponent<Image>();
			desTxt = transform.Find("DesTxt").GetComponent<Text>();
			itemMask = transform.Find("ItemMask").GetComponent<Image>();

		}



		/// <summary>
		/// Float height in local units: the float sequence moves between posOffest+5 and
		/// posOffest-5, e.g. 35 and 25.
		/// </summary>
		int posOffest = 30;
		Sequence openSequence;

		/// <summary>
		/// Only the flip sequence is tracked here, so sequences returned by the other animation
		/// methods must be killed by whoever holds them.
		/// </summary>
		public void Release()
		{
			if (openSequence != null)
			{
				openSequence.Kill();
				openSequence = null;
			}
		}
		/// <summary>
		/// 赋值
		/// </summary>
		public void Refresh(int blessId, int blessQuality,bool open = false)
		{
            this.blessId = blessId;

			GameObjectUtil.SetActive(transform, true);

			GameObjectUtil.SetActive(lightGroup, false);

            // When open is true, any running flip is jumped to its end, then the back face is
            // shown again and the rotation is zeroed, leaving the card face down for OpenAnim.
            if (open) 
			{
				DoTweenUtil.Complete(openSequence);
				GameObjectUtil.SetActive(backbg, true);
				transform.localEulerAngles = Vector3.zero;
			}
			transform.localPosition = initPos;
			// Alpha is set to zero so that a mask faded in by CloseAnim on an earlier use becomes
			// invisible again.
			itemMask.color = new Color(1, 1, 1, 0);

			toggleEX.data = blessId;

			CardBlessDB db = DB.Get<CardBlessDB>(blessId);
			this.blessQuality = db.quality;

            dbItem = db;

			win.LoadTex2d(UIAssetDefine.AtLoadItem + db.blessIcon, icon);
			win.LoadTex2d(UIAssetDefine.AtLoadDungeon + UIConfigure.GetBlessBackBgIma(this.blessQuality), backbg);
			win.LoadTex2d(UIAssetDefine.AtLoadDungeon + UIConfigure.GetBlessBgIma(this.blessQuality), bg);
			win.LoadTex2d(UIAssetDefine.AtLoadDungeon + UIConfigure.GetBlessLightIma(this.blessQuality), topLight);

			// Only the first entry of ATTR_AttributeStruct is shown, as the attribute name, a
			// newline, then the value inside an orange rich-text tag; First() throws if the
			// collection is empty.
			desTxt.text = AttrUtils.GetAttrName(db.ATTR_AttributeStruct.First().Key) + "\n<color=#FF7200>" + AttrUtils.GetAttrValueStr(db.ATTR_AttributeStruct.First().Key, db.ATTR_AttributeStruct.First().Value) + "</color>";
		}

		/// <summary>
		/// The flip is built once. It turns to Y 90 in 0.1s, hides the back face at the edge-on
		/// point, then turns back to 0 in 0.1s. Later calls Restart the same sequence, which still
		/// exists because auto-kill is off.
		/// </summary>
		public void OpenAnim()
		{
			if (openSequence == null)
			{
				openSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
				//旋转角度90
				openSequence.Append(transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
				//切换到正面
				openSequence.AppendCallback(() =>
				{
					GameObjectUtil.SetActive(backbg, false);
				});
				//转回 翻转到正面
				openSequence.Append(transform.DOLocalRotate(Vector3.zero, 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));

			}
			else
				openSequence.Restart();


		}
		/// <summary>
		/// 瞬间完成开启动画
		/// </summary>
		public void OpenAnimComplete()
		{
			DoTweenUtil.Complete(openSequence);
		}

        /// <summary>
        /// 上下浮动动画,被Kill时重置位置
        /// </summary>
        public Sequence FlotageAnim()
        {
			// The card starts 30 above initPos, and the moves then go to absolute local y values
			// of 35, 25, 35, 25 and finally 30. Each loop lasts 0.5+0.1+1+0.1+1+0.1+1+0.1+0.5 =
			// 4.4s and repeats without end, so the caller must Kill it, which snaps the card back
			// through OnFlotageAnimKill.
			transform.localPosition = new Vector2(initPos.x, initPos.y + posOffest);
			Sequence flotageAnim = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
			flotageAnim.Append(transform.DOLocalMoveY(posOffest + 5, 0.5f));
			flotageAnim.AppendInterval(0.1f);
			flotageAnim.Append(transform.DOLocalMoveY(posOffest - 5, 1f));
			flotageAnim.AppendInterval(0.1f);
			flotageAnim.Append(transform.DOLocalMoveY(posOffest + 5, 1f));
			flotageAnim.AppendInterval(0.1f);
			flotageAnim.Append(transform.DOLocalMoveY(posOffest - 5, 1f));
			flotageAnim.AppendInterval(0.1f);
			flotageAnim.Append(transform.DOLocalMoveY(posOffest, 0.5f));
			flotageAnim.SetLoops(-1);
			flotageAnim.SetEase(Ease.Linear);
			flotageAnim.OnKill(OnFlotageAnimKill);
			return flotageAnim;
        }

		/// <summary>
		/// 没被选中的祝福关闭飞行动画
		/// </summary>
		public Sequence CloseFlyAnim()
		{
			// The card flies to local y 1000 in 0.5s, and on completion OnCloseFlyAnimComplete
			// deactivates it; Refresh activates it again.
			Sequence sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
			sequence.Append(transform.DOLocalMoveY(1000, 0.5f));
			sequence.OnComplete(OnCloseFlyAnimComplete);
			transform.localPosition = initPos;
			return sequence;
		}

		/// <summary>
		/// 选中的祝福关闭动画
		/// </summary>
		/// <returns></returns>
		public Sequence CloseAnim()
		{
			// The light is hidden before the mask fade so the highlight does not show over the
			// closing card.
			GameObjectUtil.SetActive(lightGroup, false);
			Sequence sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
			sequence.Append(itemMask.DOFade(255, 0.5f));
			transform.localPosition = initPos;
			return sequence;
		}

		private void OnValueChanged(bool isOn)
		{
			GameObjectUtil.SetActive(lightGroup, isOn);
		}

		private void OnFlotageAnimKill()
		{
			transform.localPosition = initPos;
		}
		private void OnCloseFlyAnimComplete()
		{
			GameObjectUtil.SetActive(transform, false);
		}
	}
}

/*
 * Floats a passive-skill icon and caption above a unit. Show gets an object from Take, places it
 * near the unit's spine on screen, loads the icon asynchronously and fills the caption. It then
 * plays a scale, removal and restore sequence. The load serial is handed to Restore with the
 * object and stays -1 when no icon was requested.
 */
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PassiveEffect : HurtEffect
	{
		public void Show(UnitBase unit, PassiveEffectDB db)
		{
			var go = Take();
			if (!go)
			{
				return;
			}
			// Moved to the last sibling so it draws above earlier floaters under the same parent.
			go.transform.SetAsLastSibling();
			go.transform.localPosition = GetStartPosition(unit);
			go.transform.localScale = Vector3.one;

			int imgSer = -1;
			Image img = go.transform.Find("Icon").GetComponent<Image>();
			if (string.IsNullOrEmpty(db.floatIcon))
			{
				img.sprite = UIStaticTemplate.EmptySprite;
			}
			else
			{
				imgSer = AssetModule.Ins.LoadAsync<Sprite>($"AtLoad/fight/{db.floatIcon}", (ser, asset) =>
				{
					img.sprite = asset;
				});
			}
			
			var text = go.transform.Find("Text").GetComponent<Text>();

			if (isCommonHurt)
			{
				GameObjectUtil.SetActive(text, false);
				var textNew = go.transform.Find("CommonText").GetComponent<Text>();
				GameObjectUtil.SetActive(textNew, true);
				textNew.text = db.floatChar;
			}
			else
			{
				// The normal text gets a leading space before the caption; the common text does
				// not.
				text.text = " " + db.floatChar;
			}
			
			Sequence sequence = DOTween.Sequence();
			sequence.SetRecyclable(true);
			sequence.AppendInterval(0.5f);
			// The 1-second scale starts at time 0 alongside the 0.5-second interval, so the
			// sequence is 1 s long before the remove tween. Removal then runs from 1 to 1.5 s, and
			// Restore fires at 1.5 s.
			sequence.Insert(0, GetScaleTween(go.transform, minScale, 1f));
			sequence.Append(GetRemoveTween(go.transform, 10f, 0.5f));
			sequence.AppendCallback(() =>
			{
				Restore(go,imgSer,0);
			});
			sequence.Play();
		}
		
		protected override void DoInit()
		{
			base.DoInit();
			minScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		
		protected override string GetAssetPath()
		{
			return "UI/Fight/Hurt/PassiveEffect.prefab";
		}

		protected override Vector3 GetStartPosition(UnitBase unit)
		{
			Vector3 position = unit.Body.Position3D;
			if (unit.Actived && unit.Body.Trans)
			{
				var boner = unit.Body.Trans.GetTransformBinder("BP_SPINE");
				if (boner)
				{
					position = boner.position;	
				}
			}
			// Screen coordinates are shifted so the screen centre is the origin. For example, on
			// 1920x1080 a point projecting to (1200, 700) becomes (240, 160), then gains 50-99 in
			// x and 100-149 in y from the integer Random.Range.
			position = CameraManager.Ins.Camera.WorldToScreenPoint(position) -
			           new Vector3(Screen.width / 2, Screen.height / 2, 0);
			return new Vector3(position.x + UnityEngine.Random.Range(50, 100),
				position.y + UnityEngine.Random.Range(100, 150), 0);
		}

		protected override Tween GetEndPositionTween(Transform target, float duration)
		{
			// The end point lies 15 to 30 right and 40 to 80 up from the current local position,
			// eased OutBack.
			var endPosition = new Vector3(30 * UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(40f, 80f), 0);
			var tween = target.DOLocalMove(endPosition + target.localPosition, duration).SetEase(Ease.OutBack);
			tween.SetRecyclable(true);
			return tween;
		}
	}
}

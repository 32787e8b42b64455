/*
 * Pet-style variant of the passive-effect floater. It shares the take, position, async icon load
 * and restore flow with the standard one. It differs by loading icons from the items folder,
 * always writing the plain Text child, and rising instead of scaling.
 */
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class PetPassiveEffect : HurtEffect
	{
		public void Show(UnitBase unit, PassiveEffectDB db)
		{
			var go = Take();
			if (!go)
			{
				return;
			}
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
				imgSer = AssetModule.Ins.LoadAsync<Sprite>($"AtLoad/items/{db.floatIcon}", (ser, asset) =>
				{
					img.sprite = asset;
				});
			}
			var text = go.transform.Find("Text").GetComponent<Text>();
			text.text = db.floatChar;
			
			Sequence sequence = DOTween.Sequence();
			sequence.SetRecyclable(true);
			sequence.AppendInterval(0.5f);
			// The 1.5-second rise starts at time 0 under the 0.5-second interval, so removal runs
			// from 1.5 to 2 s and Restore fires at 2 s.
			sequence.Insert(0, GetEndPositionTween(go.transform, 1.5f));
			sequence.Append(GetRemoveTween(go.transform, 10f, 0.5f));
			sequence.AppendCallback(() =>
			{
				Restore(go,imgSer,0);
			});
			sequence.Play();
		}
		
		protected override string GetAssetPath()
		{
			return "UI/Fight/Hurt/PetPassiveEffect.prefab";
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
			position = CameraManager.Ins.Camera.WorldToScreenPoint(position) -
			           new Vector3(Screen.width / 2, Screen.height / 2, 0);
			// Unlike the standard passive floater there is no horizontal jitter, only an upward
			// offset of 100 to 149.
			return new Vector3(position.x , position.y + UnityEngine.Random.Range(100, 150), 0);
		}

		protected override Tween GetEndPositionTween(Transform target, float duration)
		{
			// Moves straight up by 40 to 80 from where the floater currently sits.
			var endPosition = new Vector3(0, UnityEngine.Random.Range(40f, 80f), 0);
			var tween = target.DOLocalMove(endPosition + target.localPosition, duration).SetEase(Ease.OutBack);
			tween.SetRecyclable(true);
			return tween;
		}
	}
}

/*
 * Shows one attribute row: a name text on the row's own transform, a value text, a bracketed
 * offset text and a gain label faded through a CanvasGroup. SetData sets a settled value,
 * SetOffsetData fills the bracket, and SetAttrUp animates toward a new value. Reset and each new
 * SetAttrUp first snap any running animation to its target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponAttrItem
	{
		public Transform transform;
		private Text nameTxt;
		private Text valueTxt;
		private Text addTxt;
		private Text upTxt;
		private CanvasGroup canvasGroup;
		public int attr;
		/// <summary>
		/// value is the figure last settled on screen, and toValue is the running animation's
		/// target. toValue is copied into value when the animation completes or is interrupted.
		/// </summary>
		private BigInt value;
		private BigInt toValue;
		private Sequence attrAddSequence;

		public MagicWeaponAttrItem(Transform _transform)
		{
			transform = _transform;
			nameTxt = transform.GetComponent<Text>();
			valueTxt = transform.Find("attribute_value_txt").GetComponent<Text>();
			addTxt = transform.Find("attribute_value_txt/attribute_add_txt").GetComponent<Text>();
			upTxt = transform.Find("attribute_value_txt/attribute_up_txt").GetComponent<Text>();
			canvasGroup = upTxt.GetComponent<CanvasGroup>();

			// -1 means no attribute is assigned yet, and SetAttrUp returns early until SetData or
			// SetOffsetData assigns one.
			attr = -1;
			toValue = new BigInt(0);
			value = new BigInt(0);
		}

		public void SetActive(bool isActive)
		{
			GameObjectUtil.SetActive(transform, isActive);
		}

		public void SetParent(Transform parent)
		{
			transform.SetParent(parent);
		}

		public void Reset()
		{
			nameTxt.text = "";
			addTxt.text = "";
			upTxt.text = "";
			valueTxt.text = "";
			canvasGroup.alpha = 0;
			if (attrAddSequence != null)
			{
				value.Set(toValue);
				attrAddSequence.Kill();
				attrAddSequence = null;
			}
		}

		public void SetData(int attr, BigInt value1)
		{
			this.attr = attr;
			value.Set(value1);
			
			canvasGroup.alpha = 0;
			nameTxt.text = AttrUtils.GetAttrName(attr);
			valueTxt.text = $"+{AttrUtils.GetAttrValueStr(attr, value)}";
		}

		public void SetOffsetData(BigInt value1, int attr1 = -1)
		{
			if (value1 == 0)
			{
				addTxt.text = "";
				return;
			}

			if (attr1 >= 0)
			{
				attr = attr1;
			}

			// An empty name, as Reset leaves it, means the row shows only this offset, so the
			// bracket also carries the attribute name.
			if (string.IsNullOrEmpty(nameTxt.text))
			{
				addTxt.text = $"（+{AttrUtils.GetAttrName(attr)}+{AttrUtils.GetAttrValueStr(attr, value1)}）";
			}
			else
			{
				addTxt.text = $"（+{AttrUtils.GetAttrValueStr(attr, value1)}）";
			}
		}

		public void SetAttrUp(BigInt curValue, bool isShow)
		{
			if (attr == -1)
			{
				return;
			}

			if (!isShow)
			{
				return;
			}

			if (attrAddSequence != null)
			{
				value.Set(toValue);
				valueTxt.text = $"+{AttrUtils.GetAttrValueStr(attr, value)}";
				attrAddSequence.Kill();
				attrAddSequence = null;
			}

			toValue.Set(curValue);
			// Example: value 100 and curValue 150 give an offset of 50 for the gain label, while
			// the value text counts from 100 to 150.
			var offsetValue = toValue - value;
			if (offsetValue == 0)
			{
				return;
			}

			upTxt.text = $"+{AttrUtils.GetAttrValueStr(attr, offsetValue)}";
			RectTransform rect = upTxt.transform as RectTransform;
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -22);
			canvasGroup.alpha = 0;
			// AutoKill is off, so onComplete kills the sequence itself, and independent update
			// keeps it running when timeScale is 0. The label fades in by 0.2 s and holds until
			// 0.6 s. It then rises from y -22 to 0 while the value counts up and the label fades
			// out, ending at 0.9 s.
			attrAddSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
			attrAddSequence.Append(DOTween.To(() => { return canvasGroup.alpha; }, v => { canvasGroup.alpha = v; }, 1f,
				0.2f));
			attrAddSequence.AppendInterval(0.4f);
			attrAddSequence.Append(DOTween.To(() => { return rect.anchoredPosition; },
				v => { rect.anchoredPosition = v; }, new Vector2(rect.anchoredPosition.x, 0), 0.3f));
			attrAddSequence.Join(DOTween.To(() => { return value.ToLong(); }, v =>
			{
				valueTxt.text = $"+{AttrUtils.GetAttrValueStr(attr, v)}";
			}, toValue.ToLong(), 0.2f));
			attrAddSequence.Join(DOTween.To(() => { return canvasGroup.alpha; }, v => { canvasGroup.alpha = v; }, 0f,
				0.3f));
			attrAddSequence.onComplete = () =>
			{
				attrAddSequence.Kill();
				attrAddSequence = null;
				value.Set(toValue);
			};
		}
	}
}

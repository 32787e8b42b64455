/*
 * Shows one reward tile in a shop pack row: an icon, then either a formatted amount or a privilege
 * name, an optional buyIma badge, and a spinning light image. SetData fills the tile, widens it to
 * fit its content, and starts or resumes the spin tween. OnClear pauses that tween, so a pooled
 * tile stops animating while its owner is idle.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using SuperScrollView;

namespace HotUpdate.Play
{
	public class ShopPackCurrencyItem
	{
		private ShopPackCurrencyItemComponent component;
		private BaseView view;
        /// <summary>
        /// Built once by PlayAmin and kept with SetAutoKill(false), so later calls only resume it
        /// and OnClear can pause it; it stays null until the first SetData.
        /// </summary>
        private Tweener tweener;

        public ShopPackCurrencyItem(BaseView view, Transform transform)
        {
            this.view = view;
            component = new ShopPackCurrencyItemComponent(transform);
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
        }

        public void SetAsLastSibling()
        {
            component.mTransform.SetAsLastSibling();
        }

        public void OnClear()
        {
            this.tweener?.Pause();
        }

        /// <summary>
        /// The click handler is replaced on every call, so the tile always opens the popup for the
        /// latest itemId; a nonzero privilegeType ignores count and shows the privilege name
        /// instead.
        /// </summary>
        public void SetData(int itemId, long count, int privilegeType, string imaStr = "", bool isBuy = false)
        {
            component.mTransform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(itemId);
            };
            // An empty imaStr falls back to the item's own icon from BagData; otherwise imaStr
            // names a texture under the shop asset path.
            if (string.IsNullOrEmpty(imaStr))
            {
                view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(itemId).icon, component.currencyIcon);
            }
            else
            {
                view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + imaStr, component.currencyIcon);
            }
            if (privilegeType != 0)
            {
                component.nameTxt.text = UIConfigure.GetPrivilegeName(privilegeType);
                GameObjectUtil.SetActive(component.currencyCount, false);
                GameObjectUtil.SetActive(component.nameTxt, true);
            }
            else
            {
                component.currencyCount.text = BigInt.ToNumberStr(count);
                GameObjectUtil.SetActive(component.currencyCount, true);
                GameObjectUtil.SetActive(component.nameTxt, false);
            }
            GameObjectUtil.SetActive(component.buyIma, isBuy);

            Vector2 size = (component.mTransform as RectTransform).sizeDelta;
            float nameTxt = component.nameTxt.preferredWidth;
            float currencyIcon = component.currencyIcon.GetComponent<RectTransform>().rect.width;
            // Width is the largest of three values, e.g. a 150-wide icon and a 120-wide name give
            // 183; nameTxt is measured even when hidden, so its current text still counts.
            size.x = Mathf.Max(nameTxt, currencyIcon, 183);
            (component.mTransform as RectTransform).sizeDelta = size;
            PlayAmin();
        }

        private void PlayAmin()
		{
            if (tweener == null)
            {
                // Rotates the light from 0 to 360 degrees on z over 20 seconds, looping forever
                // with linear easing; the getter always returns zero, so the tween starts from 0.
                tweener = DOTween.To(() =>  new Vector3(0, 0, 0),  v => { component.lightIma.GetComponent<RectTransform>().eulerAngles = v;  },new Vector3(0, 0, 360), 20).SetAutoKill(false).SetLoops(-1).SetEase(Ease.Linear);
            }
            else
            {
                tweener.Play();
            }
        }
    }
}

/*
 * Wraps one hexagon tile's GameObject. The constructor activates it and caches the icon, the Color
 * overlay under the icon and the button, whose clicks are passed on through OnClickEvent. Callers
 * place the tile with Take, SetPosition and SetSiblingIndex, and dress it with LoadIcon and
 * SetColor. Restore blanks it and parks it under Container.HideLayer.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using HotUpdate.Asset;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HexagonItem
    {
        
        public RectTransform rectTransform;
        private Image icon;
        private Image colorIma;
        private S3Button button;

        public Action OnClickEvent { get; set; }
        public Transform Root => icon.transform;
        public HexagonItem(GameObject go)
        {
            rectTransform = go.GetComponent<RectTransform>();
            GameObjectUtil.SetActive(go, true);
            icon = go.transform.Find("Icon").GetComponent<Image>();
            colorIma = go.transform.Find("Icon/Color").GetComponent<Image>();
            button = go.transform.Find("Button").GetComponent<S3Button>();
            // The button always calls OnClick, so a handler set on OnClickEvent later, or cleared
            // by Restore, takes effect without rewiring the button.
            button.OnClickEvent = OnClick;
        }

        private void OnClick()
        {
           OnClickEvent?.Invoke();
        }

        public void Take(Transform parent)
        {
            // SetParent keeps the world position, so x and y stay in place. z is then copied from
            // the parent, and the scale, which the reparent adjusts, is reset to one.
            rectTransform.SetParent(parent);
            Vector3 position = rectTransform.position;
            position.z = parent.position.z;
            rectTransform.position = position;
            rectTransform.localScale = Vector3.one;
        }

        public void Restore()
        {
            GameObjectUtil.SetActive(colorIma, false);
            icon.sprite = UIStaticTemplate.EmptySprite;
            rectTransform.SetParent(Container.HideLayer);
            OnClickEvent = null;
        }

        public void Destroy()
        {
            UnityEngine.Object.Destroy(rectTransform.gameObject);
        }

        public void SetPosition(Vector2 position)
        {
            rectTransform.anchoredPosition = position;
        }

        public void LoadIcon(BaseView view, string image)
        {
            view.LoadTex2d($"{UIAssetDefine.AtLoadStronghold}{image}", icon);
        }
        public void SetColor(Color color)
        {
            // The overlay shows only for non-white colors: Color.white hides it, while Color.red
            // shows it tinted red.
            GameObjectUtil.SetActive(colorIma, color != Color.white);
            colorIma.color = color;
        }

        public void SetSiblingIndex(int index)
        {
            rectTransform.SetSiblingIndex(index);
        }
    }
}

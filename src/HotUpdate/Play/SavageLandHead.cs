/*
 * Shows a cost prompt above a unit: an item icon, an owned/needed count coloured by whether the
 * bag holds enough, and a check mark when it does. SetData stores the item id and needed amount.
 * OnInit reads them for the first count and icon, and later SetData calls refresh the count
 * directly. The head scales in from zero on init, and Hide scales it back to zero before calling
 * back. A bag-change event keeps the count current until Release unsubscribes it.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.Event;
using UnityEngine;
namespace HotUpdate.Play
{
    public class SavageLandHead : BaseHead
    {
        /// <summary>
        /// 展示数量
        /// </summary>
        private SuperTextMesh num_txt;

        private SpriteRenderer icon_img;
        private SpriteRenderer gou_ima;

        private int iconAssetId;
        /// <summary>
        /// 消耗物品ID
        /// </summary>
        private int costId;

        /// <summary>
        /// 需要数量
        /// </summary>
        private int costNum;

        /// <summary>
        /// True from the start of Hide until its tween completes.
        /// </summary>
        public bool Hiding { get; set; }

        public override void Release()
        {
            base.Release();
            ReleaseAsset();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
        }

        public void SetData(int costId, int costNum)
        {
            this.costId = costId;
            this.costNum = costNum;
            // Before init there is no text to update; OnInit reads the stored values instead.
            if (HeadRoot != null)
            {
                var containedNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId); 
                RefreshNum(containedNum, costNum);
            }
        }

        public void RefreshNum(int bagNum, int needNum)
        {
            // The check mark shows when the bag count is at least the need: 5 of 5 shows it, 3 of
            // 5 hides it and uses the other colour. Only the owned count is wrapped in the <c=...>
            // colour tag.
            string color = bagNum >= needNum ? "27b215" : "ef2e1a";
            num_txt.text = $"<c={color}>{bagNum}</c>/{needNum}";
            GameObjectUtil.SetActive(gou_ima, bagNum >= needNum);
        }

        public void Show()
        {
            // Grows from the zero scale set in OnInit to 1.5 over 0.3 seconds; SetAutoKill(false)
            // keeps the tween alive after it finishes.
            HeadRoot.transform.DOScale(1.5f, 0.3f).SetAutoKill(false).SetEase(Ease.OutBack);
        }

        public void Hide(System.Action cb)
        {
            Hiding = true;
            // Shrinks to zero over 0.3 seconds. Hiding is cleared and cb invoked only from the
            // tween's onComplete.
            var t = HeadRoot.transform.DOScale(0, 0.3f).SetEase(Ease.InBack);
            t.onComplete = () =>
            {
                Hiding = false;
                cb?.Invoke();
            };
            
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/SavageLandHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();

            // Starts at zero scale so Show can grow it in.
            HeadRoot.transform.localScale = Vector3.zero;

            icon_img = HeadRoot.transform.Find("cost_icon").GetComponent<SpriteRenderer>();
            num_txt = HeadRoot.transform.Find("num_txt").GetComponent<SuperTextMesh>();
            gou_ima = HeadRoot.transform.Find("gou_img").GetComponent<SpriteRenderer>();

            // Paired with RemoveEvent in Release.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            // Names the root after the unit's type and guid.
            HeadRoot.name = $"{unit.Unit.Type}_{unit.Unit.Guid}";

            var containedNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId);
            var image = ManagedSingleton<BagData>.Ins.GetItemBaseDB(costId).icon;
            RefreshNum(containedNum, costNum);
            RefreshIcon(image);
            Show();
        }

        /// <summary>
        /// Places the head 5.5 units above the binder, or above the body position when there is no
        /// binder. It copies the camera's rotation so it faces the view.
        /// </summary>
        protected override void DoValidatePosition()
        {
            Vector3 position;
            if (binder == null || binder.gameObject == null)
            {
                position = unit.Unit.Body.Position3D;
            }
            else
            {
                position = binder.position;
            }
            if (HeadRoot)
            {
                position.y += 5.5f;
                HeadRoot.transform.position = position;
                HeadRoot.transform.rotation = cameraTrans.rotation;
            }
        }

        void RefreshIcon(string ima)
        {
            // Frees any earlier icon handle before loading, so only the newest one is held.
            ReleaseAsset();
            iconAssetId = Singleton<AssetModule>.Ins.LoadAsync<Sprite>(UIAssetDefine.AtLoadItem + ima, (id, asset) =>
            {
                // The sprite is assigned even when null; the icon object is switched on only when
                // a sprite arrived.
                icon_img.sprite = asset;
                if (asset != null)
                {
                    GameObjectUtil.SetActive(icon_img, true);
                }
            });
        }

        private void OnBagItemChange(object data)
        {
            var containedNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(costId);
            RefreshNum(containedNum, costNum);
        }

        private void ReleaseAsset()
        {
            if (iconAssetId > 0)
            {
                Singleton<AssetModule>.Ins.Release(iconAssetId);
                iconAssetId = 0;
            }
        }
    }
}

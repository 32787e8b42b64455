/*
 * Chest head bar that pops in and out with DOTween: OnInit names the root after the unit type and
 * guid, starts it at zero scale and grows it to 1.5, while Hide shrinks it to zero. It sits 5
 * units above the binder or body and faces the camera, with no distance-based scaling.
 */
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ChestHead : BaseHead
    {
        public bool Hiding { get; set; }

        public override void Release()
        {
            base.Release();
        }

        public void Show()
        {
            if (HeadRoot == null)
                return;
            HeadRoot.transform.DOScale(1.5f, 0.3f).SetAutoKill(false).SetEase(Ease.OutBack);
        }

        public void Hide(System.Action cb)
        {
            if (HeadRoot == null)
                return;
            Hiding = true;
            // Hiding stays true until the 0.3 second shrink completes and the callback runs. When
            // HeadRoot is null the callback is never invoked.
            HeadRoot.transform.DOScale(0, 0.3f).SetEase(Ease.InBack).onComplete = () =>
            {
                Hiding = false;
                cb?.Invoke();
            };
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/ChestHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            HeadRoot.transform.localScale = Vector3.zero;
            HeadRoot.name = $"{unit.Unit.Type}_{unit.Unit.Guid}";
            Show();
        }

        protected override void DoValidatePosition()
        {
            Vector3 position;
            if (binder == null || binder.gameObject == null)
                position = unit.Unit.Body.Position3D;
            else
                position = binder.position;
            if (HeadRoot)
            {
                position.y += 5;
                HeadRoot.transform.position = position;
                HeadRoot.transform.rotation = cameraTrans.rotation;
            }
        }
    }
}

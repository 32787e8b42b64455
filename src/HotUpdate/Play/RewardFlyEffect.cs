/*
 * Moves one reward icon along a path on a UI canvas toward a target registered with
 * RewardFlyEffectMgr, which creates, pools and reuses these components. Init caches the
 * RectTransform and Image and starts an attached effect; it must run before Set and DoFly. Set
 * reparents and sizes the icon and assigns its sprite, calling back once the sprite is ready. The
 * manager starts DoFly from that callback. Clear stops the tween and releases any pending sprite
 * load before the object is reused.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RewardFlyEffect : MonoBehaviour
    {
        public FlyTargetType curFlyTargetType;

        /// <summary>
        /// Built with SetAutoKill(false), so it lives until KillTween.
        /// </summary>
        private Tween tween;

        private RectTransform rectTransform;
        private Image img;
        private Effect effect;
        /// <summary>
        /// Handle of the async sprite load; -1 when nothing is loaded.
        /// </summary>
        private int spriteSerId = -1;
        private void OnDestroy()
        {
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }

        public void Init()
        {
            rectTransform = GetComponent<RectTransform>();
            img = GetComponent<Image>();
            effect = EffectUtils.PlayEffecting(2100005, transform, transform.position);
        }

        /// <summary>
        /// 设置飞行初始一些属性
        /// </summary>
        /// <param name="size"></param>
        /// <param name="targetType"></param>
        /// <param name="finish">设置完成回调</param>
        /// <param name="itemId"></param>
        public void Set(FlyTargetType targetType, Vector2 size, Transform parent, int itemId = -1, System.Action finish = null)
        {
            curFlyTargetType = targetType;

            // A zero size keeps the current sizeDelta.
            if (size != default(Vector2))
                rectTransform.sizeDelta = size;

            // The icon and its effect take the parent's layer so the parent's camera renders them.
            gameObject.layer = parent.gameObject.layer;
            effect.SetLayer(parent.gameObject.layer);
            transform.SetParent(parent);
            transform.SetAsLastSibling();
            transform.localScale = Vector3.one;

            Sprite sprite = RewardFlyEffectMgr.Ins.GetSprite(itemId);

            // With no cached sprite and a positive item id, the icon loads asynchronously and
            // finish runs only in the load callback; otherwise the cached sprite, possibly null,
            // is used at once.
            if (sprite == null && itemId > 0)
                spriteSerId=HotUpdate.Asset.AssetModule.Ins.LoadAsync<Sprite>(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon, (int id, Sprite sp) => 
                {
                    img.sprite =sp;
                    finish?.Invoke();
                });
            else
            {
                img.sprite = sprite;
                finish?.Invoke();
            }
                
        }

        public void DoFly(Vector3 startPos, Vector3 transPoint, System.Action<RewardFlyEffect> finish)
        {
            KillTween();
            img.color = Color.white;

            Vector3 endPoint = RewardFlyEffectMgr.Ins.GetTransform(curFlyTargetType);
            // All points share the target's z, so the flight stays in one plane.
            startPos.z = endPoint.z;
            transPoint.z = endPoint.z;
            transform.position = startPos;
            GameObjectUtil.SetActive(this.gameObject, true);

            // beginPoint lies 0.2 past transPoint, away from the start; controlPointTwo lies 0.2
            // from beginPoint toward the end. BezierUtil turns these three points into 20 curve
            // points between the straight start segment and the final endPoint.
            Vector3 dirOne = (transPoint - startPos).normalized;
            Vector3 beginPoint = transPoint + dirOne * 0.2f;
            Vector3 dirThree = (endPoint - beginPoint).normalized;
            Vector3 controlPointTwo = beginPoint + dirThree * 0.2f;
            Vector3[] cons = BezierUtil.GetPathPoints(transPoint, controlPointTwo, beginPoint, 20);

            List<Vector3> pathNodes = new List<Vector3>(cons.Length + 3)
            {
                startPos,
                transPoint
            };
            pathNodes.AddRange(cons);
            pathNodes.Add(endPoint);

            // The path is linear over animTime with the custom reward curve; on completion the
            // effect passes itself to finish.
            tween = transform.DOPath(pathNodes.ToArray(), RewardFlyEffectMgr.Ins.animTime, PathType.Linear, PathMode.Full3D, 10).SetAutoKill(false).SetEase(AnimationCurveUtil.CustomAnimationCurve.rewardFlyCurve).OnComplete(() =>
            {
                finish?.Invoke(this);
            });
        }

        public void Clear()
        {
            KillTween();
            if (spriteSerId != -1) 
            { 
                HotUpdate.Asset.AssetModule.Ins.Release(spriteSerId);
                spriteSerId = -1;
            }
        }

        private void KillTween()
        {
            if (tween != null)
            {
                // Kill(false) does not fire OnComplete, so an interrupted flight never calls
                // finish.
                tween.Kill(false);
                tween = null;
            }
        }
    }
}

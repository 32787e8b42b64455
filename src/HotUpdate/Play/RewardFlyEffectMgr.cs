/*
 * Launches reward icons that fly to targets registered per FlyTargetType. It pools RewardFlyEffect
 * objects and keeps at most 15 active. PlayEffect resolves the target type from the argument or
 * the item's config and picks a random turning point near the start. It takes a pooled effect, or
 * recycles the oldest active one when the list is full, and starts the flight once the sprite is
 * set. OnFlyFinish returns the effect to the pool and raises onFlyEffectFinish with its target
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{

    public class RewardFlyEffectMgr : Singleton<RewardFlyEffectMgr>
    {
        /// <summary>
        /// Maximum size of both the pool and the active list.
        /// </summary>
        private const int MAX_COUNT = 15;

        public float animTime = 1f;
        public Vector2 iconSize = new Vector2(25, 25);

        public System.Action<FlyTargetType> onFlyEffectFinish;

        readonly Dictionary<FlyTargetType, Transform> transDict;
        /// <summary>
        /// Filled asynchronously by SetSprite, so early lookups can miss.
        /// </summary>
        Dictionary<int, Sprite> spriteDict;

        readonly ObjectPool<RewardFlyEffect> pool;
        readonly List<RewardFlyEffect> rewardFlyEffects;

        /// <summary>
        /// Checked only in PlayEffectFor3dObject.
        /// </summary>
        public bool isNotFlyEffect;//是否不要飞行特效

        /// <summary>
        /// Upper bound on icons per PlayEffect call.
        /// </summary>
        const int MAX_NUM = 1;//动画最大数量

        public RewardFlyEffectMgr()
        {
            transDict = new Dictionary<FlyTargetType, Transform>();
            pool = new ObjectPool<RewardFlyEffect>(CreateEffect, 0, MAX_COUNT, DestoryEffect, null, RestoreEffect);
            rewardFlyEffects = new List<RewardFlyEffect>();
            SetSprite();
        }
        /// <summary>
        /// Returns null when the id was not preloaded or its load has not finished.
        /// </summary>
        public Sprite GetSprite(int id)
        {
            if (spriteDict.ContainsKey(id))
                return spriteDict[id];
            return null;
        }

        public Vector3 ScreenToWorldPoint(Vector2 screenPoint)
        {
            return UIController.Ins.UiCamera.ScreenToWorldPoint(screenPoint);
        }

        public void SetTransform(FlyTargetType type, Transform trans)
        {
            if (transDict.ContainsKey(type))
            {
                transDict[type] = trans;
            }
            else
            {
                transDict.Add(type, trans);
            }
        }

        public void RemoveTransform(FlyTargetType type)
        {
            transDict.Remove(type);
        }

        /// <summary>
        /// For an unregistered type this logs an error and returns negativeInfinity.
        /// </summary>
        public Vector3 GetTransform(FlyTargetType targetType)
        {
            if (transDict.ContainsKey(targetType))
                return transDict[targetType].position;
            else
            {
                LogUtil.LogError($"还没设置FlyTargetType = {targetType} 的Transfrom");
                return Vector3.negativeInfinity;
            }
        }

        /// <summary>
        /// Converts a world point to the screen through the main camera, then back into UI-camera
        /// world space.
        /// </summary>
        public void PlayEffectFor3dObject(int id, Vector3 from, Vector2 size = default, int effectNum = 1,
            Transform parent = default, FlyTargetType flyType = FlyTargetType.None)
        {
            if (isNotFlyEffect) return;//屏蔽奖励飞行效果
            Vector3 p = CameraManager.Ins.Camera.WorldToScreenPoint(from);
            PlayEffect(id, ScreenToWorldPoint(p), size, effectNum, parent, flyType);
        }

        /// <summary>
        /// 播放飞行特效
        /// </summary>
        /// <param name="id"></param>要飞行的物品
        /// <param name="from"></param>起始地点
        /// <param name="size"></param>物品飞行时显示的大小
        /// <param name="effectNum"></param>数量
        /// <param name="parent"></param>父类
        /// <param name="flyType"></param>对应的飞行目标类型
        public void PlayEffect(int id, Vector3 from, Vector2 size = default, int effectNum = 1,
            Transform parent = default, FlyTargetType flyType = FlyTargetType.None)
        {
            ItemBaseDB itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(id);

            if (itemBase == null) return;

            FlyTargetType targetType;

            // None means the item's configured target type is used.
            if (flyType == FlyTargetType.None)//默认是类型是0
                targetType = (FlyTargetType)itemBase.flyTargetType;
            else
                targetType = flyType;

            // Types at or below None do not fly.
            if (targetType <= FlyTargetType.None) return;

            if (parent == null)
                parent = Container.GetCanvas(UIRootType.UI);

            if (size == default(Vector2))
                size = iconSize;

            // Clamped to MAX_NUM; for example, effectNum 5 plays 1 icon.
            int num = effectNum < MAX_NUM ? effectNum : MAX_NUM;//最大数量 Min

            for (int i = 0; i < num; i++)
            {
                // Turning point at a random angle and a random distance of 0.5 to 1 from the
                // start, with z 0.
                float angle = Random.Range(0f, Mathf.PI * 2);
                float r1 = Random.Range(0.5f, 1f);
                float x = from.x + r1 * Mathf.Cos(angle);
                float y = from.y + r1 * Mathf.Sin(angle);

                RewardFlyEffect effect;

                // When the active list is full, the oldest effect is cleared and reused instead of
                // taking one from the pool.
                if (rewardFlyEffects.Count >= MAX_COUNT)
                {
                    effect = rewardFlyEffects[0];
                    effect.Clear();
                    rewardFlyEffects.Remove(effect);
                }
                else
                {
                    effect = pool.Take();
                }

                // DoFly starts only after Set has assigned the sprite.
                effect.Set(targetType, size, parent, itemBase.id, () =>
                {
                    effect.DoFly(from, new Vector3(x, y, 0), OnFlyFinish);
                });

                rewardFlyEffects.Add(effect);
            }
        }

        /// <summary>
        /// Preloads icons for item ids 0, 1 and 2; index is copied per loop so each callback stores
        /// its own key.
        /// </summary>
        void SetSprite()
        {
            spriteDict = new Dictionary<int, Sprite>();

            for (int i = 0; i < 3; i++)
            {
                int index = i;
                string name = ManagedSingleton<BagData>.Ins.GetItemBaseDB(index).icon;

                HotUpdate.Asset.AssetModule.Ins.LoadAsync<Sprite>(UIAssetDefine.AtLoadItem + name, (int id, Sprite sprite) =>
                {
                    spriteDict.Add(index, sprite);
                });
            }
        }

        #region 管理RewardFlyEffect脚本对象

        /// <summary>
        /// Creates an inactive GameObject with a CanvasRenderer and an Image that ignores raycasts,
        /// and calls Init on it.
        /// </summary>
        RewardFlyEffect CreateEffect()
        {
            GameObject go = new GameObject("RewardFlyEffect");
            GameObjectUtil.SetActive(go, false);
            go.AddComponent<CanvasRenderer>();
            go.AddComponent<Image>().raycastTarget = false;
            RewardFlyEffect effect = go.AddComponent<RewardFlyEffect>();
            effect.Init();

            return effect;
        }

        void DestoryEffect(RewardFlyEffect effect)
        {
            rewardFlyEffects.Remove(effect);
            effect.Clear();

            GameObject.Destroy(effect.gameObject);
        }

        /// <summary>
        /// Called when an effect returns to the pool: removes it from the active list, clears it
        /// and parks it under HideLayer.
        /// </summary>
        void RestoreEffect(RewardFlyEffect effect)
        {
            rewardFlyEffects.Remove(effect);
            effect.Clear();

            effect.transform.SetParent(Container.HideLayer);
        }
        #endregion
        private void OnFlyFinish(RewardFlyEffect effect)
        {
            pool?.Restore(effect);
            onFlyEffectFinish?.Invoke(effect.curFlyTargetType);
        }
    }
}

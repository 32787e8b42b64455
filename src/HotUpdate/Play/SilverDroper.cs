/*
 * Scatters a monster's dropped silver as several flying effects and credits each pile through
 * DropRequester when its effect object is destroyed. Piles that cannot be shown are credited at
 * once instead. effects tracks live effects by id, and silvers holds each effect's amount until it
 * is credited.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SilverDroper: Singleton<SilverDroper>
    {
        private readonly Dictionary<int, Effect> effects = new Dictionary<int, Effect>();

        private readonly Dictionary<int, int> silvers = new Dictionary<int, int>();
        
        public void Clear()
        {
            if (effects.Count == 0)
                return;

            // Callbacks are cleared before each Release so the handlers do not run inside this
            // loop, where OnStopped would remove from effects while it is being enumerated.
            foreach (KeyValuePair<int, Effect> pair in effects)
            {
                pair.Value.OnStopped = null;
                pair.Value.OnDestroyObjectFunc = null;
                pair.Value.Release();
            }
            effects.Clear();
            silvers.Clear();
        }
		
		public void Drop(int droper, int silver, bool dead)
		{
			MonsterData monsterData = Singleton<UnitManager>.Ins.GetUnit(droper, UnitType.Monster) as MonsterData;
			if (monsterData != null && monsterData.Unit != null)
			{
				// The first two entries give the minimum and maximum pile counts; a dead monster
				// uses the second array.
				int[] piles = monsterData.Db.PilesArray;
				if (dead)
				{
					piles = monsterData.Db.PilesPercentArray;
				}
				if (piles.Length < 2)
				{
					LogUtil.LogError($"掉落银两的分堆数据配置错误，min=max。怪物模板：{monsterData.Db.id}");
					return;
				}
				Drop(monsterData.Unit, silver, piles[0], piles[1]);
			}
		}

        public void Drop(UnitBase unit, int silver, int minPiles, int maxPiles)
        {
			// While the body is still loading, the whole amount is credited at once.
			if (!unit.Body.IsLoaded)
			{
				BaseRequester<DropRequester>.Ins.SilverPick(silver);
				return;
			}
            // The other fallbacks also credit the whole amount at once: no effect asset under id
            // 1000, or no BP_HEAD binder to launch from.
            EffectDB effectDB = DB.Get<EffectDB>(1000);
            if (effectDB == null || string.IsNullOrEmpty(effectDB.asset))
            {
                BaseRequester<DropRequester>.Ins.SilverPick(silver);
                return;
            }
            Transform start = unit.Body.Trans.GetTransformBinder("BP_HEAD");
            if (!start)
            {
                BaseRequester<DropRequester>.Ins.SilverPick(silver);
                return;
            }
            Vector3 center = unit.Body.Position3D;
            if (unit.State.HasEffective(StateType.BEAT_BACK))
            {
                center = MapTools.ToPosition3D(new Vector2(center.x, center.z));
            }
            // The integer Random.Range excludes its upper bound, so min 2 and max 5 give 2, 3 or 4
            // piles.
            int[] parts = RandomDivInt(silver, Random.Range(minPiles, maxPiles));
            for (int i = 0; i < parts.Length; i++)
            {
                Vector3 normalized = Quaternion.Euler(0, Random.Range(0, 359), 0) * Vector3.forward;
                normalized = center + normalized * Random.Range(2f, 3.5f);
                Droping(effectDB.asset, start.position, normalized, parts[i]);
            }
        }

        /// <summary>
        /// Splits number into div parts that add up to number, each drawn part at least one above
        /// the previous one. reserved starts as 0 + 1 + … + (div - 1); if number does not exceed
        /// it, one part holds everything. For example, 20 into 3 with draws 2 and 5 gives parts 2,
        /// 5 and 13.
        /// </summary>
        private int[] RandomDivInt(int number, int div)
        {
            int reserved = (div - 1) * div / 2;
            if (number <= reserved)
                return new[] {number};

            int remain = div;
            int minInclusive = 0;
            List<int> list = new List<int>();
            for (int i = 0; i < div - 1; i++)
            {
                int maxExclusive = (number - reserved) / (div - i);
                int part = Random.Range(minInclusive, maxExclusive);
                minInclusive = part + 1;
                int step = remain - 1;
                remain = step;
                reserved -= step;
                number -= part;
                list.Add(part);
            }
            list.Add(number);
            return list.ToArray();
        }
        
        private void Droping(string url, Vector3 start, Vector3 end, int silver)
        {
            var effect = Singleton<EffectModule>.Ins.Take();
            effect.Reuse = 60;
            effect.Position = start;
            effect.Parent = Container.EffectRoot;
            effect.Rotation = Quaternion.Euler(0, Random.Range(0f, 180f), 0);
            effect.OnInited = e =>
            {
                // Flight time is a quarter of the distance, kept between 0.4 and 0.8 s: 2 units
                // take 0.5 s and 6 units take 0.8 s. The path arcs through a point 2.5 above the
                // midpoint.
                float duration = Mathf.Clamp(Vector3.Distance(effect.Position, end) / 4, 0.4f, 0.8f);
                Vector3 mid = (effect.Position + end) / 2;
                mid.y += 2.5f;
                Vector3[] pathWayPoints = BezierUtil.GetBeizerList(effect.Position, mid, end, 20);
                effect.EffTrans.DOPath(pathWayPoints, duration, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InQuad);
            };
            if (effect.Play(url, 3,null))
            {
                effects.Add(effect.Id, effect);
                silvers.Add(effect.Id,silver);
                effect.OnStopped = OnStopped;
                effect.OnDestroyObjectFunc = OnDestroyObjectFunc;
            }
            else
            {
                // If the effect does not start, the pile is credited now and the pooled effect is
                // handed back.
                BaseRequester<DropRequester>.Ins.SilverPick(silver);
                effect.Release();
            }
        }

        private bool OnDestroyObjectFunc(Effect effect)
        {
            if (effect.EffTrans)
            {
                DropItemPickEffectUtil.Start(effect.EffTrans.position);
            }
            // The amount is removed after crediting, so each pile is credited at most once.
            if (silvers.TryGetValue(effect.Id, out int silver))
            {
                BaseRequester<DropRequester>.Ins.SilverPick(silver);
                silvers.Remove(effect.Id);
            }
            return true;
        }

        private void OnStopped(Effect effect)
        {
            // Stopping only untracks the effect; its silver stays in silvers until the destroy
            // callback credits it.
            effects.Remove(effect.Id);
        }

    }
}

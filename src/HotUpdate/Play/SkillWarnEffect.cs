/*
 * Shows ground warnings for skills, shaped as a circle, rectangle, sector or custom effect, using
 * pooled instances. Take hands out an instance, and a Show method fills one or two Effect slots
 * from EffectModule. Each effect's OnStopped callback empties its slot. Once AutoRelease is set
 * and both slots are empty, Release returns the instance to the pool. Sector warnings load their
 * prefab asynchronously and cache it statically per friendly or hostile side. The objects they
 * instantiate are pooled by size and angle when their effect is destroyed, and Clear drops every
 * static cache. SkillWarnEffectUtil turns a spell's area string into one of these shapes.
 */
using System;
using System.Collections.Generic;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary> 技能预警显示效果 </summary>
    public class SkillWarnEffect
    {
        private static readonly ObjectPool<SkillWarnEffect> pool = new(() => new SkillWarnEffect(), 0, 30);
        /// <summary>
        /// Per-side pools of built sector objects, keyed by sectorKey, which encodes the rounded
        /// size and the angle.
        /// </summary>
        private static readonly Dictionary<int, ObjectPool<Transform>> sectorTrans = new();
        private static readonly Dictionary<int, ObjectPool<Transform>> fsectorTrans = new();
        private Effect effect1;
        private Effect effect2;
        private bool autoRelease;
        private int sectorKey;
        private bool isFriendly;
        /// <summary>
        /// Load handle from AssetModule.LoadAsync; -1 means no load was started.
        /// </summary>
        private int assetSer = -1;
        /// <summary>
        /// True while this instance still owns assetSer. It turns false once the loaded asset has
        /// been handed to the static cache, so Release does not free a shared asset.
        /// </summary>
        private bool serEffective;
        /// <summary>
        /// Bumped on every Release. A pending load callback compares it with the value it captured,
        /// to tell whether this instance was released, and possibly reused, in the meantime.
        /// </summary>
        private int releaseCount;
        
        private const float CIRCLE = 4f;
        private const float RECTANG = 2f;
        
        private static GameObject sectorAsset;
        private static GameObject fsectorAsset;
        private static int sectorSer = -1;
        private static int fsectorSer = -1;
        private static float sectorDuration;
        private static float fsectorDuration;
        
        public bool AutoRelease
        {
            get => autoRelease;
            set
            {
                // A released instance sits in the pool, so setting the flag on it has no effect.
                if (Released)
                {
                    return;
                }

                if (autoRelease != value)
                {
                    autoRelease = value;
                    // Turning the flag on after both effects have already stopped releases the
                    // instance right away.
                    if (value && CanRelease)
                    {
                        Release();
                    }
                }
            }
        }

        public bool Released { get; private set; }
        
        private bool CanRelease => effect1 == null && effect2 == null;

        public void ShowCircleWarn(Vector3 position, float size, float duration, bool friendly)
        {
            EffectDB db1 = DB.Get<EffectDB>(friendly ? 1000309 : 1000307);
            EffectDB db2 = DB.Get<EffectDB>(friendly ? 1000310 : 1000308);
            // A missing table entry releases the instance at once. Callers detect this through
            // Released.
            if (db1 == null || db2 == null)
            {
                Release();
                return;
            }
            // Lifts the warning 0.1 units above the given point.
            position.y += 0.1f;
            effect1 = EffectModule.Ins.Take();
            effect1.Reuse = friendly ? 2 : 5;
            effect1.Parent = Container.EffectRoot;
            effect1.OnStopped = OnStopped;
            effect1.Position = position;
            // Example: a size of 8 gives a scale of 8 / 4 = 2.
            effect1.SetScale(size / CIRCLE);
            effect1.Play(db1.asset, duration);
            effect2 = EffectModule.Ins.Take();
            effect2.Reuse = friendly ? 2 : 5;
            effect2.Parent = Container.EffectRoot;
            effect2.OnStopped = OnStopped;
            effect2.Position = position;
            effect2.SetScale(size / CIRCLE);
            // Stretches the second effect to fill the warning time. An authored duration of 1 s
            // with a 2 s warning gives speed 0.5.
            effect2.SetSpeed(db2.duration/duration);
            effect2.Play(db2.asset, duration);
        }

        public void ShowRectangleWarn(Vector3 position, float width, float height, Vector3 forward, float duration, bool friendly)
        {
            EffectDB db1 = DB.Get<EffectDB>(friendly ? 1000303 : 1000305);
            EffectDB db2 = DB.Get<EffectDB>(friendly ? 1000304 : 1000306);
            if (db1 == null || db2 == null)
            {
                Release();
                return;
            }
            // Height maps to the X axis and width to the Z axis. Width 4 and height 6 give a scale
            // of (3, 1, 2).
            Vector3 size = new(height / RECTANG, 1, width / RECTANG);
            position.y += 0.1f;
            effect1 = EffectModule.Ins.Take();
            effect1.Reuse = friendly ? 2 : 5;
            effect1.Parent = Container.EffectRoot;
            effect1.OnStopped = OnStopped;
            effect1.Position = position;
            effect1.SetScale(size);
            effect1.Rotation = Quaternion.LookRotation(forward, Vector3.up);
            effect1.Play(db1.asset, duration);
            effect2 = EffectModule.Ins.Take();
            effect2.Reuse = friendly ? 2 : 5;
            effect2.Parent = Container.EffectRoot;
            effect2.OnStopped = OnStopped;
            effect2.Position = position;
            effect2.SetScale(size);
            effect2.SetSpeed(db2.duration/duration);
            effect2.Rotation = Quaternion.LookRotation(forward, Vector3.up);
            effect2.Play(db2.asset, duration);
        }

        public void ShowCustomWarn(int effectId, Vector3 position, Vector3 forward, float duration)
        {
            EffectDB db = DB.Get<EffectDB>(effectId);
            if (db == null)
            {
                Release();
                return;
            }
            effect1 = EffectModule.Ins.Take();
            effect1.Parent = Container.EffectRoot;
            effect1.OnStopped = OnStopped;
            effect1.Position = position;
            // A zero forward vector leaves the effect's rotation unchanged.
            if (forward != Vector3.zero)
            {
                effect1.Rotation = Quaternion.LookRotation(forward, Vector3.up);
            }
            effect1.Play(db.asset, duration);
        }

        public void ShowSectorWarn(Vector3 position, Vector3 forward, float size, int angle, float duration, bool friendly)
        {
            isFriendly = friendly;
            // The prefab is loaded only while this side's static cache is empty. Once cached, the
            // warning is shown synchronously.
            if (!(friendly ? fsectorAsset : sectorAsset))
            {
                EffectDB db = DB.Get<EffectDB>(friendly ? 1000302 : 1000301);
                if (db == null)
                {
                    Release();
                    return;
                }

                if (friendly)
                {
                    fsectorDuration = db.duration;
                }
                else
                {
                    sectorDuration = db.duration;
                }

                string assetPath = db.asset;
                // Normalises the path. "X" becomes "Effect/Prefab/X.prefab", and a path that
                // already has the prefix and suffix is left unchanged.
                if (!assetPath.StartsWith("Effect/Prefab/"))
                {
                    assetPath = "Effect/Prefab/" + assetPath;
                }
                if (!assetPath.EndsWith(".prefab"))
                {
                    assetPath += ".prefab";
                }

                serEffective = true;
                int loadVersion = releaseCount;
                assetSer = AssetModule.Ins.LoadAsync<GameObject>(assetPath, (ser, asset) =>
                {
                    if (!asset || loadVersion != releaseCount)
                    {
                        return;
                    }

                    // The first load to arrive for a side fills the static cache and gives up
                    // ownership of its handle. If another instance filled the cache first, this
                    // instance keeps its own handle and frees it on release.
                    if (isFriendly)
                    {
                        if (fsectorSer == -1)
                        {
                            fsectorSer = ser;
                            fsectorAsset = asset;
                            serEffective = false;
                        }
                    }
                    else
                    {
                        if (sectorSer == -1)
                        {
                            sectorSer = ser;
                            sectorAsset = asset;
                            serEffective = false;
                        }
                    }

                    // This runs later; a callback arriving after this instance was released returns
                    // early above.
                    DoShowSectorWarn(position, forward, size, angle, duration);
                });
            }
            else
            {
                DoShowSectorWarn(position, forward, size, angle, duration);
            }
        }
        
        public void Release()
        {
            // Release can be called more than once; only the first call has any effect.
            if (Released)
            {
                return;
            }
            Released = true;
            releaseCount++;
            if (effect1 != null)
            {
                effect1.Release();
                effect1 = null;
            }
            if (effect2 != null)
            {
                effect2.Release();
                effect2 = null;
            }

            if (assetSer != -1)
            {
                if (serEffective)
                {
                    AssetModule.Ins.Release(assetSer, false);
                }
                assetSer = -1;
                serEffective = false;
            }

            // Resets the per-use state so the instance comes out of the pool clean.
            autoRelease = false;
            sectorKey = 0;
            pool.Restore(this);
        }
        
        /// <summary> 显示扇形技能警告 </summary>
        private void DoShowSectorWarn(Vector3 position, Vector3 forward, float size, int angle, float duration)
        {
            // Rounds size to tenths and adds the angle in the high digits. Size 3.14 with angle 60
            // gives 31 + 600000000 = 600000031, and the mesh uses size 3.1.
            sectorKey = Mathf.RoundToInt(size * 10);
            size = sectorKey * 0.1f;
            sectorKey += angle * 10000000;
            position.y += 0.1f;
            effect1 = EffectModule.Ins.Take();
            effect1.Parent = Container.EffectRoot;
            // When the effect destroys its object, OnSectorDestroy returns it to the pool for this
            // key.
            effect1.OnDestroyObjectFunc = OnSectorDestroy;
            effect1.OnStopped = OnStopped;
            effect1.Position = position;
            effect1.Rotation = Quaternion.LookRotation(forward, Vector3.up);
            // Scales playback so the cached authored duration fills the warning time, as for the
            // circle's second effect.
            effect1.SetSpeed((isFriendly ? fsectorDuration : sectorDuration) / duration);
            GameObject go = null;
            Transform trans = null;
            Dictionary<int, ObjectPool<Transform>> dic = isFriendly ? fsectorTrans : sectorTrans;
            if (dic.TryGetValue(sectorKey, out ObjectPool<Transform> tf))
            {
                trans = tf.Take();
                if (trans)
                {
                    go = trans.gameObject;
                    CaveatEffectTriangleMesh mesh = trans.GetComponentInChildren<CaveatEffectTriangleMesh>();
                    if (mesh)
                    {
                        // A reused object keeps the shape it was built with, so the mesh is
                        // replayed without a size or angle.
                        mesh.Play();
                    }
                }
            }
            // Instantiates a new object when no pooled transform was available for this key.
            if (!go)
            {
                go = UnityEngine.Object.Instantiate(isFriendly ? fsectorAsset : sectorAsset);
                CaveatEffectTriangleMesh mesh = go.GetComponentInChildren<CaveatEffectTriangleMesh>();
                if (mesh)
                {
                    mesh.Play(size, angle);
                }
            }
            effect1.Play(go, duration);
        }

        private void OnStopped(Effect effect)
        {
            if (Released)
            {
                return;
            }
            // A stopped effect that is not effect1 is treated as effect2.
            if (effect == effect1)
            {
                effect1 = null;
            }
            else
            {
                effect2 = null;
            }
            if (autoRelease && CanRelease)
            {
                Release();
            }
        }

        private bool OnSectorDestroy(Effect effect)
        {
            // Pools the transform under the current sectorKey and returns false. Returns true only
            // when the effect has no transform.
            if (effect.EffTrans)
            {
                var dic = isFriendly ? fsectorTrans : sectorTrans;
                if (!dic.TryGetValue(sectorKey, out var pool))
                {
                    // The factory returns null, which DoShowSectorWarn's null check treats as a
                    // miss.
                    pool = new ObjectPool<Transform>(() => null, 0, 2);
                    dic.Add(sectorKey, pool);
                }

                pool.Restore(effect.EffTrans);
                return false;
            }

            return true;
        }

        /// <summary> 获取实例 </summary>
        public static SkillWarnEffect Take()
        {
            SkillWarnEffect swe = pool.Take();
            // Pooled instances come back marked as released, so the flag is reset before use.
            swe.Released = false;
            return swe;
        }

        public static void Clear()
        {
            pool.Clear();
            foreach (var keyValue in sectorTrans)
            {
                keyValue.Value.Clear();
            }
            sectorTrans.Clear();
            foreach (var keyValue in fsectorTrans)
            {
                keyValue.Value.Clear();
            }
            fsectorTrans.Clear();
            if (sectorSer > 0)
            {
                AssetModule.Ins.Release(sectorSer, false);
                sectorSer = -1;
            }
            if (fsectorSer > 0)
            {
                AssetModule.Ins.Release(fsectorSer, false);
                fsectorSer = -1;
            }
            // Clearing the cached assets means the next sector warning loads its prefab again.
            sectorAsset = null;
            fsectorAsset = null;
        }
    }

    public static class SkillWarnEffectUtil
    {
        /// <summary> 显示技能警告 </summary>
        public static SkillWarnEffect ShowSkillWarnEffect(UnitBase unit, SpellBaseDB spell, Vector3 forward, Vector3 position)
        {
            // Returns nothing when warnings are off, the warn time is not positive, the area is
            // empty, or the caster is off camera. A null unit passes the camera check.
            if (spell == null || !spell.warn || spell.warnTime <= 0 || 
                unit != null && !unit.InCamera || string.IsNullOrEmpty(spell.area))
            {
                return null;
            }
            bool friendly = unit != null && GlobalModule.SelfData.IsFriendly(unit.Data);
            string[] arr;
            int areaType;
            SkillWarnEffect effect = null;
            // Fast-through spells take their area text and type from their final-area fields.
            if (spell.Type == SpellType.FastThrough)
            {
                ThroughSpellDB db = spell as ThroughSpellDB;
                // The area string is made of "="-separated integers; each length is divided by 50
                // to get world units.
                arr = db.Final_area.Split('=');
                areaType = db.Final_areaType;
            }
            else
            {
                arr = spell.area.Split('=');
                areaType = spell.areaType;
            }
            // Circle. "200=100" gives a size of 4, shifted 2 units along the caster's forward
            // direction. Fast-coordinate spells are centred on the caster.
            if (areaType == 1)
            {
                if (spell.Type == SpellType.FastCoord)
                {
                    if (unit == null)
                    {
                        return null;
                    }
                    position = unit.Body.Position3D;
                }
                // The forward offset is applied only when a caster exists.
                if (arr.Length > 1 && unit != null)
                {
                    position += (int.Parse(arr[1]) / 50f) * unit.Body.Forward3D;
                }
                effect = SkillWarnEffect.Take();
                if (spell.warnEffectId > 0)
                {
                    effect.ShowCustomWarn(spell.warnEffectId, position, Vector3.zero, spell.warnTime);
                }
                else
                {
                    effect.ShowCircleWarn(position, int.Parse(arr[0]) / 50f, spell.warnTime, friendly);
                }
            }
            else if (areaType == 2)
            {
                if (unit == null)
                {
                    return null;
                }
                float width = int.Parse(arr[0]) / 50f;
                float height = int.Parse(arr[1]) / 50f;
                float offset = 0;
                // An optional third number gives an offset along the caster's forward direction,
                // minus half the width. "100=300=150" gives width 2, height 6 and offset 3 − 1 =
                // 2.
                if (arr.Length >= 3)
                {
                    offset = int.Parse(arr[2]) / 50f;
                    offset -= width * 0.5f;
                }
                if (spell.Type == SpellType.FastCoord)
                {
                    position = unit.Body.Position3D;
                }
                effect = SkillWarnEffect.Take();
                if (spell.warnEffectId > 0)
                {
                    effect.ShowCustomWarn(spell.warnEffectId, position + offset * unit.Body.Forward3D, forward, spell.warnTime);
                }
                else
                {
                    effect.ShowRectangleWarn(position + offset * unit.Body.Forward3D, width, height, forward, spell.warnTime, friendly);
                }
            }
            else if (areaType == 4)
            {
                if (unit == null)
                {
                    return null;
                }
                if (spell.Type == SpellType.FastCoord)
                {
                    position = unit.Body.Position3D;
                }
                effect = SkillWarnEffect.Take();
                if (spell.warnEffectId > 0)
                {
                    effect.ShowCustomWarn(spell.warnEffectId, position, forward, spell.warnTime);
                }
                else
                {
                    // Sector. The first number, divided by 50, gives the radius. The second is
                    // passed through unscaled as the angle.
                    effect.ShowSectorWarn(position, forward, int.Parse(arr[0]) / 50f, int.Parse(arr[1]), spell.warnTime, friendly);
                }
            }
            // Unknown area types leave effect null. A Show call that failed, such as on a missing
            // table entry, leaves it released; both return null. A sector still waiting for its
            // prefab is returned.
            if (effect == null || effect.Released)
            {
                return null;
            }
            return effect;
        }

        /// <summary> 显示矩形技能警告 </summary>
        public static SkillWarnEffect ShowRectangleSkillWarnEffect(Vector3 position, float width, float height, Vector3 forward, float duration, bool friendly)
        {
            // Passes the values through unscaled, and returns null when the rectangle warning
            // could not be shown.
            SkillWarnEffect effect = SkillWarnEffect.Take();
            effect.ShowRectangleWarn(position, width, height, forward, duration, friendly);
            if (effect.Released)
            {
                return null;
            }
            return effect;
        }
    }
}

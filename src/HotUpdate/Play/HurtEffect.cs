/*
 * Shows pooled floating numbers for units on the hurt UI layer. Show finds or creates a per-unit
 * record keyed by the unit's Guid and obtains a floater, reusing the oldest one when the global
 * cap or the per-unit cap is reached. It then fills in the text, colour, position and icon, and
 * plays a DOTween scale sequence whose completion hands everything back to the pools. Every live
 * floater is listed in both the global list and its unit's queue, oldest first, and the eviction
 * and completion paths rely on that. Initialize must run before anything else, because it builds
 * the pools and starts the async prefab load. Show does nothing until that load sets the prefab,
 * and after Release, Initialize must run again.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

namespace HotUpdate.Play
{
    public class HurtEffect
    {
        /// <summary>
        /// An entry exists only while its unit has at least one live floater; HurtFloaterCompleted
        /// and eviction remove it when the unit's queue empties.
        /// </summary>
        protected readonly Dictionary<long, UnitHurtFloater> unitHurtFloaters = new Dictionary<long, UnitHurtFloater>();
        /// <summary>
        /// New floaters are appended, so index 0 is always the oldest, which is the one evicted
        /// once maxCount is reached.
        /// </summary>
        protected readonly List<HurtFloater> hurtFloaters = new List<HurtFloater>();
        protected Vector3 maxScale = new Vector3(1.1f, 1.1f, 1.1f);
        protected Vector3 middleScale = new Vector3(0.6f, 0.6f, 0.6f);
        protected Vector3 minScale = new Vector3(0.4f, 0.4f, 0.4f);
        /// <summary>
        /// A y of zero makes the last tween of Show squash the text vertically to nothing.
        /// </summary>
        protected Vector3 endScale = new Vector3(0.4f, 0f, 0.4f);
        /// <summary>
        /// Added to the screen y in GetFixedPosition, so numbers appear 80 units above the unit's
        /// anchor point.
        /// </summary>
        protected float upHight = 80f;
        protected int maxCount = 10;
        private ObjectPool<GameObject> effectPool;//特效池
        protected ObjectPool<HurtFloater> hurtFloaterPool;//飘字
        protected ObjectPool<UnitHurtFloater> unitHurtFloaterPool;//单位飘字
        protected GameObject asset;
        private int assetId;
        /// <summary>
        /// Once set by Release, Restore destroys GameObjects instead of returning them to the pool.
        /// </summary>
        private bool isRelease;

        /// <summary>
        /// Picks which text component SetHurtContent and SetValuePreShow write to.
        /// </summary>
        protected bool isCommonHurt;//是否为节省模式
        public void Initialize(int maxCount)
        {
            this.maxCount = maxCount;
            isRelease = false;
            // The factory yields null, so whenever this pool creates rather than reuses an entry,
            // Take gets null and instantiates the prefab itself.
            effectPool = new ObjectPool<GameObject>(() => null, 0, 64);
            // This callback returns the floater's GameObject to effectPool, releases its icon
            // handle and kills its sequence without completing it.
            hurtFloaterPool = new ObjectPool<HurtFloater>(() => new HurtFloater(), 0, maxCount, (HurtFloater o) =>
            {
                Restore(o.FloaterGameObject, 0, o.HurtIconSerId);
                o.FloaterSequence.Kill(false);
                o.FloaterSequence = null;
            });
            // Draining the queue here means that restoring a unit record also recycles every
            // floater it still holds.
            unitHurtFloaterPool = new ObjectPool<UnitHurtFloater>(() => new UnitHurtFloater(), 0, 64, (UnitHurtFloater o) =>
            {
                while (o.hurtFloaters.Count > 0)
                {
                    hurtFloaterPool.Restore(o.hurtFloaters.Dequeue());
                }
            });
            DoInit();
        }

        public virtual void Show(UnitBase hurter, int type, string text, bool addHp, string attrExt)
        {
            // The prefab is still loading, or has been released, so there is nothing to
            // instantiate.
            if (!asset)
                return;
            if (!unitHurtFloaters.TryGetValue(hurter.Guid, out var unitHurtFloater))
            {
                unitHurtFloater = unitHurtFloaterPool.Take();
                unitHurtFloaters.Add(hurter.Guid, unitHurtFloater);
            }
            GetHurtFloaterAndGameObject(hurter, unitHurtFloater, out var hurtFloater, out var go);
            SetHurtContent(hurter, type, text, addHp, attrExt, hurtFloater, go, maxScale);
            // With auto-kill off, the sequence survives its own completion and can be killed
            // explicitly in HurtFloaterCompleted or on eviction. SetHurtContent starts the text at
            // maxScale (1.1). It then shrinks to 0.4 over 0.1 s, pops to 0.6 over 0.05 s, returns
            // to 0.4 over 0.05 s, holds for 0.3 s, and flattens over 0.1 s, 0.6 s in all.
            var seq = DOTween.Sequence().SetAutoKill(false);
            hurtFloater.FloaterSequence = seq;
            seq.Append(GetScaleTween(go.transform, minScale, 0.1f));
            seq.Append(GetScaleTween(go.transform, middleScale, 0.05f));
            seq.Append(GetScaleTween(go.transform, minScale, 0.05f));
            seq.AppendInterval(0.3f);
            seq.Append(GetScaleTween(go.transform, endScale, 0.1f));
            // If this floater is evicted first, its sequence is killed without completing, so this
            // callback never runs for a floater that has already been reused.
            seq.onComplete = () =>
            {
                HurtFloaterCompleted(hurter, unitHurtFloater, hurtFloater);
            };
            seq.Play();
        }

        public virtual void Release()
        {
            // A value of -1 marks that no prefab handle is held, so a second Release skips freeing
            // it.
            if (assetId > -1)
            {
                AssetModule.Ins.Release(assetId);
                asset = null;
                assetId = -1;
            }
            // Clear still needs the pools, so it must run before they are nulled below.
            Clear();
            unitHurtFloaterPool = null;
            hurtFloaterPool = null;
            effectPool = null;
            isRelease = true;
        }

        public void Clear()
        {
            // Restoring each unit record drains its floaters into hurtFloaterPool through the
            // callback set in Initialize, before the pools themselves are cleared.
            foreach (var hurtFloater in unitHurtFloaters.Values)
            {
                unitHurtFloaterPool.Restore(hurtFloater);
            }
            unitHurtFloaters.Clear();
            unitHurtFloaterPool.Clear();
            hurtFloaters.Clear();
            hurtFloaterPool.Clear();
            effectPool.Clear();
        }

        protected virtual void DoInit()
        {
            // The returned handle is kept so Release can free the prefab. The callback's parameter
            // shadows the field, hence this.asset.
            assetId = AssetModule.Ins.LoadAsync<GameObject>(GetAssetPath(), (id, asset) =>
            {
                this.asset = asset;
            });
        }

        /// <summary>
        /// There are three cases. When the global cap is hit, the unit's own oldest floater is
        /// reused if the unit has two, otherwise the globally oldest one. When only the unit cap is
        /// hit, its own oldest is reused. Otherwise a fresh floater and GameObject are taken.
        /// Example: with maxCount 10, ten live floaters and the oldest belonging to unit B, a hit
        /// on unit A takes B's floater and drops B's record if its queue is now empty.
        /// </summary>
        protected virtual void GetHurtFloaterAndGameObject(UnitBase hurter, UnitHurtFloater unitHurtFloater, out HurtFloater hurtFloater, out GameObject go)
        {
            if (hurtFloaters.Count >= maxCount)
            {
                // Reusing this unit's own oldest floater keeps the per-unit cap of two, rather
                // than growing to three after stealing another unit's floater.
                if (unitHurtFloater.hurtFloaters.Count >= UnitHurtFloater.UNIT_MAX_COUNT)
                {
                    hurtFloater = unitHurtFloater.hurtFloaters.Dequeue();
                }
                else
                {
                    hurtFloater = hurtFloaters[0];
                    if (unitHurtFloaters.TryGetValue(hurtFloater.Guid, out var unit) && unit.hurtFloaters.Count > 0)
                    {
                        // The global oldest is also the front of its unit's queue, because both
                        // collections are appended in the same order, so Dequeue removes exactly
                        // this floater.
                        unit.hurtFloaters.Dequeue();
                        // When the evicted floater belongs to the hurter itself, that record is
                        // the one about to receive the floater, so it must stay even if
                        // momentarily empty.
                        if (hurter.Guid != hurtFloater.Guid && unit.hurtFloaters.Count <= 0)
                        {
                            unitHurtFloaters.Remove(hurtFloater.Guid);
                            unitHurtFloaterPool.Restore(unit);
                        }
                    }
                }
                go = hurtFloater.FloaterGameObject;
                hurtFloaters.Remove(hurtFloater);
                // The old icon handle is freed because SetHurtContent loads a new one for the
                // reused GameObject.
                AssetModule.Ins.Release(hurtFloater.HurtIconSerId);
                hurtFloater.FloaterSequence.Kill();
                hurtFloater.FloaterSequence = null;
            }
            else if (unitHurtFloater.hurtFloaters.Count >= UnitHurtFloater.UNIT_MAX_COUNT)
            {
                hurtFloater = unitHurtFloater.hurtFloaters.Dequeue();
                go = hurtFloater.FloaterGameObject;
                hurtFloaters.Remove(hurtFloater);
                AssetModule.Ins.Release(hurtFloater.HurtIconSerId);
                hurtFloater.FloaterSequence.Kill();
                hurtFloater.FloaterSequence = null;
            }
            else
            {
                // Take returns null while the prefab is still loading; Show returns early until
                // the load has finished.
                go = Take();
                hurtFloater = hurtFloaterPool.Take();
                hurtFloater.FloaterGameObject = go;
            }
            // Registering in both collections last keeps them in matching oldest-first order; the
            // last sibling is drawn on top, so the newest number overlaps older ones.
            hurtFloater.Guid = hurter.Guid;
            hurtFloaters.Add(hurtFloater);
            unitHurtFloater.hurtFloaters.Enqueue(hurtFloater);
            go.transform.SetAsLastSibling();
        }

        protected virtual void SetHurtContent(UnitBase hurter, int type, string text, bool addHp, string attrExt, HurtFloater hurtFloater, GameObject go, Vector3 scale)
        {
            var component = go.GetComponent<NormalHurtComponent>();
            var commonHurt = component.commonHurt;
            var hurt = component.hurt;
            // In this mode the main text is hidden, but SetHurtIcon below still lays out its icon
            // against that hidden text.
            if (isCommonHurt)
            {
                GameObjectUtil.SetActive(hurt, false);
                GameObjectUtil.SetActive(commonHurt, true);
                commonHurt.text = text;
            }
            else
            {
                hurt.text = text;
            }
            go.transform.localPosition = GetFixedPosition(hurter);
            go.transform.localScale = scale;
            SetValuePreShow(go, type, addHp, component);
            // The returned handle is stored so eviction or completion can release the icon; 0
            // means no icon was loaded.
            hurtFloater.HurtIconSerId = SetHurtIcon(type, hurt, component);
        }

        protected virtual void HurtFloaterCompleted(UnitBase hurter, UnitHurtFloater unitHurtFloater, HurtFloater hurtFloater)
        {
            hurtFloaters.Remove(hurtFloater);
            Restore(hurtFloater.FloaterGameObject, 0, hurtFloater.HurtIconSerId);
            hurtFloater.FloaterSequence.Kill();
            hurtFloater.FloaterSequence = null;
            hurtFloaterPool.Restore(hurtFloater);
            // Dequeue assumes the completing floater is its unit's oldest. This holds because
            // every sequence started in Show has the same 0.6 s length, so they finish in start
            // order.
            unitHurtFloater.hurtFloaters.Dequeue();
            if (unitHurtFloater.hurtFloaters.Count <= 0)
            {
                unitHurtFloaterPool.Restore(unitHurtFloater);
                unitHurtFloaters.Remove(hurter.Guid);
            }
        }

        protected GameObject Take()
        {
            if (!asset)
                return null;
            // A pooled object is only re-parented to the hurt layer; a new one is instantiated
            // directly under it.
            var obj = effectPool.Take();
            if (obj)
            {
                obj.transform.SetParent(Container.HurtLayer);
            }
            else
            {
                obj = GameObject.Instantiate(asset, Container.HurtLayer);
            }
            return obj;
        }

        protected void Restore(GameObject go, int attrIconId = 0, int hurtIconId = 0)
        {
            if (!isRelease)
                effectPool.Restore(go);
            else
                GameObject.Destroy(go);
            // Handles of 0 or below mean nothing was loaded (SetHurtIcon returns 0 without an
            // icon), so no release is made.
            if (attrIconId > 0)
            {
                AssetModule.Ins.Release(attrIconId);
            }
            if (hurtIconId > 0)
            {
                AssetModule.Ins.Release(hurtIconId);
            }
        }

        protected virtual void SetValuePreShow(GameObject obj, int type, bool addHp, MonoBehaviour component)
        {
            var normal = component as NormalHurtComponent;
            if (normal != null)
            {
                // Choosing the colour from addHp lets the same prefab show heals and damage;
                // components that are not NormalHurtComponent are left untouched.
                var color = addHp ? normal.cureColor : normal.hurtColor;
                if (isCommonHurt)
                {
                    normal.commonHurt.color = color;
                }
                else
                {
                    normal.hurt.color = color;
                }
                return;
            }
        }

        protected virtual int SetAttributeIcon(string attrExt, TextMeshProUGUI textPro, MonoBehaviour component)
        {
            int serId = 0;
            var normal = component as NormalHurtComponent;
            if (normal != null)
            {
                var render = normal.attrIcon;
                if (render)
                {
                    var localPos = textPro.transform.localPosition;
                    // Shifting the text left by half its preferred width centres it on its
                    // parent's origin. For example, text 120 units wide moves to x = -60.
                    localPos.x = textPro.preferredWidth * -0.5f;
                    textPro.transform.localPosition = localPos;
                    // With no attribute name, any previous sprite is cleared and 0 is returned, so
                    // nothing is later released.
                    if (string.IsNullOrEmpty(attrExt))
                    {
                        if (render.sprite)
                        {
                            render.sprite = null;
                        }
                    }
                    else
                    {
                        serId = AssetModule.Ins.LoadAsync<Sprite>(UIAssetDefine.AtLoadPet + attrExt, (id, asset) =>
                        {
                            render.sprite = asset;
                        });
                    }
                }
                return serId;
            }
            return serId;
        }

        protected virtual int SetHurtIcon(int type, TextMeshProUGUI textPro, MonoBehaviour component)
        {
            int serId = 0;
            var normal = component as NormalHurtComponent;
            if (normal != null)
            {
                var render = normal.hurtIcon;
                if (render)
                {
                    string ext = string.Empty;
                    // The bits are tested in a fixed priority order of 8, 2048, 1024, then 4, and
                    // the first match wins. For example, type 12 (8 | 4) picks icon_piaozi_4 and
                    // never icon_piaozi_1.
                    if ((type & 8) > 0)
                    {
                        ext = UIAssetDefine.AtLoadCommon + "icon_piaozi_4.png";
                    }
                    else if ((type & 2048) > 0)
                    {
                        ext = UIAssetDefine.AtLoadCommon + "icon_piaozi_3.png";
                    }
                    else if ((type & 1024) > 0)
                    {
                        ext = UIAssetDefine.AtLoadCommon + "icon_piaozi_2.png";
                    }
                    else if ((type & 4) > 0)
                    {
                        ext = UIAssetDefine.AtLoadCommon + "icon_piaozi_1.png";
                    }
                    var localPos = textPro.transform.localPosition;
                    localPos.x = textPro.preferredWidth * -0.5f;
                    textPro.transform.localPosition = localPos;
                    // When no bit matched, a sprite left over from the GameObject's previous use
                    // is cleared.
                    if (string.IsNullOrEmpty(ext))
                    {
                        if (render.sprite)
                        {
                            render.sprite = null;
                        }
                    }
                    else
                    {
                        serId = AssetModule.Ins.LoadAsync<Sprite>(ext, (id, asset) =>
                        {
                            render.sprite = asset;
                        });
                    }
                }
                return serId;
            }
            return serId;
        }

        protected virtual string GetAssetPath()
        {
            return "UI/Fight/Hurt/Normal.prefab";
        }

        protected virtual Tween GetRemoveTween(Transform target, float endValue, float duration)
        {
            // SetRelative turns endValue into an offset from the current local y rather than an
            // absolute target.
            return target.DOLocalMoveY(endValue, duration).SetEase(Ease.OutBack).SetRelative().SetRecyclable();
        }

        protected virtual Tween GetAlphaTween(TextMeshProUGUI text, float endValue, float duration)
        {
            var tween = DOTween.To(() => text.alpha, x => text.alpha = x, endValue, duration).SetEase(Ease.InQuad).SetTarget(text).SetRecyclable();
            return tween;
        }

        protected virtual Tween GetEndPositionTween(Transform target, float duration)
        {
            // The end value is the local position read when the tween is created, so later moves
            // are tweened back to that point.
            var tween = target.DOLocalMove(target.localPosition, duration).SetEase(Ease.OutBack).SetRecyclable();
            return tween;
        }

        protected virtual Tween GetScaleTween(Transform target, Vector3 scale, float duration)
        {
            // SetRecyclable lets DOTween reuse the tween instance after it is killed.
            var tween = target.DOScale(scale, duration).SetEase(Ease.InQuad).SetRecyclable();
            return tween;
        }

        /// <summary>
        /// 获取初始位置
        /// </summary>
        protected virtual Vector3 GetStartPosition(UnitBase unit)
        {
            Vector3 worldPos = unit.Body.Position3D;
            // The spine binder is used only when the unit is active and its transform exists;
            // otherwise its logical Position3D is the anchor.
            if (unit.Actived && unit.Body.Trans)
            {
                worldPos = unit.Body.Trans.GetTransformBinder("BP_SPINE").position;
            }
            // Subtracting half the screen size gives coordinates relative to the screen centre.
            // The integer Range adds a jitter from -30 to 29 on each axis.
            var screenPos = CameraManager.Ins.Camera.WorldToScreenPoint(worldPos) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
            screenPos = new Vector3(screenPos.x + Random.Range(-30, 30), screenPos.y + Random.Range(-30, 30));
            return screenPos;
        }

        /// <summary>
        /// 获取固定位置
        /// </summary>
        protected virtual Vector3 GetFixedPosition(UnitBase unit)
        {
            Vector3 worldPos = unit.Body.Position3D;
            if (unit.Actived && unit.Body.Trans)
            {
                worldPos = unit.Body.Trans.GetTransformBinder("BP_SPINE").position;
            }
            // Example: on a 1920×1080 screen, a spine projected to (1200, 700) becomes (240, 160),
            // and upHight then raises it to (240, 240).
            var screenPos = CameraManager.Ins.Camera.WorldToScreenPoint(worldPos) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
            screenPos = new Vector3(screenPos.x, screenPos.y + upHight, 0);
            return screenPos;
        }
    }

    public class UnitHurtFloater
    {
        /// <summary>
        /// The most floaters one unit shows at once before its oldest is reused.
        /// </summary>
        public const int UNIT_MAX_COUNT = 2;
        public Queue<HurtFloater> hurtFloaters = new Queue<HurtFloater>(UNIT_MAX_COUNT);
    }

    public class HurtFloater
    {
        public long Guid { get; set; }
        public GameObject FloaterGameObject { get; set; }
        public Sequence FloaterSequence { get; set; }
        /// <summary>
        /// Asset handle of the loaded hurt icon, released when the floater is reused or finishes.
        /// </summary>
        public int HurtIconSerId { get; set; }
    }
}

/*
 * Drives a chest on the map through the statuses Locked, UnLocked and Opened. ChangeStatus and the
 * asset-load callback both end in ValidateStatus, which swaps the status effect. When the status
 * is Opened, ValidateStatus also plays the opening animation, releases the drop items and
 * schedules removal of the unit through UnitManager. Drop items come in through SetDropItems
 * before opening and are consumed once, either all at once by ShowDrops or staggered by the
 * DoDropping coroutine. Release clears timers, effect, drops and status so the record can be
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class BoxData : UnitData
    {
        /// <summary>
        /// Set by ChangeStatus; ValidateStatus subtracts the current server time from it to time
        /// the removal of an opened box.
        /// </summary>
        private long expireTime;
        /// <summary>
        /// Effect currently owned by the box; every path that replaces or drops it calls Release on
        /// the old one first.
        /// </summary>
        private Effect effect;
        private List<DropItemData> dropitems;
        /// <summary>
        /// Parallel to dropitems: entry i holds dropitems[i].Guid cast to int as it was when the
        /// item was added, so later checks can skip an item whose Guid has since changed.
        /// </summary>
        private List<int> dropitemIds;

        public int templateId;

        public override int Type { get { return 10; } }

        public BoxTemplateDB Db { get; private set; }

        public BoxStatus Status
        {
            get;
            private set;
        }
        /// <summary>
        /// Only a real change is stored. If the model is already loaded, the change is shown at
        /// once as a live change (changing = true); otherwise OnAssetLoaded shows it later as a
        /// static state.
        /// </summary>
        public void ChangeStatus(BoxStatus status, long expireTime)
        {
            if (Status != status)
            {
                Status = status;
                this.expireTime = expireTime;
                if (Unit != null && Unit.Body.IsLoaded)
                {
                    ValidateStatus(true);
                }
            }
        }

        /// <summary>
        /// The first call adopts the caller's list itself rather than copying it; later calls
        /// append to that same list. For example, two calls with 2 and 3 items leave 5 entries in
        /// dropitems and 5 ids in dropitemIds.
        /// </summary>
        public void SetDropItems(List<DropItemData> items)
        {
            if (dropitems == null)
            {
                dropitems = items;
                dropitemIds = new List<int>();

                int count = items.Count;
                for (int i = 0; i < count; i++)
                {
                    dropitemIds.Add((int)items[i].Guid);
                }
                return;
            }
            int c = items.Count;
            for (int i = 0; i < c; i++)
            {
                dropitems.Add(items[i]);
                dropitemIds.Add((int)items[i].Guid);
            }
        }

        public override bool CreateUnit()
        {
            if (Unit != null) return true;
            Db = DB.Get<BoxTemplateDB>(templateId);
            if (Db == null)
            {
                AOT.LogUtil.LogError($"宝箱未找到对应DB，无法创建：{templateId}");
                return false;
            }
            Unit = UnitFactory.Ins.Take<UnitItem>(this);
            var unit = (UnitItem)Unit;
            unit.InitAnimator();
            var body = Unit.Body;

            var direction = Db.initialDirection;
            // Zero or a negative value leaves the body's default facing.
            if (direction > 0)
            {
                body.SetForward(direction);
            }
            body.SetLayer((int)LayerEnum.Collision);
            body.SetCoord(new Point(x, y));
            // A box that is created already opened cannot be selected.
            body.SelectEnabled = Status != BoxStatus.Opened;
            SetActive(true, true);

            return true;
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (Unit == null) return false;
            bool actived = ActiveSelf;
            if (!ignoreShielding)
            {
                actived &= ActiveManager.Ins.GetActive(this);
            }
            if (actived != Actived)
            {
                Unit.Body.SetActive(actived, releaseAssetAtInactive);
                // Going inactive releases the status effect; it is not recreated here, and the
                // next ValidateStatus (for example after the asset reloads) rebuilds it.
                if (!actived)
                {
                    if (this.effect != null)
                    {
                        this.effect.Release();
                        this.effect = null;
                    }
                }
                else
                {
                    if (Unit.Body.ReleaseAssetAtInactive)
                    {
                        ValidateAsset();
                    }
                }
                return true;
            }
            return false;
        }
        public override void Release()
        {
            if (this.effect != null)
            {
                this.effect.Release();
                this.effect = null;
            }
            Status = BoxStatus.Locked;
            expireTime = 0;
            Timer.Clear(OnRemoveTimer);
            Timer.Clear(Dropping);
            dropitems = null;
            dropitemIds = null;
            Db = null;
            CollectHelper.Ins.RemoveCollection(this);
            base.Release();
        }

        /// <summary>
        /// Always reports the selection as handled, even when Db is null and nothing moves.
        /// </summary>
        public override bool DoSelect()
        {
            if (Db != null)
            {
                LeaderUtils.MoveToBox(this);
            }
            return true;
        }

        private void ValidateAsset()
        {
            if (Db != null)
            {
                var mdb = DB.Get<ModelDB>(Db.asset);
                if (mdb != null)
                {
                    Unit.Body.Load("Model/Prefab/" + mdb.model, AnimatorController.GetBaseControllerPath(mdb), OnAssetLoaded, mdb.isSpine);
                }
            }
        }

        private void OnAssetLoaded()
        {
            ValidateStatus(false);
        }
        /// <summary>
        /// changing is true only when called from ChangeStatus on a loaded model. It selects the
        /// one-shot presentation (unlock burst, opening animation with staggered drops) over the
        /// settled one (stand pose, drops shown at once). The old effect is released before the Db
        /// and load checks, so an early return still leaves no effect behind.
        /// </summary>
        private void ValidateStatus(bool changing)
        {
            if (this.effect != null)
            {
                this.effect.Release();
                this.effect = null;
            }

            if (Db == null) return;

            if (!Unit.Body.IsLoaded) return;

            if (Status == BoxStatus.Locked)
            {
                if (Actived && Db.lockedEffectId > 0)
                {
                    var effectDB = DB.Get<EffectDB>(Db.lockedEffectId);
                    if (effectDB != null)
                    {
                        var effectTime = effectDB.duration;
                        this.effect = EffectModule.Ins.Take();
                        this.effect.Parent = Unit.Body.Trans;
                        this.effect.SetLayer(Unit.Body.Layer);
                        this.effect.Play(effectDB.asset, 0, "BP_STEP");
                    }
                }
            }
            else if (Status == BoxStatus.UnLocked)
            {
                // The unlock effect plays only for a live change that is visible; a box that loads
                // already unlocked shows no effect.
                if (Actived & changing & InCamera)
                {
                    if (Db.unlockAbleEffectId > 0)
                    {
                        var effectDB = DB.Get<EffectDB>(Db.unlockAbleEffectId);
                        if (effectDB != null)
                        {
                            var effect = EffectModule.Ins.Take();
                            effect.Parent = Unit.Body.Trans;
                            effect.SetLayer(Unit.Body.Layer);
                            effect.Play(effectDB.asset, effectDB.duration, "BP_STEP", false, effectDB.duration > 0);
                            // Only an effect with no positive duration is kept in the field so
                            // that a later status change or Release can stop it; a timed effect is
                            // not tracked.
                            if (effectDB.duration <= 0)
                            {
                                this.effect = effect;
                            }
                        }
                    }
                }
            }
            else if (Status == BoxStatus.Opened)
            {
                Unit.Body.SelectEnabled = false;
                if (changing && InCamera)
                {
                    // The drops are released 1.5 after the opening animation starts, through
                    // Dropping; the settled branch shows them immediately instead.
                    Unit.Animator.Play("begin", false, 1f, 0.05f, 0, 0, false, true);
                    Timer.Once(1.5f, Dropping);
                }
                else
                {
                    Unit.Animator.Play("stand", false, 1f, 0.05f, 0, 0, false, true);
                    ShowDrops();
                }
                // The delay is never below 3. For example, an expireTime 10000 ahead of the server
                // time gives 10, and one already 500 in the past gives 3.
                Timer.Once(Mathf.Max(3, (expireTime - AOT.Singleton<ServerTime>.Ins.Time) * 0.001f), OnRemoveTimer);
            }
        }

        private void OnRemoveTimer()
        {
            UnitManager.Ins.RemoveUnit(Guid, Type);
        }

        private void ShowDrops()
        {
            if (dropitems != null)
            {
                for (int i = 0; i < dropitems.Count; i++)
                {
                    // Items whose Guid no longer matches the id captured in SetDropItems are
                    // skipped. The lists are then cleared so the drops are shown only once.
                    if (dropitems[i].Guid == dropitemIds[i])
                    {
                        dropitems[i].Show();
                    }
                }
                dropitems = null;
                dropitemIds = null;
            }
        }

        private void Dropping()
        {
            if (dropitems != null)
            {
                Bootstraps.Ins.StartCoroutine(DoDropping());
            }
        }

        private IEnumerator DoDropping()
        {
            var position = Unit.Body.Position3D;
            var i = 0;
            // The null check on each pass stops the loop once Release or ShowDrops has cleared the
            // lists. The drop position is captured once before the loop, and each shown item waits
            // 0.08, so 5 matching items take 0.4 in total.
            while (dropitemIds != null && i < dropitemIds.Count)
            {
                if (dropitems[i].Guid == dropitemIds[i])
                {
                    dropitems[i].Dropping(position);
                    yield return new WaitForSeconds(0.08f);
                }
                i++;
            }
            dropitems = null;
            dropitemIds = null;
        }
    }
}

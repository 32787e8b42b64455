/*
 * Tracks the timed status effects on one unit. Buffer keeps buffs and debuffs in dictionaries
 * keyed by id, for lookup, and in lists, for iteration. It adds each buff's side effects on entry
 * and reverses them on exit: taunt caster, super-armor layers, idle clip, cast speed and cooldown
 * reduction. A single repeating timer runs while at least one buff has an expiry; it removes
 * expired entries and flags those within 3000 of expiry so the UI can blink them. BuffData objects
 * come from a small pool: Take, Initialize and DoInit bring one into use, and Release undoes its
 * states and effects and returns it to the pool. BuffState.ProcessState turns a buff's state codes
 * into unit StateType changes.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using System;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 生效的BUFF
    /// </summary>
    public class BuffData
    {
        private List<Effect> effects;
        /// <summary>
        /// Guards DoInit and Release so each runs once per use. A second Release does nothing and
        /// cannot push the same object into the pool twice.
        /// </summary>
        private bool inited;

        public BuffDB DB { get; private set; }
        public int Id { get; private set; }
        public UnitData Unit { get; private set; }
        public long expiredTime; // BUFF到期时间
        public bool flicker; // BUFF倒计时闪烁(优化消除BUFF栏上的BUFF不断被操作)
        public long caster; // 释放者

        public bool IsShowAtUI
        {
            get { return DB != null && !string.IsNullOrEmpty(DB.icon); }
        }
        
        #region 缓存池
        private static readonly Stack<BuffData> pools = new Stack<BuffData>();
        /// <summary>
        /// Returns a pooled instance when one is available. Callers must run Initialize, because
        /// Release clears only DB, Unit and flicker.
        /// </summary>
        public static BuffData Take()
        {
            if (pools.Count <= 0)
                return new BuffData();
            return pools.Pop();
        }
        #endregion

        private BuffData()
        {
        }

        #region 公开方法
        public void Initialize(int id, UnitData unit, BuffDB db, long expiredTime, long caster)
        {
            this.Id = id;
            this.Unit = unit;
            this.DB = db;
            this.expiredTime = expiredTime;
            this.caster = caster;
        }
        
        public void DoInit(bool showEffect)
        {
            if (inited)
                return;
            
            inited = true;
            // Sets flicker at once for a buff that already has 3000 or less remaining when it is
            // applied; 0 means no expiry.
            if (expiredTime > 0)
                flicker = expiredTime - ServerTime.Ins.Time <= 3000;
            // State changes, effects and the card frame need the unit's scene object; without it,
            // only the flags above are set.
            if (Unit.Unit != null) {
                int[] states = DB.States;
                if (states != null)
                {
                    for (int i = states.Length - 1; i >= 0; i--)
                        BuffState.ProcessState(Unit, states[i], true);
                }

                if (showEffect && !string.IsNullOrEmpty(DB.ani)) {
                    // If the body is still loading, WaitForUnitLoadComplete polls every Update
                    // until it can attach the effects.
                    if (Unit.Unit.Body.IsLoaded) {
                        LoadAniEffect();
                    }
                    else {
                        EventModule.Ins.WatchEvent(EventUnityType.Update, WaitForUnitLoadComplete);
                    }
                }

                if (DB.cardFrame && Unit.Unit.State != null) {
                    Unit.Unit.State.Effective(StateType.CARD_FRAME);
                }
            }
        }

        public void Release()
        {
            if (!inited)
                return;
            inited = false;
            // Removes the Update watcher in case the body never finished loading before the buff
            // ended.
            EventModule.Ins.RemoveEvent(EventUnityType.Update, WaitForUnitLoadComplete);

            int[] states = DB.States;
            // States are not reversed on a unit that is already released.
            if (states != null && !Unit.Released)
            {
                for (int i = states.Length - 1; i >= 0; i--)
                    BuffState.ProcessState(Unit, states[i], false);
            }
            if (DB.cardFrame && !Unit.Released && Unit.Unit?.State != null) {
                Unit.Unit.State.Ineffective(StateType.CARD_FRAME);
            }

            // Only effects without a duration are stored, so these are the only ones ended here;
            // timed effects finish by themselves.
            if (effects != null)
            {
                for (int i = effects.Count - 1; i >= 0; i--)
                    effects[i].Release();
                effects = null;
            }

            DB = null;
            flicker = false;
            Unit = null;
            // At most 30 instances are kept; extra ones are left for the garbage collector.
            if (pools.Count < 30)
                pools.Push(this);
        }
        #endregion

        #region 私有方法
        private void WaitForUnitLoadComplete()
        {

            if (!Unit.Unit.Body.IsLoaded) return;
            EventModule.Ins.RemoveEvent(EventUnityType.Update, WaitForUnitLoadComplete);
            LoadAniEffect();
        }

        private void LoadAniEffect()
        {

            // DB.ani holds '='-separated BuffAniDB ids; ids of 0 or less, unknown ids and entries
            // without an asset are skipped.
            int[] ids = DB.ani.ToIntArr('=');
            for (int i = 0; i < ids.Length; i++) {

                if (ids[i] <= 0) continue;
                BuffAniDB db = HotUpdate.DB.Get<BuffAniDB>(ids[i]);
                if (db == null || string.IsNullOrEmpty(db.asset)) continue;

                Effect effect = EffectModule.Ins.Take();
                if (DB.superArmor) {
                    // Read now: a timed effect is not released with the buff, and may finish
                    // loading after the buff was released and pooled.
                    float totalTime = DB.duration > 0 ? DB.duration * 0.001f : 30;
                    Transform body = Unit.Unit.Body.Trans;
                    // Once the effect is created, its SliceMaterialAnimation is set to remove
                    // itself, run for totalTime seconds (DB.duration in ms × 0.001, so 5000 gives
                    // 5, or 30 when there is no duration) and act on the unit's skinned mesh.
                    effect.OnInited = e => {
                        SliceMaterialAnimation anim = e.EffTrans.GetComponent<SliceMaterialAnimation>();
                        if (anim) {
                            anim.AutoRemove = true;
                            anim.totalTime = totalTime;
                            anim.mRenderer = body.GetComponentInChildren<SkinnedMeshRenderer>();
                            anim.Run();
                        }
                        e.OnInited = null;
                    };
                    // On destruction, returns true when there is no transform or animation to
                    // finish; otherwise it forces the animation to its end and returns false.
                    effect.OnDestroyObjectFunc = e => {
                        if (!e.EffTrans) {
                            return true;
                        }
                        SliceMaterialAnimation anim = e.EffTrans.GetComponent<SliceMaterialAnimation>();
                        if (!anim) {
                            return true;
                        }
                        anim.ForceToEnd(true);
                        return false;
                    };
                }

                effect.Parent = Unit.Unit.Body.Trans;
                if (db.scale > 0) effect.SetScale(db.scale);
                // The binder falls back to "BP_BUFF" when the row names none, and a positive
                // db.duration is passed as a flag to Play.
                if (effect.Play(db.asset, db.duration, string.IsNullOrEmpty(db.binder) ? "BP_BUFF" : db.binder, false, (db.duration > 0), false, null)) {
                    // Only effects with no duration are kept for Release to end.
                    if (db.duration == 0)
                    {
                        if (effects == null) effects = new List<Effect>();
                        effects.Add(effect);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 状态BUFF管理器:Buff & Debuff 表数据
    /// </summary>
    public class Buffer
    {
        public long Taunter { get; set; } = -1;     // 嘲讽状态释放者
        public float CastClipSpeed { get; private set; } = 1f;   // 技能时间流逝快慢
        public float ReduceCD { get; private set; } = 0;
        
        // 霸体状态叠加层数
        private int superArmor;
        /// <summary>
        /// Super armor stacks: each buff with the flag adds a layer, and it holds until every layer
        /// is removed.
        /// </summary>
        public bool HasSuperArmor => superArmor > 0;
        
        // 注视时更改战斗动作
        public string IdleClip { get; private set; }

        // BUFF字典
        private readonly Dictionary<int, BuffData> buffsDic = new Dictionary<int, BuffData>();
        // Debuff字典
        private readonly Dictionary<int, BuffData> debuffsDic = new Dictionary<int, BuffData>();

        // Buff集合
        public readonly List<BuffData> buffs = new List<BuffData>();
        // Debuff集合
        public readonly List<BuffData> debuffs = new List<BuffData>();

        private readonly UnitData unit;
        private int timer;
        /// <summary>
        /// Counter for local ids; it only ever decreases.
        /// </summary>
        private static int LOCAL_ID;

        /// <summary>
        /// 使用本地ID： BUFF释放技能给宠物驱动回技能CD用到
        /// </summary>
        /// <returns></returns>
        public static int GetLocalId()
        {
            // The first call returns -1, then -2, and so on.
            return --LOCAL_ID;
        }

        public Buffer(UnitData unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// 是否已存在这类型BUFF
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool ExistBuff(int type)
        {
            // BUFF
            foreach (BuffData data in buffsDic.Values) {
                // Only buffsDic is searched. Types 5 and 7 are matched by the DB's IsTaunt and
                // IsDeath flags; every other type must appear in DB.States.
                switch (type) {
                    // 嘲讽
                    case 5:
                        if (!data.DB.IsTaunt) continue;
                        return true;
                    // 死亡
                    case 7:
                        if (!data.DB.IsDeath) continue;
                        return true;
                    // 其他(例如：隐身)
                    default:
                        if (data.DB.States != null && Array.Exists(data.DB.States, s => s == type))
                            return true;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 增加BUFF
        /// </summary>
        /// <param name="id">BUFF局内唯一ID</param>
        /// <param name="db">BUFF数据</param>
        /// <param name="expiredTime">过期时间</param>
        /// <param name="caster">释放者唯一ID</param>
        public void Add(int id, BuffDB db, long expiredTime, long caster)
        {
            // The dictionary to search is chosen by the DB's debuff flag.
            BuffData data;
            if (db.debuff) {
                debuffsDic.TryGetValue(id, out data);
            }
            else {
                buffsDic.TryGetValue(id, out data);
            }
            // A repeated id only gets a new expiry and, for taunts, a new caster; flicker and
            // other side effects are left as they were.
            if (data != null) {
                data.expiredTime = expiredTime;
                if (db.IsTaunt) {
                    Taunter = caster;
                }
                return;
            }

            data = BuffData.Take();
            data.Initialize(id, unit, db, expiredTime, caster);
            Add(data);
        }

        /// <summary>
        /// 批量增加BUFF
        /// </summary>
        /// <param name="list"></param>
        public void Add(List<BuffData> list)
        {
            // Each item is looked up in debuffs first and then in buffs, whatever its own flag. A
            // duplicate copies its expiry and taunt caster onto the existing entry and is
            // released.
            BuffData data;
            for (int i = list.Count - 1; i >= 0; i--) {
                BuffData item = list[i];
                if (!debuffsDic.TryGetValue(item.Id, out data)) {
                    buffsDic.TryGetValue(item.Id, out data);
                }
                if (data == null) {
                    Add(item);
                }
                else {
                    data.expiredTime = item.expiredTime;
                    if (item.DB.IsTaunt) {
                        Taunter = item.caster;
                    }
                    item.Release();
                }
            }
        }

        /// <summary>
        /// 移除BUFF
        /// </summary>
        /// <param name="id"></param>
        public void Remove(int id)
        {
            // An id is held in at most one dictionary, so the else-if finds it in one place or not
            // at all.
            if (buffsDic.TryGetValue(id, out BuffData data)) {
                buffsDic.Remove(id);
                buffs.Remove(data);
            }
            else if (debuffsDic.TryGetValue(id, out data)) {
                debuffsDic.Remove(id);
                debuffs.Remove(data);
            }
            if (data != null) {
                // Reverses the cooldown reduction added in Add. The value is either "code=amount",
                // used only for codes 0 and 2, or a plain number, scaled by 0.0001: "2=500" gives
                // 0.05 and "300" gives 0.03. ReduceCD does not go below 0.
                if (unit.IsOurSelf && !string.IsNullOrEmpty(data.DB.cd)) {
                    float cd = 0;
                    if (data.DB.cd.Contains("=")) {
                        int[] cds = data.DB.cd.ToIntArr('=');
                        if (cds[0] == 0 || cds[0] == 2) {// 等于0，是吃血清减cd的特例，特殊处理
                            cd = cds[1] * 0.0001f;
                        }
                    }
                    else {
                        cd = data.DB.cd.ToInt() * 0.0001f;
                    }

                    ReduceCD = Mathf.Max(0, ReduceCD - cd);
                }

                // timer counts buffs that have an expiry; the repeating timer stops when the last
                // of them is removed.
                if (data.expiredTime > 0) {
                    timer--;
                    if (timer <= 0) {
                        Timer.Clear(OnTimer);
                    }
                }
                if (data.DB.IsTaunt) {
                    Taunter = -1;
                }
                if (data.DB.superArmor) {
                    superArmor = Mathf.Max(0, superArmor - 1);
                    // When a monster loses its last super-armor layer, its recovery time is set to
                    // now plus the monster's baTiDelay.
                    if (superArmor == 0 && (unit.Type == UnitType.MONSTER)) {
                        (unit as MonsterData).baTiRecoverTime = ServerTime.Ins.Time + (long)(unit as MonsterData).Db.baTiDelay;
                    }
                }

                // The idle clip is cleared only if this buff's clip is the current one, so
                // removing an older clip buff does not clear a newer one.
                if (!string.IsNullOrEmpty(data.DB.clip) && IdleClip == data.DB.clip) {
                    IdleClip = string.Empty;
                    unit.Unit?.State.Ineffective(StateType.BUFF_IDLE_CLIP);//藏宝兽
                }

                if (data.DB.ATTR_attack_speed != 0 && data.DB.ATTR_attack_speed != 10000) {
                    // Example continued from Add: 2.7 - 1.2 gives 1.5, then 1.5 - 1.5 gives 0,
                    // which resets to the neutral value 1.
                    CastClipSpeed -= data.DB.ATTR_attack_speed * 0.0001f;
                    if (CastClipSpeed <= 0.0001f) {
                        CastClipSpeed = 1f;
                    }
                }

                if (data.IsShowAtUI) {
                    EventModule.Ins.TriggerEvent(Events.Skill_RemoveBuff, null, data.Unit.Guid, false);
                }
                // Release must come last, because it nulls DB and Unit, which the steps above
                // read.
                data.Release();
            }
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        /// <param name="id"></param>
        /// <param name="endTime"></param>
        public void Refresh(int id, long endTime) {
            BuffData data;
            if (!buffsDic.TryGetValue(id, out data)) {
                debuffsDic.TryGetValue(id, out data);
            }
            if (data != null) {
                data.expiredTime = endTime;
                // The blink flag is recomputed, so an extended buff stops blinking once it has
                // more than 3000 left.
                data.flicker = endTime > 0 && endTime - ServerTime.Ins.Time < 3000;
                if (data.IsShowAtUI) {
                    EventModule.Ins.TriggerEvent(Events.Skill_ChangedBuff, null, data, false);
                }
            }
        }

        /// <summary>
        /// 所有BUFF移除
        /// </summary>
        public void Clear()
        {
            // All pooled entries are released and every aggregate is reset without raising removal
            // events; the repeating timer is stopped.
            foreach (var item in buffsDic)
                item.Value.Release();
            foreach (var item in debuffsDic)
                item.Value.Release();
            buffs.Clear();
            buffsDic.Clear();
            debuffs.Clear();
            debuffsDic.Clear();
            superArmor = 0;
            Taunter = -1;
            IdleClip = string.Empty;
            CastClipSpeed = 1f;
            ReduceCD = 0;
            timer = 0;
            Timer.Clear(OnTimer);
        }

        #region 私有方法
        private void Add(BuffData data)
        {
            if (data.DB.debuff) {
                // Dictionary.Add throws on a duplicate id, so callers check the dictionaries
                // first.
                debuffsDic.Add(data.Id, data);
                debuffs.Add(data);
            }
            else {
                buffsDic.Add(data.Id, data);
                buffs.Add(data);
            }

            if (data.DB.IsTaunt) {
                Taunter = data.caster;
            }
            if (data.DB.superArmor) {
                superArmor++;
            }
            // A buff that arrives with less than 3000 left starts blinking at once.
            if (data.expiredTime > 0 && data.expiredTime - ServerTime.Ins.Time < 3000) {
                data.flicker = true;
            }

            if (!string.IsNullOrEmpty(data.DB.clip)) {
                IdleClip = data.DB.clip;
                unit.Unit?.State.Effective(StateType.BUFF_IDLE_CLIP);//藏宝兽
            }
            if (data.DB.ATTR_attack_speed != 0 && data.DB.ATTR_attack_speed != 10000) {
                // The value 1 is treated as neutral, so the first speed buff replaces it instead
                // of adding to it. Example: 15000 gives 1.5, and a second buff of 12000 makes it
                // 2.7. Values 0 and 10000 are ignored.
                if (CastClipSpeed == 1f) {
                    CastClipSpeed = data.DB.ATTR_attack_speed * 0.0001f;
                }
                else {
                    CastClipSpeed += data.DB.ATTR_attack_speed * 0.0001f;
                }
            }
            
            if (data.expiredTime > 0) {
                timer++;
                // The loop is started only on the change from 0 to 1 timed buffs, so only one loop
                // is registered at a time.
                if (timer == 1) {
                    Timer.Loop(1, OnTimer);
                }
            }
            // 只有首层霸体状态才会释放buff表现
            data.DoInit(!data.DB.superArmor || superArmor <= 1);

            if (data.IsShowAtUI) {
                EventModule.Ins.TriggerEvent(Events.Skill_AddBuff, null, data, false);
            }

            // Same cooldown format as in Remove; the amount is added here and subtracted there.
            if (unit.IsOurSelf && !string.IsNullOrEmpty(data.DB.cd)) {
                float cd=0;
                if (data.DB.cd.Contains("=")) {
                    int[] cds = data.DB.cd.ToIntArr('=');
                    if (cds[0] == 0 || cds[0] == 2) {// 等于0，是吃血清减cd的特例，特殊处理
                        cd = cds[1] * 0.0001f;
                    }
                }
                else {
                    cd = data.DB.cd.ToInt() * 0.0001f;
                }
                
                ReduceCD += cd;
            }
        }

        private void OnTimer()
        {
            long now = ServerTime.Ins.Time;
            int count;
            BuffData data;
            // debuff
            count = debuffs.Count;
            if (count > 0) {
                // Iteration runs backwards because Remove deletes from this list, and that keeps
                // the indices of unvisited entries valid.
                for (int index = count - 1; index >= 0; index--) {
                    data = debuffs[index];
                    if (data.expiredTime > 0) {
                        if (now >= data.expiredTime) {
                            Remove(data.Id);
                        }
                        else if (!data.flicker && data.expiredTime - now <= 3000) {
                            data.flicker = true;
                            if (data.IsShowAtUI) {
                                EventModule.Ins.TriggerEvent(Events.Skill_CountdownBuff, null, data, false);
                            }
                        }
                    }
                }
            }

            // buff
            count = buffs.Count;
            if (count > 0) {
                for (int index = count - 1; index >= 0; index--) {
                    data = buffs[index];
                    if (data.expiredTime > 0) {
                        if (now >= data.expiredTime) {
                            Remove(data.Id);
                        }
                        else if (!data.flicker && data.expiredTime - now <= 3000) {
                            data.flicker = true;
                            if (data.IsShowAtUI) {
                                EventModule.Ins.TriggerEvent(Events.Skill_CountdownBuff, null, data, false);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// BUFF作用的状态
    /// </summary>
    public static class BuffState
    {
        /// <summary>
        /// 不匹配
        /// </summary>
        public const int UN_MATCHED = 1;
        /// <summary>
        /// 闪避
        /// </summary>
        public const int DODGE = 2;
        /// <summary>
        /// 隐身
        /// </summary>
        public const int INVISIBLE = 3;
        /// <summary>
        /// 视线
        /// </summary>
        public const int EYESIGHT = 4;
        /// <summary>
        /// 嘲讽
        /// </summary>
        public const int TAUNT = 5;
        /// <summary>
        /// 混乱
        /// </summary>
        public const int CONFUSION = 6;
        /// <summary>
        /// 死亡
        /// </summary>
        public const int DEATH = 7;

        /// <summary>
        /// 禁锢
        /// </summary>
        public const int FIXED_BODY = 21;
        /// <summary>
        /// 不能普攻
        /// </summary>
        public const int UN_COMMON_ATTACK = 22;
        /// <summary>
        /// 不能技能攻击
        /// </summary>
        public const int UN_SKILL_ATTACK = 23;
        /// <summary>
        /// 不能使用道具
        /// </summary>
        public const int UN_USE_ITEM = 24;
        /// <summary>
        /// 不能选中
        /// </summary>
        public const int NO_SELECTION = 29;
        
        /// <summary>
        /// add selects Effective or Ineffective for the mapped StateType; unmapped values do
        /// nothing.
        /// </summary>
        public static void ProcessState(UnitData unit, int state, bool add)
        {
            // A released unit or one without a scene object or state component is left untouched.
            if (unit.Released || unit.Unit == null || unit.Unit.State == null)
                return;
            
            int id = 0;
            switch (state) {
                case BuffState.FIXED_BODY:      // 禁锢
                    id = StateType.FIXED_BODY;
                    break;
                case BuffState.UN_COMMON_ATTACK:// 不能普攻
                    id = StateType.UN_COMMON_ATTACK;
                    break;
                case BuffState.NO_SELECTION:    // 禁止选中
                    id = StateType.NO_SELECTION;
                    break;
                case BuffState.INVISIBLE:       // 隐身
                    id = StateType.INVISIBLE;
                    break;
                case BuffState.EYESIGHT:        // 视野
                    // Eyesight, taunt and confusion states are applied only to the unit that
                    // IsSelf marks; on others, id stays 0 and nothing changes.
                    if (!unit.IsSelf) break;    // 只有主角单位
                    id = StateType.EYESIGHT;
                    break;
                case BuffState.UN_SKILL_ATTACK: // 不能使用技能
                    id = StateType.UN_SKILL_ATTACK;
                    break;
                case BuffState.UN_USE_ITEM:     // 不能使用道具
                    id = StateType.UN_USE_ITEM;
                    break;
                case BuffState.TAUNT:           // 嘲讽
                    if (!unit.IsSelf) break;    // 只有主角单位
                    id = StateType.TAUNT;
                    break;
                case BuffState.CONFUSION:       // 混乱
                    if (!unit.IsSelf) break;   // 只有主角单位
                    id = StateType.CONFUSION;
                    break;                                              
            }
            if (id != 0) {
                if (add) {
                    unit.Unit.State.Effective(id);
                }
                else {
                    unit.Unit.State.Ineffective(id);
                }
            }
        }
    }
}

/*
 * Abstract data record for one battle unit: identity, faction, display name and animation speeds,
 * plus a link to the UnitBase that presents it. Focus and activation are mirrored onto that unit.
 * Focused writes through to Unit.Focused, and SetActive stores the wanted state and then lets
 * ValidateActive push it to the body when it differs. Release clears the fields, hands the unit
 * back to UnitFactory and then returns this object to UnitDataFactory's pool. Subclasses decide in
 * CreateUnit how a unit is created.
 */
using AOT;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 战斗单位数据，若要创建一个新类型的单位，对应创建一个相应单位数据类型有限
    /// </summary>
    public abstract class UnitData
    {
        /// <summary>
        /// -1 means not initialised or released; Init sets the id and Release restores -1.
        /// </summary>
        public long Guid { get; private set; } = -1;
        
        public int faction = 0;            //玩家阵营 值相同视为同一阵营角色

        public string headIcon;            //头像
        
        public abstract int Type { get; }

        #region 类型（UnitManager 使用的名字，值即 UnitType 的）
        public const int TypeSelf = Play.UnitType.LEADER;
        public const int TypeHero = Play.UnitType.HERO;
        public const int TypeMonster = Play.UnitType.MONSTER;
        public const int TypeDropItem = Play.UnitType.DROP_ITEM;
        public const int TypePet = Play.UnitType.PET;
        public const int TypeGodProtect = Play.UnitType.GOD_PROTECT;
        public const int TypeBox = Play.UnitType.BOX;
        public const int TypeBonfireBox = Play.UnitType.BONFIRE_BOX;
        public const int TypeEscort = Play.UnitType.ESCORT;
        public const int TypeTombstone = Play.UnitType.TOMBSTONE;
        public const int TypeTrigger = Play.UnitType.TRIGGER;
        #endregion
        
        /// <summary>
        /// 是否正在关注
        /// </summary>
        public bool Focused
        {
            get => focused;
            // When no unit is attached, only the field changes; a unit attached later does not
            // receive the value from this setter.
            set
            {
                focused = value;
                if (Unit != null)
                {
                    //不执行方法，直接设置单位的关注状态以免死循环
                    Unit.Focused = value;
                }
            }
        }
        private bool focused;
        
        /// <summary>
        /// 是否己经被选中，可用于目标选择，技能/道具选择
        /// 表现有：选中单位脚下圆圈的颜色会发生变化
        /// </summary>
        public bool Selected { get; set; } = false;
        
        /// <summary>
        /// 是否被回收过，若己被回后则需清除所有引用
        /// </summary>
        public bool Released { get; protected set; } = false;

        /// <summary>
        /// 是否我方
        /// 即与当前客户端控制角色属同一玩家
        /// </summary>
        public virtual bool IsSelf => false;
        
        /// <summary>
        /// 是否自己
        /// 即为当前客户端控制角色
        /// </summary>
        public virtual bool IsOurSelf => false;
        
        public string Name { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        public float walkClipSpeed = 3f;

        public float walkLRClipSpeed = 3f;
        public float runClipSpeed = 5f;

        /// <summary>
        /// 所属的表现体
        /// </summary>
        public UnitBase Unit { get; protected set; }

        /// <summary>
        /// 方向
        /// </summary>
        public int x, y;

        /// <summary>
        /// 响应源设置的单位激活状态
        /// </summary>
        public bool ActiveSelf { get; protected set; } = false;

        /// <summary>
        /// 单位激活状态
        /// </summary>
        public bool Actived => Unit != null && Unit.Body.Actived;
        
        /// <summary>
        /// true时表示该数据可计数，包括显示UI，计算血量等操作，若false表示非可计数类似特效，购置物等
        /// </summary>
        public virtual bool ActiveCounting => true;
        
        /// <summary>
        /// 是否可被攻击
        /// </summary>
        public virtual bool CanBeAttacked => false;

        /// <summary>
        /// 单位是否在镜头内，可见
        /// </summary>
        public bool InCamera => Unit != null && Unit.InCamera;

        /// <summary>
        /// 处理完成时间
        /// </summary>
        public float dealwithTime;
        
        /// <summary>
        /// 该单位是否可以被锁定
        /// </summary>
        public virtual bool LockEnabled => false;

        /// <summary>
        /// Sets only the identity and clears Released. Other fields keep the values Release left,
        /// so a pooled object starts from those reset values.
        /// </summary>
        public virtual void Init(long guid)
        {
            this.Guid = guid;
            this.Released = false;
        }

        /// <summary>
        /// 每帧判断头部信息栏的适应状态
        /// </summary>
        public virtual void ValidateHeadInfo(Vector3 focusedPosition)
        { }

        /// <summary>
        /// 设置是否激活
        /// </summary>
        public virtual void SetActive(bool active, bool releaseAssetAtInactive = false)
        {
            // Repeating the current value returns early without revalidating the body.
            if (ActiveSelf == active)
            {
                return;
            }
            
            ActiveSelf = active;
            // Passes releaseAssetAtInactive on to Body.SetActive through ValidateActive.
            ValidateActive(releaseAssetAtInactive, false);  
        }
        
        /// <summary>
        /// 判断是否需要激活
        /// </summary>
        public virtual bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            // Calls Body.SetActive only when the wanted state differs from the body's actual
            // Actived, and returns true when a change was requested. With no unit attached it
            // returns false. When a unit is attached, its Body must be non-null, since Actived
            // dereferences it.
            if (Unit != null && ActiveSelf != Actived)
            {
                Unit.Body.SetActive(ActiveSelf, releaseAssetAtInactive);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 当被选择执行时触发，可扩展
        /// </summary>
        public virtual bool DoSelect()
        { return false; }

        /// <summary>
        /// 回收数据
        /// </summary>
        public virtual void Release()
        {
            // Released must be true before UnitDataFactory.Recover, which ignores data whose
            // Released is false. focused is written directly, so this line leaves the unit's own
            // flag alone; the unit resets it in its own Release.
            this.Released = true;
            this.focused = false;
            this.Selected = false;
            this.ActiveSelf = false;
            this.Name = string.Empty;
            this.Guid = -1;
            this.dealwithTime = 0f;
            this.faction = 0;
            this.headIcon = string.Empty;

            if (Unit != null)
            {
                // UnitFactory.Recover runs the unit's Release and pools it. The reference is then
                // dropped so this data no longer points at a pooled unit.
                UnitFactory.Ins.Recover(this.Unit);
                Unit = null;
            }

            // Pooled only if UnitDataFactory already has a pool for this runtime type.
            UnitDataFactory.Recover(this);
        }
        
        /// <summary>
        /// 创建数据
        /// </summary>
        public abstract bool CreateUnit();
    }
}

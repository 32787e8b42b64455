/*
 * Gameplay event keys for scene and combat systems, each built once when the class initializes,
 * from a category string and a name string. They are passed to EventModule.WatchEvent and
 * TriggerEvent in the same way as the framework codes. Each code's payload is whatever its sender
 * passes as arg1. Several actions come as separate add/remove or start/over codes, so a listener
 * that mirrors a state has to watch every member of the set.
 */
using HotUpdate.Event;

namespace HotUpdate
{
    /// <summary>
    /// 场景和战斗中的事件：自己、英雄、怪物、宠物、技能、掉落、采集等
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// Collect and Collect_View share the Collect category but differ in name, so a listener on
        /// one is never called for the other.
        /// </summary>
        public static readonly EventCode Collect = new EventCode("Collect", "Collect");
        public static readonly EventCode Collect_View = new EventCode("Collect", "View");

        /// <summary>
        /// Three independent drop codes; watching one does not deliver the others.
        /// </summary>
        public static readonly EventCode DropItem_Removed = new EventCode("DropItem", "Removed");
        public static readonly EventCode DropItem_Showed = new EventCode("DropItem", "Showed");
        public static readonly EventCode DropItem_TimeOver = new EventCode("DropItem", "TimeOver");

        /// <summary>
        /// Add and Remove are two separate codes, each needing its own watch.
        /// </summary>
        public static readonly EventCode GodProtect_Add = new EventCode("GodProtect", "Add");
        public static readonly EventCode GodProtect_Remove = new EventCode("GodProtect", "Remove");

        /// <summary>
        /// Hero codes are distinct from the Self codes below, so a listener on Hero_Dead is not
        /// called for Self_Dead.
        /// </summary>
        public static readonly EventCode Hero_Add = new EventCode("Hero", "Add");
        public static readonly EventCode Hero_Dead = new EventCode("Hero", "Dead");
        public static readonly EventCode Hero_EnterView = new EventCode("Hero", "EnterView");
        public static readonly EventCode Hero_Remove = new EventCode("Hero", "Remove");
        public static readonly EventCode Hero_Revive = new EventCode("Hero", "Revive");
        public static readonly EventCode Hero_UpdatePosition = new EventCode("Hero", "UpdatePosition");

        /// <summary>
        /// Monster_Dead, Monster_Dead_Remove and Monster_Remove are three separate codes, with name
        /// strings Dead, Dead_Remove and Remove; each needs its own watch.
        /// </summary>
        public static readonly EventCode Monster_Add = new EventCode("Monster", "Add");
        public static readonly EventCode Monster_BossHpChange = new EventCode("Monster", "BossHpChange");
        public static readonly EventCode Monster_BossRevive = new EventCode("Monster", "BossRevive");
        public static readonly EventCode Monster_Dead = new EventCode("Monster", "Dead");
        public static readonly EventCode Monster_Dead_Remove = new EventCode("Monster", "Dead_Remove");
        public static readonly EventCode Monster_Remove = new EventCode("Monster", "Remove");
        public static readonly EventCode Monster_UpdatePosition = new EventCode("Monster", "UpdatePosition");

        /// <summary>
        /// The only code in the Npc category.
        /// </summary>
        public static readonly EventCode Npc_TaskStateChange = new EventCode("Npc", "TaskStateChange");

        /// <summary>
        /// MountOn and MountOff are separate codes, as are Add and Remove.
        /// </summary>
        public static readonly EventCode Pet_Add = new EventCode("Pet", "Add");
        public static readonly EventCode Pet_MountOff = new EventCode("Pet", "MountOff");
        public static readonly EventCode Pet_MountOn = new EventCode("Pet", "MountOn");
        public static readonly EventCode Pet_Remove = new EventCode("Pet", "Remove");

        /// <summary>
        /// These share the Scene category with CoreEventCode's scene codes, and only the name
        /// string tells them apart.
        /// </summary>
        public static readonly EventCode Scene_Change = new EventCode("Scene", "Change");
        public static readonly EventCode Scene_Chest_Enter_View = new EventCode("Scene", "Chest_Enter_View");
        public static readonly EventCode Scene_Chest_Leave_View = new EventCode("Scene", "Chest_Leave_View");
        public static readonly EventCode Scene_FindedNPC = new EventCode("Scene", "FindedNPC");
        /// <summary>
        /// Enter and leave come as separate codes for chests and monsters. Scene_Player_Leave_View
        /// has no Scene enter counterpart, while Hero_EnterView sits in the Hero category.
        /// </summary>
        public static readonly EventCode Scene_Monster_Enter_View = new EventCode("Scene", "Monster_Enter_View");
        public static readonly EventCode Scene_Monster_Leave_View = new EventCode("Scene", "Monster_Leave_View");
        public static readonly EventCode Scene_NearestShortcut = new EventCode("Scene", "NearestShortcut");
        public static readonly EventCode Scene_Player_Leave_View = new EventCode("Scene", "Player_Leave_View");
        /// <summary>
        /// PoseActionStart, PoseActionOver and PoseClipOver are three distinct codes.
        /// </summary>
        public static readonly EventCode Scene_PoseActionOver = new EventCode("Scene", "PoseActionOver");
        public static readonly EventCode Scene_PoseActionStart = new EventCode("Scene", "PoseActionStart");
        public static readonly EventCode Scene_PoseClipOver = new EventCode("Scene", "PoseClipOver");
        public static readonly EventCode Scene_SelectedUnit = new EventCode("Scene", "SelectedUnit");
        public static readonly EventCode Scene_TriggerUnit = new EventCode("Scene", "TriggerUnit");
        public static readonly EventCode Scene_UpdateHp = new EventCode("Scene", "UpdateHp");

        /// <summary>
        /// StateEffective and StateInEffective are separate from StateChanged, so each one needs
        /// its own watch.
        /// </summary>
        public static readonly EventCode Self_AssetLoaded = new EventCode("Self", "AssetLoaded");
        public static readonly EventCode Self_Dead = new EventCode("Self", "Dead");
        public static readonly EventCode Self_EnterScene = new EventCode("Self", "EnterScene");
        public static readonly EventCode Self_EscrowerEnable = new EventCode("Self", "EscrowerEnable");
        public static readonly EventCode Self_HpChange = new EventCode("Self", "HpChange");
        public static readonly EventCode Self_Inited = new EventCode("Self", "Inited");
        public static readonly EventCode Self_KillUnit = new EventCode("Self", "KillUnit");
        public static readonly EventCode Self_MoveStart = new EventCode("Self", "MoveStart");
        public static readonly EventCode Self_MoveStop = new EventCode("Self", "MoveStop");
        public static readonly EventCode Self_StateChanged = new EventCode("Self", "StateChanged");
        public static readonly EventCode Self_StateEffective = new EventCode("Self", "StateEffective");
        public static readonly EventCode Self_StateInEffective = new EventCode("Self", "StateInEffective");
        public static readonly EventCode Self_Teleport = new EventCode("Self", "Teleport");
        public static readonly EventCode Self_UpdateForward = new EventCode("Self", "UpdateForward");
        public static readonly EventCode Self_UpdatePosition = new EventCode("Self", "UpdatePosition");

        /// <summary>
        /// Buff changes are split across AddBuff, ChangedBuff, CountdownBuff and RemoveBuff, and
        /// charging across StartCharging and ChargingChanged.
        /// </summary>
        public static readonly EventCode Skill_AddBuff = new EventCode("Skill", "AddBuff");
        public static readonly EventCode Skill_AngreChanged = new EventCode("Skill", "AngreChanged");
        public static readonly EventCode Skill_Attack = new EventCode("Skill", "Attack");
        public static readonly EventCode Skill_Cast_Over = new EventCode("Skill", "Cast_Over");
        public static readonly EventCode Skill_ChangedBuff = new EventCode("Skill", "ChangedBuff");
        public static readonly EventCode Skill_ChargingChanged = new EventCode("Skill", "ChargingChanged");
        public static readonly EventCode Skill_CountdownBuff = new EventCode("Skill", "CountdownBuff");
        public static readonly EventCode Skill_Over = new EventCode("Skill", "Over");
        public static readonly EventCode Skill_RemoveBuff = new EventCode("Skill", "RemoveBuff");
        public static readonly EventCode Skill_Repel = new EventCode("Skill", "Repel");
        public static readonly EventCode Skill_StartCD = new EventCode("Skill", "StartCD");
        public static readonly EventCode Skill_StartCharging = new EventCode("Skill", "StartCharging");

        /// <summary>
        /// Timeline is the only code in its category.
        /// </summary>
        public static readonly EventCode Timeline_Stop = new EventCode("Timeline", "Stop");
    }
}

/*
 * Declares the catalogue of EventCode values that the play code raises and listens for, one public
 * static readonly field per event, such as a server reply, a data refresh or a reset. Each value
 * is built from two strings, a group and a name. Many names repeat across groups, for example
 * "Get_Data" under LuckDraw, Exchange, CostRebate and others, so only the pair tells two codes
 * apart. The group usually follows the region and the field prefix, but not everywhere: three
 * talent codes sit in "Train", two slot machine codes in "Mail" and several feature views in
 * "View". There are no methods; the fields are set once when the type is initialized, and no
 * initializer reads another field.
 */
using System.Text;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// Holds no instance state, so every use goes through the type name, as in
    /// EventId.Actor_DataInit_Ok. The regions and the comment lines above them only group fields
    /// for reading and have no effect on any value.
    /// </summary>
    public class EventId
    {

        /// <summary>
        /// The first constructor argument is the group and the second is the name. "Hero" and
        /// "System" appear again under "WeeklyReset", so ("DailyReset","Hero") and
        /// ("WeeklyReset","Hero") differ only in their group string.
        /// </summary>
        public static readonly EventCode DailyReset_Hero = new EventCode("DailyReset", "Hero");//日重置-角色
        /// <summary>
        /// Shares the "DailyReset" group with the hero code above, and only the name "System"
        /// separates them. A system reset and a hero reset are therefore two distinct codes, not
        /// one code carrying a flag.
        /// </summary>
        public static readonly EventCode DailyReset_System = new EventCode("DailyReset", "System");//日重置-系统
        /// <summary>
        /// The weekly counterpart of the hero daily reset. It has a group of its own,
        /// "WeeklyReset", rather than a second name under "DailyReset".
        /// </summary>
        public static readonly EventCode WeeklyReset_Hero = new EventCode("WeeklyReset", "Hero");//周重置-角色
        /// <summary>
        /// Completes a two-by-two set: two groups times two names give four reset codes, and this
        /// one is ("WeeklyReset","System").
        /// </summary>
        public static readonly EventCode WeeklyReset_System = new EventCode("WeeklyReset", "System");//周重置-系统




        /// <summary>
        /// nameof(Module_Initialized) is a compile-time constant equal to the field's own name, so
        /// the pair is ("System","Module_Initialized"). Renaming the field therefore renames the
        /// event string. The "System" group is also used by System_PrizeGet and
        /// System_PrizeStatusGet in the later System region.
        /// </summary>
        public static readonly EventCode Module_Initialized = new EventCode("System", nameof(Module_Initialized));//模块初始化完成

        /// <summary>
        /// Neither string matches the field name. The pair is ("HongDian","HDState"), so a search
        /// of the strings for "HD_StateEvent" finds nothing.
        /// </summary>
        public static readonly EventCode HD_StateEvent = new EventCode("HongDian", "HDState");//红点事件
        //角色
        #region Role
        public static readonly EventCode RoleSummary_Update = new EventCode("RoleSummary", "Update");
        /// <summary>
        /// The bare name "Ok" is also used by OnRankGetOk under "Rank". Only the group
        /// "RoleBaseInfo" separates the two codes.
        /// </summary>
        public static readonly EventCode RoleBaseInfo = new EventCode("RoleBaseInfo", "Ok");//玩家基础信息
        /// <summary>
        /// Although it is declared in the Role region, this code is in the "View" group, which it
        /// shares with the currency, bag, equipment and immortal view codes further down. A region
        /// never sets the group.
        /// </summary>
        public static readonly EventCode View_AttrcyChange = new EventCode("View", "AttrcyChange");
        /// <summary>
        /// ("View","ExpChange") differs in both group and letter case from the VIP code
        /// ("VIP","EXPChange").
        /// </summary>
        public static readonly EventCode View_ExpChange = new EventCode("View", "ExpChange");
        /// <summary>
        /// Has the same name as God_Protect_Level_Change, which is ("GodProtect","LevelChange").
        /// The two codes differ only in group.
        /// </summary>
        public static readonly EventCode View_LevelChange = new EventCode("View", "LevelChange");
        #endregion
        //引导
        #region
        public static readonly EventCode Guide_Execute = new EventCode("Guide", "Execute");
        /// <summary>
        /// Shares the "Guide" group with Guide_Execute, and the two differ only by the names
        /// "Execute" and "ForceFinish".
        /// </summary>
        public static readonly EventCode Guide_ForceFinish = new EventCode("Guide", "ForceFinish");//服务器通知拦截完成
        #endregion    
        //主界面 
        #region  Main
        public static readonly EventCode MainView_FightEnable = new EventCode("MainView", "FightEnable");
        /// <summary>
        /// The MainView codes keep the "MainView" group. MainBoss_Enable, MainBot_Change and
        /// MainCtl_Enable in the same region each use a group of their own.
        /// </summary>
        public static readonly EventCode MainView_BothSidesDisplay = new EventCode("MainView", "BothSidesDisplay");
        /// <summary>
        /// Each name here is the field name with the "MainView_" prefix removed, e.g.
        /// MainView_RefreshAutoSkillState becomes "RefreshAutoSkillState".
        /// </summary>
        public static readonly EventCode MainView_RefreshAutoSkillState = new EventCode("MainView", "RefreshAutoSkillState");
        public static readonly EventCode MainView_RefreshActorSwitchState = new EventCode("MainView", "RefreshActorSwitchState");
        public static readonly EventCode MainView_RefreshGodProtectState = new EventCode("MainView", "RefreshGodProtectState");
        /// <summary>
        /// The four Refresh…State names in this group differ only in the part between "Refresh" and
        /// "State": AutoSkill, ActorSwitch, GodProtect and SkillSlot.
        /// </summary>
        public static readonly EventCode MainView_RefreshSkillSlotState = new EventCode("MainView", "RefreshSkillSlotState");

        /// <summary>
        /// ("MainBoss","Enable") and ("MainCtl","Enable") have the same name, so only the group
        /// tells them apart.
        /// </summary>
        public static readonly EventCode MainBoss_Enable = new EventCode("MainBoss", "Enable");
        /// <summary>
        /// The name "Change" is also the name of Actor_Change, which is ("Actor","Change"). The
        /// groups "MainBot" and "Actor" keep the two codes distinct.
        /// </summary>
        public static readonly EventCode MainBot_Change = new EventCode("MainBot", "Change");
        public static readonly EventCode MainCtl_Enable = new EventCode("MainCtl", "Enable");

        #endregion

        //角色数据
        #region Actor
        public static readonly EventCode Actor_GetAll_OK = new EventCode("Actor", "GetAll_OK");                                         //请求所有角色数据返回成功
        /// <summary>
        /// In the Actor group the name is mostly the field name without its "Actor_" prefix, e.g.
        /// Actor_DataInit_Ok becomes "DataInit_Ok". Actor_Active_Broadcast is the exception.
        /// </summary>
        public static readonly EventCode Actor_DataInit_Ok = new EventCode("Actor", "DataInit_Ok");                                     //角色数据初始化成功
        /// <summary>
        /// Success and failure are separate codes, here "StarUpgrade_Err" and "StarUpgrade_OK". The
        /// outcome is carried by which code is raised, so code that handles both outcomes refers to
        /// both fields.
        /// </summary>
        public static readonly EventCode Actor_StarUpgrade_Err = new EventCode("Actor", "StarUpgrade_Err");                             //角色升星失败
        public static readonly EventCode Actor_StarUpgrade_OK = new EventCode("Actor", "StarUpgrade_OK");                               //角色升星成功
        /// <summary>
        /// The level upgrade follows the same Err/OK split as the star upgrade, as
        /// ("Actor","LevelUpgrade_Err") and ("Actor","LevelUpgrade_OK").
        /// </summary>
        public static readonly EventCode Actor_LevelUpgrade_Err = new EventCode("Actor", "LevelUpgrade_Err");                           //角色升级失败
        public static readonly EventCode Actor_LevelUpgrade_OK = new EventCode("Actor", "LevelUpgrade_OK");                             //角色升级成功
        /// <summary>
        /// Adding a member has three codes: this failure code, the success code below, and the
        /// separate "AddMember_Main" for the main character.
        /// </summary>
        public static readonly EventCode Actor_AddMember_Err = new EventCode("Actor", "AddMember_Err");                                 //角色上阵失败
        public static readonly EventCode Actor_AddMember_OK = new EventCode("Actor", "AddMember_OK");                                   //角色上阵成功
        /// <summary>
        /// "AddMember_Main" is a third name beside the Err and OK pair, not a variant of either
        /// one.
        /// </summary>
        public static readonly EventCode Actor_AddMember_Main = new EventCode("Actor", "AddMember_Main");                               //主角色 添加 
        /// <summary>
        /// Removal mirrors addition with "RemoveMember_Err", "RemoveMember_OK" and
        /// "RemoveMember_Main".
        /// </summary>
        public static readonly EventCode Actor_RemoveMember_Err = new EventCode("Actor", "RemoveMember_Err");                           //角色下阵失败
        public static readonly EventCode Actor_RemoveMember_OK = new EventCode("Actor", "RemoveMember_OK");                             //角色下阵成功
        public static readonly EventCode Actor_RemoveMember_Main= new EventCode("Actor", "RemoveMember_Main");                          //主角色 移除 
        /// <summary>
        /// The name keeps the field's "Tram" spelling. The string is passed to EventCode as
        /// written, so that spelling is part of the value.
        /// </summary>
        public static readonly EventCode Actor_TramChange_Err = new EventCode("Actor", "TramChange_Err");                               //变阵失败
        /// <summary>
        /// The suffix here is "Ok", while AddMember and StarUpgrade use "OK". Letter case is not
        /// uniform inside this group, so copy a name exactly instead of building it from a pattern.
        /// </summary>
        public static readonly EventCode Actor_TramChange_Ok = new EventCode("Actor", "TramChange_Ok");                                 //变阵成功
        /// <summary>
        /// The bare name "Change" stands beside "Change_Ok" and "Change_Broadcast". All three are
        /// distinct names in the Actor group.
        /// </summary>
        public static readonly EventCode Actor_Change = new EventCode("Actor", "Change");                                               //请求激活某角色失败
        public static readonly EventCode Actor_Change_Ok = new EventCode("Actor", "Change_Ok");                                         //成功激活某角色
        /// <summary>
        /// ("Actor","Change_Broadcast") is one of two broadcast codes in this group; the next one
        /// is built differently.
        /// </summary>
        public static readonly EventCode Actor_Change_Broadcast = new EventCode("Actor", "Change_Broadcast");                           //全服广播激活了某角色
        /// <summary>
        /// Unlike its neighbours, the name repeats the prefix, which gives
        /// ("Actor","Actor_Active_Broadcast"). It is a different code from "Change_Broadcast"
        /// above.
        /// </summary>
        public static readonly EventCode Actor_Active_Broadcast = new EventCode("Actor", "Actor_Active_Broadcast");                     //全剧广播激活了角色
        /// <summary>
        /// The name "Leader_Set_Ok" drops only the "Actor_" prefix, like most codes in this group.
        /// </summary>
        public static readonly EventCode Actor_Leader_Set_Ok = new EventCode("Actor", "Leader_Set_Ok");                                 //设队长成功
        /// <summary>
        /// "Assist_Up_Ok" and "Assist_Up_Down" are two separate names, so the up and down outcomes
        /// for assist characters are two separate codes.
        /// </summary>
        public static readonly EventCode Actor_Assist_Up_Ok = new EventCode("Actor", "Assist_Up_Ok");                                   //辅助角色上阵成功
        public static readonly EventCode Actor_Assist_Up_Down = new EventCode("Actor", "Assist_Up_Down");                               //辅助角色下阵成功
        /// <summary>
        /// "Full_Hp" is the last code in the Actor group. Every Actor code here passes the group
        /// string "Actor".
        /// </summary>
        public static readonly EventCode Actor_Full_Hp = new EventCode("Actor", "Full_Hp");                                             //全体角色满血复活
        #endregion

        //Pet 灵宠
        #region Pet
        /// <summary>
        /// 灵宠召唤返回数据
        /// </summary>
        public static readonly EventCode Pet_CallResultBack = new EventCode("Pet", "Pet_CallResultBack");

        /// <summary>
        /// 灵宠召唤中十连召唤进入下一抽卡环节
        /// </summary>
        public static readonly EventCode Pet_TenCallNext = new EventCode("Pet", "Pet_TenCallNext");

        /// <summary>
        /// Boss页面关闭时有其他界面玩家装备了灵宠
        /// </summary>
        public static readonly EventCode Pet_EquipItemChange = new EventCode("Pet", "Pet_EquipItemChange");


        #endregion
        //技能
        #region Skill
        //技能
        public static readonly EventCode Skill_Get_OK = new EventCode("Skill", "Get_OK");

        /// <summary>
        /// The name "Piont_Change" is passed as written. "Point_Change" would be a different
        /// string, and it is in fact the name of Talent_Point_Change under "Train".
        /// </summary>
        public static readonly EventCode Skill_Piont_Change = new EventCode("Skill", "Piont_Change");


        /// <summary>
        /// ("Skill","Upgrade_Ok") shares its name with the Call, Treasure and Hire upgrade codes.
        /// Each is told apart only by its group.
        /// </summary>
        public static readonly EventCode Skill_Upgrade_Ok = new EventCode("Skill", "Upgrade_Ok");

        #endregion
        //培养系统
        #region Train
        public static readonly EventCode Train_Get_OK = new EventCode("Train", "Train_Get_OK");//培养系统 灵兽init OK

        /// <summary>
        /// nameof yields the upper-case field name, so the pair is ("Train","TRAIN_UPGRADE_ERR").
        /// The literal "Train_Get_OK" above only happens to match its field name, but these names
        /// follow any rename of their fields.
        /// </summary>
        public static readonly EventCode TRAIN_UPGRADE_ERR = new EventCode("Train", nameof(TRAIN_UPGRADE_ERR));//培养系统 灵兽train ERR
        /// <summary>
        /// The success counterpart, built the same way with nameof, giving
        /// ("Train","TRAIN_UPGRADE_OK").
        /// </summary>
        public static readonly EventCode TRAIN_UPGRADE_OK = new EventCode("Train", nameof(TRAIN_UPGRADE_OK));//培养系统 灵兽train OK

        /// <summary>
        /// nameof gives ("Train","TRAIN_STAGE_UPGRADE"). This is a stage change, separate from the
        /// upgrade OK and ERR codes.
        /// </summary>
        public static readonly EventCode TRAIN_STAGE_UPGRADE = new EventCode("Train", nameof(TRAIN_STAGE_UPGRADE));//培养系统 灵兽 阶段升级
        /// <summary>
        /// ("Train","TRAIN_SILVER_COST") is the last nameof-built code in the Train region.
        /// </summary>
        public static readonly EventCode TRAIN_SILVER_COST = new EventCode("Train", nameof(TRAIN_SILVER_COST));//培养系统 灵兽 消耗铜钱
        #endregion
        //天赋系统
        #region Talent
        public static readonly EventCode Talent_Get_Ok = new EventCode("Train", "Get_Ok");//天赋 init OK
        /// <summary>
        /// The talent codes for point change, level upgrade and the init code above it use the
        /// group "Train". ("Train","Get_Ok") therefore shares a group with the training codes and
        /// differs from ("Train","Train_Get_OK") only by name.
        /// </summary>
        public static readonly EventCode Talent_Point_Change = new EventCode("Train", "Point_Change");//天赋 消耗点数
        /// <summary>
        /// ("Train","Level_Upgrade") differs from the training stage code
        /// ("Train","TRAIN_STAGE_UPGRADE") by name only.
        /// </summary>
        public static readonly EventCode Talent_Level_Upgrade = new EventCode("Train", "Level_Upgrade");//天赋 升级
        /// <summary>
        /// Only the reset code uses the group "Talent", so the talent codes are split between two
        /// groups. Picking codes by the group "Talent" yields this one field alone.
        /// </summary>
        public static readonly EventCode Talent_Reset_Ok = new EventCode("Talent", "Reset_Ok");//天赋 重置
        #endregion
        //装备
        #region Equip
        public static readonly EventCode Equip_Active = new EventCode("Equip", "Active");//装备激活
        /// <summary>
        /// The Equip names drop the prefix, e.g. Equip_LvUp_OK becomes ("Equip","LvUp_OK"). From
        /// LvUp through Quick, each action has an OK and an Err code.
        /// </summary>
        public static readonly EventCode Equip_LvUp_OK = new EventCode("Equip", "LvUp_OK");//装备升级 成功
        public static readonly EventCode Equip_LvUp_Err = new EventCode("Equip", "LvUp_Err");//装备升级 失败
        /// <summary>
        /// Strengthening keeps the same pairing as leveling: "Strength_OK" and "Strength_Err".
        /// </summary>
        public static readonly EventCode Equip_Strength_OK = new EventCode("Equip", "Strength_OK");//装备强化 成功
        public static readonly EventCode Equip_Strength_Err = new EventCode("Equip", "Strength_Err");//装备强化 失败
        /// <summary>
        /// Composing, "Compose_OK" and "Compose_Err", is a separate pair from the pet code
        /// ("Pet","Compose_New").
        /// </summary>
        public static readonly EventCode Equip_Compose_OK = new EventCode("Equip", "Compose_OK");//装备合成 成功
        public static readonly EventCode Equip_Compose_Err = new EventCode("Equip", "Compose_Err");//装备合成 失败
        /// <summary>
        /// Put-on and take-off each have their own OK and Err pair. ("Equip","PutOn_OK") differs
        /// from the treasure code ("Treasure","PutOn_Ok") in both group and case.
        /// </summary>
        public static readonly EventCode Equip_PutOn_OK = new EventCode("Equip", "PutOn_OK");//装备穿戴 成功
        public static readonly EventCode Equip_PutOn_Err = new EventCode("Equip", "PutOn_Err");//装备穿戴 失败
        public static readonly EventCode Equip_TakeOff_OK = new EventCode("Equip", "TakeOff_OK");//装备卸载 成功
        public static readonly EventCode Equip_TakeOff_Err = new EventCode("Equip", "TakeOff_Err");//装备卸载 失败
        /// <summary>
        /// "Quick_OK" and "Quick_Err" close the OK/Err pairs in this group. The two codes after
        /// them have no outcome suffix.
        /// </summary>
        public static readonly EventCode Equip_Quick_OK = new EventCode("Equip", "Quick_OK");//装备快速操作 成功
        public static readonly EventCode Equip_Quick_Err = new EventCode("Equip", "Quick_Err");//装备快速操作 失败
        /// <summary>
        /// The name "ONChoose" keeps the upper-case "ON" of the field as written.
        /// </summary>
        public static readonly EventCode Equip_ONChoose = new EventCode("Equip", "ONChoose");//装备一键选择
        /// <summary>
        /// ("Equip","GetAll") has no outcome suffix, unlike ("Actor","GetAll_OK") and
        /// ("Illustration","GetAll_Ok").
        /// </summary>
        public static readonly EventCode Equip_GetAll = new EventCode("Equip", "GetAll");//装备请求所有
        #endregion
        //图鉴
        #region Illustration
        public static readonly EventCode Illustration_GetAll_Ok = new EventCode("Illustration", "GetAll_Ok");
        /// <summary>
        /// "Upgrade_OK" ends in upper-case K, while Skill and Call use "Upgrade_Ok". The groups
        /// already keep these codes apart.
        /// </summary>
        public static readonly EventCode Illustration_Upgrade_OK = new EventCode("Illustration", "Upgrade_OK");//图鉴 升级奖励领取
        #endregion
        //召唤界面
        #region Call
        public static readonly EventCode Call_Ok = new EventCode("Call", "Call_Ok");//召唤5次
        /// <summary>
        /// Repeats the prefix, giving ("Call","Call_Hot_Change_Data"), just as Call_Ok is
        /// ("Call","Call_Ok").
        /// </summary>
        public static readonly EventCode Call_Hot_Change_Data = new EventCode("Call", "Call_Hot_Change_Data");//召唤界面 秘保 奇珍 返回数据
        /// <summary>
        /// Drops the prefix, unlike the two codes above, so the pair is ("Call","Upgrade_Ok").
        /// </summary>
        public static readonly EventCode Call_Upgrade_Ok = new EventCode("Call", "Upgrade_Ok");//召唤界面天木技能升级
        #endregion
        //任务
        #region Target
        public static readonly EventCode Target_TaskGetAllOk = new EventCode("Target", "GetAllOk");//目标任务获取全部任务成功
        /// <summary>
        /// Target_TaskGetAllOk above maps to the name "GetAllOk", leaving out "Task". The other
        /// Target codes use the field suffix directly, such as "DailyTaskChange".
        /// </summary>
        public static readonly EventCode Target_DailyTaskChange = new EventCode("Target", "DailyTaskChange");//目标任务日常任务变化
        /// <summary>
        /// ("Target","LoopTaskChange") is the loop-task counterpart of the daily-task change above.
        /// </summary>
        public static readonly EventCode Target_LoopTaskChange = new EventCode("Target", "LoopTaskChange");//目标任务循环任务变化任务变化
        public static readonly EventCode Target_ScorePrizeChange = new EventCode("Target", "ScorePrizeChange");//目标任务积分阶段状态变化
        /// <summary>
        /// The three prize codes, "ScorePrizeGet", "DailyPrizeGet" and "LoopPrizeGet", differ only
        /// by name within "Target".
        /// </summary>
        public static readonly EventCode Target_ScorePrizeGet = new EventCode("Target", "ScorePrizeGet");//获取积分奖励成功
        public static readonly EventCode Target_DailyPrizeGet = new EventCode("Target", "DailyPrizeGet");//获取积分日常奖励成功
        public static readonly EventCode Target_LoopPrizeGet = new EventCode("Target", "LoopPrizeGet");//获取循环任务奖励成功
        /// <summary>
        /// Uses "DailyReset" as a name, while DailyReset_Hero and DailyReset_System use it as a
        /// group. The pair ("Target","DailyReset") shares no string position with them.
        /// </summary>
        public static readonly EventCode Target_DailyReset = new EventCode("Target", "DailyReset");//目标任务日重置
        /// <summary>
        /// "Suit_Active_Ok" is the only name in the Target group that contains underscores.
        /// </summary>
        public static readonly EventCode Target_Suit_Active_Ok = new EventCode("Target", "Suit_Active_Ok");//套装组合激活
        #endregion

        //主线任务
        #region
        public static readonly EventCode Task_Add_Main_Task = new EventCode("Task", "Add_Main_Task");
        /// <summary>
        /// The main-task codes share the "Task" group with the dungeon-task codes. The word "Main"
        /// or "Dungeon" inside the name separates them.
        /// </summary>
        public static readonly EventCode Task_Switch_Main_Task = new EventCode("Task", "Switch_Main_Task");
        /// <summary>
        /// ("Task","Refresh_Main_Task_Count") matches its field name without the "Task_" prefix.
        /// </summary>
        public static readonly EventCode Task_Refresh_Main_Task_Count = new EventCode("Task", "Refresh_Main_Task_Count");
        #endregion

        //副本任务
        #region
        public static readonly EventCode Task_Add_Dungeon_Task = new EventCode("Task", "Add_Dungeon_Task");
        /// <summary>
        /// Removal exists for dungeon tasks, as ("Task","Remove_Dungeon_Task"), but the main-task
        /// codes have no remove counterpart.
        /// </summary>
        public static readonly EventCode Task_Remove_Dungeon_Task = new EventCode("Task", "Remove_Dungeon_Task");
        public static readonly EventCode Task_Switch_Dungeon_Task = new EventCode("Task", "Switch_Dungeon_Task");
        /// <summary>
        /// The name keeps the "Task_" prefix, giving ("Task","Task_Refresh_Dungeon_Task_Count").
        /// Its main-task counterpart above has no such prefix.
        /// </summary>
        public static readonly EventCode Task_Refresh_Dungeon_Task_Count = new EventCode("Task", "Task_Refresh_Dungeon_Task_Count");
        #endregion

        //任务
        #region
        public static readonly EventCode Task_Finished = new EventCode("Task", "Finished");//全部任务完成
        #endregion
        //界面子数据刷新
        #region View
        public static readonly EventCode View_CurrencyChange = new EventCode("View", "CurrencyChange");//货币变化

        /// <summary>
        /// ("View","BagItemChange") has the same name as AwakenBag_BagItemChange. Only the groups
        /// "View" and "AwakenBag" separate them.
        /// </summary>
        public static readonly EventCode View_BagItemChange = new EventCode("View", "BagItemChange");//背包道具变更
        public static readonly EventCode View_BagItemShowToBagChange = new EventCode("View", "BagItemShowToBagChange");//背包刷新
        /// <summary>
        /// Bag initialization, "BagInited", is one of four …BagInited names in the View group; the
        /// others are for the card, weapon spirit and immortal bags.
        /// </summary>
        public static readonly EventCode View_BagInited = new EventCode("View", "BagInited");//背包道具 初始化完成
        public static readonly EventCode View_BagItemUse = new EventCode("View", "BagItemUse");//背包使用道具 返回
        public static readonly EventCode View_BagSort = new EventCode("View", "BagSort");//背包整理 返回
        /// <summary>
        /// The use, sort and resolve replies are three separate names, "BagItemUse", "BagSort" and
        /// "BagItemResolve", in the View group.
        /// </summary>
        public static readonly EventCode View_BagItemResolve = new EventCode("View", "BagItemResolve");//背包道具分解 返回

        
        /// <summary>
        /// ("View","CardBagInited") stays in the View group even though it concerns a separate bag.
        /// </summary>
        public static readonly EventCode View_CardBagInited = new EventCode("View", "CardBagInited");//装备背包初始化完成
        /// <summary>
        /// ("View","CardBagItemChange") is distinct from ("View","BagItemChange") by name and from
        /// ("AwakenBag","BagItemChange") by both group and name.
        /// </summary>
        public static readonly EventCode View_CardBagItemChange = new EventCode("View", "CardBagItemChange");//背包道具变更

        //装备刻印
        public static readonly EventCode View_AwakenEquipChange = new EventCode("View", "AwakenEquipChange");//刻印装备数据
        /// <summary>
        /// The engraved-equipment view codes share the "View" group and all start their names with
        /// "AwakenEquip", except the make and resolve codes below.
        /// </summary>
        public static readonly EventCode View_AwakenEquipRefresh = new EventCode("View", "AwakenEquipRefresh");//刷新装备
        public static readonly EventCode View_AwakenEquipWear = new EventCode("View", "AwakenEquipWear");//刻印装备穿戴消息 返回
        public static readonly EventCode View_AwakenEquipWearOff = new EventCode("View", "AwakenEquipWearOff");//刻印装备卸载 返回
        /// <summary>
        /// "AwakenEquipForgeOk" and "ImmortalForgeOk" further down are parallel names in the same
        /// "View" group.
        /// </summary>
        public static readonly EventCode View_AwakenEquipForgeOk = new EventCode("View", "AwakenEquipForgeOk");//刻印装备锻造 返回
        public static readonly EventCode View_AwakenEquipQHTotleOk = new EventCode("View", "AwakenEquipQHTotleOk");//刻印强化 返回
        /// <summary>
        /// "CreatEquipOk" is passed as written. It has no "AwakenEquip" part, so it does not sort
        /// with its region neighbours by name.
        /// </summary>
        public static readonly EventCode View_CreatEquipOk = new EventCode("View", "CreatEquipOk");//刻印打造 返回
        /// <summary>
        /// "RolveEquipOk" is passed as written. The immortal counterpart View_RolveStoneOk uses a
        /// different name, "ImmortalOk".
        /// </summary>
        public static readonly EventCode View_RolveEquipOk = new EventCode("View", "RolveEquipOk");//刻印分解 返回



        /// <summary>
        /// The weapon spirit bag codes also go to the "View" group, not to "WeaponSpirit", which
        /// the weapon spirit actions use later.
        /// </summary>
        public static readonly EventCode View_WeaponSpiritBagInited = new EventCode("View", "WeaponSpiritBagInited");//剑灵 装备背包初始化完成
        public static readonly EventCode View_WeaponSpiritBagItemChange = new EventCode("View", "WeaponSpiritBagItemChange");//剑灵 装备更新
        /// <summary>
        /// ("View","SelectChestGetOk") is the last View code in this region.
        /// </summary>
        public static readonly EventCode View_SelectChestGetOk = new EventCode("View", "SelectChestGetOk");
        #endregion
        //系统开放
        #region System
        //”关闭界面事件可能会使用事件
        //”开放事件中的EventData代表当前开启的系统
        //”开放事件回调处理中的data代表最新最新数据

        public static readonly EventCode System_Function_Open = new EventCode("SystemFunction", "Open");                //系统功能开启，事件数据:System.FunctionId
        public static readonly EventCode System_Function_Open_Inited = new EventCode("SystemFunction", "OpenInited");   //系统功能开启初始化完成（从服务器获取到功能信息), 事件数据:bool(true 表示初始化阶段接受的消息，false表示某个功能被玩家激活的广播)
        /// <summary>
        /// Differs from the OpenInited code above only by its name, "ViewInited" against
        /// "OpenInited", within "SystemFunction".
        /// </summary>
        public static readonly EventCode System_Function_View_Inited = new EventCode("SystemFunction", "ViewInited");   //系统功入口显示初始化完成(从服务器获取到功能信息), 事件数据:bool(true 表示初始化阶段接受的消息，false表示某个功能被玩家激活的广播)
        /// <summary>
        /// Entrance show and hide belong to "SystemFunction", not to the "Entrance" group used by
        /// Entrance_Get_All and ENTRANCE_SUITMAIN.
        /// </summary>
        public static readonly EventCode System_Function_Entrance_Show = new EventCode("SystemFunction", "EntranceShow");//功能入口需要显示，事件数据:System.FunctionId
        public static readonly EventCode System_Function_Entrance_Hide = new EventCode("SystemFunction", "EntranceHide");//功能入口需要隐藏，事件数据:System.FunctionId   
        /// <summary>
        /// The name "Function_Close" keeps a "Function_" part that "Open" lacks, giving
        /// ("SystemFunction","Open") and ("SystemFunction","Function_Close").
        /// </summary>
        public static readonly EventCode System_Function_Close= new EventCode("SystemFunction", "Function_Close");//系统功能关闭，事件数据:System.FunctionId

        #endregion

        //副本玩法
        #region Dungeon
        public static readonly EventCode Dungeon_Get_Ok = new EventCode("Dungeon", "Get_Ok");//获取副本信息成功
        /// <summary>
        /// Repeats the prefix, giving ("Dungeon","Dungeon_MainLayer_Ok"), while Dungeon_Get_Ok
        /// above is plain ("Dungeon","Get_Ok").
        /// </summary>
        public static readonly EventCode Dungeon_MainLayer_Ok = new EventCode("Dungeon", "Dungeon_MainLayer_Ok");//获取玩家UP等级信息
        public static readonly EventCode Dungeon_Time_Limit = new EventCode("Dungeon", "Dungeon_Time_Limit");//通用副本玩法时间限制
        /// <summary>
        /// The field's "Dungenon" spelling does not reach the strings, and the pair is
        /// ("Dungeon","Finished"). It differs from ("Task","Finished") and ("Arena","Finished")
        /// only by group.
        /// </summary>
        public static readonly EventCode Dungenon_Finished = new EventCode("Dungeon", "Finished");//副本结束
        /// <summary>
        /// Also spelled "Dungenon" in the field but built as ("Dungeon","Freshed").
        /// </summary>
        public static readonly EventCode Dungenon_Freshed = new EventCode("Dungeon", "Freshed");//副本刷新
        /// <summary>
        /// The main dungeon codes use their own group, "MainDungeon", so they are never the same
        /// code as a "Dungeon" code with the same name.
        /// </summary>
        public static readonly EventCode MainDungeon_Data_Change = new EventCode("MainDungeon", "Data_Change");//主线副本数据变化
        public static readonly EventCode MainDungeon_Fail = new EventCode("MainDungeon", "Fail");//主线副本失败
        /// <summary>
        /// ("Dungeon","Dungeon_Leave") repeats the group inside the name.
        /// </summary>
        public static readonly EventCode Dungeon_Leave = new EventCode("Dungeon", "Dungeon_Leave");//离开副本

        /// <summary>
        /// Sits in the Dungeon region but has its own group, "BaoJie", and its only code is
        /// "UpgradeSuccess".
        /// </summary>
        public static readonly EventCode BAO_JIE_UpgradeSuccess = new EventCode("BaoJie", "UpgradeSuccess");

        #endregion

        //副本战斗
        #region 副本战斗
        public static readonly EventCode Dungeon_Battle_End = new EventCode("Dungeon", "Battle_End");
        /// <summary>
        /// ("Dungeon","Sweep_Ok") is a different code from the team code ("Team","Sweep").
        /// </summary>
        public static readonly EventCode Dungeon_Sweep_Ok = new EventCode("Dungeon", "Sweep_Ok");//副本扫荡回复
        /// <summary>
        /// The daily prize code goes to "MainDungeon", not "Dungeon", which follows its field
        /// prefix.
        /// </summary>
        public static readonly EventCode MainDungeon_Daily_Prize_Get_Ok = new EventCode("MainDungeon", "Daily_Prize_Get_Ok");//领取主副每日奖励成功

        /// <summary>
        /// The blessing codes repeat the prefix in the name, e.g.
        /// ("Dungeon","Dungeon_Refresh_Bless_Ok").
        /// </summary>
        public static readonly EventCode Dungeon_Refresh_Bless_Ok = new EventCode("Dungeon", "Dungeon_Refresh_Bless_Ok");//副本刷新列表成功
        public static readonly EventCode Dungeon_Choose_Bless_Ok = new EventCode("Dungeon", "Dungeon_Choose_Bless_Ok");//副本选择天赐成功
        /// <summary>
        /// "Dungeon_Choose_ListItem" has no Ok suffix, unlike the refresh and choose codes above
        /// it.
        /// </summary>
        public static readonly EventCode Dungeon_Choose_ListItem = new EventCode("Dungeon", "Dungeon_Choose_ListItem");//副本选择天赐列表项

        /// <summary>
        /// "Reward_Info_GetOk" and "Reward_GetOk" differ by the "Info" part only.
        /// </summary>
        public static readonly EventCode MainDungeon_Reward_Info_GetOk = new EventCode("MainDungeon", "Reward_Info_GetOk");//主线副本 领取信息获取成功
        public static readonly EventCode MainDungeon_Reward_GetOk = new EventCode("MainDungeon", "Reward_GetOk");//主线副本 领取奖励成功
        /// <summary>
        /// Repeats the prefix, giving ("MainDungeon","MainDungeon_Update_Info").
        /// </summary>
        public static readonly EventCode MainDungeon_Update_Info = new EventCode("MainDungeon", "MainDungeon_Update_Info");//主线副本 通关最大章节刷新

        //五行副本
        public static readonly EventCode Wuxing_Dungeon_Prize_Get_Ok = new EventCode("Dungeon", "Wuxing_Dungeon_Prize_Get_Ok");//五行副本 领取奖励成功
        #endregion
        //Mail
        #region Mail
        public static readonly EventCode Mail_Recever_Award = new EventCode("Mail", "Mail_Recever_Award");       //领取奖励
        /// <summary>
        /// The Mail group also holds the two slot machine prize codes near the end of the class, so
        /// not every "Mail" code is about mail.
        /// </summary>
        public static readonly EventCode Mail_New_Accept = new EventCode("Mail", "Mail_New_Accept");             //收到服务器发来的邮件
        public static readonly EventCode Mail_Delete_Item = new EventCode("Mail", "Mail_Delete_Item");           //一键删除一项
        /// <summary>
        /// "Mail_GET_ALLHD" is passed as written, with the field's mixed case.
        /// </summary>
        public static readonly EventCode Mail_GET_ALLHD = new EventCode("Mail", "Mail_GET_ALLHD");         //请求话费福利邮件数据
        #endregion Mail;
        //玩家信息
        #region RoleBase
        public static readonly EventCode RoleBase_ChangeName = new EventCode("RoleBase", "ChangeName");              //改名成功
        /// <summary>
        /// The RoleBase names drop the prefix: RoleBase_ChangeName becomes
        /// ("RoleBase","ChangeName").
        /// </summary>
        public static readonly EventCode RoleBase_Head = new EventCode("RoleBase", "Head");                          //使用头像成功
        public static readonly EventCode RoleBase_Frame = new EventCode("RoleBase", "Frame");                        //使用头像框成功
        /// <summary>
        /// "HeadChange" and "Head" above are two distinct names in the same group.
        /// </summary>
        public static readonly EventCode RoleBase_HeadChange = new EventCode("RoleBase", "HeadChange");              //编辑头像成功
        public static readonly EventCode RoleBase_Bubble = new EventCode("RoleBase", "Bubble");                      //使用气泡框成功
        public static readonly EventCode RoleBase_UpdateOk = new EventCode("RoleBase", "UpdateOk");                  //玩家数据更新成功
        /// <summary>
        /// "ActiveOk" also appears under "MonthCard", "MagicWeapon" and "Title". The group
        /// "RoleBase" selects this one.
        /// </summary>
        public static readonly EventCode RoleBase_ActiveOk = new EventCode("RoleBase", "ActiveOk");                  //头像/头像框/气泡激活成功
        /// <summary>
        /// "DecotationInfoGetOk" is passed as written.
        /// </summary>
        public static readonly EventCode RoleBase_DecotationInfoGetOk = new EventCode("RoleBase", "DecotationInfoGetOk");         //头像/头像框/气泡是否激活
        #endregion RoleBase;
        //怪物AI
        #region Monster
        public static readonly EventCode Monster_Boss_Hp_Change = new EventCode("Monster", "Boss_Hp_Change");       //怪物血量变化
        #endregion   

        //宝具
        #region Treasure
        public static readonly EventCode Treasure_Get_All = new EventCode("Treasure", "Get_All");                   //全部宝具数据获取成功
        /// <summary>
        /// ("Treasure","Upgrade_Ok") is one of four codes named "Upgrade_Ok". The others are in
        /// Skill, Call and Hire.
        /// </summary>
        public static readonly EventCode Treasure_Upgrade_Ok = new EventCode("Treasure", "Upgrade_Ok");             //宝具升级成功
        public static readonly EventCode Treasure_PutOn_Ok = new EventCode("Treasure", "PutOn_Ok");                 //宝具装备成功
        /// <summary>
        /// The treasure put-on and take-off codes end in "_Ok", while the Equip ones end in "_OK".
        /// The groups differ anyway.
        /// </summary>
        public static readonly EventCode Treasure_TakeOff_Ok = new EventCode("Treasure", "TakeOff_Ok");             //宝具卸载成功
        #endregion
        //灵宠
        #region Pet
        public static readonly EventCode Pet_GetAll_Ok = new EventCode("Pet", "Get_All_Ok");                        //获取所有灵宠数据
        /// <summary>
        /// "Get_All_Ok" puts an underscore between Get and All, unlike ("Treasure","Get_All") and
        /// ("Actor","GetAll_OK").
        /// </summary>
        public static readonly EventCode Pet_Active = new EventCode("Pet", "Active");                               //激活灵宠
        /// <summary>
        /// ("Pet","Team_Change") is one code for both directions of a pet's team change.
        /// </summary>
        public static readonly EventCode Pet_Team_Change = new EventCode("Pet", "Team_Change");                     //灵宠上下阵
        #endregion
        //灵宠图鉴
        #region PetIllustration
        public static readonly EventCode Pet_Compose_New = new EventCode("Pet", "Compose_New");//灵宠图鉴 升级成功
        /// <summary>
        /// Keeps the prefix, giving ("Pet","Pet_Level_Update"), while Pet_Compose_New above is
        /// ("Pet","Compose_New"). They are distinct codes.
        /// </summary>
        public static readonly EventCode Pet_Level_Update = new EventCode("Pet", "Pet_Level_Update");//灵宠图鉴 升级成功
        #endregion
        //宝具图鉴
        #region PetIllustration
        public static readonly EventCode Pet_OnCompose = new EventCode("Pet", "Pet_OnCompose");                       //宝具碎片更新

        #endregion
        //聊天系统
        #region DataChat
        public static readonly EventCode Chat_Ok = new EventCode("Chat", "Chat_Ok");                                 //私聊返回消息
        /// <summary>
        /// The GM broadcast is in the "Chat" group with the chat codes.
        /// </summary>
        public static readonly EventCode OnGMBroadcast = new EventCode("Chat", "OnGMBroadcast");                     //GM广播
        /// <summary>
        /// "SiLiao_Info" is passed as written in the "Chat" group.
        /// </summary>
        public static readonly EventCode SiLiao_Info = new EventCode("Chat", "SiLiao_Info");                         //叻咕消息
        public static readonly EventCode Channel_Refresh = new EventCode("Chat", "Channel_Refresh");                 //频道刷新
        /// <summary>
        /// "Channel_Refresh" and "Channel_Bullet" are separate names that share the "Channel_"
        /// start.
        /// </summary>
        public static readonly EventCode Channel_Bullet = new EventCode("Chat", "Channel_Bullet");                   //弹幕
        #endregion
        //低阶挂机
        #region  LowOnHook;
        public static readonly EventCode LowOnHook_UpdateInfo = new EventCode("LowOnHook", "UpdateInfo");                //低阶挂机奖励数据更新
        #endregion
        //离线收益
        #region Hire
        public static readonly EventCode Hire_Info_Get_Ok = new EventCode("Hire", "Info_Get_Ok");                   //获取离线收益数据成功
        /// <summary>
        /// Set and cancel are separate codes, "Set_Ok" and "Cancel_Ok", in the "Hire" group.
        /// </summary>
        public static readonly EventCode Hire_Set_Ok = new EventCode("Hire", "Set_Ok");                             //设置离线挂机
        public static readonly EventCode Hire_Cancel_Ok = new EventCode("Hire", "Cancel_Ok");                       //取消离线挂机
        /// <summary>
        /// ("Hire","Upgrade_Ok") shares its name with the Skill, Call and Treasure upgrade codes.
        /// </summary>
        public static readonly EventCode Hire_Upgrade_Ok = new EventCode("Hire", "Upgrade_Ok");                     //升级时间
        public static readonly EventCode Hire_Prize_Get_Ok = new EventCode("Hire", "Prize_Get_Ok");                 //领取收益
        public static readonly EventCode Hire_Level_Change_Ok = new EventCode("Hire", "Level_Change_Ok");           //等级收益改变
        /// <summary>
        /// "Prize_All_Get_Ok" differs from "Prize_Get_Ok" above only by the "All_" part.
        /// </summary>
        public static readonly EventCode Hire_Prize_All_Get_Ok = new EventCode("Hire", "Prize_All_Get_Ok");         //一键领取收益
        public static readonly EventCode Hire_Treasure_Open_Ok = new EventCode("Hire", "Treasure_Open_Ok");         //领取收益的道具宝箱开启成功
        /// <summary>
        /// "Prize_Time_Put" has no Ok suffix, unlike most names in this group.
        /// </summary>
        public static readonly EventCode Hire_Prize_Time_Put = new EventCode("Hire", "Prize_Time_Put");             //领取收益的道具宝箱减时间成功
        #endregion
        //签到
        #region DailyCheckIn;
        public static readonly EventCode DailyCheckIn_Refresh = new EventCode("DailyCheckIn", "DailyCheckIn_Refresh");            //日常签到刷新
        /// <summary>
        /// The field is upper case, but the name is mixed case: ("DailyCheckIn","DailyCheckIn_OK").
        /// </summary>
        public static readonly EventCode DAILYCHECKIN_OK = new EventCode("DailyCheckIn", "DailyCheckIn_OK");                      //日常签到成功
        /// <summary>
        /// The festive sign codes use their own group, "FestiveSign", and repeat it inside the
        /// name, e.g. "FestiveSign_Refresh".
        /// </summary>
        public static readonly EventCode FESTIVESIGN_Refresh = new EventCode("FestiveSign", "FestiveSign_Refresh");              //节日签到刷新
        public static readonly EventCode FESTIVESIGN_OK = new EventCode("FestiveSign", "FestiveSign_OK");                         //节日签到成功
        #endregion
        //符箓
        #region Rune
        public static readonly EventCode Rune_Info_Get_Ok = new EventCode("Rune", "Info_Get_Ok");                   //符箓界面信息请求成功
        /// <summary>
        /// Rune upgrade success and failure are "Upgrade_Succ" and "Upgrade_Fail", a different
        /// suffix style from the "_OK"/"_Err" pairs used elsewhere.
        /// </summary>
        public static readonly EventCode Rune_Upgrade_Succ = new EventCode("Rune", "Upgrade_Succ");                 //符箓升级成功
        public static readonly EventCode Rune_Upgrade_Fail = new EventCode("Rune", "Upgrade_Fail");                 //符箓升级失败
        public static readonly EventCode Rune_All_Upgrade_Ok = new EventCode("Rune", "All_Upgrade_Ok");             //符箓一键升级成功
        /// <summary>
        /// "Quality_Upgrade_Ok" and "All_Upgrade_Ok" are separate names from "Upgrade_Succ".
        /// </summary>
        public static readonly EventCode Rune_Quality_Upgrade_Ok = new EventCode("Rune", "Quality_Upgrade_Ok");     //符箓品质升级成功
        #endregion
        //排行榜
        #region Rank
        public static readonly EventCode OnRankGetOk = new EventCode("Rank", "Ok");                                 //排行榜
        /// <summary>
        /// The ranking names drop the "On" and "GetOk" wording unevenly: OnRankGetOk is just "Ok",
        /// while this code is "LastRankGetOk".
        /// </summary>
        public static readonly EventCode OnLastRankGetOk = new EventCode("Rank", "LastRankGetOk");                  //获取上榜数据
        public static readonly EventCode OnCurrentRankGetOk = new EventCode("Rank", "CurrentRankGetOk");            //获取当前排名
        /// <summary>
        /// ("Rank","LoveOk") is the only Rank name without "Rank" in it, apart from "Ok".
        /// </summary>
        public static readonly EventCode OnLoveOk = new EventCode("Rank", "LoveOk");                                //点赞
        #endregion
        //赛季
        //任务
        #region Season
        public static readonly EventCode Season_Task_Progress_Update = new EventCode("Season", "TaskProgressUpdate");//赛季任务进度更新
        /// <summary>
        /// The names "TaskProgressUpdate" and "TaskPrizeStatusUpdate" also appear under "SevenDay"
        /// and "Festive", so the group "Season" is what selects these codes.
        /// </summary>
        public static readonly EventCode Season_Task_Exp_Update = new EventCode("Season", "TaskExpUpdate");  //赛季任务每日经验更新
        public static readonly EventCode Season_Task_PrizeStatus_Update = new EventCode("Season", "TaskPrizeStatusUpdate");//赛季任务奖励状态更新
        public static readonly EventCode Season_Task_Update = new EventCode("Season", "TaskUpdate");  //赛季任务更新
        /// <summary>
        /// ("Season","LevelUpdate") is separate from ("Season","LevelPrizeStatusUpdate") and from
        /// ("Season","LevelCfgUpdate").
        /// </summary>
        public static readonly EventCode Season_Level_Update = new EventCode("Season", "LevelUpdate");  //赛季等级更新
        public static readonly EventCode Season_Level_PrizeStatus_Update = new EventCode("Season", "LevelPrizeStatusUpdate");//赛季等级奖励状态更新
        public static readonly EventCode Season_Get_Reward = new EventCode("Season", "GetReward");//赛季获取奖励
        /// <summary>
        /// The purchase code "BuySuccess" and the config code "BuyCfgUpdate" share the "Buy" start
        /// but are distinct names.
        /// </summary>
        public static readonly EventCode Season_Buy_Success = new EventCode("Season", "BuySuccess");//赛季购买成功
        public static readonly EventCode Season_Buy_Cfg_Update = new EventCode("Season", "BuyCfgUpdate");//赛季购买配置更新
        public static readonly EventCode Season_Level_Cfg_Update = new EventCode("Season", "LevelCfgUpdate");//赛季等级配置更新
        /// <summary>
        /// The Permit codes sit in the Season region but use their own group, "Permit".
        /// </summary>
        public static readonly EventCode Permit_Buy_State_Update = new EventCode("Permit", "BuyStateUpdate");//通行证购买状态更新
        public static readonly EventCode Permit_Prize_Status_Update = new EventCode("Permit", "PrizeStatusUpdate");//通行证奖励状态更新
        /// <summary>
        /// Unlike its two neighbours, this name repeats the group:
        /// ("Permit","PermitProgressUpdate").
        /// </summary>
        public static readonly EventCode Permit_Progress_Update = new EventCode("Permit", "PermitProgressUpdate");//通行证进度更新
        #endregion
        //同盟
        #region Guild
        public static readonly EventCode Guild_List_Get_Ok = new EventCode("Guild", "List_Get_Ok");                                 //同盟 列表
        /// <summary>
        /// The Guild names drop the prefix: Guild_Create_Ok becomes ("Guild","Create_Ok").
        /// </summary>
        public static readonly EventCode Guild_Create_Ok = new EventCode("Guild", "Create_Ok");                                 //同盟 创建
        /// <summary>
        /// ("Guild","Get_Ok") and ("Dungeon","Get_Ok") share a name. The talent code
        /// ("Train","Get_Ok") does too.
        /// </summary>
        public static readonly EventCode Guild_Get_Ok = new EventCode("Guild", "Get_Ok");                                       //同盟 信息
        public static readonly EventCode Guild_Impeach_Ok = new EventCode("Guild", "Impeach_Ok");                               //同盟 发起弹劾
        /// <summary>
        /// "Impeached_Ok" and "Impeached_Fail" are a pair, separate from "Impeach_Ok" above by the
        /// letter d.
        /// </summary>
        public static readonly EventCode Guild_Impeached_Ok = new EventCode("Guild", "Impeached_Ok");                           //同盟
        public static readonly EventCode Guild_Impeached_Fail = new EventCode("Guild", "Impeached_Fail");
        public static readonly EventCode Guild_SignIn_Ok = new EventCode("Guild", "SignIn_Ok");                                 //同盟 成员数据返回
        public static readonly EventCode Guild_Contribute_Ok = new EventCode("Guild", "Contribute_Ok");                         //同盟 捐献成功
        public static readonly EventCode Guild_Enter_Ok = new EventCode("Guild", "Enter_Ok");                                   //同盟 加入同盟成功
        public static readonly EventCode Guild_Leave_Ok = new EventCode("Guild", "Leave_Ok");                                   //同盟 退出同盟成功
        public static readonly EventCode Guild_Drink_Ok = new EventCode("Guild", "Drink_Ok");                                   //同盟 饮酒成功
        /// <summary>
        /// "Drink_Lock_Ok" differs from "Drink_Ok" above by the "Lock_" part.
        /// </summary>
        public static readonly EventCode Guild_Drink_Lock_Ok = new EventCode("Guild", "Drink_Lock_Ok");                         //同盟 结算饮酒统计
        public static readonly EventCode Guild_Lottery_Ok = new EventCode("Guild", "Lottery_Ok");                               //同盟 获取抽奖数据
        public static readonly EventCode Guild_Lottery_Recover = new EventCode("Guild", "Lottery_Recover");                     //同盟 结算恢复体力
        /// <summary>
        /// "Lottery_Prize_Get_Ok", "Lottery_Ok" and "Lottery_Recover" are three distinct Lottery
        /// names.
        /// </summary>
        public static readonly EventCode Guild_Lottery_Prize_Get_Ok = new EventCode("Guild", "Lottery_Prize_Get_Ok");           //同盟 领取奖励成功
        public static readonly EventCode Guild_Cost_Change = new EventCode("Guild", "Cost_Change");                             //同盟 消耗 变化
        public static readonly EventCode Guild_Totem_Modify_Ok = new EventCode("Guild", "Totem_Modify_Ok");                     //同盟 修改图腾成功
        public static readonly EventCode Guild_Kick_Ok = new EventCode("Guild", "Kick_Ok");                                     //同盟 强制清退
        /// <summary>
        /// "Kick_Ok" and "Leader_Change_Ok" are the last codes of the outer Guild region before the
        /// nested one.
        /// </summary>
        public static readonly EventCode Guild_Leader_Change_Ok = new EventCode("Guild", "Leader_Change_Ok");                   //同盟 转让成功
        #region Guild
        /// <summary>
        /// Declared inside a nested region with the same label. The guild pet codes keep the
        /// field's upper-case name, e.g. ("Guild","GUILD_PET_TRAIN_ERR").
        /// </summary>
        public static readonly EventCode GUILD_PET_TRAIN_ERR = new EventCode("Guild", "GUILD_PET_TRAIN_ERR");
        public static readonly EventCode GUILD_PET_TRAIN_OK = new EventCode("Guild", "GUILD_PET_TRAIN_OK");
        public static readonly EventCode GUILD_PET_UPGRADE_ERR = new EventCode("Guild", "GUILD_PET_UPGRADE_ERR");
        public static readonly EventCode GUILD_PET_UPGRADE_OK = new EventCode("Guild", "GUILD_PET_UPGRADE_OK");
        /// <summary>
        /// Drops the "GUILD_" part, giving ("Guild","CHOOSE_PET_OK"), unlike the four codes above
        /// it.
        /// </summary>
        public static readonly EventCode GUILD_CHOOSE_PET_OK = new EventCode("Guild", "CHOOSE_PET_OK");
        public static readonly EventCode GUILD_UpUp_PET_OK = new EventCode("Guild", "UpUp_PET_OK");
        /// <summary>
        /// ("Guild","GUARDIAN_INIT_OK") closes the nested region. The practice codes after it are
        /// still inside the outer Guild region.
        /// </summary>
        public static readonly EventCode GUILD_GUARDIAN_INIT_OK = new EventCode("Guild", "GUARDIAN_INIT_OK");
        #endregion
        //同盟练功房
        #region GuildPractice
        public static readonly EventCode Guild_Practice_Section_Prize_Get_Ok = new EventCode("Guild", "Practice_Section_Prize_Get_Ok");                          //同盟练功场 章节奖励领取成功
        /// <summary>
        /// The practice codes use the "Guild" group, with "Practice_" at the start of each name.
        /// </summary>
        public static readonly EventCode Guild_Practice_Scene_End = new EventCode("Guild", "Practice_Scene_End");                                               //同盟[练功场结束]，事件:无
        public static readonly EventCode Guild_Practice_Hurt_Update = new EventCode("Guild", "Practice_Hurt_Update");                                           //同盟[练功场自己伤害变化]，事件:无
        /// <summary>
        /// "Practice_Members_Hurt_Rank_Update" differs from "Practice_Hurt_Update" above by its
        /// added middle parts.
        /// </summary>
        public static readonly EventCode Guild_Practice_Members_Hurt_Rank_Update = new EventCode("Guild", "Practice_Members_Hurt_Rank_Update");                 //同盟[练功场伤害变化]，事件:无
        #endregion
        #endregion
        //七日嘉年华
        #region SevenDay
        public static readonly EventCode SevenDay_Task_Prize_Status_Update = new EventCode("SevenDay", "TaskPrizeStatusUpdate");//七日任务奖励更新
        /// <summary>
        /// The SevenDay names repeat under "Festive", so ("SevenDay","ScoreUpdate") and
        /// ("Festive","ScoreUpdate") differ only in group.
        /// </summary>
        public static readonly EventCode SevenDay_Task_Progress_Update = new EventCode("SevenDay", "TaskProgressUpdate");//七日任务进度更新
        public static readonly EventCode SevenDay_Score_Prize_Status_Update = new EventCode("SevenDay", "ScorePrizeStatusUpdate");//七日积分状态更新
        /// <summary>
        /// ("SevenDay","ScoreUpdate") is separate from ("SevenDay","ScorePrizeStatusUpdate").
        /// </summary>
        public static readonly EventCode SevenDay_ScoreUpdate = new EventCode("SevenDay", "ScoreUpdate");//七日积分更新
        #endregion
        //国庆活动
        #region Festive
        public static readonly EventCode Festive_Task_Prize_Status_Update = new EventCode("Festive", "TaskPrizeStatusUpdate");//七日任务奖励更新
        /// <summary>
        /// "Get_Data" is the one Festive name with no SevenDay twin. It also appears under
        /// LuckDraw, Exchange and other groups.
        /// </summary>
        public static readonly EventCode Festive_Get_Data = new EventCode("Festive", "Get_Data");//获取数据
        public static readonly EventCode Festive_Task_Progress_Update = new EventCode("Festive", "TaskProgressUpdate");//七日任务进度更新
        public static readonly EventCode Festive_Score_Prize_Status_Update = new EventCode("Festive", "ScorePrizeStatusUpdate");//七日积分状态更新
        /// <summary>
        /// Matches the SevenDay score code in its name and differs only in its group, "Festive".
        /// </summary>
        public static readonly EventCode Festive_ScoreUpdate = new EventCode("Festive", "ScoreUpdate");//七日积分更新
        #endregion
        //卡片
        #region Card
        public static readonly EventCode Card_IsPutOn_State_Update = new EventCode("Card", "IsPutOnStatusUpdate");//使用中状态更新
        /// <summary>
        /// The name is "IsPutOnStatusUpdate", with "Status" where the field has "State".
        /// </summary>
        public static readonly EventCode Card_Data_Update = new EventCode("Card", "DataUpdate");//获得区间更新
        /// <summary>
        /// OnLockStateChange has no group prefix in its field name but is built with the group
        /// "Card".
        /// </summary>
        public static readonly EventCode OnLockStateChange = new EventCode("Card", "OnLockStateChange");//加封卡片数据更新
        #endregion
        //商店
        #region Shop
        public static readonly EventCode Shop_Config_Update= new EventCode("Shop", "LimitItem_Update");        //限时礼包配置更新
        /// <summary>
        /// Shop_Config_Update above is built with the name "LimitItem_Update", so this code and
        /// that one share the "LimitItem_" start in the "Shop" group.
        /// </summary>
        public static readonly EventCode Shop_LimitItem_TimeOut = new EventCode("Shop", "LimitItem_TimeOut");        //限时礼包时间结束
        public static readonly EventCode Shop_Buy_History_Get_Ok = new EventCode("Shop", "Buy_History_Get_Ok");        //限时购买数据
        public static readonly EventCode Shop_Commodity_Buy_Ok = new EventCode("Shop", "Commodity_Buy_Ok");        //购买成功
        public static readonly EventCode Shop_PrivilegeActive = new EventCode("Shop", "PrivilegeActive");    //每日特权激活
        /// <summary>
        /// "LimitTime_Active" and "PrivilegeActive" are separate names, one with an underscore and
        /// one without.
        /// </summary>
        public static readonly EventCode Shop_LimitTime_Active = new EventCode("Shop", "LimitTime_Active");
        #endregion
        //神守
        #region GodProtect
        public static readonly EventCode God_Protect_Info_Get = new EventCode("GodProtect", "GodProtectInfo");             //神守界面请求数据成功
        /// <summary>
        /// The GodProtect names do not always match their fields. This one is "GodProtectInfo", and
        /// the group repeats inside the name.
        /// </summary>
        public static readonly EventCode God_Protect_Level_Change = new EventCode("GodProtect", "LevelChange");            //神守等级改变
        public static readonly EventCode God_Protect_Together_Change = new EventCode("GodProtect", "TogetherChange");            //神守共战改变
        public static readonly EventCode God_Protect_Cultivate_LockState_Change = new EventCode("GodProtect", "CultivateLockStateChange");  //神守的神修解锁状态改变
        public static readonly EventCode God_Protect_Cultivate_Data_Change = new EventCode("GodProtect", "CultivateDataChange");    //神守的神修数据改变
        public static readonly EventCode God_Protect_Relic_Level_Change = new EventCode("GodProtect", "RelicLevelChange");           //神遗等级改变
        /// <summary>
        /// Named "RelicEnergyChange", while the field says Energy_Change. Its sibling
        /// God_Protect_Relic_Level_Change uses "RelicLevelChange".
        /// </summary>
        public static readonly EventCode God_Protect_Energy_Change = new EventCode("GodProtect", "RelicEnergyChange");              //神遗能量改变
        /// <summary>
        /// The field says UseSkill, but the name is "SkillCD".
        /// </summary>
        public static readonly EventCode God_Protect_UseSkill = new EventCode("GodProtect", "SkillCD");                                //使用技能CD                   
        public static readonly EventCode God_Protect_ConfirmCultivate = new EventCode("GodProtect", "ConfirmCultivate");               //神遗激活圆满
        /// <summary>
        /// "StopConfirmCultivate" and "ConfirmCultivate" are separate codes, one for each outcome.
        /// </summary>
        public static readonly EventCode God_Protect_StopConfirmCultivate = new EventCode("GodProtect", "StopConfirmCultivate");       //神遗激活取消  
        #endregion

        //VIP
        #region VIP
        public static readonly EventCode VIP_ChangeLevel = new EventCode("VIP", "ChangeLevel");                             //VIP等级获得变化
        /// <summary>
        /// ("VIP","EXPChange") keeps the upper-case "EXP" of the field.
        /// </summary>
        public static readonly EventCode VIP_EXPChange = new EventCode("VIP", "EXPChange");                                 //VIP经验获得变化      
        public static readonly EventCode VIP_GetVipStatu = new EventCode("VIP", "GetVipStatu");                             //获取vip状态
        public static readonly EventCode VIP_GetVipTaskStatu = new EventCode("VIP", "GetVipTaskStatu");                             //获取vip的每日任务状态
        /// <summary>
        /// "VipTaskProgressUpdate" and "GetVipTaskStatu" are separate names for the task progress
        /// and the task status.
        /// </summary>
        public static readonly EventCode VIP_VipTaskProgressUpdate = new EventCode("VIP", "VipTaskProgressUpdate");                             //vip的每日任务状态
        #endregion

        //月卡
        #region MonthCard
        public static readonly EventCode MonthCard_ExpireTimeChange = new EventCode("MonthCard", "ExpireTimeChange");                //月卡到期时间更改
        /// <summary>
        /// "RewardStatusChange" is also used by ChargeFirst, and the groups "MonthCard" and
        /// "ChargeFirst" separate them.
        /// </summary>
        public static readonly EventCode MonthCard_RewardStatusChange = new EventCode("MonthCard", "RewardStatusChange");                //月卡领取状态的更改
        public static readonly EventCode MonthCard_ActiveOk = new EventCode("MonthCard", "ActiveOk");                //月卡激活成功（购买成功）
        public static readonly EventCode MonthCard_PrivilegeActiveOk = new EventCode("MonthCard", "PrivilegeActiveOk");                //月卡特权协议激活成功（领取成功）
        /// <summary>
        /// ("MonthCard","InfoGetOk") shares its name with the Advertisement, MagicWeapon and
        /// AccumulativeRebate info codes.
        /// </summary>
        public static readonly EventCode MonthCard_InfoGetOk = new EventCode("MonthCard", "InfoGetOk");                //月卡信息获取成功
        #endregion

        //首充
        #region ChargeFirst
        public static readonly EventCode Charge_First_TotalRmb_Change = new EventCode("ChargeFirst", "TotalRmbChange");                //首充总金额改变
        /// <summary>
        /// The ChargeFirst names drop the prefix: Charge_First_BuyTime_Change becomes
        /// ("ChargeFirst","BuyTimeChange").
        /// </summary>
        public static readonly EventCode Charge_First_BuyTime_Change = new EventCode("ChargeFirst", "BuyTimeChange");                //首充购买时间改变
        /// <summary>
        /// ("ChargeFirst","RewardStatusChange") differs from the month card code of the same name
        /// only by group.
        /// </summary>
        public static readonly EventCode Charge_First_Reward_Status_Change = new EventCode("ChargeFirst", "RewardStatusChange");                //首充领取奖励状态改变
        #endregion

        //支付相关
        #region Pay
        public static readonly EventCode Pay_Success = new EventCode("Pay", "Success");                //支付成功
        #endregion

        #region 修炼系统

        /// <summary>
        /// The Cultivate group is separate from the GodProtect codes whose names contain
        /// "Cultivate".
        /// </summary>
        public static readonly EventCode CultivateGetAllOk = new EventCode("Cultivate", "GetAllOk");                //获取所有成功
        public static readonly EventCode CultivateStartOk = new EventCode("Cultivate", "StartOk");                //开始修炼成功
        public static readonly EventCode CultivateDirectCompleteOk = new EventCode("Cultivate", "DirectCompleteOk");                //直接修炼成功
        /// <summary>
        /// "SubTimeOk" and "DirectCompleteOk" are separate names from the final "CompleteOk".
        /// </summary>
        public static readonly EventCode CultivateSubTimeOk = new EventCode("Cultivate", "SubTimeOk");                //快速修炼成功
        public static readonly EventCode CultivateTimeEnd = new EventCode("Cultivate", "TimeEnd");                //修炼结束
        /// <summary>
        /// ("Cultivate","CompleteOk") differs from "DirectCompleteOk" by the "Direct" part only.
        /// </summary>
        public static readonly EventCode CultivateCompleteOk = new EventCode("Cultivate", "CompleteOk");                //修炼奖励领取成功

        #endregion

        //广告系统
        #region
        public static readonly EventCode Advertisement_InfoGetOk = new EventCode("Advertisement", "InfoGetOk");                                 //广告数据请求成功
        /// <summary>
        /// ("Advertisement","WatchOverOk") follows "InfoGetOk" in the same group.
        /// </summary>
        public static readonly EventCode Advertisement_WatchOverOk = new EventCode("Advertisement", "WatchOverOk");                                 //广告观看完成通知成功
        /// <summary>
        /// "BuySuc" is a shortened suffix; it is passed as written.
        /// </summary>
        public static readonly EventCode Advertisement_BuySuc = new EventCode("Advertisement", "BuySuc");//人民币购买成功 减小CD；成功后才可购买
       

        #endregion
        //女神祝福
        #region GoddessBless
        public static readonly EventCode GoddessBless_GetInfoOk = new EventCode("GoddessBless", "GetInfoOk");                                     //获取信息成功
        public static readonly EventCode GoddessBless_Open = new EventCode("GoddessBless", "Open");                                     //打开女神祝福
        /// <summary>
        /// "Open" and "Close" here are in the "GoddessBless" group, separate from
        /// ("SystemFunction","Open").
        /// </summary>
        public static readonly EventCode GoddessBless_Close = new EventCode("GoddessBless", "Close");                                     //关闭女神祝福
        #endregion

        //免费礼包
        #region FreeGift
        public static readonly EventCode OnFreeGiftInfoGetOK = new EventCode("FreeGift", "FreeGiftInfoGetOK");                                     //免费礼包信息请求成功
        /// <summary>
        /// The FreeGift names repeat the group, e.g. ("FreeGift","FreeGiftPrizeGetError").
        /// </summary>
        public static readonly EventCode OnFreeGiftPrizeGetError = new EventCode("FreeGift", "FreeGiftPrizeGetError");                                     //免费礼包奖励领取失败
        /// <summary>
        /// The success name ends in "OK", and the error name above ends in "Error".
        /// </summary>
        public static readonly EventCode OnFreeGiftPrizeGetOK = new EventCode("FreeGift", "FreeGiftPrizeGetOK");                                     //免费礼包奖励领取成功

        #endregion

        //刻印
        #region Engraving
        public static readonly EventCode Awaken_InfoGet = new EventCode("Awaken", "InfoGet");                       //刻印信息获取成功
        /// <summary>
        /// "InfoGet", "Upgrade" and "HDINIT" are used by Awaken, Meridian and Immortal alike, so
        /// these three groups each hold codes with identical names.
        /// </summary>
        public static readonly EventCode Awaken_Upgrade = new EventCode("Awaken", "Upgrade");                       //刻印升级成功
        /// <summary>
        /// ("Awaken","HDINIT") differs from ("Meridian","HDINIT") and ("Immortal","HDINIT") only in
        /// group.
        /// </summary>
        public static readonly EventCode Awaken_HDINIT = new EventCode("Awaken", "HDINIT");            //刻印 红点初始化
        #endregion 

        //入口
        #region EntranceLogic
        public static readonly EventCode ENTRANCE_SUITMAIN= new EventCode("Entrance", "EntranceSuitMain");            //卡片套装搭配入口点击
        #endregion

        //限时惊喜
        #region Sale
        public static readonly EventCode SALE_FREEGETSUCC = new EventCode("Sale", "Sale_FreeGetSucc");                                     //免费领取成功
        /// <summary>
        /// The Sale names repeat the group, e.g. ("Sale","Sale_GetDataOK").
        /// </summary>
        public static readonly EventCode SALE_GETDATAOK = new EventCode("Sale", "Sale_GetDataOK");                             //请求充值信息成功
        #endregion Sale;
        //充值排队
        #region ChargeQueue
        public static readonly EventCode CHARGE_QUEUE_GETDATAOK = new EventCode("Charge", "Charge_Queue_GetDataOK");                                     //请求充值信息成功/Charge
        /// <summary>
        /// The charge-queue codes use the group "Charge" with "Charge_Queue_" at the start of each
        /// name.
        /// </summary>
        public static readonly EventCode CHARGE_QUEUE_GETONEOK = new EventCode("Charge", "Charge_Queue_GetOneOK");                                     //一键领取成功/Charge
        /// <summary>
        /// "Charge_Queue_GetFREEOK" and "Charge_Queue_GetOneOK" above are distinct names even
        /// though the two codes share a description.
        /// </summary>
        public static readonly EventCode CHARGE_QUEUE_GETFREEOK = new EventCode("Charge", "Charge_Queue_GetFREEOK");                                     //一键领取成功/Charge
        #endregion Sale;
        //入口
        #region Entrance
        public static readonly EventCode Entrance_Get_All = new EventCode("Entrance", "Get_All");                                     //请求所有入口信息成功
        /// <summary>
        /// ("Entrance","Refresh_HD") shares the "Entrance" group with ENTRANCE_SUITMAIN from the
        /// earlier entrance region.
        /// </summary>
        public static readonly EventCode Entrance_Refresh_HD = new EventCode("Entrance", "Refresh_HD");                                     //刷新入口按钮
        #endregion Sale;
        //擂台
        #region Arena
        public static readonly EventCode ArenaGetOk = new EventCode("Arena", "GetOk");                              //获取排行信息成功
        /// <summary>
        /// The Arena names drop the prefix, e.g. ArenaMatchRefreshSuc becomes
        /// ("Arena","MatchRefreshSuc").
        /// </summary>
        public static readonly EventCode ArenaMatchRefreshSuc = new EventCode("Arena", "MatchRefreshSuc");         //匹配列表 - 刷新排行数据
        public static readonly EventCode ArenaBuyChallengeCountOk = new EventCode("Arena", "BuyChallengeCountOk"); //购买挑战次数成功
        /// <summary>
        /// ("Arena","Finished") shares its name with the Dungeon and Task finish codes.
        /// </summary>
        public static readonly EventCode ArenaFinished = new EventCode("Arena", "Finished");            //对战结束
        public static readonly EventCode ArenaBattleRecordOk = new EventCode("Arena", "BattleRecordOk");            //擂台对战记录获取成功
        #endregion
        //好友
        #region Friend
        public static readonly EventCode Friend_Get = new EventCode("Friend", "Get");                                   //获取好友信息
        /// <summary>
        /// The Friend names drop the prefix: Friend_FriendRemove becomes ("Friend","FriendRemove").
        /// </summary>
        public static readonly EventCode Friend_FriendRemove = new EventCode("Friend", "FriendRemove");                 //删除好友
        public static readonly EventCode Friend_FriendRequestAdd = new EventCode("Friend", "FriendRequestAdd");         //好友申请
        /// <summary>
        /// "FriendRequestRemove" and "FriendRemove" are separate codes, one for a pending request
        /// and one for a friend.
        /// </summary>
        public static readonly EventCode Friend_FriendRequestRemove = new EventCode("Friend", "FriendRequestRemove");   //好友申请移除
        public static readonly EventCode Friend_FriendAdd = new EventCode("Friend", "FriendAdd");                       //增加好友
        public static readonly EventCode Friend_Search = new EventCode("Friend", "Search");                             //好友查找
        public static readonly EventCode Friend_Recommend = new EventCode("Friend", "Recommend");                       //好友推荐
        public static readonly EventCode Friend_BlackListAdd = new EventCode("Friend", "BlackListAdd");                 //加入黑名单
        /// <summary>
        /// The black list has separate add and remove names, "BlackListAdd" and "BlackListRemove".
        /// </summary>
        public static readonly EventCode Friend_BlackListRemove = new EventCode("Friend", "BlackListRemove");           //移除黑名单
        public static readonly EventCode Friend_Online = new EventCode("Friend", "Online");                             //好友上线
        /// <summary>
        /// "Online" and "Offline" are two separate codes, not one code carrying a status.
        /// </summary>
        public static readonly EventCode Friend_Offline = new EventCode("Friend", "Offline");                           //好友下线
        #endregion
        //神秘商店
        #region Mysterious
        public static readonly EventCode MysteriousShopCfgGetOk = new EventCode("Mysterious", "ShopCfgGetOk");         //神秘商店配置信息请求成功
        /// <summary>
        /// The Mysterious names keep "Shop" but drop "Mysterious", e.g.
        /// ("Mysterious","ShopCfgGetOk").
        /// </summary>
        public static readonly EventCode MysteriousShopGetOk = new EventCode("Mysterious", "ShopGetOk");               //神秘商店商品信息请求成功
        public static readonly EventCode MysteriousShopRefreshOk = new EventCode("Mysterious", "ShopRefreshOk");       //神秘商店刷新成功
        /// <summary>
        /// ("Mysterious","ShopBuyOk") differs from ("Shop","Commodity_Buy_Ok") in both parts.
        /// </summary>
        public static readonly EventCode MysteriousShopBuyOk = new EventCode("Mysterious", "ShopBuyOk");               //神秘商店购买商品成功
        #endregion

        //离线修仙
        #region Meditation
        public static readonly EventCode OnMeditationGetOK = new EventCode("Meditation", nameof(OnMeditationGetOK));                                     //冥想信息获取成功
        /// <summary>
        /// nameof gives ("Meditation","OnMeditationTimeUpdate"), so renaming the field changes the
        /// event string.
        /// </summary>
        public static readonly EventCode OnMeditationTimeUpdate = new EventCode("Meditation", nameof(OnMeditationTimeUpdate));

        public static readonly EventCode OnMeditationStartOk = new EventCode("Meditation", nameof(OnMeditationStartOk));                                     //冥想开始成功
        /// <summary>
        /// OnSendScoreOk is built with nameof, so its name is "OnSendScoreOk" even though nothing
        /// in it says Meditation.
        /// </summary>
        public static readonly EventCode OnSendScoreOk = new EventCode("Meditation", nameof(OnSendScoreOk));                                     //回复积分成功
        /// <summary>
        /// The only Meditation code with a literal name: "UseItemActive" leaves out the field's
        /// "On" and does not follow a rename of the field.
        /// </summary>
        public static readonly EventCode OnUseItemActive = new EventCode("Meditation", "UseItemActive");
        public static readonly EventCode OnMeditationQuit = new EventCode("Meditation", nameof(OnMeditationQuit));                                     //退出冥想

        /// <summary>
        /// ("Meditation","OnMeditationNext") and OnMeditationQuit are both nameof-built, so each
        /// matches its field name exactly.
        /// </summary>
        public static readonly EventCode OnMeditationNext = new EventCode("Meditation", nameof(OnMeditationNext));                                     //下一组冥想
        #endregion

        //系统
        #region System
        public static readonly EventCode System_PrizeGet = new EventCode("System", "PrizeGet");                                     //系统奖励领取成功
        /// <summary>
        /// Shares the "System" group with Module_Initialized near the top; "PrizeStatusGet" and
        /// "PrizeGet" differ by "Status" only.
        /// </summary>
        public static readonly EventCode System_PrizeStatusGet = new EventCode("System", "PrizeStatusGet");                                     //系统奖励领取状态成功
        #endregion System

        //离线奖励
        #region OfflineReward
        public static readonly EventCode OfflineReward_PrizeGetOk = new EventCode("OfflineReward", "PrizeGetOK");                                     //离线奖励领取成功
        /// <summary>
        /// The field's "Offlien" spelling does not reach the strings. The pair is
        /// ("OfflineReward","PrizeGetErr").
        /// </summary>
        public static readonly EventCode OfflienReward_PrizeGetErr = new EventCode("OfflineReward", "PrizeGetErr");                                     //离线奖励领取失败
        #endregion
        //设置
        #region Setting
        public static readonly EventCode Setting_LanguageSelected = new EventCode("Setting", "LanguageSelected");                                     //语言选择
        #endregion

        //在线奖励
        #region OnLineGift
        public static readonly EventCode OnLineGift_InfoGetOK = new EventCode("OnLineGift", "InfoGetOK");                                 //在线奖励数据获取成功
        /// <summary>
        /// ("OnLineGift","InfoGetOK") ends in upper-case K, unlike the "InfoGetOk" codes of other
        /// groups.
        /// </summary>
        public static readonly EventCode OnLineGift_PrizeGetOk = new EventCode("OnLineGift", "PrizeGetOk");                               //在线奖励领取成功
        /// <summary>
        /// "PrizeFinished" and "PrizeGetOk" are separate codes in the same group.
        /// </summary>
        public static readonly EventCode OnLineGift_PrizeFinished = new EventCode("OnLineGift", "PrizeFinished");                         //在线奖励领完成
        #endregion

        //累计返利
        #region AccumulativeRebate;
        public static readonly EventCode AccumulativeRebate_FreePrizeGetOk = new EventCode("AccumulativeRebate", "FreePrizeGetOk");             //体验奖励领取成功
        /// <summary>
        /// ("AccumulativeRebate","InfoGetOk") shares its name with the MonthCard, Advertisement and
        /// MagicWeapon info codes.
        /// </summary>
        public static readonly EventCode AccumulativeRebate_InfoGetOk = new EventCode("AccumulativeRebate", "InfoGetOk");                        //请求数据成功
        public static readonly EventCode AccumulativeRebate_TotalRmbChange = new EventCode("AccumulativeRebate", "TotalRmbChange");                 //充值总额改变
        /// <summary>
        /// "PrizeGetOk" and "FreePrizeGetOk" differ by the "Free" part only.
        /// </summary>
        public static readonly EventCode AccumulativeRebate_PrizeGetOk = new EventCode("AccumulativeRebate", "PrizeGetOk");                       //领取返利成功
        #endregion

        //仙界争霸
        #region Conquer
        public static readonly EventCode Conquer_Refresh_Recommend = new EventCode("Conquer", "Refresh_Recommend");                                     //刷新推荐list重新请求
        /// <summary>
        /// "GetTarge_Boss" is passed as written and differs from "Get_Boss" further down.
        /// </summary>
        public static readonly EventCode Conquer_GetTarge_Boss = new EventCode("Conquer", "GetTarge_Boss");                                     //获取怪物成功
        public static readonly EventCode Conquer_Liberate = new EventCode("Conquer", "Liberate");                                     //解救
        /// <summary>
        /// ("Conquer","Get_Prize") also appears as a name under Exchange, CostRebate and
        /// SingleChargeRebate.
        /// </summary>
        public static readonly EventCode Conquer_Get_Prize = new EventCode("Conquer", "Get_Prize");                                     //获取每日奖励
        public static readonly EventCode Conquer_Get_Doormat = new EventCode("Conquer", "Get_Doormat");                                     //请求炼火值等信息
        /// <summary>
        /// ("Conquer","Get_Boss") and ("Conquer","Boss_Null") are separate codes, one for a
        /// returned boss and one for none.
        /// </summary>
        public static readonly EventCode Conquer_Get_Boss = new EventCode("Conquer", "Get_Boss");                                     //获取boss
        public static readonly EventCode Conquer_Get_AllData = new EventCode("Conquer", "Get_AllData");                                     //请求全部数据
        public static readonly EventCode Conquer_Check_Record = new EventCode("Conquer", "Check_Record");                                     //请求记录
        public static readonly EventCode Conquer_Boss_Null = new EventCode("Conquer", "Boss_Null");                                     //boss为空的时候
        public static readonly EventCode Conquer_Buy_Energy = new EventCode("Conquer", "Buy_Energy");                                     //炼火加炼
        public static readonly EventCode Conquer_Enter_Fuben = new EventCode("Conquer", "Enter_Fuben");                                     //战斗胜利进入副本
        /// <summary>
        /// "Boss_Prize" is separate from the daily "Get_Prize" above.
        /// </summary>
        public static readonly EventCode Conquer_Boss_Prize = new EventCode("Conquer", "Boss_Prize");                                     //通关领取奖励
        #endregion

        //奇遇
        #region Encounter
        public static readonly EventCode Encounter_AdventureInfoGet = new EventCode("Encounter", "AdventureInfoGet");                                     //奇遇信息获取成功
        /// <summary>
        /// The Encounter names drop the prefix: Encounter_AdventureEnd becomes
        /// ("Encounter","AdventureEnd").
        /// </summary>
        public static readonly EventCode Encounter_AdventureEnd = new EventCode("Encounter", "AdventureEnd");                                     //奇遇结束
        public static readonly EventCode Encounter_FreeChestStart = new EventCode("Encounter", "FreeChestStart");                                     //免费宝箱开始
        public static readonly EventCode Encounter_FreeChestEnd = new EventCode("Encounter", "FreeChestEnd");                                     //免费宝箱结束
        /// <summary>
        /// ("Encounter","DungeonEnd") shares its name with ("HighArena","DungeonEnd").
        /// </summary>
        public static readonly EventCode Encounter_DungeonEnd = new EventCode("Encounter", "DungeonEnd");                                     //奇遇副本结束
        #endregion

        //幸运抽奖
        #region LuckDraw
        public static readonly EventCode LuckDraw_Get_Data = new EventCode("LuckDraw", "Get_Data");                                         //数据请求成功
        /// <summary>
        /// ("LuckDraw","Choose_Prize") is the only LuckDraw code with no Ok or data suffix.
        /// </summary>
        public static readonly EventCode LuckDraw_Choose_Prize = new EventCode("LuckDraw", "Choose_Prize");
        public static readonly EventCode LuckDraw_Lottery_Ok = new EventCode("LuckDraw", "Lottery_Ok");                                         //抽奖成功
        public static readonly EventCode LuckDraw_Go_Next = new EventCode("LuckDraw", "Go_Next");                                         //进入下一层
        /// <summary>
        /// "Get_Free" and "Get_Data" differ only after the underscore.
        /// </summary>
        public static readonly EventCode LuckDraw_Get_Free = new EventCode("LuckDraw", "Get_Free");                                         //免费次数获取
        #endregion

        //兑换商店
        #region Exchange
        public static readonly EventCode Exchange_Get_Data = new EventCode("Exchange", "Get_Data");                                         //数据请求成功
        /// <summary>
        /// ("Exchange","Get_Prize") and ("Exchange","Get_Data") are the two codes in this group.
        /// </summary>
        public static readonly EventCode Exchange_Get_Prize = new EventCode("Exchange", "Get_Prize");                                         //获取奖励成功
        #endregion


        //战力排行
        #region Exchange
        public static readonly EventCode TopRank_Get_Data = new EventCode("TopRank", "Get_Data");                                         //数据请求成功
        #endregion

        //奇珍盒子
        #region AwakenBag
        public static readonly EventCode AwakenBag_Get_Data = new EventCode("AwakenBag", "Get_Data");                                         //数据请求成功
        /// <summary>
        /// ("AwakenBag","BagItemChange") differs from ("View","BagItemChange") only in group.
        /// </summary>
        public static readonly EventCode AwakenBag_BagItemChange = new EventCode("AwakenBag", "BagItemChange");//背包道具变更
        #endregion

        //全局
        #region Global
        public static readonly EventCode Global_Get_Data = new EventCode("Global", "Get_Data");                                         //数据请求成功
        #endregion

        #region MagicWeapon 
        /// <summary>
        /// The MagicWeapon names drop the prefix, e.g. MagicWeapon_ActiveOk becomes
        /// ("MagicWeapon","ActiveOk").
        /// </summary>
        public static readonly EventCode MagicWeapon_InfoGetOk = new EventCode("MagicWeapon", "InfoGetOk");//获取法宝信息成功
        public static readonly EventCode MagicWeapon_ActiveOk = new EventCode("MagicWeapon", "ActiveOk");  //激活成功
        public static readonly EventCode MagicWeapon_StarUpgradeOk = new EventCode("MagicWeapon", "StarUpgradeOk");//升星成功
        /// <summary>
        /// "ResonanceUpgradeOk" and "SublimationUpgradeOk" are separate codes sharing the
        /// "UpgradeOk" end.
        /// </summary>
        public static readonly EventCode MagicWeapon_ResonanceUpgradeOk = new EventCode("MagicWeapon", "ResonanceUpgradeOk");//共鸣成功
        public static readonly EventCode MagicWeapon_SublimationUpgradeOk = new EventCode("MagicWeapon", "SublimationUpgradeOk");//升华成功
        /// <summary>
        /// "FragmentTransfromOk" is passed as written.
        /// </summary>
        public static readonly EventCode MagicWeapon_FragmentTransfromOk = new EventCode("MagicWeapon", "FragmentTransfromOk");//兑换碎片成功
        public static readonly EventCode MagicWeapon_FetterGetRewardOk = new EventCode("MagicWeapon", "FetterGetRewardOk"); //获取羁绊奖励成功
        #endregion
        #region WeaponSpirit 
        /// <summary>
        /// ("WeaponSpirit","StarUpOk") is a different name from the magic weapon's "StarUpgradeOk".
        /// </summary>
        public static readonly EventCode WeaponSpirit_StarUpOk = new EventCode("WeaponSpirit", "StarUpOk"); //升星成功
        /// <summary>
        /// "StrengtheOk" is passed as written.
        /// </summary>
        public static readonly EventCode WeaponSpirit_StrengtheOk = new EventCode("WeaponSpirit", "StrengtheOk"); //强化成功
        public static readonly EventCode WeaponSpirit_PutOnOk = new EventCode("WeaponSpirit", "PutOnOk"); //穿戴成功
        /// <summary>
        /// "TakeOffOk" has no underscore, unlike ("Treasure","TakeOff_Ok") and
        /// ("Equip","TakeOff_OK").
        /// </summary>
        public static readonly EventCode WeaponSpirit_TakeOffOk = new EventCode("WeaponSpirit", "TakeOffOk");  //强卸载成功
        #endregion
        //神魔塔
        #region SavageLand 
        public static readonly EventCode SavageLand_Get_All_Ok = new EventCode("SavageLand", "Get_All_Ok");
        /// <summary>
        /// The SavageLand names drop the prefix, e.g. SavageLand_Task_Switch becomes
        /// ("SavageLand","Task_Switch").
        /// </summary>
        public static readonly EventCode SavageLand_Task_Refresh_Count = new EventCode("SavageLand", "Task_Refresh_Count");
        public static readonly EventCode SavageLand_Task_Switch = new EventCode("SavageLand", "Task_Switch");
        public static readonly EventCode SavageLand_Actor_Enter_View = new EventCode("SavageLand", "Actor_Enter_View");
        public static readonly EventCode SavageLand_Campfire_Open = new EventCode("SavageLand", "Campfire_Open");
        /// <summary>
        /// "Post_Open" and "Post_Prize_Get" are two separate post codes.
        /// </summary>
        public static readonly EventCode SavageLand_Post_Open = new EventCode("SavageLand", "Post_Open");
        public static readonly EventCode SavageLand_Post_Prize_Get = new EventCode("SavageLand", "Post_Prize_Get");
        public static readonly EventCode SavageLand_Chest_Open = new EventCode("SavageLand", "Chest_Open");
        /// <summary>
        /// "ReviveReset" and "FreeRevive" are separate revive names.
        /// </summary>
        public static readonly EventCode SavageLand_ReviveReset = new EventCode("SavageLand", "ReviveReset");
        public static readonly EventCode SavageLand_FreeRevive = new EventCode("SavageLand", "FreeRevive");
        /// <summary>
        /// "Chest_Fight_Status_Check_Ok" differs from "Chest_Open" above.
        /// </summary>
        public static readonly EventCode SavageLand_Chest_Fight_Status_Check_Ok = new EventCode("SavageLand", "Chest_Fight_Status_Check_Ok");
        #endregion
        //称号
        #region Title 
        public static readonly EventCode Title_AllDataOk = new EventCode("Title", "AllDataOk");//已拥有的全部数据返回
        /// <summary>
        /// The Title names drop the prefix, e.g. Title_WearOk becomes ("Title","WearOk").
        /// </summary>
        public static readonly EventCode Title_ActiveOk = new EventCode("Title", "ActiveOk");//激活成功
        public static readonly EventCode Title_UpOk = new EventCode("Title", "UpOk");//升阶成功
        public static readonly EventCode Title_ResumeOk = new EventCode("Title", "ResumeOk");//重置成功
        public static readonly EventCode Title_LateOk = new EventCode("Title", "LateOk");//续时成功
        public static readonly EventCode Title_WearOk = new EventCode("Title", "WearOk");//穿戴成功
        /// <summary>
        /// ("Title","TimeOut") differs from ("Shop","LimitItem_TimeOut") in both parts.
        /// </summary>
        public static readonly EventCode Title_TimeOut = new EventCode("Title", "TimeOut");//失效
        #endregion
        //人物属性
        #region
        public static readonly EventCode Role_Base_Init_HD = new EventCode("Role", "Base_Init_HD");//基础属性 红点初始化
        #endregion
        //猴子仓库
        #region
        public static readonly EventCode Storage_GetDataOk = new EventCode("Storage", "GetDataOk");//请求数据成功
        /// <summary>
        /// The Storage and Assist groups reuse the names "GetDataOk", "BuyOk" and "GetPrize", so
        /// those codes differ only in group.
        /// </summary>
        public static readonly EventCode Storage_BuyOk = new EventCode("Storage", "BuyOk");  //购买
        public static readonly EventCode Storage_GetPrize = new EventCode("Storage", "GetPrize");//领取
        /// <summary>
        /// ("Storage","RefreshNum") has no Assist twin.
        /// </summary>
        public static readonly EventCode Storage_RefreshNum = new EventCode("Storage", "RefreshNum");//刷新次数
        #endregion

        //离线助手
        #region
        public static readonly EventCode Assist_GetDataOk = new EventCode("Assist", "GetDataOk");//请求数据成功
        /// <summary>
        /// ("Assist","BuyOk") differs from ("Storage","BuyOk") and ("DailyRecharge","BuyOk") only
        /// in group.
        /// </summary>
        public static readonly EventCode Assist_BuyOk = new EventCode("Assist", "BuyOk");//购买
        public static readonly EventCode Assist_GetPrize = new EventCode("Assist", "GetPrize");//领取
        #endregion

        //经脉
        #region
        public static readonly EventCode Meridian_InfoGet = new EventCode("Meridian", "InfoGet");                              //经脉信息获取成功
        /// <summary>
        /// ("Meridian","Upgrade") and ("Meridian","UpUp") are separate codes.
        /// </summary>
        public static readonly EventCode Meridian_Upgrade = new EventCode("Meridian", "Upgrade");                              //经脉升级成功
        public static readonly EventCode Meridian_HDINIT = new EventCode("Meridian", "HDINIT");                               //经脉 红点初始化
        /// <summary>
        /// "UpUp" also appears inside the guild name "UpUp_PET_OK", but the group keeps this code
        /// apart.
        /// </summary>
        public static readonly EventCode Meridian_UpUp = new EventCode("Meridian", "UpUp");                                   //经脉升级成功
        #endregion

        //仙脉
        #region
        public static readonly EventCode Immortal_InfoGet = new EventCode("Immortal", "InfoGet");                              //仙脉信息获取成功
        /// <summary>
        /// ("Immortal","Upgrade") matches the Awaken and Meridian upgrade names.
        /// </summary>
        public static readonly EventCode Immortal_Upgrade = new EventCode("Immortal", "Upgrade");                             //仙脉升级成功
        public static readonly EventCode Immortal_HDINIT = new EventCode("Immortal", "HDINIT");                               //仙脉刻印 红点初始化
        /// <summary>
        /// "BGA_GINIT" is passed as written and differs from "HDINIT" above.
        /// </summary>
        public static readonly EventCode Immortal_BGA_GINIT = new EventCode("Immortal", "BGA_GINIT");                         //红点初始化

        /// <summary>
        /// The immortal view codes use the "View" group, not "Immortal", and start their names with
        /// "Immortal".
        /// </summary>
        public static readonly EventCode View_ImmortalChange= new EventCode("View", "ImmortalChange");//仙魄数据
        public static readonly EventCode View_ImmortalWear = new EventCode("View", "ImmortalWear");//仙魄装备穿戴消息 返回
        public static readonly EventCode View_ImmortalWearOff = new EventCode("View", "ImmortalWearOff");//仙魄装备卸载 返回
        public static readonly EventCode View_ImmortalForgeOk = new EventCode("View", "ImmortalForgeOk");//仙魄装备锻造 返回
        /// <summary>
        /// "ImmortalQHTotleOk" parallels "AwakenEquipQHTotleOk" in the same View group.
        /// </summary>
        public static readonly EventCode View_ImmortalQHTotleOk = new EventCode("View", "ImmortalQHTotleOk");//仙魄强化 返回

        /// <summary>
        /// The field says RolveStone, but the name is "ImmortalOk".
        /// </summary>
        public static readonly EventCode View_RolveStoneOk = new EventCode("View", "ImmortalOk");//仙魄分解 返回
        /// <summary>
        /// ("View","ImmortalBagInited") is one of four bag-init names in the View group.
        /// </summary>
        public static readonly EventCode View_ImmortalBagInited = new EventCode("View", "ImmortalBagInited");//装备背包初始化完成
        #endregion
        //组队
        #region
        //返回自己的信息
        public static readonly EventCode TeamUpGetOk = new EventCode("Team", "UpGetOk");                                 
        //返回数据
        public static readonly EventCode TeamMemberRecommendListGetOK = new EventCode("Team", "MemberRecommendListGetOK");                                 
        //加入队伍回复
        public static readonly EventCode TeamEnter = new EventCode("Team", "Enter");                                 
        //离开队伍
        public static readonly EventCode TeamLeave = new EventCode("Team", "Leave");                                 
        //队伍有成员加入
        public static readonly EventCode TeamMemberAdd = new EventCode("Team", "MemberAdd");                                 
        //队伍有成员离开
        public static readonly EventCode TeamMemberLeave = new EventCode("Team", "MemberLeave");                                 
        //私密设置返回
        public static readonly EventCode TeamPrivateChange = new EventCode("Team", "PrivateChange");                                 
        //队伍列表返回
        public static readonly EventCode TeamListGetOk = new EventCode("Team", "ListGetOk");                                 
        //选择关卡成功
        public static readonly EventCode TeamLeaderChooseLayer = new EventCode("Team", "LeaderChooseLayer");                                 
        //请求成员返回
        public static readonly EventCode TeamMemberListGetOK = new EventCode("Team", "MemberListGetOK");                                 
        //关卡切换
        public static readonly EventCode TeamChangeScene = new EventCode("Team", "ChangeScene");                                 
        //队长设置队员boss挑战机器人状态成功
        public static readonly EventCode TeamAutoFightSet = new EventCode("Team", "AutoFightSet");                                 
        //副本获取信息成功
        public static readonly EventCode TeamInfoGetOk = new EventCode("Team", "InfoGetOk");                                 
        //副本结算
        public static readonly EventCode TeamUpDungeonSettle = new EventCode("Team", "DungeonSettle");                                 
        //副本重置
        public static readonly EventCode TeamUpDailyReset = new EventCode("Team", "DailyReset");                                 
        //扫荡结果
        public static readonly EventCode TeamUpSweep = new EventCode("Team", "Sweep");                                 
        #endregion
        //活动开放信息
        #region Activity
        public static readonly EventCode Activity_Notice = new EventCode("Activity", "Notice");                              //功能开放广播
        /// <summary>
        /// ("Activity","State_Changed") and "Notice" are the two codes in the Activity group.
        /// </summary>
        public static readonly EventCode Activity_State_Changed = new EventCode("Activity", "State_Changed");                //活动状态改变
        #endregion
        //天神战
        #region GodsFight
        public static readonly EventCode GodsFight_GetData = new EventCode("GodsFight", "GetData");
        /// <summary>
        /// GodsFight uses "GetData" without an underscore, while other groups use "Get_Data".
        /// </summary>
        public static readonly EventCode GodsFight_HeroChange = new EventCode("GodsFight", "HeroChange");
        public static readonly EventCode GodsFight_End = new EventCode("GodsFight", "End");
        /// <summary>
        /// "End" and "Finsh" are separate codes, and "Finsh" is passed as written.
        /// </summary>
        public static readonly EventCode GodsFight_Finsh = new EventCode("GodsFight", "Finsh");
        #endregion
        //自己
        #region Self
        public static readonly EventCode Self_UpdatePosition = new EventCode("Self", "UpdatePosition");                //实时位置更新
        #endregion
        //每日充值
        #region Self
        public static readonly EventCode DailyRecharge_GetDataOk = new EventCode("DailyRecharge", "GetDataOk");                //请求数据成功
        /// <summary>
        /// ("DailyRecharge","BuyOk") sits under a region label reused from the code above. Region
        /// labels never change the group.
        /// </summary>
        public static readonly EventCode DailyRecharge_BuyOk = new EventCode("DailyRecharge", "BuyOk");                //购买成功
        /// <summary>
        /// "GetPrizeOk" differs from the Storage and Assist name "GetPrize" by its "Ok" end.
        /// </summary>
        public static readonly EventCode DailyRecharge_GetPrizeOk = new EventCode("DailyRecharge", "GetPrizeOk");                //领取奖励成功
        #endregion
        //诸神之路
        #region Stronghold
        public static readonly EventCode StrongholdGetOk = new EventCode("Stronghold", "GetOk");
        /// <summary>
        /// The Stronghold names mostly drop the prefix: StrongholdSignUp becomes
        /// ("Stronghold","SignUp").
        /// </summary>
        public static readonly EventCode StrongholdSignUp = new EventCode("Stronghold", "SignUp");   //报名成功
        public static readonly EventCode StrongholdTeamSet = new EventCode("Stronghold", "TeamSet");
        public static readonly EventCode StrongholdTeamBack = new EventCode("Stronghold", "TeamBack");
        /// <summary>
        /// StrongholdGoBackHome is built with the name "SelfTeamBackHome", not from its field name.
        /// </summary>
        public static readonly EventCode StrongholdGoBackHome = new EventCode("Stronghold", "SelfTeamBackHome");   //传送返回祖地
        public static readonly EventCode StrongholdTeamWalk = new EventCode("Stronghold", "TeamWalk");
        public static readonly EventCode StrongholdFight = new EventCode("Stronghold", "Fight");
        public static readonly EventCode StrongholdResist = new EventCode("Stronghold", "Resist");
        public static readonly EventCode StrongholdStrikeAttack = new EventCode("Stronghold", "StrikeAttack");
        public static readonly EventCode StrongholdWalfStart = new EventCode("Stronghold", "WalfStart");
        public static readonly EventCode StrongholdWalfEnd = new EventCode("Stronghold", "WalfEnd");
        public static readonly EventCode StrongholdSafeEnd = new EventCode("Stronghold", "SafeEnd");
        /// <summary>
        /// "ActorRevive" and "ReviveActor" below are two distinct names.
        /// </summary>
        public static readonly EventCode StrongholdActorRevive = new EventCode("Stronghold", "ActorRevive");
        public static readonly EventCode StrongholdReviveActor = new EventCode("Stronghold", "ReviveActor");
        /// <summary>
        /// ("Stronghold","ActorDead") differs from the revive codes above it.
        /// </summary>
        public static readonly EventCode StrongholdActorDead = new EventCode("Stronghold", "ActorDead");
        public static readonly EventCode StrongholdBattleFightEnd = new EventCode("Stronghold", "BattleFightEnd");
        /// <summary>
        /// "BattleScoreChange" and "BattleGuildRankGet" share the "Battle" start.
        /// </summary>
        public static readonly EventCode StrongholdBattleScoreChange = new EventCode("Stronghold", "BattleScoreChange");
        public static readonly EventCode StrongholdBattleGuildRankGet = new EventCode("Stronghold", "BattleGuildRankGet");
        public static readonly EventCode StrongholdTeamPowerUpdate = new EventCode("Stronghold", "TeamPowerUpdate");
        /// <summary>
        /// StrongholdHpChange is built with "HpUpdate", while StrongholdActorHpChange uses
        /// "ActorHpChange".
        /// </summary>
        public static readonly EventCode StrongholdHpChange = new EventCode("Stronghold", "HpUpdate");   //据点血量更新
        public static readonly EventCode StrongholdActorHpChange = new EventCode("Stronghold", "ActorHpChange");
        public static readonly EventCode StrongholdGuildTransfer = new EventCode("Stronghold", "GuildTransfer");
        public static readonly EventCode StrongholdSituationGet = new EventCode("Stronghold", "SituationGet");
        public static readonly EventCode StrongholdActorPowerGet = new EventCode("Stronghold", "ActorPowerGet");
        public static readonly EventCode StrongholdTeamMaxPowerGet = new EventCode("Stronghold", "TeamMaxPowerGet");
        /// <summary>
        /// ("Stronghold","HeroLeaveGuild") differs from the guild code ("Guild","Leave_Ok") in both
        /// parts.
        /// </summary>
        public static readonly EventCode StrongholdHeroLeaveGuild = new EventCode("Stronghold", "HeroLeaveGuild");
        #endregion
        //淬体
        #region QuenchedBody
        public static readonly EventCode QuenchedBody_GetData = new EventCode("QuenchedBody", "GetData");                //淬体数据获取
        /// <summary>
        /// ("QuenchedBody","EatOk") is one of two QuenchedBody codes; the other is "GetData".
        /// </summary>
        public static readonly EventCode QuenchedBody_EatOk = new EventCode("QuenchedBody", "EatOk");                //食用成功
        #endregion
        //跑马灯 老虎机
        #region SlotMachine
        public static readonly EventCode SlotMachine_GetData = new EventCode("SlotMachine", "GetData");                //跑马灯 老虎机数据获取
        /// <summary>
        /// "LottoryOk" is passed as written in the "SlotMachine" group.
        /// </summary>
        public static readonly EventCode SlotMachine_LottoryOk = new EventCode("SlotMachine", "LottoryOk");                //摇奖成功
        /// <summary>
        /// Although it is a slot machine code, it is built with the group "Mail", giving
        /// ("Mail","LottoryPrize").
        /// </summary>
        public static readonly EventCode SlotMachine_LottoryPrize = new EventCode("Mail", "LottoryPrize");   //领取中奖奖励成功
        /// <summary>
        /// Also in the "Mail" group, as ("Mail","LottoryCountPrize").
        /// </summary>
        public static readonly EventCode SlotMachine_LottoryCountPrize = new EventCode("Mail", "LottoryCountPrize");   //领取摇奖次数奖励成功
        #endregion
        //高阶竞技场
        #region HighArena
        public static readonly EventCode HighArena_GetData = new EventCode("HighArena", "GetData");                //高阶竞技 数据
        /// <summary>
        /// The HighArena names drop the prefix, e.g. HighArena_GetRankData becomes
        /// ("HighArena","GetRankData").
        /// </summary>
        public static readonly EventCode HighArena_GetRankData = new EventCode("HighArena", "GetRankData");                //高阶竞技 排行榜数据
        public static readonly EventCode HighArena_GetDungeonData = new EventCode("HighArena", "GetDungeonData");                //高阶竞技 副本信息
        /// <summary>
        /// "MatchSuccse" is passed as written and differs from "Matching" further down.
        /// </summary>
        public static readonly EventCode HighArena_MatchSuccse = new EventCode("HighArena", "MatchSuccse");                //匹配到玩家
        public static readonly EventCode HighArena_DungeonEnd = new EventCode("HighArena", "DungeonEnd");                //战斗结束
        /// <summary>
        /// "KillData" and "DungeonEnd" above are separate codes.
        /// </summary>
        public static readonly EventCode HighArena_KillData = new EventCode("HighArena", "KillData");                //战斗结束 杀了谁
        public static readonly EventCode HighArena_GetSectionPrize = new EventCode("HighArena", "GetSectionPrize");                //领取了阶段奖励
        public static readonly EventCode HighArena_Matching = new EventCode("HighArena", "Matching");                //匹配中
        public static readonly EventCode HighArena_GetEveryReward = new EventCode("HighArena", "GetEveryReward");                //领取挑战奖励
        /// <summary>
        /// "GetRecommeds" is passed as written.
        /// </summary>
        public static readonly EventCode HighArena_GetRecommeds = new EventCode("HighArena", "GetRecommeds");                //推荐榜
        /// <summary>
        /// ("HighArena","AllEnter") is the last HighArena code.
        /// </summary>
        public static readonly EventCode HighArena_AllEnter = new EventCode("HighArena", "AllEnter");                //三重奏一起 进入


        #endregion
        //模块初始化
        #region ModuleInit
        public static readonly EventCode ModuleInit_LoadFinished = new EventCode("ModuleInit", "LoadFinished");                //初始化加载成功
        #endregion

        //花神返利
        #region CostRebate
        public static readonly EventCode CostRebate_Get_Data = new EventCode("CostRebate", "Get_Data");                //获取活动数据
        /// <summary>
        /// ("CostRebate","Get_Prize") shares its name with the SingleChargeRebate and Exchange
        /// prize codes.
        /// </summary>
        public static readonly EventCode CostRebate_Get_Prize = new EventCode("CostRebate", "Get_Prize");                //领取成功
        /// <summary>
        /// ("CostRebate","CallCount_Update") has no SingleChargeRebate twin; the closest is
        /// "Count_Update".
        /// </summary>
        public static readonly EventCode CostRebate_CallCount_Update = new EventCode("CostRebate", "CallCount_Update");                //获得召唤次数
        #endregion

        //本服返利
        #region SingleChargeRebate
        public static readonly EventCode SingleChargeRebate_Get_Data = new EventCode("SingleChargeRebate", "Get_Data");                //获取活动数据
        /// <summary>
        /// ("SingleChargeRebate","Get_Prize") differs from ("CostRebate","Get_Prize") only in
        /// group.
        /// </summary>
        public static readonly EventCode SingleChargeRebate_Get_Prize = new EventCode("SingleChargeRebate", "Get_Prize");                //领取成功
        public static readonly EventCode SingleChargeRebate_Get_Free_Prize = new EventCode("SingleChargeRebate", "Get_Free_Prize");                //领取免费奖励成功
        /// <summary>
        /// "Count_Update" differs from CostRebate's "CallCount_Update".
        /// </summary>
        public static readonly EventCode SingleChargeRebate_Count_Update = new EventCode("SingleChargeRebate", "Count_Update");                //自身通行证等级改变
        #endregion

        //万能药
        #region Panacea
        public static readonly EventCode Panacea_Item_Choose = new EventCode("Panacea", "Item_Choose");                //选择物品
        /// <summary>
        /// The Panacea names drop the prefix, e.g. Panacea_Item_Refresh becomes
        /// ("Panacea","Item_Refresh").
        /// </summary>
        public static readonly EventCode Panacea_Item_Refresh = new EventCode("Panacea", "Item_Refresh");                //通知适配刷新物品
        /// <summary>
        /// ("Panacea","Success") and ("Pay","Success") share a name and differ only in group.
        /// </summary>
        public static readonly EventCode Panacea_Success = new EventCode("Panacea", "Success");                //万能药升级成功
        #endregion
    }
}

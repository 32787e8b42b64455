/*
 * Collects UI-wide constants in one static holder. It holds integer ids marked as EffectDB.Id
 * values, screen offsets, integer keys for server-configured client table rows, per-attribute
 * float factors and two six-step rarity color tables. Only GetAttrQualityValues holds logic: on
 * first use it fills a cached, sorted list from EquipAttrScoreDB, and afterwards it returns that
 * same list. UIDataHelper indexes rareQuiltyColor and rareQuiltyDarkColor with the color index it
 * computes for each quality attribute.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class UIFields
    {
        /// <summary>
        /// Constants marked as EffectDB.Id must equal an id in that table to point at a row.
        /// Because C# copies a const value into every place that uses it, code compiled against an
        /// old value keeps that value until it is recompiled.
        /// </summary>
        public const int skill_effect_up = 1083;//技能装备槽升级特效，对应EffectDB.Id
        public const int hero_effect_level = 1000106;//英雄升级特效，对应EffectDB.Id
        public const int hero_effect_revive = 1092;//英雄复活特效，对应EffectDB.Id
        public const int bag_lock = 1087;//背包锁，对应EffectDB.Id
        public const int equip_intensify_effect = 1098;//装备强化，对应EffectDB.Id
        public const int chapter_box_effect = 1097;//章节宝箱开启特效，对应EffectDB.Id
        public const int phase_effect = 1000311;//阶特效，对应EffectDB.Id
        public const int settlement_victory_effect = 2000107;//胜利特效，对应EffectDB.Id
        /// <summary>
        /// The ids in this block are not grouped by value: 1000-range, 2000000-range and
        /// 1000000-range ids are interleaved, so check for an unused number across the whole list
        /// before adding one.
        /// </summary>
        public const int settlement_star_effect = 2000105;//胜利星星特效，对应EffectDB.Id 过关条件没有特效，需要这个
        public const int settlement_target_effect = 2000106;//过关条件特效，对应EffectDB.Id
        public const int flop_turn_effect = 2000109;//翻拍段子特效，对应EffectDB.Id
        public const int flop_zadi_effect = 2000110;//翻牌杂质特效，对应EffectDB.Id
        public const int flop_chuxian_effect = 2000111;//翻牌杂质特效，对应EffectDB.Id
        public const int flop_jipin_effect = 2000108;//翻牌杂质特效，对应EffectDB.Id
        public const int xun_lu_position = 2000134;//英雄列表移动，置入杂质需要
        public const int qianghua_chenggong_effect = 2000129;//强化成功文字
        public const int qianghua_shibai_effect = 2000130;//强化失败文字
        public const int start_game_effect = 2000138;//进入游戏
        public const int gem_inlayup_effect = 1146;//宝石镶嵌升级
        public const int pick_effect = 1147;//拾取
        public const int gem_up_effect = 1148;//宝石升级
        public const int gem_replace_effect = 1149;//宝石替换
        public const int gem_inlay_effect = 1150;//宝石镶嵌
        public const int take_equip_effect = 1159;//背包数量不足
        public const int revive_btn_effect = 1162;//倒计时复活按钮特效
        public const int skill_configinlay_effect = 1163;//技能镶嵌
        public const int bubble_bottom_effect = 1156;//气泡底特效
        public const int equip_intensifylose_effect = 1155;//强化回退
        public const int fashion_collectattr_effect = 1158;//时装收集属性达成特效
        public const int itemshow_nonsuch_effect = 2000112;//无双装备展示
        public const int team_memberpitch_effect = 1151;//组队英雄选中
        public const int stop_wall_effect = 1164;//破障
        public const int stop_wallz_effect = 1165;//破障
        public const int chapter_levelinfo_effect = 1166;//关卡界面后面的特效展示
        public const int role_guide_effect = 1236;//角色觉醒引导特效
        public const int skill_show_effect = 2000115;//技能激活特效
        public const int skill_click_effect = 2000113;//技能手点击特效
        public const int skill_show_atc_effect = 1239;//技能激活特效
        public const int skill_click_atc_effect = 1240;//技能手点击特效
        public const int skill_show_sb_effect = 1241;//技能激活特效
        public const int skill_click_sb_effect = 1242;//技能手点击特效
        public const int mechanism_pos_effect = 2333;//目标机关特效
        public const int target_pos_effect = 1244;//目标位置特效
        /// <summary>
        /// Holds 2291; the 2333 mentioned in its comment is the value of mechanism_pos_effect, not
        /// of this field.
        /// </summary>
        public const int target_pos_effect1 = 2291;//目标位置特效介绍2333
        /// <summary>
        /// The role effect ids are not in name order: cike7_effcet is 1231, which lies between the
        /// sheshou range 1226 to 1230 and the xiaoluoli range 1232 to 1235. Go by the numbers, not
        /// the names, when adding to these groups.
        /// </summary>
        public const int houzi1_effcet = 1222;
        public const int houzi2_effcet = 1223;
        public const int houzi3_effcet = 1224;
        public const int houzi4_effcet = 1225;
        public const int cike1_effcet = 1216;
        public const int cike2_effcet = 1217;
        public const int cike3_effcet = 1218;
        public const int cike4_effcet = 1219;
        public const int cike5_effcet = 1220;
        public const int cike6_effcet = 1221;
        public const int cike7_effcet = 1231;
        public const int sheshou1_effcet = 1226;
        public const int sheshou2_effcet = 1227;
        public const int sheshou3_effcet = 1228;
        public const int sheshou4_effcet = 1229;
        public const int sheshou5_effcet = 1230;
        public const int xiaoluoli1_effcet = 1232;
        public const int xiaoluoli2_effcet = 1233;
        public const int xiaoluoli3_effcet = 1234;
        public const int xiaoluoli4_effcet = 1235;//角色特效
        public const int huayejiantou_effect = 1247; //角色界面出现箭头特效
        public const int petactive1_effect = 1245; //端游信物激活 特效
        public const int petactive2_effect = 1246; //端游信物激活 特效
        public const int gushenfuhuo_effect = 1248; //上阵或者客栈 古神复活 特效
        public const int gushenupskill_effect = 2149; //古神提升学习特效
        public const int gushenuplevel1_effect = 2150; //古神身法激活特效
        public const int gushenuplevel2_effect = 2151; //古神诛剑激活特效
        public const int gushenuplevel3_effect = 2152; //古神供天激活特效
        public const int gushenuplevel4_effect = 2153; //古神兆秀激活特效
        public const int gushenglevelup_effect = 2000158; //古神升级特效
        public const int gushengleveluptitle_effect = 2000159;
        public const int gushengskillup_effect = 2000160; //古神技能升级
        public const int gushengskilluptitle_effect = 2000161;
        public const int gushengstarup_effect = 2000162; //突破成功
        public const int gushengstaruptitle_effect = 2000163;
        public const int gushenglingguang_effect = 2000164; //神谕感悟
        public const int gushenglingguangtitle_effect = 2000165;
        public const int fbduorenanniu_effect = 2000166; //副本开启按钮
        public const int gushenupstar1_effect = 2154; //古神突破提升特效
        public const int gushenupstar2_effect = 2155; //古神突破升级小牌特效
        public const int meiriqiandao1_effect = 3000; //端游神缘，每日签到特效
        public const int meiriqiandao2_effect = 3001;
        public const int xinshouqiandao1_effect = 3002;
        public const int xinshouqiandao2_effect = 3003;
        public const int zhangjiekaiqi_effect = 3010;
        public const int powerup_effect = 2000104; //战力变化特效
        public const int fashion_effect = 2000114; //升阶特效
        public const int systemopen_effect = 2000116; //开启系统	2000116	无		SET_EFFECT_LOCAL , 进入主界面特效
        public const int bosschujiyujing1_effect = 2000101; //系统预警，剑户来袭
        public const int bosschujiyujing2_effect = 2000102; //系统预警，战意暴涨
        /// <summary>
        /// The pet_attrtype and petskill_attrtype groups list the five elements in the same order,
        /// each with consecutive values, 2000117 to 2000121 and 2000122 to 2000126; keep both
        /// orders aligned if entries are added or moved.
        /// </summary>
        public const int pet_attrtype_jin = 2000117; //信物buff属性类型 - 金系	2000117
        public const int pet_attrtype_mu = 2000118; //信物buff属性类型 - 木系	2000118
        public const int pet_attrtype_shui = 2000119; //信物buff属性类型 - 水系	2000119
        public const int pet_attrtype_huo = 2000120; //信物buff属性类型 - 火系	2000120
        public const int pet_attrtype_tu = 2000121; //信物buff属性类型 - 土系	2000121
        public const int petskill_attrtype_jin = 2000122; //技能属性类型 - 金系	2000122
        public const int petskill_attrtype_mu = 2000123; //技能属性类型 - 木系	2000123
        public const int petskill_attrtype_shui = 2000124; //技能属性类型 - 水系	2000124
        public const int petskill_attrtype_huo = 2000125; //技能属性类型 - 火系	2000125
        public const int petskill_attrtype_tu = 2000126; //技能属性类型 - 土系	2000126
        public const int petskillshow1_effect = 2000127; //技能激活 展示_同系	2000127
        public const int petskillshow2_effect = 2000128; //技能激活 展示_异系	2000128
        public const int inver_skill_effect = 2000136; //状态以及技能特效
        public const int effect_tongguan = 2000135;
        public const int effect_warskill = 2000137;
        public const int effect_xingming = 2000140;
        public const int effect_gongxihuode01 = 2000141;
        public const int effect_gongxihuode02 = 2000142;
        public const int effect_lingqujiangli = 2000143;
        public const int effect_tiechui = 2000144;
        public const int effect_lingshi_left = 2000145;
        public const int effect_lingshi_right = 2000146;
        public const int effect_lingshi_up = 2000147;
        public const int effect_lingshishengji = 2000148;
        public const int effect_jingjichang_vs = 2000150;
        public const int effect_jingjichang_pipei_anniu = 2000151;
        public const int effect_jingjichang_pipei = 2000152;
        public const int effect_jingjichang_shengli_P1 = 2000153;
        public const int effect_jingjichang_shengli_P2 = 2000154;
        public const int effect_shangcheng_dazhe = 2000155;
        public const int effect_shangcheng_mianfei_01 = 2000156;
        public const int effect_shangcheng_mianfei_02 = 2000157;
        public const int effect_jineng_bianhuan = 2000168;
        /// <summary>
        /// The petactive_01 ids run 2000169 to 2000173 in the declared rarity order, and the
        /// petactive_03 ids run 2000175 to 2000181 in theirs.
        /// </summary>
        public const int effect_petactive_01_SP = 2000169;
        public const int effect_petactive_01_SSR = 2000170;
        public const int effect_petactive_01_SR = 2000171;
        public const int effect_petactive_01_R = 2000172;
        public const int effect_petactive_01_N = 2000173;
        public const int effect_petactive_02 = 2000174;
        public const int effect_petactive_03_SA = 2000175;
        public const int effect_petactive_03_S = 2000176;
        public const int effect_petactive_03_AA = 2000177;
        public const int effect_petactive_03_A = 2000178;
        public const int effect_petactive_03_B = 2000179;
        public const int effect_petactive_03_C = 2000180;
        public const int effect_petactive_03_D = 2000181;
        public const int effect_petactive_04 = 2000182;
        public const int effect_petdrawlight = 2000183;
        public const int client_plot_hell_point = 2000184;
        public const int client_petequip_taozhuang_00 = 2000185;
        public const int client_petequip_taozhuang_01 = 2000186;
        public const int client_petequip_taozhuang_02 = 2000187;
        public const int client_petequip_taozhuang_03 = 2000188;
        public const int client_petequip_taozhuang_04 = 2000189;
        public const int client_petequip_taozhuang_05 = 2000190;
        public const int client_popitem_effect = 2000191;
        /// <summary>
        /// The itemactive ids run in steps of one from 2000192 to 2000209: six per group, suffix 0
        /// to 5, for groups 01, 02 and 03. Three itemQuality_04 ids, 2000210 to 2000212, follow
        /// them.
        /// </summary>
        public const int effect_itemactive_01_0 = 2000192;
        public const int effect_itemactive_01_1 = 2000193;
        public const int effect_itemactive_01_2 = 2000194;
        public const int effect_itemactive_01_3 = 2000195;
        public const int effect_itemactive_01_4 = 2000196;
        public const int effect_itemactive_01_5 = 2000197;
        public const int effect_itemactive_02_0 = 2000198;
        public const int effect_itemactive_02_1 = 2000199;
        public const int effect_itemactive_02_2 = 2000200;
        public const int effect_itemactive_02_3 = 2000201;
        public const int effect_itemactive_02_4 = 2000202;
        public const int effect_itemactive_02_5 = 2000203;
        public const int effect_itemactive_03_0 = 2000204;
        public const int effect_itemactive_03_1 = 2000205;
        public const int effect_itemactive_03_2 = 2000206;
        public const int effect_itemactive_03_3 = 2000207;
        public const int effect_itemactive_03_4 = 2000208;
        public const int effect_itemactive_03_5 = 2000209;
        public const int effect_itemQuality_04_3 = 2000210;
        public const int effect_itemQuality_04_4 = 2000211;
        public const int effect_itemQuality_04_5 = 2000212;

        /// <summary>
        /// These are static readonly rather than const because Vector2 is a struct. Neither the
        /// fields nor their components, such as hd_denglong_pos.x, can be assigned outside the
        /// static initializer, so the offsets can only be changed here.
        /// </summary>
        public static readonly Vector2 hd_denglong_pos = new Vector2(-5, -10);
        public static readonly Vector2 hd_middlelebal_pos = new Vector2(-10, -18);
        public static readonly Vector2 hd_topicon_pos = new Vector2(-2f, -7);
        public static readonly Vector2 hd_mainview_pos = new Vector2(-15, -18);
        public static readonly Vector2 hd_active_pos = new Vector2(-27.5f, 14f);
        public static readonly Vector2 hd_wordlabel_pos = new Vector2(-36, -30f);
        public static readonly Vector2 hd_battlspass_pos = new Vector2(-5f, -5f);

        #region 呼叫服务器动态配置客户端表数据

        /// <summary>
        /// These are keys into client configuration data supplied by the server, per the region
        /// title; each constant is a row id, and the text, number or list itself is read from that
        /// data at run time. No constant here uses 20, 26, 51, 83 to 85 or 96 to 98.
        /// </summary>
        public const int client_attr_des = 1;//属性名称
        public const int client_attr_percent = 2;//属性是否用百分比缩写表示
        public const int client_attr_color = 3;//品质对应的颜色
        public const int client_itemType_des = 4;//物品的大类
        public const int client_bag_fullFlag = 5;//我方显示背包满了
        public const int client_attr_typeShow = 6;//属性显示
        public const int client_attr_explain = 7;//战力属性说明
        public const int client_attr_starTpye = 8;//星阶数显示介绍
        public const int client_chapter0_levelPos = 9;//关卡线位置
        public const int client_chat_content_limit = 10;//发言的长度了
        public const int client_chat_talk_cd = 11; //聊天的anniucd
        public const int nonsuch_equip_quality = 12; //无双装备的品质
        public const int chatFace = 13; //表情数量
        public const int chatFaceD = 14; //不用表情数量
        public const int client_chapter1_levelPos = 15;//关卡线位置
        public const int client_chapter2_levelPos = 16;//关卡线位置
        public const int MOVE_RATE = 17;//移动端移速的剑率
        public const int client_skill_openLimit = 18;//技能开放位置信息
        public const int client_petDisass_note = 19;//信物分解英雄提示不显示
        public const int client_forbidden_note = 21;//封禁提示
        public const int client_shenyuan_note = 22;//神缘提示
        public const int client_petUp_note = 23;//升级时升级光效
        public const int client_baoshi_note = 24;//镶嵌宝石界面上方文字提示
        /// <summary>
        /// client_xilian_note is 38 and is declared out of numeric order; the next constant, 25,
        /// resumes the sequence.
        /// </summary>
        public const int client_xilian_note = 38;//洗练界面上方文字提示
        public const int firstTimelineID = 25;//开场的cg视频id
        public const int guild_xinfa_note = 27;//心法文字说明提示
        public const int skill_point_note = 28;//技能屏次文字说明
        public const int equip_make_note = 29;//装备打造图鉴文字说明
        public const int client_denglongta_note = 30;//镇魔灯攻占前文字提升
        public const int guild_task_note = 31;//宗门任务文字说明
        public const int client_yinshan_note = 32;//隐山无双品质取值
        public const int client_shenzhigu_note = 33;//神之古取值
        public const int client_kuangdong_note = 34;//矿洞刷怪是第几次令牌
        public const int HIGH_HARDWARE = 35;//限制只有在手机上高配的时候显示
        public const int LOW_HARDWARE = 36;//限制只有在手机上低配的时候显示
        public const int client_guildwish_note = 37;//无量寺祈福提示
        public const int client_escort_note = 39;//查询信息
        public const int auction_note = 40;//拍卖行提示
        public const int personal_answer_npcId = 41; //修仙夺宝返回npcId
        public const int client_horoscope_note = 42;//星宿属性加成文字提示框
        public const int client_horoscope_stoneup_note = 43;//点击提示数值超过后按钮变色文字提示+
        public const int client_arena1v1_note = 44;//1v1竞技场文字提示+
        public const int client_quick_speech = 45;//快捷语列表
        public const int client_equip_max_jie = 46;//装备最大阶数限制（最大化只保留一个套装）
        public const int client_guildfire_note = 47;//宗门篝火限时开启时间内倒计时旁边的文字提示+
        public const int client_cardmonth_note = 48;//周卡文字提示
        public const int client_gemstone_note = 49;//位于成就面板下方的一个文字提示
        public const int client_qianghua_note = 50;//强化
        public const int client_wuxing_desc = 52;//五行(地+人+天)
        public const int client_wuxing_note = 53;//五行文字提示()
        public const int client_wuxing_attrNote = 54;//五行属性文字提示+
        public const int client_xingzhigu_note = 55;//星之古文字提示
        public const int client_petequip_note = 56;//信物装备文字提示
        public const int client_petequip_up_note = 57;//信物装备文字提示
        public const int client_petequip_resolve_note = 58;//信物装备文字提示
        public const int client_petequip_resolve_auto_note = 59;//信物装备文字提示
        public const int client_arena3v3_note = 60;//竞技场-3V3-文字提示
        public const int client_xingming_telport = 61;//竞技场-3V3-文字提示------------
        public const int client_squad_score_note = 62;//小分队权威积分说明
        public const int client_squad_addition_note = 63;//小分队加成属性监控
        public const int client_guild_health_note = 64;//残魔点燃提示文本
        public const int client_battlepass_note = 65;//战令的提示文本
        public const int client_buy_battlepass_note = 66;//购买完战令成功提示文本
        public const int client_guild_secret_note = 67;//宗门秘境奖励说明
        public const int client_guild_secret_rank_note = 68;//宗门秘境排名奖励说明
        public const int client_guild_secret_monster_note = 69;//宗门秘境终极魔怪说明
        public const int client_lottery_note = 70;//抽卡奖池说明
        public const int client_firstchatge_notice = 71;//首冲成功活动入口开启提示
        public const int client_yaoqichange_notice = 72;//瞳晶圣眼加成属性监控
        public const int client_default_skilltype = 73;//刷新技能的类型对应
        public const int client_test_charge_rabate_note = 74;
        public const int client_fast_team_note = 75;//组队说明
        public const int client_boss_war_note = 76;//问鼎boss奖励说明
        public const int client_gods_war_note = 77;//问鼎boss奖励说明
        public const int client_boss_wardungeon_note = 78;//问鼎BOSS战斗中提升战力说明
        /// <summary>
        /// Holds the key 79, not a URL; the value behind it is read from the configuration row with
        /// that key.
        /// </summary>
        public const int client_pc_download_url = 79;//注册客户端的时候判断
        public const int client_change_charLimit = 80;//修改名字的长度
        /// <summary>
        /// client_lowOnHookTime and client_offlineTime share a comment but are different keys, 81
        /// and 82, and read different rows.
        /// </summary>
        public const int client_lowOnHookTime = 81;//低级离线最大挂机时间单位小时
        public const int client_offlineTime = 82;//低级离线最大挂机时间单位小时

        public const int client_firstcharge_task = 86;//首冲任务提示文字
        public const int client_firstcharge_fb = 87;//首冲副本提示文字

        public const int client_wuxingdungeon_gold = 88;//五行副本_金刀崖 文字提示
        public const int client_wuxingdungeon_wood = 89;//五行副本_青龙潭 文字提示
        public const int client_wuxingdungeon_water = 90;//五行副本_水凝洞 文字提示
        public const int client_wuxingdungeon_soil = 91;//五行副本_后土陵 文字提示
        public const int client_wuxingdungeon_fire = 92;//五行副本_岐阳宫 文字提示

        public const int client_call_pet = 93;
        public const int client_call_equip = 94; 

        public const int client_train_money = 95;//打坐所需要的货币ID

        public const int client_bullet_count = 99;//弹丸攻击数量随机概率
        public const int client_bullet_speed = 100;//飞行类技能，飞弹速度（单位/秒）

        #endregion

        #region 属性数值(方便全局修改属性数值）

        /// <summary>
        /// Like the int constants, these floats are copied into every use site at compile time, so
        /// changing one takes effect only where the using code is recompiled.
        /// </summary>
        public const float notMake_rate = 0.7f;//除杂-杂质的效果 比率。 然会很低的值
        public const float make_rate = 1.0f;//除杂-杂质的效果 比率。 然会很低的值

        /// <summary>
        /// Movement, hp, attack, defense, armor and the five elements each have a base factor plus
        /// _per_basic and _per_all variants. The movement and element base factors are 0; all their
        /// _per_ variants are 1, except movement's, which are 0.
        /// </summary>
        public const float move_speed = 0f;
        public const float move_speed_per_basic = 0f;
        public const float move_speed_per_all = 0f;

        public const float max_hp = 0.25f;//最大血量的数值 新表是1
        public const float max_hp_per_basic = 1f;//最大血量基础值，有时候为了计算修改这个数值
        public const float max_hp_per_all = 1f;//最大血量总值，有时候为了计算修改这个数值

        public const float attack = 1.0f;//攻击ATK的0.25倍
        public const float attack_per_basic = 1f;
        public const float attack_per_all = 1f;
        public const float defense = 1.0f;//防御所有护甲都是这个值
        public const float defense_per_basic = 1f;
        public const float defense_per_all = 1f;

        public const float hu_jia = 1.0f;//护甲
        public const float hu_jia_per_basic = 1f;//最大血量基础值，有时候为了计算修改这个数值
        public const float hu_jia_per_all = 1f;//最大血量总值，有时候为了计算修改这个数值

        /// <summary>
        /// Each element appears twice, as a plain group and an _anti group, both with the same 0,
        /// 1, 1 pattern.
        /// </summary>
        public const float wx_jin = 0f;
        public const float wx_jin_per_basic = 1f;
        public const float wx_jin_per_all = 1f;
        public const float wx_jin_anti = 0f;
        public const float wx_jin_anti_per_basic = 1f;
        public const float wx_jin_anti_per_all = 1f;

        public const float wx_mu = 0f;
        public const float wx_mu_per_basic = 1f;
        public const float wx_mu_per_all = 1f;
        public const float wx_mu_anti = 0f;
        public const float wx_mu_anti_per_basic = 1f;
        public const float wx_mu_anti_per_all = 1f;

        public const float wx_shui = 0f;
        public const float wx_shui_per_basic = 1f;
        public const float wx_shui_per_all = 1f;
        public const float wx_shui_anti = 0f;
        public const float wx_shui_anti_per_basic = 1f;
        public const float wx_shui_anti_per_all = 1f;

        public const float wx_huo = 0f;
        public const float wx_huo_per_basic = 1f;
        public const float wx_huo_per_all = 1f;
        public const float wx_huo_anti = 0f;
        public const float wx_huo_anti_per_basic = 1f;
        public const float wx_huo_anti_per_all = 1f;

        public const float wx_tu = 0f;
        public const float wx_tu_per_basic = 1f;
        public const float wx_tu_per_all = 1f;
        public const float wx_tu_anti = 0f;
        public const float wx_tu_anti_per_basic = 1f;
        public const float wx_tu_anti_per_all = 1f;

        /// <summary>
        /// From here on, each attribute has a single factor with no _per_ variants, and every value
        /// is 2 or 3.
        /// </summary>
        public const float damage_jia_per = 3f;
        public const float damage_jian_per = 3f;

        public const float hit = 2f;
        public const float hit_rate = 2f;
        public const float miss = 2f;
        public const float miss_rate = 2f;
        public const float block = 2f;
        public const float block_anti = 2f;
        public const float crit = 2f;
        public const float crit_rate = 2f;
        public const float crit_anti = 2f;
        public const float crit_anit_rate = 2f;
        public const float crit_multiple = 2f;
        public const float hui_xin = 3f;
        public const float hui_xin_anti = 3f;
        public const float lian_ji = 2f;
        public const float lian_ji_anti = 2f;

        public const float state_hit = 3f;
        public const float state_anti = 3f;
        public const float effect_incr = 3f;

        public const float attack_speed = 3f;

        public const float wuxing_effect = 2f;
        public const float wuxing_effect_anti = 2f;
        #endregion

        #region 对应的品质的颜色
        //获得装备品质集合
        public static List<int> GetAttrQualityValues()
        {
            // Returns the cached list once it has entries. The same List instance goes to every
            // caller, so a caller that adds, removes or reorders items changes what all later
            // callers see.
            if (rateAttrQuiltyValue.Count > 0)
            {
                return rateAttrQuiltyValue;
            }
            else
            {
                // First use copies the per field of every EquipAttrScoreDB entry, keeping
                // duplicates. If the table yields nothing, the list stays empty and the table is
                // read again on the next call.
                foreach (var attr in DB.GetAll<EquipAttrScoreDB>())
                {
                    rateAttrQuiltyValue.Add(attr.Value.per);
                }
                // Sorts ascending, so per values 30, 10, 20 become 10, 20, 30. Nothing clears the
                // cache, so a later change to the table is not picked up.
                rateAttrQuiltyValue.Sort();
                return rateAttrQuiltyValue;
            }
        }
        /// <summary>
        /// Static field initializers run before the class is first used, so the list exists even
        /// though it is declared after the method that reads it.
        /// </summary>
        private static List<int> rateAttrQuiltyValue = new List<int>();

        /// <summary>
        /// Six colors indexed by the color index from AttrUtils.AttrColorShow, clamped below at 0
        /// in UIDataHelper and used when isdark is false. The field is public and not readonly, so
        /// the array or its entries can be replaced at run time, and every later call sees the
        /// change.
        /// </summary>
        public static string[] rareQuiltyColor = new string[] { "#646464", "#2f9f57", "#1b88eb", "#9452f5", "#e87816", "#f65b5b" };
        /// <summary>
        /// Used when isdark is true, which is the default in UIDataHelper. It must keep the same
        /// length as rareQuiltyColor because both are indexed with the same value, and an empty
        /// entry makes UIDataHelper emit uncolored text with no range.
        /// </summary>
        public static string[] rareQuiltyDarkColor = new string[] { "#ededed", "#38e375", "#7bc0ff", "#ce9aff", "#ffae6b", "#ff6c6c" };
        #endregion
    }
}

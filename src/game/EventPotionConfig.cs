namespace game
{
    public class EventPotionConfig
    {
        /// <summary>
        /// Constant strings are compiled into callers, so renaming an asset or animation means
        /// rebuilding every assembly that uses it.
        /// </summary>
        public const string AtlasName = "event_potion_atlas";

        public const string SAVE_DATA_KEY = "epdk";

        /// <summary>
        /// 小球数据类型，透明
        /// </summary>
        public const int PotionItemType_Used = -1;
        /// <summary>
        /// 小球数据类型，空 (小游戏-》该数据类型集合 用于判断游戏结束)
        /// </summary>
        public const int PotionItemType_Empty = 0;

        /// <summary>
        /// 正常展示状态
        /// </summary>
        public const string spine_potion_idle = "potion_idle";
        /// <summary>
        /// 轻微抖动
        /// </summary>
        public const string spine_potion_shake_01_2 = "potion_shake_01_2";
        /// <summary>
        /// 明显抖动
        /// </summary>
        public const string spine_potion_shake_01_1 = "potion_shake_01_1";
        /// <summary>
        /// 猛烈晃动
        /// </summary>
        public const string spine_potion_shake_02 = "potion_shake_02";
        /// <summary>
        /// 其他抖动
        /// </summary>
        public const string spine_potion_shake_03 = "potion_shake_03";
        /// <summary>
        /// 左侧倒药
        /// </summary>
        public const string spine_potion_pour_L = "potion_pour_L";
        /// <summary>
        /// 右侧倒药
        /// </summary>
        public const string spine_potion_pour_R = "potion_pour_R";
        /// <summary>
        /// 历史瓶子上飞
        /// </summary>
        public const string spine_potion_fly = "potion_fly";

        /// <summary>
        /// 历史药水展示动画
        /// </summary>
        public const string anim_gild_show = "gild_show";
        /// <summary>
        /// 历史药水跳出动画
        /// </summary>
        public const string anim_gild_jump = "gild_jump";
        /// <summary>
        /// 历史药水跳出回落动画
        /// </summary>
        public const string anim_gild_jump_down = "gild_jump_down";
        /// <summary>
        /// 历史药水目标动画-正确
        /// </summary>
        public const string anim_gild_success = "gild_success";
        /// <summary>
        /// 历史药水目标动画-错误
        /// </summary>
        public const string anim_gild_wrong = "gild_wrong";
        /// <summary>
        /// 历史药水结算动画
        /// </summary>
        public const string anim_gild_settlement = "gild_settlement";
        /// <summary>
        /// 历史药水背景空白动画
        /// </summary>
        public const string anim_gild_gap = "gild_gap";

        /// <summary>
        /// 1, 消耗Token数量
        /// </summary>
        public const int Token_Consume_Num = 1;

        /// <summary>
        /// 退回Token数量
        /// </summary>
        public const int Token_Return_Num = -1;

        /// <summary>
        /// 提交错误时，首次提示
        /// </summary>
        public const string key_first_check_wrong = "potion_kfcw";
        /// <summary>
        /// 需求组合提交错误时，首次提示
        /// </summary>
        public const string key_first_check_combination_wrong = "potion_kfccw";
    }

    /// <summary>
    /// Empty message types; only the type itself matters to whoever publishes or subscribes to
    /// them.
    /// </summary>
    public class EventPotionTokenUpdateData
    {
    }

    public class EventPotionCloseCameraData
    {
    }
}

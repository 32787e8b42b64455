namespace HotUpdate
{
	/// <summary>
	/// 场景层
	/// </summary>
	public static class SceneLayer
	{
		/// <summary>
		/// 默认层
		/// </summary>
		public const int LAYER_DEFAULT = 0;

		/// <summary>
		/// TransparentFX
		/// </summary>
		public const int LAYER_TRANSPARENTFX = 1;

		/// <summary>
		/// IgnoreRaycast
		/// </summary>
		public const int LAYER_IGNORE_RAYCAST = 2;

		/// <summary>
		/// PostProcess
		/// </summary>
		public const int LAYER_POST_PROCESS = 3;

		/// <summary>
		/// Water
		/// </summary>
		public const int LAYER_WATER = 4;

		/// <summary>
		/// UI
		/// </summary>
		public const int LAYER_UI = 5;

		/// <summary>
		/// 气泡中的球
		/// </summary>
		public const int LAYER_BUBBLE_BALL = 6;

		/// <summary>
		/// 气泡中球的边界，非球体本身
		/// </summary>
		public const int LAYER_BUBBLE_MESH = 7;

		/// <summary>
		/// 主层级UI
		/// </summary>
		public const int LAYER_MAIN_UI = 8;

		/// <summary>
		/// 场景UI
		/// </summary>
		public const int LAYER_SCENE_UI = 9;

		/// <summary>
		/// 特殊UI
		/// </summary>
		public const int LAYER_SPECIAL_UI = 10;

		/// <summary>
		/// 头顶条UI
		/// </summary>
		public const int LAYER_NAMEBAR = 11;

		/// <summary>
		/// UI模型
		/// </summary>
		public const int LAYER_UI_MODEL = 12;

		/// <summary>
		/// Terrian
		/// </summary>
		public const int LAYER_TERRAIN = 13;

		/// <summary>
		/// 泡泡射击小球
		/// </summary>
		public const int LAYER_BUBBLE_SHOOT_BALL = 14;

		/// <summary>
		/// 气泡底部本身碰撞器
		/// </summary>
		public const int LAYER_BUBBLE_BOTTOM_BORDER = 16;

		/// <summary>
		/// Building
		/// </summary>
		public const int LAYER_BUILDING = 15;

		/// <summary>
		/// Particle
		/// </summary>
		public const int LAYER_PARTICLE = 17;

		/// <summary>
		/// 其他层
		/// </summary>
		public const int LAYER_OTHER = 18;

		/// <summary>
		/// 远景层
		/// </summary>
		public const int LAYER_DISTANT_VIEW = 19;

		/// <summary>
		/// Layer values are not in numeric order in this file; check the whole list before reusing
		/// a number.
		/// </summary>
		public const int LAYER_BUBBLE_BORDER = 20;

		public const int LAYER_GOD_PROTECT = 21;

		public const int LAYER_BUBBLE_FALLING_BALL = 29;

		/// <summary>
		/// NPC
		/// </summary>
		public const int LAYER_NPC = 22;

		/// <summary>
		/// PET 宠物
		/// </summary>
		public const int LAYER_PET = 23;

		/// <summary>
		/// Leader 领导人
		/// </summary>
		public const int LAYER_LEADER = 24;

		/// <summary>
		/// 单位
		/// </summary>
		public const int LAYER_UNIT = 25;

		/// <summary>
		///英雄
		/// </summary>
		public const int LAYER_HERO = 26;

		/// <summary>
		/// 道具
		/// </summary>
		public const int LAYER_ITEM = 27;

		/// <summary>
		/// 特殊对象
		/// </summary>
		public const int LAYER_SPECIAL = 28;

		public const int LAYER_VOICE = 31;

		public const int LAYER_UI_TIP = 30;

		/// <summary>
		/// True for the whole range 5..12, so bubble layers 6 and 7 also count as UI here, while 30
		/// does not.
		/// </summary>
		public static bool IsUILayer(int layer)
		{
			if (layer >= LAYER_UI && layer <= LAYER_UI_MODEL)
			{
				return true;
			}

			return false;
		}
    }
}

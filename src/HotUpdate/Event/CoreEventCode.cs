/*
 * Framework event keys. Each is an EventCode made once, at type initialization, from a category
 * string and a name string. Listeners pass these fields to EventModule.WatchEvent and senders pass
 * them to TriggerEvent, where they act as dictionary keys. Using the same field on both sides
 * makes them match whatever equality EventCode uses.
 */
namespace HotUpdate.Event
{
    /// <summary>
    /// 框架层事件：输入、相机、场景和界面
    /// </summary>
    public static class CoreEventCode
    {
        #region 输入
        /// <summary>
        /// 应用获得/失去焦点，参数为 bool
        /// </summary>
        public static readonly EventCode Input_AppFocus = new EventCode("Input", "AppFocus");
        /// <summary>
        /// 拖动屏幕，参数为拖动量
        /// </summary>
        public static readonly EventCode Input_DragScreen = new EventCode("Input", "DragScreen");
        /// <summary>
        /// 鼠标滚轮/双指缩放，参数为缩放量
        /// </summary>
        public static readonly EventCode Input_MouseWheel = new EventCode("Input", "MouseWheel");
        /// <summary>
        /// 软键盘高度变化
        /// </summary>
        public static readonly EventCode Keyboard_Height = new EventCode("Keyboard", "Height");
        #endregion

        #region 相机
        /// <summary>
        /// Camera codes define no payload here; a listener's argument is whatever the sender passes
        /// as arg1, or null by default.
        /// </summary>
        public static readonly EventCode Camera_Update = new EventCode("Camera", "Update");
        public static readonly EventCode Camera_StopAuxiliary = new EventCode("Camera", "StopAuxiliary");
        public static readonly EventCode Camera_SlowMotionStop = new EventCode("Camera", "SlowMotionStop");
        #endregion

        #region 场景
        /// <summary>
        /// The Scene category is shared with the scene codes in Events. Only the name string keeps
        /// Scene/Inited here apart from Scene/Change there, so names must not repeat across the two
        /// classes.
        /// </summary>
        public static readonly EventCode Scene_Inited = new EventCode("Scene", "Inited");
        public static readonly EventCode Scene_InitedData = new EventCode("Scene", "InitedData");
        public static readonly EventCode Scene_InitedObjects = new EventCode("Scene", "InitedObjects");
        public static readonly EventCode Scene_FirstEnter = new EventCode("Scene", "FirstEnter");
        public static readonly EventCode Scene_Finished = new EventCode("Scene", "Finished");
        public static readonly EventCode Scene_ForceLock = new EventCode("Scene", "ForceLock");
        public static readonly EventCode Scene_TransitionComplete = new EventCode("Scene", "TransitionComplete");
        #endregion

        #region 界面
        /// <summary>
        /// 界面加载完成，参数为界面
        /// </summary>
        public static readonly EventCode View_Inited = new EventCode("View", "Inited");
        /// <summary>
        /// View_Close_All_Window uses the name string CloseAllWindow, without underscores, so
        /// anything that matches by strings must use that form.
        /// </summary>
        public static readonly EventCode View_Open = new EventCode("View", "Open");
        public static readonly EventCode View_Front = new EventCode("View", "Front");
        public static readonly EventCode View_Close = new EventCode("View", "Close");
        public static readonly EventCode View_Close_All_Window = new EventCode("View", "CloseAllWindow");
        #endregion
    }
}

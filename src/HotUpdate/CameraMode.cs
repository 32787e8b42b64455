namespace HotUpdate
{
    public enum CameraMode
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid mode.
        /// </summary>
        Model3D = 1, // 3d摄像机模式

        Mode25D, // 2.5d摄像机模式 

        ModelLiberal3D // 自由3d模式
    }
}

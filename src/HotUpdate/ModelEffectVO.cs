namespace HotUpdate
{
    /// <summary>
    /// 模型身上的特效：挂点（binder）、特效名（effect）和旋转角度
    /// </summary>
    public class ModelEffectVO
    {
        /// <summary>
        /// 挂点名
        /// </summary>
        public string binder;

        /// <summary>
        /// 特效资源名
        /// </summary>
        public string effect;

        /// <summary>
        /// 旋转（欧拉角，度）
        /// </summary>
        public float rotX;
        public float rotY;
        public float rotZ;
    }
}

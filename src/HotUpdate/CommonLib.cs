/*
 * Each call builds a new two-element list of camera type ids, so a caller may change its copy
 * without affecting any other caller.
 */
using System.Collections.Generic;

namespace HotUpdate
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class CommonLib
    {
        /// <summary>
        /// 展示镜头运行时排斥的镜头类型：击杀Boss（被排斥时仍慢放）、技能展示（被排斥时把技能交给运行中的镜头）
        /// </summary>
        public static List<int> ExceptionCameraTypes()
        {
            return new List<int> { 14, (int)CameraControlType.SkillShow };
        }
    }
}

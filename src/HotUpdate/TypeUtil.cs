using System;

namespace HotUpdate
{
    /// <summary>
    /// 类型工具
    /// </summary>
    public static class TypeUtil
    {
        /// <summary>
        /// 类型名（不含命名空间），用作界面名、表名等的键
        /// </summary>
        public static string GetTypeName(Type type)
        {
            return type.Name;
        }
    }
}
